/*
 * Logs a user in and out on the client. Login posts the credentials through IServices. Only when
 * the response is authenticated does it save the returned token to both local and session storage
 * and then tell the authentication state provider that the user is signed in. Logout reverses
 * this: it marks the user as logged out and then empties both stores.
 */
using Application.Models;
using Fleet.Authentication;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using GlobalValues;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components.Authorization;
using System.Threading.Tasks;
namespace Fleet.IdentityServices
{
    public class AuthService : IAuthService
    {
        #region Properties
        private readonly AuthenticationStateProvider _authenticationStateProvider;
        private readonly ILocalStorageService _localStorage;
        private readonly ISessionStorageService _sessionStorage;
        private IServices _ApiServices { get; set; }
        #endregion

        #region Constructors
        public AuthService(
            AuthenticationStateProvider authenticationStateProvider,
            ILocalStorageService localStorage,
            IServices ApiServices,
            ISessionStorageService sessionStorageService)
        {
            _authenticationStateProvider = authenticationStateProvider;
            _localStorage = localStorage;
            _ApiServices = ApiServices;
            _sessionStorage= sessionStorageService;
        }
        #endregion

        #region Methods
        public async Task<IResult<LoginResponseModel>> Login(LoginRequestModel loginModel)
        {
            var loginResult = await _ApiServices.Post<LoginResponseModel>(ApiConstants.AspNetUsers.Login, loginModel);
            // Returns the API result unchanged, with nothing stored, when the call failed or when
            // it succeeded but Data reports the user as not authenticated.
            if (!loginResult.Succeeded || (loginResult.Succeeded && !loginResult.Data.IsAuthenticated))
            {
                return loginResult;
            }
            await _localStorage.SetItemAsync("authToken", loginResult.Data.Token);
            await _sessionStorage.SetItemAsync( "BearerToken",loginResult.Data.Token);
            // The injected provider must be a CustomAuthenticationStateProvider, or this cast
            // throws. Both tokens are stored before this call.
            await ((CustomAuthenticationStateProvider)_authenticationStateProvider).MarkUserAsAuthenticatedAsync(loginModel.Email);
            return loginResult;
        }
        public async Task Logout()
        {
            await ((CustomAuthenticationStateProvider)_authenticationStateProvider).MarkUserAsLoggedOutAsync();
            // ClearAsync empties the entire local and session stores, not just the token keys
            // written by Login.
            await _localStorage.ClearAsync();
            await _sessionStorage.ClearAsync();
        }
        #endregion
    }
}
