/*
 * One vehicle row for service reminders: ids, user, plate, model, variant, service name,
 * registration, last-service and due dates, and last-service and due mileage. Dates and mileages
 * are nullable, and nothing here derives the due values.
 */
namespace Application.Models
{
    public class UpcomingServiceReminderModel
    {
        public int Id { get; set; }
        public string VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Model { get; set; }
        public string Variant { get; set; }
        public string ServiceName { get; set; }
        public DateTime? FirstRegistrationDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public int? LastServiceMileage { get; set; }
        public int? DueMileage { get; set; }
    }
}
