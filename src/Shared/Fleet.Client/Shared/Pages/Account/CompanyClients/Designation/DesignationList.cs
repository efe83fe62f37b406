using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Blazored.SessionStorage;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource.Extensions;
using Telerik.DataSource;

namespace Fleet.Pages.Account.CompanyClients.Designation
{
    /// <summary>
    /// Represents the base class for managing a list of company designations, including loading, deleting, and navigating.
    /// </summary>
    public class DesignationListBase : ComponentBase
    {
        /// <summary>
        /// Gets or sets the company client ID parameter.
        /// </summary>
        /// <value>
        /// The company client ID parameter.
        /// </value>
        [Parameter]
        public int CompanyClientId { get; set; }

        /// <summary>
        /// Gets or sets the parent company ID parameter.
        /// </summary>
        /// <value>
        /// The parent company ID parameter.
        /// </value>
        [Parameter]
        public int ParentCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the navigation manager.
        /// </summary>
        /// <value>
        /// The navigation manager.
        /// </value>
        [Inject] private NavigationManager? NavigationManager { get; set; }

        /// <summary>
        /// Gets or sets the company designation service.
        /// </summary>
        /// <value>
        /// The company designation service.
        /// </value>
        [Inject] private ICompanyDesignationService? CompanyDesignationService { get; set; }

        /// <summary>
        /// Gets or sets the logger instance.
        /// </summary>
        /// <value>
        /// The logger instance.
        /// </value>
        [Inject] private ILogger<DesignationListBase>? Logger { get; set; }

        /// <summary>
        /// Gets or sets the session storage service.
        /// </summary>
        /// <value>
        /// The session storage service.
        /// </value>
        [Inject] private ISessionStorageService? SessionStorage { get; set; }

        /// <summary>
        /// Gets or sets the common resource localizer.
        /// </summary>
        /// <value>
        /// The common resource localizer.
        /// </value>
        [Inject] private IStringLocalizer<ResourceCommon>? LocalizerComman { get; set; }

        /// <summary>
        /// Gets or sets the display helper.
        /// </summary>
        /// <value>
        /// The display helper.
        /// </value>
        [Inject] private IDisplayHelper? DisplayHelper { get; set; }

        /// <summary>
        /// Gets or sets the global value state for management.
        /// </summary>
        /// <value>
        /// The global value state.
        /// </value>
        [Inject] public GlobalValueState? ValueStateManagement { get; set; }

        /// <summary>
        /// Represents the view model for designation list.
        /// </summary>
        public DesignationListView ViewModel = new DesignationListView();

        /// <summary>
        /// The base model for management features.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        /// <summary>
        /// Handles the initialization logic for the component asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous initialization operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            // PageName is copied into both requests once, so the create/delete request and the
            // list query carry the same page name.
            ViewModel.CreateCompanyDesignationCommandRequest.PageName = ViewModel.PageName;
            // The company id is fixed here from CompanyClientId; OnInitializedAsync runs once per
            // component instance, so a later change to the parameter does not alter this query.
            ViewModel.GetCompanyDesignationByCompanyIdQueryRequest = new GetCompanyDesignationByCompanyIdQueryRequestModel { PageName = ViewModel.PageName, CompanyId = CompanyClientId };
            ViewModel.GridRef = new TelerikGrid<CompanyDesignationResponseModel>();
        }

        /// <summary>
        /// Handles queries and loads company designations based on filters and sorting criteria.
        /// </summary>
        /// <param name="args">The grid read event arguments.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // While any filter is active, the grid is served from the list already held in
                // ViewModel and the service is not called again.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var singleFilter in args.Request.Filters)
                    {
                        if (singleFilter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var filter = singleFilter as CompositeFilterDescriptor;
                            string val = ((FilterDescriptor)filter.FilterDescriptors[0]).Value.ToString();
                            string member = ((FilterDescriptor)filter.FilterDescriptors[0]).Member;
                        }
                    }
                    // ToDataSourceResult applies the grid's filters, sorts and paging in memory,
                    // and Total is the count after filtering, not TotalRecord from the service.
                    var dsResult = ViewModel.CompanyDesignationResponse.ToDataSourceResult(args.Request);

