/*
 * Starts the Blazor WebAssembly client. It mounts App at #app, reads the ProductEnvironment
 * section and the Environment key from configuration, registers the services through AddFleet,
 * sets the minimum log level to Warning and runs the host. AddFleet gives ApiServices and
 * SchwackeApiServices one HttpClient based at the product API. It also adds session and local
 * storage, Ant Design, localization, one permission policy and the page-facing services, most of
 * them scoped. Every registration must come before Build.
 */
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

// CreateDefault also loads wwwroot/appsettings.json and the file for the host environment, which
// the configuration reads below rely on.
var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
// HeadOutlet, placed after the head element, lets pages set the title and meta tags.
builder.RootComponents.Add<HeadOutlet>("head::after");

// Get returns null when the section is absent, and AddSingleton then throws ArgumentNullException
// for the null instance, so the app stops before anything renders.
var productEnvironment = builder.Configuration.GetSection(nameof(ProductEnvironment)).Get<ProductEnvironment>();
// The indexer gives null when the key is absent, which replaces the empty default.
GlobalValues.CurrentEnv.Environment = builder.Configuration["Environment"];
builder.Services.AddFleet(productEnvironment);
// Messages below Warning are dropped for every logging provider, including the one AddFleet
// registers.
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
            // This is registered as an instance, so the same object the HttpClient factory closes
            // over is the one that services receive.
            services.AddSingleton<IProductEnvironment>(productEnvironment);
            // The factory runs only when the HttpClient is first resolved, so a BaseAPIAddress
            // that is missing or not absolute fails then, not at startup. Relative urls in
            // ApiServices resolve against this address.
            services.AddSingleton(_ => new HttpClient { BaseAddress = new Uri(productEnvironment.BaseAPIAddress) });
            services.AddBlazoredLocalStorage();
            services.AddBlazoredSessionStorage();
            services.AddAntDesign();
            services.AddLocalization();
            // The policy is named after the permission string and requires a claim of type
            // "Permission" with that same value.
            services.AddAuthorizationCore(options => options.AddPolicy(Fleet.Security.SystemPermissions.ManageConfigurations.Read,
                policy => policy.RequireClaim("Permission", Fleet.Security.SystemPermissions.ManageConfigurations.Read)));
            services.AddScoped<AuthenticationStateProvider, CustomAuthenticationStateProvider>();
            // ApiServices is a singleton that shares the singleton HttpClient. It reads the bearer
            // token on each request rather than keeping it, so a newly stored token applies from
            // the next call.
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
            services.AddScoped<IManagerAddressService, ManagerAddressService>();
            services.AddScoped<IMetaDataService, MetaDataService>();
            services.AddScoped<IEmailService, EmailService>();
            services.AddScoped<IAddressService, AddressService>();
            services.AddScoped<IAspNetRolesService, AspNetRolesService>();
            services.AddScoped<IAspNetUsersService, AspNetUsersService>();
            services.AddScoped<ICompanyAddressService, CompanyAddressService>();
            services.AddScoped<ICompanyDesignationService, CompanyDesignationService>();
            // This provider is added alongside the browser console provider that CreateDefault
            // sets up, so each ILogger writes to both.
            services.AddSingleton<ILoggerProvider, ApplicationLoggerProvider>();
            services.AddScoped<ICommunicationPreferencesService, CommunicationPreferencesService>();
            services.AddScoped<ICompanyReminderSettingService, CompanyReminderSettingService>();
            services.AddScoped<IReminderAndAlertLogService, ReminderAndAlertLogService>();
            services.AddScoped<ILogsService, LogsService>();
            services.AddScoped<IBookingLeasingReturnService, BookingLeasingReturnService>();
            services.AddScoped<IBookingCallFlowTimelineMasterService, BookingCallFlowTimelineMasterService>();
            services.AddScoped<IBookingRecommendationService, BookingRecommendationService>();
            services.AddScoped<IBookingCheckListDocumentService, BookingCheckListDocumentService>();
            services.AddScoped<ICollectionDeliveryTimeSlotService, CollectionDeliveryTimeSlotService>();
            services.AddScoped<IBookingAuthorizedUserService, BookingAuthorizedUserService>();
            services.AddScoped<IGarageBookingService, GarageBookingService>();
            services.AddScoped<IDocumentsAndItemsService, DocumentsAndItemsService>();
            services.AddScoped<IReplacementMobilityService, ReplacementMobilityService>();
            services.AddScoped<IVehicleServiceBooking, VehicleServiceBooking>();
            services.AddScoped<IOrderService, OrderService>();
            services.AddScoped<IEmployeeAddressService, EmployeeAddressService>();
            services.AddScoped<IAuthorizedAddressService, AuthorizedAddressService>();
            services.AddScoped<IAppConfigurationAPICall, AppConfigurationAPICall>();
            services.AddScoped<IVehicleModelService, VehicleModelService>();
            services.AddScoped<IVehicleManufactureService, VehicleManufactureService>();
            services.AddScoped<IVehicleModelVariantService, VehicleModelVariantService>();
            services.AddScoped<IWheelHotelService, WheelHotelService>();
            services.AddScoped<ILeasingCompanyService, LeasingCompanyService>();
            services.AddScoped<IVehicleDocumentService, VehicleDocumentService>();
            services.AddScoped<IImportUserVehicleService, ImportUserVehicleService>();
            services.AddScoped<IProductOwnerService, ProductOwnerService>();
            // SchwackeApiServices gets the same HttpClient and IProductEnvironment as ApiServices,
            // but it is scoped while IServices is a singleton. Callers reach only the prefixed
            // Post through this interface.
            services.AddScoped<ISchwackeApiServices, SchwackeApiServices>();
            services.AddScoped<IProductGroupService, ProductGroupService>();
            services.AddScoped<IAccidentDamageService, AccidentDamageService>();
            services.AddScoped<ICommonService, CommonService>();
            services.AddScoped<StateContainerService>();
            services.AddScoped<IRecurringFeeService, RecurringFeeService>();
            services.AddScoped<IDamageServices, DamageServices>();
            services.AddScoped<IBookingWheelHotelAddressService, BookingWheelHotelAddressService>();
            return services;
        }
    }
}
