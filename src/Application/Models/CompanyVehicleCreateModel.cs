/*
 * Data for creating a company vehicle: wheel sizes per season, cost center, contract and storage
 * numbers, and the user ids of the owner and the manager.
 */
namespace Application.Models
{
    public class CompanyVehicleCreateModel
    {
        public List<CompanyVehicleWheelSize> VehicleWheelSizes { get; set; }
        public string CostCenter { get; set; }
        public string ContractNumber { get; set; }
        public string AspnetUserId { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public string StorageNumber { get; set; }
    }
}
