namespace Application.Models
{
    public class CostCenterModel
    {
        public string CostCenterName { get; set; }
    }
}
