namespace Application.Models
{
    public class VehicleUsers
    {
        public string Name { get; set; }
        public string AspnetUserId { get; set; }
    }
}
