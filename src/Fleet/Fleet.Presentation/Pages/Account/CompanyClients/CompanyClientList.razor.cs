/*
 * Code-behind for a Blazor page that lists a company's client companies in a Telerik grid and lets
 * the user search, page and delete them. Initialization builds the query request and the grid
 * reference. The grid's read event calls ReadItems, which either pages a fresh server load through
 * Load or filters the rows already loaded. Delete only opens a confirmation dialog and wires
 * DeletUserResponse as its callback, and the actual removal runs there. All methods share
 * ViewModel and toggle the global Loader flag, resetting it in finally blocks so an exception
 * never leaves the loader on.
 */
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Constants;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Fleet.Resources.Common;
using Fleet.Constants.CommonProperty;
using Microsoft.AspNetCore.Components.Web;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.Blazor.Components.Common;

namespace Fleet.Pages.Account.CompanyClients
{
    public class CompanyClientListBase : ComponentBase
    {
        /// <summary>
        /// Shared page state that holds the query request, the loaded rows, the total count, paging
        /// values, dialog flags and the row picked for deletion.
        /// </summary>
        public CompanyClientListView ViewModel = new CompanyClientListView();
        /// <summary>
        /// Overwritten by the session-storage value on every Load, so whatever is set before then
        /// only seeds the initial request.
        /// </summary>
        public int CompanyId { get; set; }
        #region Inject section
        [Inject] NavigationManager NavigationManager { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private ICompanyService CompanyService { get; set; }
        [Inject] public ILogger<CompanyClientListBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        #endregion Inject section
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ValueStateManagement.Loader = true;
                // The request starts with only the parent company filter, and search fields bound
                // in markup fill the rest later.
                ViewModel.GetClientsByCompanyQueryRequest = new GetClientsByCompanyQueryRequestModel
                {
                    ParentCompanyId = CompanyId
                };
                // Gives GridRef an instance up front so later Rebind and SetStateAsync calls have
                // an object to act on.
                ViewModel.GridRef = new TelerikGrid<GetAllCompanyClientsResponseModel>();
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new
                {
                    ViewModel.GetClientsByCompanyQueryRequest,
                    ViewModel.GetAllCompanyClientsResponse
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        public async Task Load()
        {
            try
            {
                this.ValueStateManagement.Loader = true;
                // Re-read on every load, so the current session's company always drives the query.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                this.ViewModel.GetClientsByCompanyQueryRequest.ParentCompanyId = CompanyId;
                // Trims leading and trailing whitespace from the request's fields before they are
                // sent, so padded search text still matches.
                ViewModel.GetClientsByCompanyQueryRequest = WhiteSpaceHelper.RtrimLtrim(ViewModel.GetClientsByCompanyQueryRequest);
                var paginatedResult = await CompanyService.GetClientsByCompany<GetAllCompanyClientsResponseModel>(ViewModel.GetClientsByCompanyQueryRequest);
                ViewModel.GetAllCompanyClientsResponse = paginatedResult.Data;
                // The server's total count, not the list length, becomes the grid total on the
                // unfiltered path.
                ViewModel.TotalRecord = paginatedResult.TotalCount;

            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.GetAllCompanyClientsResponse
                }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.ValueStateManagement.Loader = false;
            }
        }

        /// <summary>
        /// Only stages the deletion: it stores the row, shows the dialog and registers the
        /// callback, and nothing is removed until the user confirms.
        /// </summary>
        public async Task Delete(GetAllCompanyClientsResponseModel deleteObject)
        {
            try
            {
                ViewModel.DeleteCompanyClient = deleteObject as GetAllCompanyClientsResponseModel;
                ViewModel.IsDeleteConfirmDialogVisible = true;
                // Binding the callback to this component makes Blazor re-render the page after the
                // dialog invokes it.
                ViewModel.UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Delete), JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.DeleteCompanyClient
                }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.ValueStateManagement.Loader = false;
                ViewModel.IsButtonDisabled = false;
            }
        }
        /// <summary>
        /// On confirmation it tags the model with page and action names, deletes by Id through the
        /// service and shows a toast built from the result. On success the row is removed locally
        /// instead of reloading from the server.
        /// </summary>
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                if (isConfirmed)
                {
                    this.ValueStateManagement.Loader = true;
                    ViewModel.IsButtonDisabled = true;
                    ViewModel.DeleteCompanyClient.PageName = ViewModel.PageName;
                    ViewModel.DeleteCompanyClient.ActionName = "Delete";
                    var customToast = await CompanyService.Delete<string>(ViewModel.DeleteCompanyClient, ViewModel.DeleteCompanyClient.Id);
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete<string>(customToast, LocalizerComman["client"]));
                    if (customToast.Succeeded)
                    {
                        // Keeps every row whose Id differs from the deleted one, so a list of 10
                        // with one match becomes 9.
                        ViewModel.GetAllCompanyClientsResponse = ViewModel.GetAllCompanyClientsResponse.Where(m => m.Id != ViewModel.DeleteCompanyClient.Id).ToList();
                        // Rebind makes the grid fire its read again, which passes through
                        // ReadItems with the trimmed list.
                        ViewModel.GridRef.Rebind();
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.DeleteCompanyClient
                }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on cancel as well, so declining still closes the dialog and re-enables the
                // button.
                ViewModel.IsButtonDisabled = false;
                this.ValueStateManagement.Loader = false;
                ViewModel.IsDeleteConfirmDialogVisible = false;

            }
        }

        public void Navigate(string url)
        {
            NavigationManager.NavigateTo(url);
        }
        /// <summary>
        /// Two paths. When any grid filter is set, Telerik's ToDataSourceResult filters, sorts and
        /// pages the rows already in memory without calling the server. Otherwise the page is
        /// fetched through Load and sliced here.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        // An exact type comparison, so only plain CompositeFilterDescriptor
                        // instances enter this branch.
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor cf = filter as CompositeFilterDescriptor;

                            var FilterValue = (((cf.FilterDescriptors[0] as FilterDescriptor).Value).ToString());

                            var FilterOperation = (cf.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    // Applies the grid's filters, sort and page to the cached list, so the total
                    // reflects only the matching in-memory rows.
                    var result = ViewModel.GetAllCompanyClientsResponse.ToDataSourceResult(args.Request);
                    args.Data = result.Data;
                    args.Total = result.Total;
                }
                else
                {
                    ViewModel.PageNumber = args.Request.Page;
                    await this.Load();
                    // Page number is 1-based: page 3 with PageSize 10 skips 20 rows and takes the
                    // next 10.
                    args.Data = ViewModel.GetAllCompanyClientsResponse.Skip((ViewModel.PageNumber - 1) * ViewModel.PageSize).Take(ViewModel.PageSize);
                    args.Total = ViewModel.TotalRecord;
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.GetAllCompanyClientsResponse
                }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Decide action on keypress "Enter" in search text 
        /// </summary>
        /// <param name="e"></param>
        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Lower-casing makes the key name match regardless of case.
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }

        /// <summary>
        /// Clear search keywords
        /// </summary>
        protected void Clear()
        {
            // Resets to page 1 and replaces the request with one keeping only the parent company,
            // discarding every search field.
            ViewModel.PageNumber = 1;
            ViewModel.GetClientsByCompanyQueryRequest = new GetClientsByCompanyQueryRequestModel
            {
                ParentCompanyId = CompanyId
            };
            // Passing null restores the grid's default state, clearing its filters, sorting and
            // paging.
            ViewModel?.GridRef?.SetStateAsync(null);
        }
        /// <summary>
        /// Make search call
        /// </summary>
        protected Task Search()
        {
            // The search fields are already bound into the request, so resetting the page and grid
            // state is all that is needed before the next read.
            ViewModel.PageNumber = 1;
            ViewModel?.GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        BaseModel baseModel = new BaseModel();
    }
}
