/*
 * A request that creates a designation for a company; DesignationTitle is required, so null, empty
 * or whitespace text fails.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class CreateCompanyDesignationCommandRequestModel : BaseModel
    {
        public int CompanyId { get; set; }
        [Required]
        public string DesignationTitle { get; set; }
    }
}
