namespace Application.Models
{
    public class CompanySettingResponseModel
    {
        public bool? IfShowPricesToClientManager { get; set; }
    }
}
