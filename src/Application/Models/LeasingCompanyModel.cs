namespace Application.Models
{
    public class LeasingCompanyModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
