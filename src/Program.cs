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
            services.AddScoped<ICompanyService, CompanyService>();
            services.AddScoped<IBookingAdditionalService, BookingAdditionalService>();
            services.AddScoped<ISharedBookingLinkService, SharedBookingLinkService>();
            services.AddScoped<IGarageService, GarageService>();
            services.AddScoped<ICompanyVehicleService, CompanyVehicleService>();
            services.AddScoped<IEmployeeService, EmployeeService>();
            services.AddScoped<IManagerService, ManagerService>();
            services.AddScoped<ICompanySettingService, CompanySettingService>();
            services.AddScoped<ICompanyService, CompanyService>();
            services.AddSingleton<ILoggerProvider, ApplicationLoggerProvider>();
            services.AddScoped<IMetaDataService, MetaDataService>();
            services.AddScoped<IAddressService, AddressService>();
            services.AddScoped<ICompanySettingService, CompanySettingService>();
            services.AddScoped<ICompanyService, CompanyService>();
            services.AddScoped<ICompanyAddressService, CompanyAddressService>();
            services.AddScoped<ICommunicationPreferencesService, CommunicationPreferencesService>();
            services.AddScoped<ICompanyReminderSettingService, CompanyReminderSettingService>();
            services.AddScoped<IReminderAndAlertLogService, ReminderAndAlertLogService>();
            services.AddScoped<ILogsService, LogsService>();
            services.AddScoped<IBookingCallFlowTimelineMasterService, BookingCallFlowTimelineMasterService>();
            services.AddAuthorizationCore(options => options.AddPolicy(Fleet.Security.SystemPermissions.ManageConfigurations.Read,
                policy => policy.RequireClaim("Permission", Fleet.Security.SystemPermissions.ManageConfigurations.Read)));
            return services;
        }
    }
}
