extern alias FleetApi;
using Bunit;
using Xunit;
using Fleet;
using Fleet.Environments;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

// The pages wait on renders and the in-process API; run one test at a time so that a busy machine cannot starve them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fleet.Tests
{
    /// <summary>
    /// A bUnit context with the program's own registrations, their HttpClient pointed at stubs/FleetApi hosted
    /// in-process, and the browser's storage kept in memory.
    /// </summary>
    public class FleetTestContext : BunitContext
    {
        public const string DynamicManager = "manager.dynamic@fleet.test";
        public const string FixedManager = "manager.fixed@fleet.test";
        public const string Password = "Fleet#2026";

        /// <summary>
        /// Each context hosts its own instance of stubs/FleetApi, and Dispose shuts it down, so no
        /// test reads another test's stored rows.
        /// </summary>
        private readonly WebApplicationFactory<FleetApi::Program> _api = new WebApplicationFactory<FleetApi::Program>();

        public FleetTestContext()
        {
            Services.AddFleet(new ProductEnvironment { BaseAPIAddress = "http://127.0.0.1:5080/", AzureBlobStorageBaseUrl = "http://127.0.0.1:5080/blob" });
            // Registered after AddFleet so that, when HttpClient is registered more than once, the
            // container resolves this client to the in-process host.
            Services.AddSingleton(_ => _api.CreateClient());
            Services.AddSingleton<IJSRuntime>(new BrowserStorage());
        }

        /// <summary>
        /// The state task is returned unawaited so callers can pass it on as the cascading
        /// Task&lt;AuthenticationState&gt; that components expect.
        /// </summary>
        public async Task<Task<AuthenticationState>> SignIn(string email)
        {
            await Services.GetRequiredService<IdentityServices.IAuthService>().Login(new Application.Models.LoginRequestModel { Email = email, Password = Password });
            return Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        }

        protected override void Dispose(bool disposing)
        {
            // The host is shut down before the bUnit context itself is disposed.
            _api.Dispose();
            base.Dispose(disposing);
        }
    }
}
