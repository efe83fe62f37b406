namespace Application.Models
{
    public class CostCenterModel
    {
    }
}
