namespace Application.Models
{
    public class BookingCheckListDocumentResponseModel
    {
        public string DocumentName { get; set; }
        public string DocumentUrl { get; set; }
    }
}
