namespace Application.Models
{
    public class GetAllCompanyForDropDownResponseModel
    {
        public string CompanyName { get; set; }
    }
}
