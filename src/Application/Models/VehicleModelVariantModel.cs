/*
 * A vehicle model variant's id and name.
 */
namespace Application.Models
{
    public class VehicleModelVariantModel
    {
        public int Id { get; set; }
        public string VariantName { get; set; }
    }
}
