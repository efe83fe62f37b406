namespace Application.Models
{
    public class CompanyOfficeAddressModel
    {
    }
}
