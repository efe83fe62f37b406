/*
 * A concierge availability request: a postcode, a date given as a string, and a vehicle id.
 */
namespace Application.Models
{
    public class ConceirgeServiceAvailableRequestModel : BaseModel
    {
        public string PostCode { get; set; }
        public string AppointmentDate { get; set; }
        public int CompanyVehicleId { get; set; }
    }
}
