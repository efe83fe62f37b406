/*
 * Login returns an IResult wrapping LoginResponseModel, while Logout returns a plain Task with no
 * result to check.
 */
using Application.Models;
using Fleet.Authentication;
using Infrastructure.Wrapper;

namespace Fleet.IdentityServices
{
    public interface IAuthService
    {
        Task<IResult<LoginResponseModel>> Login(LoginRequestModel loginModel);
        Task Logout();
    }
}
