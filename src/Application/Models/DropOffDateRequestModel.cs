namespace Application.Models
{
    public class DropOffDateRequestModel
    {
    }
}
