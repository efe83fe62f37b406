namespace Application.Models
{
    public class GetBookingServiceSummaryModel
    {
        public ServiceSummaryDetails ServiceDetails { get; set; }
        public PendingAdditionalWorkDetails CompanyPendingAdditionalWorkDetails { get; set; }
    }
}
