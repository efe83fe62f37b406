namespace Application.Models
{
    public class AdhocServiceTypeResponseModel
    {
    }
}
