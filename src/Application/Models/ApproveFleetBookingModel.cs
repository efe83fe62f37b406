namespace Application.Models
{
    public class ApproveFleetBookingModel : BaseModel
    {
        public int BookingId { get; set; }
        public List<AdditionalServiceApprovalRejection> AdditionalServiceApprovalRejection { get; set; }
        public List<ServicePackagePriceApprovalRejections> PriceMatrixDynamicServiceApprovalRejectionApprovalRejections { get; set; }
    }
}
