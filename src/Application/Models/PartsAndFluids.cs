/*
 * One part or fluid: its name, part number, an optional decimal unit amount and that unit's
 * description.
 */
namespace Application.Models
{
    public class PartsAndFluids
    {
        public string PartName { get; set; }
        public string PartNo { get; set; }
        public decimal? Unit { get; set; }
        public string UnitDescription { get; set; }
    }
}