                    args.Data = dsResult.Data;
                    args.Total = dsResult.Total;

                    return;
                }

                // Sorting alone also works on the held list, so changing sort order never triggers
                // a reload.
                if (args.Request.Sorts.Count > 0)
                {
                    var dsResult = ViewModel.CompanyDesignationResponse.ToDataSourceResult(args.Request);
                    args.Data = dsResult.Data;
                    args.Total = dsResult.Total;
                    return;
                }


                // Only when there is neither a filter nor a sort is the page number recorded and
                // the list fetched again from the service.
                ViewModel.PageNumber = args.Request.Page;
                await Load();

                // Paging is still applied in memory here; Total comes from this result rather than
                // from the service's TotalCount.
                var pagedResult = ViewModel.CompanyDesignationResponse.ToDataSourceResult(args.Request);
                args.Data = pagedResult.Data;
                args.Total = pagedResult.Total;
            }
            catch (Exception exception)
            {
                // The whole grid request is serialized into the log so the failing filter, sort
                // and page can be seen.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", JsonHelper.ToJson(new { ViewModel = args }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads the list of company designations asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected async Task Load()
        {
            try
            {
                // The loader flag is cleared in the finally block, so the indicator stops even
                // when the service call throws.
                ViewModel.Loader = true;
                PaginatedResult<CompanyDesignationResponseModel> data = await CompanyDesignationService.GetByCompanyId<CompanyDesignationResponseModel>(ViewModel.GetCompanyDesignationByCompanyIdQueryRequest);
                // On failure these two assignments are skipped and the previously loaded list and
                // total stay in place.
                ViewModel.CompanyDesignationResponse = data.Data;
                ViewModel.TotalRecord = data.TotalCount;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { ViewModel.CompanyDesignationResponse }));
                ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Navigates to the specified page URL using Blazor's navigation manager.
        /// </summary>
        /// <param name="PageURL">The URL of the page to navigate to.</param>
        protected void Navigate(string PageURL)
        {
            NavigationManager?.NavigateTo(PageURL);
        }

        /// <summary>
        /// Initiates the delete process for the specified company designation.
        /// </summary>
        /// <param name="deleteObject">The company designation response model to delete.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected async Task Delete(CompanyDesignationResponseModel deleteObject)
        {
            try
            {
                // Nothing is deleted here; the id is stored on the shared command request and the
                // confirmation dialog decides whether DeletUserResponse sends it.
                ViewModel.CreateCompanyDesignationCommandRequest.Id = deleteObject.Id;
                ViewModel.IsDeleteConfirmDialogVisible = true;
                // The callback is created with this component as receiver so the dialog's answer
                // is handled here and the component re-renders afterwards.
                ViewModel.UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Processes the user response for deleting a company designation.
        /// </summary>
        /// <param name="isConfirmed">Indicates whether the user has confirmed the deletion.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                // A declined dialog sends no request and only closes the dialog in the finally
                // block.
                if (isConfirmed)
                {
                    // ActionName is set just before the call because the same request object is
                    // used for both create and delete.
                    ViewModel.CreateCompanyDesignationCommandRequest.ActionName = "Delete";
                    Infrastructure.Wrapper.IResult<string> data = await CompanyDesignationService.Delete<string>(ViewModel.CreateCompanyDesignationCommandRequest);
                    if (data.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete<string>(data, LocalizerComman["designation"]));
                        // Rebind makes the grid call ReadItems again, which reloads from the
                        // service only when the grid has no filter or sort.
                        ViewModel.GridRef.Rebind();

                    }
                    else
                    {
                        // The first message returned by the service is shown as a warning; with no
                        // messages a generic delete message is built from the result.
                        if (data != null && data.Succeeded == false && data.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(data.Messages[0]));
                        }
                        else
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(data, LocalizerComman["designation"]));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // The dialog is closed on every path: confirmed, declined or failed.
                ViewModel.IsDeleteConfirmDialogVisible = false;
            }
        }
    }
}
