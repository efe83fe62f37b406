/*
 * Adds page number and page size to the BaseModel fields.
 */
namespace Application.Models
{
    public class PaginatedBaseModel : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
