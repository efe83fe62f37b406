/*
 * Wraps a list of car identification detail entries.
 */
namespace Application.Models
{
    public class GetCarIdentificationModel
    {
        public List<CarIdentificationDetail> CarIdentificationDetails { get; set; }
    }
}
