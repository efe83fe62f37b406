/*
 * A selectable document or item: its id, its name and a nullable selected flag.
 */
namespace Application.Models
{
    public class DocumentsAndItemsModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? IsSelected { get; set; }
    }
}
