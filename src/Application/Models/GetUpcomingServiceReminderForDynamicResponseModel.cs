/*
 * Extends the reminder row with vehicle and user ids, registration, last service and due dates,
 * and client name, so one object carries both sets of fields.
 */
namespace Application.Models
{
    public class GetUpcomingServiceReminderForDynamicResponseModel : GetUpcomingServiceReminderForDynamicRecord
    {
        public int? VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public DateTime? FirstRegistrationDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string ClientName { get; set; }
    }
}
