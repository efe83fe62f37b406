/*
 * Mixes paged query input with row output in one class. The input is page and action names,
 * manager id, company id, and page number and size. The output is one vehicle: ids, name, plate,
 * model, variant, registration, last service and due dates, and last and due mileage.
 */
namespace Application.Models
{
    public class GetUpcomingInspectionModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string ManagerAspNetUserId { get; set; }
        public int CompanyId { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int? Id { get; set; }
        public int? VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Model { get; set; }
        public string Variant { get; set; }
        public DateTime? FirstRegistrationDate { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public int? LastServiceMileage { get; set; }
        public int? DueMileage { get; set; }
    }
}
