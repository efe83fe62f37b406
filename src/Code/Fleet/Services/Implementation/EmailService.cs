/*
 * Resends a welcome email by posting a ResendWelcomeEmailModel to ApiConstants.Email.Welcome
 * through the injected IServices. The caller picks the result type T inside the wrapped IResult.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class EmailService : IEmailService
    {
        private readonly IServices _apiServices;

        public EmailService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> WelcomeEamil<T>(ResendWelcomeEmailModel resendWelcomeEmail) => _apiServices.Post<T>(ApiConstants.Email.Welcome, resendWelcomeEmail);
    }
}
