namespace Application.Models
{
    public class CostCenterModel
    {
        public int Id { get; set; }
        public string CostCenterName { get; set; }
    }
}
