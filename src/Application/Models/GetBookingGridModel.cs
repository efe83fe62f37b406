/*
 * Paged booking-grid query with optional filters: manager id, booking type, booking and plate
 * numbers, RM plate and availability, client, employee name and booking date.
 */
namespace Application.Models
{
    public class GetBookingGridModel : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public string BookingType { get; set; }
        public string BookingNumber { get; set; }
        public string CarPlaateNumber { get; set; }
        public string RMLicencePlate { get; set; }
        public bool? RMAvailability { get; set; }
        public int? ClientId { get; set; }
        public string EmployeeName { get; set; }
        public DateTime? BookingDate { get; set; }
    }
}
