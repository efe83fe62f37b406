/*
 * Groups selected documents and items into onboarding and handover lists.
 */
namespace Application.Models
{
    public class VehicleDocumentAndItemsModel
    {
        public List<VehicleDocumentAndItem> VehicleOnBoardingDocuments { get; set; }
        public List<VehicleDocumentAndItem> VehicleHandoverDocuments { get; set; }
    }
}
