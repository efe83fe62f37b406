/*
 * Service summary holding two service-detail blocks, plain and FSL, and four additional-work
 * blocks of one type, each with items, subtotal, tax rate, tax and total.
 */
namespace Application.Models
{
    public class GetBookingServiceSummaryModel
    {
        public ServiceSummaryDetails ServiceDetails { get; set; }
        public PendingAdditionalWorkDetails CompanyPendingAdditionalWorkDetails { get; set; }

        public ServiceSummaryDetails FSLServiceDetails { get; set; }

        public PendingAdditionalWorkDetails AdditionalWorkDetails { get; set; }

        public PendingAdditionalWorkDetails FSLAdditionalWorkDetails { get; set; }

        public PendingAdditionalWorkDetails FSLPendingAdditionalWorkDetails { get; set; }
    }
}
