/*
 * A request by BookingId whose PageName and ActionName hide the inherited BaseModel members of the
 * same names.
 */
namespace Application.Models
{
    public class BookingDetailsByHistory : BaseModel
    {
        public int BookingId { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }
    }
}
