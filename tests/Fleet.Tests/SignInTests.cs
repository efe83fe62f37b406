/*
 * Signs a seeded manager in through the test context and checks the resulting user's claims, then
 * checks that a wrong password is refused without signing anyone in and that logging out leaves
 * the state unauthenticated; each test builds and disposes its own context.
 */
using Application.Models;
using Fleet.IdentityServices;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task SeedManagerSignsInWithTheClaimsThePagesRead()
        {
            using var context = new FleetTestContext();

            // SignIn yields a task whose result is itself the authentication-state task, so it is
            // awaited twice to reach the user.
            var user = (await await context.SignIn(FleetTestContext.DynamicManager)).User;

            Assert.True(user.Identity.IsAuthenticated);
            // Claim types are matched by substring, so a full claim-type URI that ends in the word
            // also matches; First throws, failing the test, when no claim matches.
            Assert.Equal("CustomerManager", user.Claims.First(claim => claim.Type.Contains("role")).Value);
            Assert.Equal("Dynamic", user.Claims.First(claim => claim.Type.Contains("CompanyPricingModel")).Value);
            Assert.False(string.IsNullOrEmpty(user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value));
            Assert.False(string.IsNullOrEmpty(user.Claims.First(claim => claim.Type.Contains("givenname")).Value));
        }

        [Fact]
        public async Task WrongPasswordIsRefusedAndNobodyIsSignedIn()
        {
            using var context = new FleetTestContext();

            // Calls the auth service directly instead of the SignIn helper so the failed result
            // itself can be inspected.
            var result = await context.Services.GetRequiredService<IAuthService>()
                .Login(new LoginRequestModel { Email = FleetTestContext.FixedManager, Password = "wrong" });
            var state = await context.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();

            Assert.False(result.Succeeded);
            Assert.NotEmpty(result.Messages);
            Assert.False(state.User.Identity.IsAuthenticated);
        }

        [Fact]
        public async Task SignOutForgetsTheUser()
        {
            using var context = new FleetTestContext();
            await await context.SignIn(FleetTestContext.FixedManager);

            await context.Services.GetRequiredService<IAuthService>().Logout();
            var state = await context.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();

            Assert.False(state.User.Identity.IsAuthenticated);
        }
    }
}
