/*
 * Carries the user id and application type for a request to resend a welcome email.
 */
namespace Application.Models
{
    public class ResendWelcomeEmailModel : BaseModel
    {
        public string AspNetUserId { get; set; }
        public string ApplicationType { get; set; }
    }
}
