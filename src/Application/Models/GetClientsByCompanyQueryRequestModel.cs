/*
 * Client lookup under a parent company id that can be filtered by name and email.
 */
namespace Application.Models
{
    public class GetClientsByCompanyQueryRequestModel
    {
        public int ParentCompanyId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyEmail { get; set; }
    }
}
