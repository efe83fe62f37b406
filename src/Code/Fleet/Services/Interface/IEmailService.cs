/*
 * Declares one call, WelcomeEamil, that resends a welcome e-mail described by the model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IEmailService : IService
    {
        Task<IResult<T>> WelcomeEamil<T>(ResendWelcomeEmailModel resendWelcomeEmail);
    }
}
