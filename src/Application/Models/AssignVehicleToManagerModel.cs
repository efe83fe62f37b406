/*
 * It declares its own Id, PageName and ActionName with an AspnetUserId string, and it does not
 * derive from BaseModel.
 */
namespace Application.Models
{
    public class AssignVehicleToManagerModel
    {
        public int Id { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string AspnetUserId { get; set; }
    }
}
