/*
 * Login credentials: an email and a password, both plain strings.
 */
namespace Application.Models
{
    public class LoginRequestModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
