/*
 * Two password calls, both posting their model as the body: ResetPasswordPost sends a
 * ForgotPasswordModel to the Reset route, and ResetPassword sends a LoginRequestModel to the Set
 * route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class AspNetUsersService : IAspNetUsersService
    {
        private readonly IServices _apiServices;

        public AspNetUsersService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> ResetPasswordPost<T>(ForgotPasswordModel ForgotPassword) => _apiServices.Post<T>(ApiConstants.Password.Reset, ForgotPassword);
        public Task<IResult<T>> ResetPassword<T>(LoginRequestModel loginModel) => _apiServices.Post<T>(ApiConstants.Password.Set, loginModel);
    }
}
