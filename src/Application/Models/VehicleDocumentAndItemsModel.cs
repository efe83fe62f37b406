namespace Application.Models
{
    public class VehicleDocumentAndItemsModel
    {
    }
}
