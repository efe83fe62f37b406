/*
 * Shows a company's office addresses of type "Invoice" as cost centers and deletes them after a
 * confirmation step. OnInitializedAsync reads the company id from local storage and calls Load,
 * which replaces the list from ICompanyAddressService. Deleting takes two calls in order. Delete
 * stores the chosen row, raises the confirm flag and wires UserResponse to DeletUserResponse.
 * DeletUserResponse then acts on that stored row and reloads the list on success. Loader,
 * DeleteItem and CompanyId are shared state across these calls.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Configuration
{
    public class CostCenterListBase : ComponentBase
    {
        #region Dependency Injection
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject]
        private ILogger<CostCenterListBase> Logger { get; set; }

        #endregion

        #region Parameters
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        #endregion

        #region Local Variables
        /// <summary>
        /// Starts true so the page counts as loading until the first Load ends; Load's finally
        /// block clears it whatever the outcome.
        /// </summary>
        protected bool Loader = true;
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        private ILocalStorageService LocalStorage { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        protected List<CompanyOfficeAddressModel> companyOfficeAddresses = new();
        /// <summary>
        /// Holds the row picked in Delete until DeletUserResponse runs; each Delete call overwrites
        /// it, so only the latest pick is acted on.
        /// </summary>
        private CompanyOfficeAddressModel DeleteItem = new();
        private string pageName = "CostCenterList";
        /// <summary>
        /// Whatever string local storage returns for "CompanyId" is kept as is and passed unchanged
        /// to the address service.
        /// </summary>
        private string CompanyId = string.Empty;
        #endregion

        #region Overrides
        private BaseModel baseModel = new();
        protected override async Task OnInitializedAsync()
        {
            // Built before Load because Load's catch block needs it to produce the error
            // notification.
            DisplayHelper = new(LocalizerComman);
            var companyId = await LocalStorage.GetItemAsync<string>("CompanyId");
            CompanyId = companyId;

            await Load();
        }
        #endregion

        #region Methods
        protected async Task Load()
        {
            try
            {
                Loader = true;

                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";

                // The whole list is replaced by result.Data, not merged, so each reload shows
                // exactly what the service returned.
                var result = await CompanyAddressService.GetAddressType<CompanyOfficeAddressModel>(baseModel, CompanyId, "Invoice");
                companyOfficeAddresses = result.Data;
            }
            catch (Exception ex)
            {
                // The anonymous object is serialized to JSON so the log records the company id and
                // the list as it stood when the failure happened.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { CompanyId, companyOfficeAddresses }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        protected void Navigate(string PageURL)
        {
            NavigationManager?.NavigateTo(PageURL);
        }
        /// <summary>
        /// No deletion happens here. The row is stored, the confirm flag is raised, and a callback
        /// bound to this component is created, so invoking UserResponse runs DeletUserResponse in
        /// this component's context.
        /// </summary>
        protected async Task Delete(CompanyOfficeAddressModel deleteObject)
        {
            try
            {
                DeleteItem = deleteObject;

                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { CompanyId, DeleteItem }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                // A false response skips all work; the finally block still lowers the confirm
                // flag.
                if (isConfirmed)
                {
                    DeleteItem.PageName = pageName;
                    DeleteItem.ActionName = "Delete";
                    // The stored row carries the page and action names for the service, and its Id
                    // selects the record.
                    var result = await CompanyAddressService.Delete<int>(DeleteItem, DeleteItem.Id);
                    if (result.Succeeded)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(result, LocalizerComman["costcenter"]));
                        // Reloading after success makes the list drop the deleted row; Load sets
                        // and clears Loader itself.
                        await Load();
                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { CompanyId, DeleteItem }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on every path (confirmed, cancelled or thrown), so the confirm flag never
                // stays raised.
                IsDeleteConfirmDialogVisible = false;
            }
        }
        #endregion         
    }
}
