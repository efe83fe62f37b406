/*
 * Id and company name pair for a selection list.
 */
namespace Application.Models
{
    public class GetAllCompanyForDropDownResponseModel
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
    }
}
