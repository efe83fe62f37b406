/*
 * One document or item id with a nullable selected flag.
 */
namespace Application.Models
{
    public class VehicleDocumentAndItem
    {
        public int DocumentAndItemId { get; set; }
        public bool? IsSelected { get; set; }
    }
}
