/*
 * Builds the side navigation tree for the signed-in user and keeps it in step with the current
 * page. On initialization it checks the device type through a JavaScript module, copies the
 * identifier, role and pricing-model claims into session storage, loads the LR booking setting,
 * then builds the menu. GetAllMenus replaces the shared menus list, and the builder methods append
 * entries to it in display order. ExpandAndColapseMenu then matches the URL against each entry's
 * SiblingUrls to pick the group to expand. Navigation events and company-state change
 * notifications rebuild the tree again.
 */
using Application.Models;
using AntDesign;
using Blazored.SessionStorage;
using Fleet.Environments;
using Fleet.Pages;
using Fleet.Resources.Shared;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using GlobalValues;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using R = Fleet.Resources.Shared.ResourceNavMenu;
using System.Net.Http;
using System.Security.Claims;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;
using Microsoft.AspNetCore.Authorization;
using Newtonsoft.Json.Linq;

namespace Fleet.Shared
{
    public class NavMenuBase : ComponentBase
    {
        private string dashboardClass = "active";
        private string bookingsClass = string.Empty;
        private string settingsClass = string.Empty;
        /// <summary>
        /// Replaced on each rebuild with a one-element list holding the top-level entry chosen for
        /// expansion, or null when none matched.
        /// </summary>
        public IEnumerable<object> ExpandedItems { get; set; } = new List<TreeViewModel>();
        public IEnumerable<object> SelectedItems { get; set; } = new List<TreeViewModel>();
        /// <summary>
        /// Holds the most recent tree returned by GetAllMenus, or an empty list when that build
        /// failed.
        /// </summary>
        protected List<TreeViewModel> treeViewModel { get; set; } = new List<TreeViewModel>();
        /// <summary>
        /// Holds the text of the parent of the entry that matched the current URL; SubMenu holds
        /// that entry's own text. Only ExpandAndColapseMenu sets them and nothing clears them, so a
        /// URL with no match keeps the previous values.
        /// </summary>
        private string MainMenu = string.Empty;
        private string SubMenu = string.Empty;
        /// <summary>
        /// Role claim value, reloaded from session storage before every build. Only
        /// "customermanager", in any letter case, unlocks the Admin, Reports and Legal Documents
        /// groups.
        /// </summary>
        private string UserRole = string.Empty;
        [Parameter]
        public virtual string CssClass { get; set; } = "nav-link active";
        [Inject]
        public IServices ApiServices { get; set; } = default!;
        [Inject]
        public IJSRuntime JsRuntime { get; set; } = default!;
        [Inject]
        public NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        IProductEnvironment ProductEnvironment { get; set; } = default!;
        [Inject]
        public CompanyStateManagement companyStateManagement { get; set; }
        [Inject]
        IBookingService BookingService { get; set; } = default!;
        [Inject]
        IStringLocalizer<R> localizer { get; set; } = default!;
        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationState { get; set; } = default!;
        [Inject]
        ISessionStorageService SessionStorage { get; set; } = default!;
        /// <summary>
        /// Working list the builder methods append to. GetAllMenus gives it a new list before each
        /// build, so entries never pile up across rebuilds.
        /// </summary>
        private List<TreeViewModel> menus { get; set; } = new List<TreeViewModel>();

