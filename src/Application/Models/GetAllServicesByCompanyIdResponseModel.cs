/*
 * Service id and name. IsSelected is nullable, so it can be left unset.
 */
namespace Application.Models
{
    public class GetAllServicesByCompanyIdResponseModel
    {
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public bool? IsSelected { get; set; }
    }
}
