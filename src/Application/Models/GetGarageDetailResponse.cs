/*
 * A garage's name and mobile number as strings.
 */
namespace Application.Models
{
    public class GetGarageDetailResponse
    {
        public string Mobile { get; set; }
        public string GarageName { get; set; }
    }
}
