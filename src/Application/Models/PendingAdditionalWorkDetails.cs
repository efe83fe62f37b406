namespace Application.Models
{
    public class PendingAdditionalWorkDetails
    {
        public List<AdditionalWorkItemDetails> AdditionalWorkItemDetails { get; set; }
    }
}
