namespace Application.Models
{
    public class PatchBaseModel
    {
    }
}
