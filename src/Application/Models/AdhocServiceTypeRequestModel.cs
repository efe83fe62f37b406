/*
 * A request with an optional BookingId and free text, which also inherits PageName, ActionName and
 * Id from BaseModel.
 */
namespace Application.Models
{
    public class AdhocServiceTypeRequestModel : BaseModel
    {
        public int? BookingId { get; set; }
        public string AdditionalText { get; set; }
    }
}
