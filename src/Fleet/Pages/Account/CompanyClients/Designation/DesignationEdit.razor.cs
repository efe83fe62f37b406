/*
 * Backs a Blazor page that creates or edits one designation belonging to a company client. On
 * start it stamps the page name onto the shared request in ViewModel and calls Load, which loads
 * the existing record into that request when Id is positive. Save then sends the same request to
 * Update when it carries an Id above zero, or to Create otherwise. After either call succeeds, the
 * page returns to the company client tab route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.Account.CompanyClients.Designation
{
    public class DesignationEditBase : ComponentBase
    {
        /// <summary>
        /// Holds the request that the form edits, plus the Loader and IsButtonDisabled flags. Load
        /// fills the request, and Save, Create and Update read it.
        /// </summary>
        public DesignationEditView ViewModel = new();

        /// <summary>
        /// Used only to pass the page and action names to the ById call in Load. It is kept apart
        /// from the request object.
        /// </summary>
        private BaseModel baseModel = new();

        /// <summary>
        /// Null or zero means a new designation. A positive value makes Load fetch that record.
        /// Save does not read this parameter; it checks the Id on the request instead.
        /// </summary>
        [Parameter] public int? Id { get; set; }
        /// <summary>
        /// Must be positive: Load stops with a warning at zero or below. It is also the request's
        /// CompanyId and the second segment of the return route.
        /// </summary>
        [Parameter] public int CompanyClientId { get; set; }
        [Parameter] public int ParentCompanyId { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }

        [Inject] private ILogger<DesignationEditBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject] private ICompanyDesignationService CompanyDesignationService { get; set; }
        [Inject] private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }

        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Set before Load runs. A successful Load replaces the whole request object, so after
            // that the PageName is whatever the loaded data carries.
            ViewModel.CreateCompanyDesignationCommandRequest.PageName = ViewModel.PageName;
            await Load();
        }

        protected async Task Load()
        {
            try
            {
                // The return here still runs the finally block, so Loader is cleared even when no
                // company is assigned.
                if (CompanyClientId <= 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["company-not-assigned"]));
                    return;
                }

                ViewModel.CreateCompanyDesignationCommandRequest.ActionName = "Load";
                ViewModel.CreateCompanyDesignationCommandRequest.CompanyId = CompanyClientId;

                // The pattern is false for null as well as for zero or negative values, so create
                // mode skips the fetch.
                if (Id is > 0)
                {
                    ViewModel.PageHeader = "edit-designation";
                    ViewModel.CreateCompanyDesignationCommandRequest.Id = Id!.Value;
                    ViewModel.Loader = true;
                    baseModel.PageName = ViewModel.PageName;
                    baseModel.ActionName = "Load";

                    var result = await CompanyDesignationService.ById<CreateCompanyDesignationCommandRequestModel>(baseModel, Id!.Value);

                    // On a failed result no message is shown here, and the request keeps the
                    // CompanyId, Id and ActionName set above.
                    if (result.Succeeded)
                    {
                        // Swaps in the loaded object wholesale rather than copying fields into the
                        // existing one.
                        ViewModel.CreateCompanyDesignationCommandRequest = result.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { Id = Id, Request = ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        public async Task Save()
        {
            try
            {
                // Disables the button while the call is awaited; the finally block re-enables it
                // whether the call succeeds or throws.
                ViewModel.IsButtonDisabled = true;
                ViewModel.Loader = true;

                // Example: opening with Id 5 loads a request with Id 5, so Save calls Update. With
                // no Id, the request Id stays at its default and Save calls Create.
                if (ViewModel.CreateCompanyDesignationCommandRequest.Id > 0)
                {
                    await Update();
                }
                else
                {
                    await Create();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { Id = Id, Request = ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.IsButtonDisabled = false;
                ViewModel.Loader = false;
            }
        }

        public async Task Create()
        {
            try
            {
                ViewModel.CreateCompanyDesignationCommandRequest.ActionName = "Create";
                var result = await CompanyDesignationService.Post<int>(ViewModel.CreateCompanyDesignationCommandRequest);
                // The message is built from the result, so it is shown on both success and
                // failure. Navigation follows only on success.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate<int>(result, LocalizerComman["designations"]));

                if (result.Succeeded)
                {
                    // With ParentCompanyId 3 and CompanyClientId 7, this goes to
                    // /company-client-tab/3/7/1.
                    Navigate($"/company-client-tab/{ParentCompanyId}/{CompanyClientId}/1");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Create", JsonHelper.ToJson(new { Id = Id, Request = ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task Update()
        {
            try
            {
                ViewModel.CreateCompanyDesignationCommandRequest.ActionName = "Update";
                var result = await CompanyDesignationService.Put<int>(ViewModel.CreateCompanyDesignationCommandRequest, ViewModel.CreateCompanyDesignationCommandRequest.Id);
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate<int>(result, LocalizerComman["designations"]));

                if (result.Succeeded)
                {
                    Navigate($"/company-client-tab/{ParentCompanyId}/{CompanyClientId}/1");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Update", JsonHelper.ToJson(new { Id = Id, Request = ViewModel.CreateCompanyDesignationCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public void Navigate(string url)
        {
            NavigationManager.NavigateTo(url);
        }
    }
}
