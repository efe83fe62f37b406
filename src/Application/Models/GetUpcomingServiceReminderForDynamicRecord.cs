/*
 * Base reminder row: id, name, plate, model, variant, service name, and optional last and due
 * mileage. GetUpcomingServiceReminderForDynamicResponseModel extends it.
 */
namespace Application.Models
{
    public class GetUpcomingServiceReminderForDynamicRecord
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Model { get; set; }
        public string Variant { get; set; }
        public string ServiceName { get; set; }
        public int? LastServiceMileage { get; set; }
        public int? DueMileage { get; set; }
    }
}
