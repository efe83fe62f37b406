namespace Application.Models
{
    public class EmployeeModel
    {
        public int Id { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
