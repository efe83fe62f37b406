using AntDesign;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet;
using Fleet.Authentication;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.IdentityServices;
using Fleet.Logging;
using Fleet.Services.Implementation;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

var productEnvironment = builder.Configuration.GetSection(nameof(ProductEnvironment)).Get<ProductEnvironment>();
GlobalValues.CurrentEnv.Environment = builder.Configuration["Environment"];
builder.Services.AddFleet(productEnvironment);
builder.Logging.SetMinimumLevel(LogLevel.Warning);

await builder.Build().RunAsync();

namespace Fleet
{
    public static class FleetServices
    {
        /// <summary>
        /// The program's own registrations, shared by the start and the tests.
        /// </summary>
        public static IServiceCollection AddFleet(this IServiceCollection services, ProductEnvironment productEnvironment)
        {
            services.AddSingleton<IProductEnvironment>(productEnvironment);
            services.AddSingleton(_ => new HttpClient { BaseAddress = new Uri(productEnvironment.BaseAPIAddress) });
            services.AddBlazoredLocalStorage();
            services.AddBlazoredSessionStorage();
            services.AddAntDesign();
            services.AddLocalization();
            services.AddAuthorizationCore();
            services.AddScoped<AuthenticationStateProvider, CustomAuthenticationStateProvider>();
            services.AddSingleton<IServices, ApiServices>();
            services.AddScoped<IAuthService, AuthService>();
            services.AddScoped<IDisplayHelper, DisplayHelper>();
            services.AddScoped<IImageHelper, ImageHelper>();
            services.AddScoped<GlobalValueState>();
            services.AddScoped<CompanyStateManagement>();
            services.AddScoped<ISettingService, SettingService>();
            services.AddScoped<IBookingService, BookingService>();
            services.AddSingleton<ILoggerProvider, ApplicationLoggerProvider>();
            services.AddScoped<StateContainerService>();
            services.AddScoped<ICompanyService, CompanyService>();
            services.AddScoped<ICompanyDesignationService, CompanyDesignationService>();
            services.AddScoped<IAddressService, AddressService>();
            services.AddScoped<ICompanyAddressService, CompanyAddressService>();
            services.AddScoped<IMetaDataService, MetaDataService>();
            services.AddScoped<IRecurringFeeService, RecurringFeeService>();
            services.AddScoped<IDamageServices, DamageServices>();
            return services;
        }
    }
}
