/*
 * The wheel size for one season; Id is nullable, and WheelSize defaults to 0.
 */
namespace Application.Models
{
    public class CompanyVehicleWheelSize
    {
        public int? Id { get; set; }
        public string Season { get; set; }
        public int WheelSize { get; set; }
    }
}
