/*
 * Request carrying a single booking number plus the BaseModel fields.
 */
namespace Application.Models
{
    public class ForceCompleteModel : BaseModel
    {
        public string BookingNo { get; set; }
    }
}
