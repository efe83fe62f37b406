/*
 * Describes one extra operation line: its description, part name and number, a nullable Unit with
 * its UnitDescription, and a nullable price.
 */
namespace Application.Models
{
    public class AdditionalServiceOperations
    {
        public string Description { get; set; }
        public string PartName { get; set; }
        public string PartNo { get; set; }
        public decimal? Unit { get; set; }
        public string UnitDescription { get; set; }
        public decimal? Price { get; set; }
    }
}
