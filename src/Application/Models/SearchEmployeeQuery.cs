namespace Application.Models
{
    public class SearchEmployeeQuery
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string managerAspnetUserId { get; set; }
    }
}
