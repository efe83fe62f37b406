namespace Application.Models
{
    public class CreateOrderResponseModel
    {
    }
}
