/*
 * Returns whether a booking's accident was reported to police, with a note and media grouped under
 * string keys; the flag is nullable, so it can stay unset.
 */
namespace Application.Models.ResponseModel
{
    public class GetPoliceReportAccidentResponseModel : BaseModel
    {
        public int BookingId { get; set; }
        public bool? IsAccidentReportedToPolice { get; set; }
        public string AccidentReportNote { get; set; }
        public Dictionary<string, List<BookingMedia>> BookingMedias { get; set; }
    }
}
