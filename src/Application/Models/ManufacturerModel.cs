/*
 * Id and name pair for a manufacturer.
 */
namespace Application.Models
{
    public class ManufacturerModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
