/*
 * Shows a company's fleet managers in a Telerik grid, and switches to a Managers editor when a
 * manager is added or edited. The company id is read from session storage. The grid's OnRead event
 * calls ReadItems, which calls Load to fetch managers through ManagerService and then the company
 * address. Row actions do one of three things: set isVisible to open the editor, show the
 * DeleteConfirm dialog whose answer reaches DeletUserResponse, or post a welcome-email or
 * password-reset request. The shared ViewModel holds the rows, paging values, the loader flag and
 * the grid reference. Most handlers catch exceptions, log them and show a notification instead of
 * rethrowing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fleet.Environments;
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.Shared;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource.Extensions;
using Telerik.FontIcons;
using Fleet.StateManagement;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// All of the page's markup comes from the BuildRenderTree override at the end of this class.
    /// </summary>
    [Route("/manager-list")]
    public class ManagerList:ComponentBase
    {

        [Inject] private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IAspNetUsersService  AspNetUsersService { get; set; }
        [Inject] private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject] private IEmailService EmailService { get; set; }

        [Inject] private ISessionStorageService SessionStorage { get; set; }

        [Inject] private ILocalStorageService LocalStorage { get; set; }

        [Inject] public ILogger<ManagerList> Logger { get; set; }

        /// <summary>
        /// Injects the same resource type as locCommon. It is the one handed to DisplayHelper and
        /// used for notification texts.
        /// </summary>
        [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        /// <summary>
        /// Supplies NotificationComponent, through which every success, validation and error
        /// message is shown.
        /// </summary>
        [Inject] public GlobalValueState ValueContainer { get; set; }
        /// <summary>
        /// Built in OnInitializedAsync. Every catch block calls it to build the error message, so
        /// it must exist before any handler can fail.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }


        private string CompanyName = string.Empty;
        /// <summary>
        /// Read from session storage at start-up and again on each Load. AddEditManagerAsync also
        /// overwrites it with the value it is passed.
        /// </summary>
        public int CompanyId { get; set; }
        public string ManagerAspNetUserId { get; set; }
        /// <summary>
        /// Switches the whole view: false renders the breadcrumb, heading and grid, and true
        /// renders the Managers editor in their place.
        /// </summary>
        public bool isVisible { get; set; }
        /// <summary>
        /// Holds the grid rows, TotalRecord, PageNumber and PageSize, the Loader flag, the grid
        /// reference and the request models for email and password reset.
        /// </summary>
        private ManagerListView ViewModel = new ManagerListView();
        string pageName = "ManagerList";
        /// <summary>
        /// Shared by Load, AddEditManagerAsync and GetCompanyAddress. Each sets PageName and
        /// ActionName just before its own service call, so the values always describe the latest
        /// request.
        /// </summary>
        BaseModel baseModel = new BaseModel();
        private bool  IsButtonDisabled;

        public bool IsDeleteConfirmDialogVisible { get; set; }

        /// <summary>
        /// Holds the row chosen in Delete until the confirm dialog answers in DeletUserResponse.
        /// </summary>
        private FleetManagerModel deleteManagerObject { get; set; }
        /// <summary>
        /// Starts as an empty callback. Delete points it at DeletUserResponse, and BuildRenderTree
        /// passes it to DeleteConfirm.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }



        #region Override Methods
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Gives GridRef an instance before the first render. After rendering, the
                // component reference capture in BuildRenderTree replaces it with the live grid.
                ViewModel.GridRef = new TelerikGrid<FleetManagerModel>();
                // Created before the awaited storage reads, so the catch block below can still
                // build its message if a read throws.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                StaticData.LoadCountryCodes(ViewModel.CountyCodes);
                // The company name comes from local storage, but the company id comes from session
                // storage.
                CompanyName = await LocalStorage.GetItemAsync<string>("CompanyName");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                
            }
            catch (Exception ex)
            {
                // Logs the company id as it stood when the failure happened. This is zero if the
                // session read itself failed.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId = CompanyId }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }



        #endregion

        #region Method
        
            public async Task Load()
        {
            try
            {
                // Makes BuildRenderTree draw the Loading overlay. The finally block clears it
                // whether the request succeeds or fails.
                ViewModel.Loader = true;

                // Collect Extra Info that you want to sent to server
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(Load);

                // Re-reads the id on every load, so the list follows the session value rather than
                // any id passed to AddEditManagerAsync.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                // Fetches one page, using ViewModel.PageNumber and ViewModel.PageSize. ReadItems
                // sets both before calling, and TotalCount becomes the grid's total for paging.
                PaginatedResult<FleetManagerModel> response = await ManagerService.GetByCompanyId<FleetManagerModel>(baseModel, CompanyId.ToString(),ViewModel.PageNumber,ViewModel.PageSize);
                ViewModel.GetAllManagerResponse = response.Data;
                ViewModel.TotalRecord = response.TotalCount;
                // Runs only after the managers have loaded. Its own try/catch keeps an address
                // failure from discarding the rows already stored.
                await GetCompanyAddress();

                
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(other: new { CompanyId = CompanyId, GetAllManagerResponse = ViewModel.GetAllManagerResponse }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
               // Runs even after an exception, so the overlay cannot stay on screen.
               ViewModel.Loader = false;
               
            }
        }

        /// <summary>
        /// Only opens the confirmation. The actual deletion happens in DeletUserResponse once the
        /// dialog reports the user's choice.
        /// </summary>
        public async Task Delete(FleetManagerModel deleteObject)
        {
            try
            {
                // The chosen row is kept in a field because the dialog answer arrives later, in a
                // separate call.
                deleteManagerObject = deleteObject;
                IsDeleteConfirmDialogVisible = true;
                // Binds the dialog's answer to DeletUserResponse on this component, so Blazor
                // re-renders the page after the callback runs.
                UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
                // Forces a render now, so DeleteConfirm receives Visible = true and the new
                // callback.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Delete), JsonHelper.ToJson(new { CompanyId = CompanyId, deleteManagerObject = deleteManagerObject }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                // Hides the dialog for both answers. A false answer only closes the dialog and
                // changes nothing else.
                IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    // Loaders
                    ViewModel.Loader = true;
                    deleteManagerObject.PageName = pageName;
                    deleteManagerObject.ActionName = nameof(Delete);

                    // Deletes by the row's AspnetUserId, passing the row itself as the request
                    // model that now carries PageName and ActionName.
                    IResult<string> response = await ManagerService.Delete<string>(deleteManagerObject, deleteManagerObject.AspnetUserId);

                    if (response.Succeeded)
                    {
                        ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(response, LocalizerComman["Manager"]));
                        // Makes the grid fire OnRead again. ReadItems then reloads the page
                        // without the deleted manager.
                        ViewModel.GridRef.Rebind();

                    }
                    else
                    {
                        // Shows the first server message when there is one. Otherwise it falls
                        // back to DisplayHelper's generic delete message.
                        if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        {
                            ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                        }
                        else
                        {
                            ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(response, LocalizerComman["Manager"]));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), JsonHelper.ToJson(other: new { CompanyId = CompanyId, deleteManagerObject = deleteManagerObject }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Both flags are reset for every answer, including a cancel, where Loader was
                // never set.
                IsButtonDisabled = false;
                ViewModel.Loader = false;
            }

        }
        public void Navigate(string url)
        {
            // Navigates inside the running app without a full page reload, and adds a history
            // entry instead of replacing the current one.
            NavigationManager.NavigateTo(url, forceLoad: false, false);
        }

        public void Dispose()
        {
            // Detaches StateHasChanged from the shared state's change event.
            ValueContainer.OnChange -= StateHasChanged;
        }

        /// <summary>
        /// Opens the editor: an empty id or "0" means a new manager, and any other value loads that
        /// manager first.
        /// </summary>
        public async Task AddEditManagerAsync(int companyId, string aspnetUserId)
        {
            try
            {

                // Set before the awaits. The editor replaces the grid on the next render even
                // while the record is still loading.
                isVisible = true;
                CompanyId = companyId;
                ManagerAspNetUserId = aspnetUserId;
                ViewModel.Loader = true;
                // Collect Extra Info that you want to sent to server
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(AddEditManagerAsync);

                // Both null/empty and the literal "0" count as a new record.
                if (!String.IsNullOrEmpty(ManagerAspNetUserId) && ManagerAspNetUserId != "0")
                {
                    IResult<FleetManagerModel> response = await ManagerService.GetById<FleetManagerModel>(baseModel, ManagerAspNetUserId);
                    // Get the related record

                    ViewModel.FleetManager = response.Data;
                    var additionalPhone = ViewModel.FleetManager.AdditionalPhoneNumber?.Trim();
                    // Trims the numbers and drops their first two characters before editing. For
                    // example, " 911234567890 " becomes "1234567890". A trimmed value shorter than
                    // two characters, or a null, is kept as it is.
                    ViewModel.FleetManager.AdditionalPhoneNumber = additionalPhone != null && additionalPhone.Length >= 2 ? additionalPhone.Substring(2) : additionalPhone;
                    var mobile = ViewModel.FleetManager.Mobile?.Trim();
                    ViewModel.FleetManager.Mobile = mobile != null && mobile.Length >= 2 ? mobile.Substring(2) : mobile;

                }
                else
                {
                    // New record
                   
                    ViewModel.FleetManager = new();
                }

             
               
               
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddEditManagerAsync), JsonHelper.ToJson(other: new { CompanyId = CompanyId, aspnetUserId = aspnetUserId, FleetManager = ViewModel.FleetManager}));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the overlay even when GetById throws.
                ViewModel.Loader = false;
            }
        }



        public async Task GetCompanyAddress()
        {
            try
            {
                // Collect Extra Info that you want to sent to server
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetCompanyAddress);
                // Skips the address call unless CompanyId is greater than
                // ApplicationConstants.Zero, for example when session storage held no id.
                if (CompanyId > ApplicationConstants.Zero)
                {
                    // Stores the returned address data in the view model. The exact call follows
                    // the `ById` name, which is kept as it stands.
                    PaginatedResult<CompanyAddressModel> response = await CompanyAddressService.ById<CompanyAddressModel>(baseModel, CompanyId);
                    ViewModel.CompanyAddresssInformation = response.Data;
               
                }
               
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCompanyAddress), JsonHelper.ToJson(other: new { CompanyId = CompanyId, CompanyAddresssInformation = ViewModel.CompanyAddresssInformation }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }


         /// <summary>
         /// Reached from the reset item in each row's split button, which passes that row's
         /// manager.
         /// </summary>
         private async Task SendResetPasswordLink(FleetManagerModel ManagerUser)
        {
            try
            {
                ViewModel.Loader = true;
                // ViewModel.ForgotPassword is a single shared request object. Each call overwrites
                // its email, app name and company id before posting it.
                ViewModel.ForgotPassword.PageName = pageName;
                ViewModel.ForgotPassword.ActionName = "Post";

                //set email
                ViewModel.ForgotPassword.Email = ManagerUser.Email;

                //set app name
                ViewModel.ForgotPassword.AppName = "Fleet";

                // set company id

                ViewModel.ForgotPassword.CompanyId = ManagerUser.CompanyId;

                // Uses the manager's own CompanyId, not the page's CompanyId field.
                IResult<bool> response = await AspNetUsersService.ResetPasswordPost<bool>(ViewModel.ForgotPassword);

                if (response.Succeeded)
                {

                    // The success notice closes by itself after
                    // ApplicationConstants.TwoThousandFiveHundred.
                    ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = LocalizerComman["ResetPasswordEmailhasbeensenttotheuser"], ThemeColor = "success", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                }
                else
                {
                    
                    // On failure, it shows the first server message when the service returned any.
                    // Otherwise it shows a localized generic error.
                    if (response != null && !response.Succeeded && response.Messages.Count > ApplicationConstants.Zero)
                    {
                        ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = response.Messages[ApplicationConstants.ZeroValue], ThemeColor = "error", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                    }
                    else
                    {
                        ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = LocalizerComman["Somethingwentwrongwhileforgotpassword"], ThemeColor = "error", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                    }

                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SendResetPasswordLink), JsonHelper.ToJson(other: new { CompanyId = CompanyId, ForgotPassword = ViewModel.ForgotPassword}));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }


        /// <summary>
        /// Reached from the welcome-email item in each row's split button.
        /// </summary>
        private async Task SendWelcomeEmail(FleetManagerModel ManagerUser)
        {
            try
            {
                ViewModel.Loader = true;
                // Like ForgotPassword, ViewModel.ResendWelcomeEmail is reused and refilled for
                // every request.
                ViewModel.ResendWelcomeEmail.PageName = pageName;
                ViewModel.ResendWelcomeEmail.ActionName = "Post";
                //set Asp Net Userid
                ViewModel.ResendWelcomeEmail.AspNetUserId = ManagerUser.AspnetUserId;

                //set app type
                ViewModel.ResendWelcomeEmail.ApplicationType = "Fleet";

                // Identifies the manager only by AspnetUserId, with the application type fixed to
                // "Fleet".
                IResult<string> response = await EmailService.WelcomeEamil<string>(ViewModel.ResendWelcomeEmail);

                if (response.Succeeded)
                {
                    ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = LocalizerComman["Welcomeemailhasbeensentsuccessfullytouser"], ThemeColor = "success", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                }
                else
                {
                    // Uses the same fallback rule as the reset request: the first server message
                    // if present, otherwise a localized generic error.
                    if (response != null && !response.Succeeded && response.Messages.Count > ApplicationConstants.Zero)
                    {
                        ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = response.Messages[ApplicationConstants.ZeroValue], ThemeColor = "error", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                    }
                    else
                    {
                        ValueContainer?.NotificationComponent?.Show(new NotificationModel { Text = LocalizerComman["Somethingwentwrongwhilesendingwelcomeemail"], ThemeColor = "error", CloseAfter = ApplicationConstants.TwoThousandFiveHundred });
                    }

                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SendWelcomeEmail), JsonHelper.ToJson(other: new { CompanyId = CompanyId, ResendWelcomeEmail = ViewModel.ResendWelcomeEmail}));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

            /// <summary>
            /// Passed to the Managers editor as ManagerListViewEvent, so the editor can hand
            /// control back to the list.
            /// </summary>
            public async Task ShowManagerList()
            {
            // Turns the grid back on for the next render.
            isVisible = false;

            // Makes the grid request its data again through ReadItems, so edits made in the editor
            // show up.
            ViewModel.GridRef.Rebind();
        }
        #endregion


        #region TelernikGrid
        /// <summary>
        /// Serves the grid's OnRead event in one of two ways. With filters, it loads everything and
        /// lets Telerik filter, sort and page in memory. Without filters, it asks the server for
        /// just the requested page.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // Any active filter forces the in-memory path, because the service call only takes
                // a company id, page number and page size.
                if (args.Request.Filters.Count > 0)
                {

                    // Reads the first descriptor of each composite filter, but nothing after the
                    // loop uses those values.
                    foreach (var item in args.Request.Filters)
                    {
                        if (item.GetType() == typeof(Telerik.DataSource.CompositeFilterDescriptor))
                        {
                            var filter = item as Telerik.DataSource.CompositeFilterDescriptor;
                            var value = (filter.FilterDescriptors[ApplicationConstants.ZeroValue] as Telerik.DataSource.FilterDescriptor).Value.ToString();
                            var field = (filter.FilterDescriptors[ApplicationConstants.ZeroValue] as Telerik.DataSource.FilterDescriptor).Member;
                        }
                    }

                    // Loads page 1 with a page size of at least the last known total, so one
                    // request returns every manager. For example, TotalRecord 45 and PageSize 10
                    // request 45 rows.
                    ViewModel.PageNumber = 1;
                    var pageSize = ViewModel.PageSize;
                    ViewModel.PageSize = Math.Max(ViewModel.TotalRecord, pageSize);
                    await Load();
                    // Puts the normal page size back, so the unfiltered path and the grid's
                    // PageSize attribute are not left at the enlarged value.
                    ViewModel.PageSize = pageSize;
                    // Applies the grid's filters, sorting and paging to the full in-memory list.
                    // The total is the filtered count, not the server count.
                    var response = ViewModel.GetAllManagerResponse.AsQueryable<FleetManagerModel>().ToDataSourceResult(args.Request);
                    args.Data = response.Data;
                    args.Total = response.Total;
                }
                else
                {

                    
                    // Only the page number comes from the request. The page size stays at
                    // ViewModel.PageSize, which is also the grid's PageSize.
                    ViewModel.PageNumber = args.Request.Page;
                    await Load();
                    // Gives the server's page and total to the grid as they are.
                    args.Data = ViewModel.GetAllManagerResponse;
                    args.Total = ViewModel.TotalRecord;

                }


            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(other: new { CompanyId = CompanyId, GetAllManagerResponse = ViewModel.GetAllManagerResponse }));
                ValueContainer?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Builds the page by hand. The sequence numbers must stay fixed for each source position,
        /// because Blazor uses them to match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay is drawn in front of the page content whenever Loader is set, including
            // while the editor is open.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<Loading>(0);
                builder.CloseComponent();
            }

            builder.OpenElement(1, "section");

            // The dialog is always in the tree, and Visible controls whether it shows. It must sit
            // outside the isVisible branches so a pending confirmation survives view changes.
            builder.OpenComponent<DeleteConfirm>(2);
            // Wraps the current UserResponse. Before any Delete call this is an empty callback, so
            // the dialog's answer does nothing.
            builder.AddAttribute(3, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
            builder.AddAttribute(4, "Visible", (object)IsDeleteConfirmDialogVisible);
            builder.CloseComponent();

            // List view: a tooltip, breadcrumb, heading, "add new" button and grid.
            if (!isVisible)
            {
                // Attaches the hover tooltip to every element with id hover-tooltip. Here that is
                // the edit button in each grid row.
                builder.OpenComponent<TelerikTooltip>(5);
                builder.AddAttribute(6, "TargetSelector", (object)"#hover-tooltip");
                builder.AddAttribute(7, "ShowOn", (object)TooltipShowEvent.Hover);
                builder.AddAttribute(8, "Position", (object)(TooltipPosition)1);
                builder.CloseComponent();

                builder.OpenElement(9, "section");
                builder.AddAttribute(10, "class", "pb-2");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class");

                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "heading_top_section");
                builder.OpenElement(15, "nav");
                builder.AddAttribute(16, "style", "--bs-breadcrumb-divider:'>';");
                builder.AddAttribute(17, "aria-label", "breadcrumb");
                builder.OpenElement(18, "ol");
                builder.AddAttribute(19, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
                builder.OpenElement(20, "li");
                builder.AddAttribute(21, "class", "breadcrumb-item");
                builder.AddContent(22, locNav["admin"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(23, "\r\n                            ");
                builder.OpenElement(24, "li");
                builder.AddAttribute(25, "class", "breadcrumb-item active");
                builder.OpenElement(26, "a");
                builder.AddContent(27, localizer["managerdetails"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(28, "\r\n                ");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "row pt-2 align-items-center");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "col-12");
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "heading");
                builder.OpenElement(35, "h3");
                builder.AddAttribute(36, "class", "fw-bold mb-0");
                builder.AddContent(37, localizer["managerdetails"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "card shadow mt-3");
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "card-body");

                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "search");
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "row");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "col-lg-3");
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "class", "input-group mb-3 input-addon d-none");
                builder.AddMarkupContent(50, "<span class=\"input-group-text\" id=\"basic-addon1\"><i class='bx bx-search-alt-2'></i></span>\r\n                                ");
                builder.OpenElement(51, "input");
                builder.AddAttribute(52, "type", "text");
                builder.AddAttribute(53, "class", "form-control");
                builder.AddAttribute(54, "Placeholder", localizer["Search"].Value);
                builder.AddAttribute(55, "aria-label", "Username");
                builder.AddAttribute(56, "aria-describedby", "basic-addon1");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(57, "\r\n                        ");
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "col-lg-9 mb-3");
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", " d-flex justify-content-end");
                builder.OpenElement(62, "button");
                // Opens the editor in new-record mode, because AddEditManagerAsync treats an empty
                // id as new.
                builder.AddAttribute(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditManagerAsync(CompanyId, string.Empty)));
                builder.AddAttribute(64, "class", "btn btn-green");
                builder.AddMarkupContent(65, "<i class=\"bx bx-plus\"></i>");
                builder.AddContent(66, localizer["addNew"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(67, "\r\n                ");
                builder.OpenComponent<TelerikGrid<FleetManagerModel>>(68);
                // The grid gets its data only through ReadItems, which runs on first display and
                // after every Rebind, page, sort or filter change.
                builder.AddAttribute(69, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
                builder.AddAttribute(70, "PageSize", (object)ViewModel.PageSize);
                builder.AddAttribute(71, "Resizable", (object)true);
                builder.AddAttribute(72, "Sortable", (object)true);
                // The pager is turned off until a load has reported at least one record.
                builder.AddAttribute(73, "Pageable", (object)(ViewModel.TotalRecord > 0));
                builder.AddAttribute(74, "GridColumns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(75);
                    columns.AddAttribute(76, "Title", (object)locCommon["name"].Value);
                    columns.AddAttribute(77, "Field", (object)"ManagerFullName");
                    columns.AddAttribute(78, "Filterable", (object)true);
                    columns.CloseComponent();
                    columns.AddMarkupContent(79, "\r\n                        ");

                    columns.OpenComponent<GridColumn>(80);
                    columns.AddAttribute(81, "Title", (object)localizer["Role"].Value);
                    columns.AddAttribute(82, "Field", (object)"Role");
                    columns.AddAttribute(83, "Filterable", (object)true);
                    columns.CloseComponent();
                    columns.AddMarkupContent(84, "\r\n                        ");

                    columns.OpenComponent<GridColumn>(85);
                    columns.AddAttribute(86, "Title", (object)locCommon["action"].Value);
                    columns.AddAttribute(87, "Field", (object)"Id");
                    columns.AddAttribute(88, "Filterable", (object)false);
                    // The action cell receives each row as object and casts it back. A null
                    // manager passes a null id, which the editor handles as a new record.
                    columns.AddAttribute(89, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var manager = context as FleetManagerModel;

                        cell.OpenElement(90, "button");
                        // Edits the row's manager by its AspnetUserId, within the page's current
                        // CompanyId.
                        cell.AddAttribute(91, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditManagerAsync(CompanyId, manager?.AspnetUserId)));
                        cell.AddAttribute(92, "class", "btn fill-icon fill-green-icon");
                        cell.AddAttribute(93, "title", locCommon["edit"].Value);
                        cell.AddAttribute(94, "id", "hover-tooltip");
                        cell.AddMarkupContent(95, "<i class='bx bxs-pencil'></i>");
                        cell.CloseElement();

                        // The split button groups three row actions: delete with confirmation,
                        // resend the welcome email, and send a reset-password link.
                        cell.OpenComponent<TelerikSplitButton>(96);
                        cell.AddAttribute(97, "Class", (object)"extra-buttons");
                        cell.AddAttribute(98, "SplitButtonItems", (RenderFragment)(items =>
                        {
                            items.OpenComponent<SplitButtonItem>(99);
                            items.AddAttribute(100, "Icon", (object)(FontIcon)123);
                            // Delete only opens the confirm dialog. Nothing is removed until the
                            // user answers.
                            items.AddAttribute(101, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Delete(manager)));
                            items.AddAttribute(102, "ChildContent", (RenderFragment)(text => text.AddContent(103, locCommon["delete"].Value)));
                            items.CloseComponent();
                            items.AddMarkupContent(104, "\r\n                                            ");

                            items.OpenComponent<SplitButtonItem>(105);
                            items.AddAttribute(106, "Icon", (object)(FontIcon)497);
                            items.AddAttribute(107, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SendWelcomeEmail(manager)));
                            items.AddAttribute(108, "ChildContent", (RenderFragment)(text => text.AddContent(109, locCommon["Sendwelcomeemail"].Value)));
                            items.CloseComponent();
                            items.AddMarkupContent(110, "\r\n                                            ");

                            items.OpenComponent<SplitButtonItem>(111);
                            items.AddAttribute(112, "Icon", (object)(FontIcon)435);
                            items.AddAttribute(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SendResetPasswordLink(manager)));
                            items.AddAttribute(114, "ChildContent", (RenderFragment)(text => text.AddContent(115, locCommon["SendResetPasswordLink"].Value)));
                            items.CloseComponent();
                        }));
                        cell.AddAttribute(116, "SplitButtonSettings", (RenderFragment)(settings =>
                        {
                            settings.OpenComponent<SplitButtonPopupSettings>(117);
                            settings.AddAttribute(118, "Height", (object)"");
                            settings.CloseComponent();
                        }));
                        cell.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                // Replaces ViewModel.GridRef with the rendered grid after each render, so Rebind
                // calls reach the live instance.
                builder.AddComponentReferenceCapture(119, grid => ViewModel.GridRef = (TelerikGrid<FleetManagerModel>)grid);
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }

            // Editor view: Managers gets only the manager id and company id, and loads what it
            // needs itself. ShowManagerList is how it returns to the list.
            if (isVisible)
            {
                builder.OpenComponent<Managers>(120);
                builder.AddAttribute(121, "ManagerAspNetUserId", (object)ManagerAspNetUserId);
                builder.AddAttribute(122, "CompanyId", (object)CompanyId);
                builder.AddAttribute(123, "ManagerListViewEvent", EventCallback.Factory.Create(this, ShowManagerList));
                builder.CloseComponent();
            }

            // Closes the outer section opened before the dialog, so both views and the dialog
            // share one container.
            builder.CloseElement();
        }
        #endregion
    }
}
