/*
 * A checklist document link for a booking, with the final checklist's id and name and an optional
 * job date.
 */
namespace Application.Models
{
    public class BookingCheckListDocumentResponseModel
    {
        public string DocumentName { get; set; }
        public string DocumentUrl { get; set; }

        public int FinalCheckListId { get; set; }

        public string FinalCheckListName { get; set; }

        public DateTime? JobDate { get; set; }
    }
}
