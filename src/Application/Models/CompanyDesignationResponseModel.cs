/*
 * A company designation's id and its title.
 */
namespace Application.Models
{
    public class CompanyDesignationResponseModel
    {
        public int Id { get; set; }
        public string DesignationTitle { get; set; }
    }
}
