/*
 * Paged question query for one booking id, with page number and page size.
 */
namespace Application.Models.RequestModel
{
    public class GetAllAccidentalDamageQuestionQueryRequestModel : BaseModel
    {
        public int BookingId { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
