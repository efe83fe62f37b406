/*
 * Password-reset request data: an email, an app name, a company id, and page and action name
 * strings.
 */
namespace Application.Models
{
    public class ForgotPasswordModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string Email { get; set; }
        public string AppName { get; set; }
        public int CompanyId { get; set; }
    }
}
