/*
 * A driver's name and mobile number.
 */
namespace Application.Models
{
    public class BookingDriverModel
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
    }
}
