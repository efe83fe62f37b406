/*
 * Pages a leasing-company search filtered by name and leasing mode.
 */
namespace Application.Models
{
    public class SearchLeasingCompanyQuery
    {
        public string leasingCompanyName { get; set; }
        public string leasingMode { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
