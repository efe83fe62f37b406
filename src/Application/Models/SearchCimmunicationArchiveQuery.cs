/*
 * Filters and pages a communication archive search by company, client, service, employee, template
 * key and creation date. CompanyId is a string here, while ClientId is a nullable int.
 */
namespace Application.Models
{
    public class SearchCimmunicationArchiveQuery : BaseModel
    {
        public string CompanyId { get; set; }
        public int? ClientId { get; set; }
        public string ServiceName { get; set; }
        public string EmployeeName { get; set; }
        public string TemplateKeyName { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