        protected string CompanyLogo = string.Empty;
        /// <summary>
        /// True keeps sub-navigation open. It starts false on devices the script reports as mobile,
        /// and DisplayHideMenu flips it.
        /// </summary>
        protected bool expandSubNav = true;
        protected string mobileMenu = string.Empty;
        private ClaimsPrincipal user { get; set; } = default!;
        /// <summary>
        /// Filled by GetGenerateSingleInvoice; Admin reads its GenerateSingleInvoice flag to decide
        /// on the invoices entry.
        /// </summary>
        protected DashboardModel DashboardModel = new DashboardModel();
        private readonly string pageName = "NavMenu";
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Pricing model claim; "Dynamic" and "Fixed" select different Admin entries and the
        /// reports group. It is set only during initialization, so every rebuild uses the value
        /// from first load.
        /// </summary>
        private string PricingModel = string.Empty;
        /// <summary>
        /// One shared request descriptor; each call sets PageName and ActionName on this instance
        /// before sending it.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        private bool GenerateSingleInvoice;
        protected TelerikPanelBar PanelBarRef;
        private bool mobile { get; set; }
        private IJSObjectReference jsObjectReference { get; set; }
        [Inject]
        public ISettingService ApiSettingService { get; set; } = default!;
        /// <summary>
        /// Read by FleetOperations; stays false unless the setting loads and parses as true.
        /// </summary>
        private bool EnableLrBookingMenu = false;
        protected override async Task OnInitializedAsync()
        {
            // Imports the script module and asks its isDevice function whether this is a mobile
            // device; this runs before the authentication check.
            jsObjectReference = await JsRuntime.InvokeAsync<IJSObjectReference>("import", "/JScript.js");
            mobile = await jsObjectReference.InvokeAsync<bool>("isDevice");
            if (mobile)
            {
                expandSubNav = false;
            }
            // Subscribed before the authentication check, so RefreshMe is attached for every
            // visitor.
            companyStateManagement.OnChangeRefreshAction += RefreshMe;
            user = (await AuthenticationState).User;
            // For a non-null principal, Identity is taken as non-null. Users who are not
            // authenticated go to the root page without a forced reload.
            if (user != null && user.Identity!.IsAuthenticated)
            {
                if (user.Identity.IsAuthenticated)
                {
                    // Claim types are matched by substring, so long URI claim types ending in the
                    // searched word also match; when several claims match, the first one is used.
                    if (user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                        // Kept in session storage; GetAllCareMenu reads UserRole back from there,
                        // not from the field.
                        await SessionStorage.SetItemAsync<string>("AspNetUserId", AspNetUserId);
                    }
                    if (user.Claims.Where(claim => claim.Type.Contains("role")).Any())
                    {
                        UserRole = user.Claims.Where(claim => claim.Type.Contains("role")).First().Value;
                        await SessionStorage.SetItemAsync<string>("UserRole", UserRole);
                    }
                    if (user.Claims.Where(claim => claim.Type.Contains("CompanyPricingModel")).Any())
                    {
                        PricingModel = user.Claims.Where(claim => claim.Type.Contains("CompanyPricingModel")).First().Value;
                        await SessionStorage.SetItemAsync<string>("PricingModel", PricingModel);
                    }
                    // Order matters: the LR booking flag must be loaded before GetAllCareMenu,
                    // because FleetOperations reads it during the build.
                    await ShowHideLrBookingMenu();
                    await GetAllCareMenu();
                    // Subscribed only after the first build; from then on each navigation triggers
                    // a rebuild that moves the expanded group.
                    NavigationManager.LocationChanged += LocationChanged;
                }
            }
            else
            {
                NavigationManager.NavigateTo("/", replace: false, forceLoad: false);
            }




        }

