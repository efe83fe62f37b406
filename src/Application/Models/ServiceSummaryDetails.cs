namespace Application.Models
{
    public class ServiceSummaryDetails
    {
        public List<ServicesDetails> BookingServiceDetails { get; set; }
    }
}
