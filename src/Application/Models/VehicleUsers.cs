/*
 * A person a vehicle can be linked to: name, user id, id and user type.
 */
namespace Application.Models
{
    public class VehicleUsers
    {
        public string Name { get; set; }
        public string AspnetUserId { get; set; }

        public int Id { get; set; }

        public string UserType { get; set; }
    }
}
