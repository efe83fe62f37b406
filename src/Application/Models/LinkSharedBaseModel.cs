/*
 * Paged base model scoped to a company, with an optional from and to date range.
 */
namespace Application.Models
{
    public class LinkSharedBaseModel : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int CompanyId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
