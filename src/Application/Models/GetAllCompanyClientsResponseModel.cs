/*
 * Client summary row with name, number, contact person and a vehicle count, extending BaseModel.
 */
namespace Application.Models
{
    public class GetAllCompanyClientsResponseModel : BaseModel
    {
        public string CompanyName { get; set; }
        public string CompanyNo { get; set; }
        public string ContactPersonName { get; set; }
        public int TotalVehicles { get; set; }
    }
}
