/*
 * Service query keyed by a designation id and a client id.
 */
namespace Application.Models
{
    public class GetAllServicesByDesignationIdQueryRequestModel : BaseModel
    {
        public int DesignationId { get; set; }
        public int ClientId { get; set; }
    }
}
