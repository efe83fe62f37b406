namespace Application.Models
{
    public class OfficeAddresses
    {
    }
}
