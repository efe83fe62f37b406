/*
 * User, page and link strings on top of the BaseModel fields.
 */
namespace Application.Models
{
    public class GetDamagePortalModel : BaseModel
    {
        public string User { get; set; }
        public string Page { get; set; }
        public string Link { get; set; }
    }
}
