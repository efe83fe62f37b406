/*
 * Lookup request carrying one email plus the BaseModel fields.
 */
namespace Application.Models
{
    public class GetGarageDetailsByEmailIdModel : BaseModel
    {
        public string Email { get; set; }
    }
}
