namespace Application.Models
{
    public class LeasingRequestModel
    {
    }
}
