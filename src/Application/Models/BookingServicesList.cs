/*
 * An empty class with no members, so it carries no data.
 */
namespace Application.Models
{
    public class BookingServicesList
    {
    }
}
