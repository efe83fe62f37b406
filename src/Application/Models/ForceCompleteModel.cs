namespace Application.Models
{
    public class ForceCompleteModel
    {
    }
}
