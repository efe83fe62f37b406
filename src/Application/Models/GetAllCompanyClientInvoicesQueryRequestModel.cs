/*
 * Paged invoice query for a company. Year and Month are nullable, so either filter can be left
 * out.
 */
namespace Application.Models
{
    public class GetAllCompanyClientInvoicesQueryRequestModel : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int CompanyId { get; set; }
        public int? Year { get; set; }
        public int? Month { get; set; }
    }
}
