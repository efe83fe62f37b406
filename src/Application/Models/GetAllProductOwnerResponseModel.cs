/*
 * Response carrying only one hotline email address string.
 */
namespace Application.Models
{
    public class GetAllProductOwnerResponseModel
    {
        public string HotLineEmail { get; set; }
    }
}
