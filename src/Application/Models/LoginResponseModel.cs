/*
 * Login result: an authentication flag and a token string.
 */
namespace Application.Models
{
    public class LoginResponseModel
    {
        public bool IsAuthenticated { get; set; }
        public string Token { get; set; }
    }
}
