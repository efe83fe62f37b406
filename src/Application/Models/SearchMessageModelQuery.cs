/*
 * Pages a message search filtered by company, client, booking number, subject and creation date;
 * ClientId and the date are nullable.
 */
namespace Application.Models
{
    public class SearchMessageModelQuery : BaseModel
    {
        public string CompanyId { get; set; }
        public int? ClientId { get; set; }
        public string BookingNo { get; set; }
        public string Subject { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
