namespace Application.Models
{
    public class BookingDetailsByHistory
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
