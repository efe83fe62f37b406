/*
 * A dynamic booking request: the selected price-matrix services, the concierge flag, employee and
 * manager user ids, vehicle id, mileage, remarks and postcode, plus the members from BaseModel.
 */
namespace Application.Models
{
    public class DynamicCreateBookingModel : BaseModel
    {
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; }
        public bool WithOutConcierge { get; set; }
        public string AspnetUserId { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public int CompanyVehicleId { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public string Remarks { get; set; }
        public string PostCode { get; set; }
    }
}
