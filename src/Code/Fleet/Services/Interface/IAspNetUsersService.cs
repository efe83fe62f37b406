/*
 * Password reset in two calls: one takes a ForgotPasswordModel, the other a LoginRequestModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface IAspNetUsersService : IService
{
    Task<IResult<T>> ResetPasswordPost<T>(ForgotPasswordModel ForgotPassword);
    Task<IResult<T>> ResetPassword<T>(LoginRequestModel loginModel);
}
