/*
 * One vehicle of a user: id, plate, VIN, car status and optional contract end date.
 */
namespace Application.Models
{
    public class UserVehicleModel
    {
        public int? Id { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Vin { get; set; }
        public string CarStatusValue { get; set; }
        public DateTime? ContractEndDate { get; set; }
    }
}