        /// <summary>
        /// Asks the setting service for EnableLrBookingMenu as a string and parses it with
        /// Convert.ToBoolean, so "True" and "true" both turn the entry on. A failed result leaves
        /// the flag as it was. A null or non-boolean value throws, and the catch also leaves it
        /// unchanged.
        /// </summary>
        public async Task ShowHideLrBookingMenu()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "Get";
                var result = await ApiSettingService.GetSettingValue<string>(baseModel, "EnableLrBookingMenu");
                if (result.Succeeded)
                {                
                    EnableLrBookingMenu = Convert.ToBoolean(result.Data.ToLower());                    
                }
            }
            catch (Exception ex)
            {
              
            }
        }

        /// <summary>
        /// Fetches the dashboard model for the current user id and stores response.Data as it
        /// comes. Exceptions reach GetAllCareMenu, whose catch then ends that rebuild.
        /// </summary>
        private async Task GetGenerateSingleInvoice()
        {
            baseModel.PageName = pageName;
            baseModel.ActionName = "Get";
            var response = await BookingService.GetById<DashboardModel>(baseModel, AspNetUserId);
            DashboardModel = response.Data;

        }

        /// <summary>
        /// Handler for company state changes. It rebuilds the tree, rebinds the panel bar so it
        /// reads the new data, then asks for a re-render.
        /// </summary>
        private async void RefreshMe()
        {
            await GetAllCareMenu();
            PanelBarRef.Rebind();
            StateHasChanged();
        }
        /// <summary>
        /// Rebuilds on every navigation so the expanded group follows the new URL.
        /// </summary>
        private async void LocationChanged(object sender, LocationChangedEventArgs e)
        {
            await GetAllCareMenu();
        }
        /// <summary>
        /// Toggles sub-navigation and sets the mobileMenu CSS class name used by the markup.
        /// </summary>
        protected async Task DisplayHideMenu()
        {
            expandSubNav = !expandSubNav;
            mobileMenu = "mobileMenu";
        }
        /// <summary>
        /// Rebuild sequence: dashboard data first because Admin needs it, then the role from
        /// session storage, then the tree, then the expanded group from the MainMenu value
        /// GetAllMenus has just set. An exception from the data or storage calls ends the rebuild
        /// and leaves the previous tree and expansion in place.
        /// </summary>
        public async Task GetAllCareMenu()
        {
            try
            {
                await GetGenerateSingleInvoice();
                string UserRole = await SessionStorage.GetItemAsync<string>("UserRole");
                this.UserRole = UserRole;

                treeViewModel = new List<TreeViewModel>();
                treeViewModel = GetAllMenus();

                // Wraps the first top-level entry whose Text equals MainMenu; if none matches, the
                // list holds a single null.
                ExpandedItems = new List<object>
                {
                    treeViewModel?.Where(x => x.Text == MainMenu)?.FirstOrDefault()
                };
            }
            catch (Exception ex)
            {
            }


        }
        /// <summary>
        /// Builds a fresh list. Dashboard and Fleet Operations are added for every user. Only for
        /// role customermanager (case-insensitive) come Admin, then Reports when pricing is
        /// Dynamic, then Legal Documents. The call order sets the display order and puts each
        /// group's parent before its children. On any exception an empty list is returned.
        /// </summary>
        public List<TreeViewModel> GetAllMenus()
        {
            try
            {

                // The URI is read before building, so ExpandAndColapseMenu compares against the
                // page being shown.
                string uri = NavigationManager.Uri.ToString();

                menus = new List<TreeViewModel>();
                DashbordMenu();
                FleetOperations();
                if (!string.IsNullOrEmpty(UserRole))
                {
                   
                    if (UserRole.ToLower() == "customermanager")
                    {
                        Admin();
                      
                        if (PricingModel == "Dynamic")
                        {
                            CompanyClientsReportMenu();
                        }
                        LegalDocuments();

                    }
                }
                ExpandAndColapseMenu(uri);

                return menus;
            }
            catch (Exception ex)
            {
                return new List<TreeViewModel>();
            }
        }
        /// <summary>
        /// For each entry, checks whether the full URI contains any of its SiblingUrls as a
        /// substring. On a hit, SubMenu takes the entry's text and MainMenu the text of its parent.
        /// Later hits overwrite earlier ones, so the last match in list order decides. A top-level
        /// entry has ParentId null, which GetValueOrDefault turns into 0; no entry uses Id 0, so
        /// MainMenu becomes null. Example: for .../vehicles-tab only Id 40 matches, its ParentId 3
        /// is Admin, so MainMenu becomes Admin's text and SubMenu the vehicle information text.
        /// </summary>
        private void ExpandAndColapseMenu(string uri)
        {
            menus.ForEach(item =>
            {
                if (item.SiblingUrls.Any())
                {
                    item.SiblingUrls.ForEach(s =>
                    {
                        if (uri.Contains(s))
                        {
                            int ParentId = item.ParentId.GetValueOrDefault();
                            SubMenu = item.Text;
                            MainMenu = menus.Where(x => x.Id == ParentId).FirstOrDefault()?.Text;
                        }

                    });
                }
            });
        }
        /// <summary>
        /// Single top-level link to /dashboard with no children.
        /// </summary>
        protected void DashbordMenu()
        {
            menus.Add(new TreeViewModel()
            {
                Id = 1,
                Text = localizer["dashboard"],
                HasChildren = false,
                ParentId = null,
                Type = "Category",
                Url = "/dashboard",
                SiblingUrls = new List<string> { "dashboard" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/dashboard.svg",

            }); ;
        }

        /// <summary>
        /// Adds the Fleet Operations group (Id 2). Its children are Bookings, the leasing return
        /// booking entry when EnableLrBookingMenu is set, and Booking Shortcuts in the dev, qa, uat
        /// and biz environments only. Each child points to the group through ParentId 2.
        /// </summary>
        protected void FleetOperations()
        {
            menus.Add(new TreeViewModel()
            {
                Id = 2,
                Text = localizer["fleetOperations"],
                HasChildren = true,
                ParentId = null,
                Type = "Category",
                SiblingUrls = new List<string> { "dashboard" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/fleet-operation.svg",

            });
            // Any URI containing "bookings" counts as a hit for this entry in
            // ExpandAndColapseMenu.
            menus.Add(new TreeViewModel()
            {
                Id = 20,
                Text = localizer["bookings"],
                HasChildren = false,
                ParentId = 2,
                Url = "/bookings",
                Type = "Category",
                SiblingUrls = new List<string> { "bookings" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/bookings.svg",

            }); ;

            if(EnableLrBookingMenu == true)
            {
                menus.Add(new TreeViewModel()
                { 
                    Id = 20,
                    Text = localizer["leasingReturnBooking"],
                    HasChildren = false,
                    ParentId = 2,
                    Url = "/leasingReturnBooking",
                    Type = "Category",
                    SiblingUrls = new List<string> { "leasingReturnBookings" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/bookings.svg",
                }); ;
            }

            // Environment names are compared with case-sensitive Equals, so "Dev" would not match.
            if (CurrentEnv.Environment.Equals("dev") || CurrentEnv.Environment.Equals("qa") || CurrentEnv.Environment.Equals("uat") || CurrentEnv.Environment.Equals("biz"))
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 21,
                    Text = localizer["bookingShortcuts"],
                    HasChildren = false,
                    ParentId = 2,
                    Url = "/BookingShortcut",
                    Type = "Category",
                    SiblingUrls = new List<string> { "bookingShortcuts" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/booking-shortcut.svg",

                });
            }
        }
        /// <summary>
        /// Adds the Admin group (Id 3) and its children, each with ParentId 3. Several entries
        /// depend on PricingModel: car policy, invoices and my clients only for Dynamic, and
        /// settings and approvals only for Fixed; an empty or other value gets neither set. Damage
        /// appears only in dev and qa, and recurring fee invoice everywhere except prod.
        /// </summary>
        public void Admin()
        {
            menus.Add(new TreeViewModel()
            {
                Id = 3,
                Text = localizer["admin"],
                HasChildren = true,
                ParentId = null,
                Type = "Category",
                SiblingUrls = new List<string> { "bookings" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/admin.svg",

            });
            if (PricingModel == "Dynamic")
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 30,
                    Text = localizer["car-policy"],
                    HasChildren = false,
                    ParentId = 3,
                    Url = "/car-policy-tab",
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "car-policy-tab" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/car-policy.svg",

                });
            }
            menus.Add(new TreeViewModel()
            {
                Id = 31,
                Text = localizer["archive"],
                HasChildren = false,
                ParentId = 3,
                Url = "/MessagesTab",
                Type = "Category",
                SiblingUrls = new List<string> { "archive" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/communication-archive.svg",

            });

            menus.Add(new TreeViewModel()
            {
                Id = 32,
                Text = localizer["communicationpreference"],
                HasChildren = false,
                ParentId = 3,
                Url = "/communication-preference",
                Type = "Category",
                SiblingUrls = new List<string> { "communication-preference" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/communication-prefrence.svg",

            });
            menus.Add(new TreeViewModel()
            {
                Id = 33,
                Text = localizer["companyinformation"],
                HasChildren = false,
                ParentId = 3,
                Url = "/company",
                Type = "Category",
                SiblingUrls = new List<string> { "CompanyInformation" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/company-info.svg",
            }); ;

            if (PricingModel == "Fixed")
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 34,
                    Text = localizer["sttingsandapprovalpolicies"],
                    HasChildren = false,
                    ParentId = 3,
                    Url = "/settings-and-approvals",
                    Type = "Category",
                    SiblingUrls = new List<string> { "settings-and-approvals" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/settings-policies.svg",
                }); ;

            }
            menus.Add(new TreeViewModel()
            {
                Id = 35,
                Text = localizer["costcenter"],
                HasChildren = false,
                ParentId = 3,
                Url = "/cost-center-list",
                Type = "Category",
                SiblingUrls = new List<string> { "CostCenter" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/cost-center.svg",
            }); ;
            // Only dev and qa, a narrower set than the booking shortcuts check.
            if (CurrentEnv.Environment.Equals("dev") || CurrentEnv.Environment.Equals("qa"))
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 35,
                    Text = localizer["damage"],
                    HasChildren = false,
                    ParentId = 3,
                    Url = "/damageservice",
                    Type = "Category",
                    SiblingUrls = new List<string> { "damageservice" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/damage.svg",
                }); ;
            }
            // The invoices entry needs Dynamic pricing and a dashboard whose GenerateSingleInvoice
            // is explicitly false; null or true hides it.
            if (PricingModel == "Dynamic")
            {
                if (DashboardModel != null)
                {
                    if (DashboardModel.GenerateSingleInvoice != null)
                    {
                        if (DashboardModel.GenerateSingleInvoice == false)
                        {
                            menus.Add(new TreeViewModel()
                            {
                                Id = 36,
                                Text = localizer["invoices"],
                                HasChildren = false,
                                ParentId = 3,
                                Url = "/compnay-client-invoices",
                                Type = "Category",
                                SiblingUrls = new List<string> { "compnay-client-invoices" },
                                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/invoice.svg",
                            });
                        }
                    }
                }
            }
            menus.Add(new TreeViewModel()
            {
                Id = 37,
                Text = localizer["leasingcompany"],
                HasChildren = false,
                ParentId = 3,
                Url = "/leasing-company",
                Type = "Category",
                SiblingUrls = new List<string> { "leasing-company" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/leasing-company.svg",

            });
            // Lists three paths, so the list, tab and edit client pages all count as hits for this
            // entry in ExpandAndColapseMenu.
            if (PricingModel == "Dynamic")
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 38,
                    Text = localizer["my-clients"],
                    HasChildren = false,
                    ParentId = 3,
                    Url = "/compnay-client-list",
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "company-client-tab", "compnay-client-list", "edit-company-client" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/my-client.svg",

                });
            }
            menus.Add(new TreeViewModel()
            {
                Id = 39,
                Text = localizer["employeeinformation"],
                HasChildren = false,
                ParentId = 3,
                Url = "/employees-tab",
                Type = "Category",
                SiblingUrls = new List<string> { "employee-information" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/manage-employees.svg",

            });
            menus.Add(new TreeViewModel()
            {
                Id = 40,
                Text = localizer["vehicleinformation"],
                HasChildren = false,
                ParentId = 3,
                Url = "/vehicles-tab",
                Type = "Category",
                SiblingUrls = new List<string> { "vehicles-tab" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/manage-vehicle.svg",
            });
            menus.Add(new TreeViewModel()
            {
                Id = 41,
                Text = localizer["my-manager"],
                HasChildren = false,
                ParentId = 3,
                Url = "/manager-list",
                Type = "Category",
                SiblingUrls = new List<string> { "manager-list" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/my-managers.svg",

            }); ;
            menus.Add(new TreeViewModel()
            {
                Id = 42,
                Text = localizer["profile"],
                HasChildren = false,
                ParentId = 3,
                Url = "/profile",
                Type = "Category",
                SiblingUrls = new List<string> { "personal-profile-section" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/my-profile.svg",

            });
            menus.Add(new TreeViewModel()
            {
                Id = 43,
                Text = localizer["myvehicles"],
                HasChildren = false,
                ParentId = 3,
                Url = "/myvehicles",
                Type = "Category",
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/my-vehicle.svg",
            });
            // The reminder URL depends on pricing: Fixed goes to /reminders, and anything else,
            // including an empty model, goes to /client-reminders-settings.
            menus.Add(new TreeViewModel()
            {
                Id = 44,
                Text =localizer["reminder"],
                HasChildren = false,
                ParentId = 3,
                Url = PricingModel == "Fixed" ? "/reminders" : "/client-reminders-settings",
                Type = "Category",
                SiblingUrls = new List<string> { "reminders" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/reminder.svg",

            });
            // Shown in every environment except prod.
            if(!CurrentEnv.Environment.Equals("prod"))
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 45,
                    Text = localizer["recurringFeeInvoice"],
                    HasChildren = false,
                    ParentId = 3,
                    Url = "/recurringfeeinvoice",
                    Type = "Category",
                    SiblingUrls = new List<string> { "recurringfeeinvoice" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/invoice-recurring-free.svg",
                });
            }
        }
        /// <summary>
        /// Adds the Legal Documents group (Id 4) with one child, binding documents, linked by
        /// ParentId 4.
        /// </summary>
        public void LegalDocuments()
        { 
            menus.Add(new TreeViewModel()
            {
                Id = 4,
                Text = localizer["LegalDocuments"],
                HasChildren = true,
                ParentId = null,
                Type = "Category",
                SiblingUrls = new List<string> { "personal-profile-section" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/legal-document.svg",

            }); ;
            menus.Add(new TreeViewModel()
            {
                Id = 51,
                Text = localizer["bindingDocuments"],
                HasChildren = false,
                ParentId = 4,
                Url = "/bindingdocumentlist",
                Type = "Category",
                SiblingUrls = new List<string> { "bindingdocumentlist" },
                MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/contractual-documents.svg",

            }); ;
        }
        /// <summary>
        /// Adds the Reports group (Id 5) and its three children (Ids 61 to 63, ParentId 5) only
        /// when PricingModel is Dynamic; otherwise it adds nothing. The group lists the same
        /// SiblingUrls as my clients and is added after it, so on those pages its match is the
        /// later one.
        /// </summary>
        public void CompanyClientsReportMenu()
        {
            if (PricingModel == "Dynamic")
            {
                menus.Add(new TreeViewModel()
                {
                    Id = 5,
                    Text = localizer["reports"],
                    HasChildren = true,
                    ParentId = null,
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "company-client-tab", "compnay-client-list", "edit-company-client" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/reports.svg",
                });
                menus.Add(new TreeViewModel()
                {
                    Id = 61,
                    Text = localizer["UpcomingServiceReminder"],
                    HasChildren = false,
                    ParentId = 5,
                    Url = "/client-upcoming-service-reminder",
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "UpcomingServiceReminder" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/upcoming-services.svg",
                });
                menus.Add(new TreeViewModel()
                {
                    Id = 62,
                    Text = localizer["EmployeeLicenceExpiry"],
                    HasChildren = false,
                    ParentId = 5,
                    Url = "/client-employee-licence-expiry",
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "EmployeeLicenceExpiry" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/employee-license-expiry.svg",
                });

                menus.Add(new TreeViewModel()
                {
                    Id = 63,
                    Text = localizer["VehicleContractExpiry"],
                    HasChildren = false,
                    ParentId = 5,
                    Url = "/client-vehicle-contract-expiry",
                    Icon = "bx bx-calendar-check",
                    Type = "Category",
                    CssClass = string.Empty,
                    SiblingUrls = new List<string> { "VehicleContractExpiry" },
                    MyImageUrl = ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/vehicle-contract-expiry.svg",

                });
            }
        }

    }
}
