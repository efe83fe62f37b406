namespace Application.Models
{
    public class ForgotPasswordModel
    {
    }
}
