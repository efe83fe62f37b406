/*
 * Tracks which of three car policy tabs is shown. On initialization the component stores the
 * company id from session storage as ParentCompanyId and picks the tab from the ActiveTab
 * parameter. Each of the three tab methods then sets exactly one visibility flag to true and one
 * string to "active" in the shared CarPolicyTabView, clearing the other two.
 */
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// CarPolicyTabView
    /// </summary>
    public class CarPolicyTabView
    {
        /// <summary>
        /// The flags decide which tab is shown; the matching string properties hold either "active"
        /// or an empty string for the same tab.
        /// </summary>
        public bool IsCompanyService { get; set; }
        public bool IsDefineCarPolicy { get; set; }
        public bool IsConfigureDesignationService { get; set; }
        public string IsCompanyServiceActive { get; set; }
        public string IsDefineCarPolicyActive { get; set; }
        public string IsConfigureDesignationServiceActive { get; set; }
    }

    /// <summary>
    /// CarPolicyTabBase
    /// </summary>
    public class CarPolicyTabBase : ComponentBase
    {
        [Parameter]
        public int? ActiveTab { get; set; }
        public int ParentCompanyId { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        #region View Model
        public CarPolicyTabView ViewModel = new CarPolicyTabView();
        #endregion
        protected override async Task OnInitializedAsync()
        {
            int companyId = await SessionStorage.GetItemAsync<int>("CompanyId");
            ParentCompanyId = companyId;
            SetActiveTab();
        }
        /// <summary>
        /// A null ActiveTab, or any value other than the two tabs checked here, falls back to the
        /// company service tab.
        /// </summary>
        private void SetActiveTab()
        {
            if (ActiveTab == (int)ViewActiveTab.DefineCarPolicy)
            {
                DefineCarPolicy();
            }
            else if (ActiveTab == (int)ViewActiveTab.ConfigureDesignationService)
            {
                ConfigureDesignationService();
            }
            else
            {
                CompanyService();
            }
        }
        /// <summary>
        /// Each tab method writes all six view model properties, so no tab chosen earlier stays
        /// flagged or marked active.
        /// </summary>
        public void CompanyService()
        {
            ViewModel.IsCompanyService = true;
            ViewModel.IsDefineCarPolicy = false;
            ViewModel.IsConfigureDesignationService = false;
            ViewModel.IsCompanyServiceActive = "active";
            ViewModel.IsDefineCarPolicyActive = "";
            ViewModel.IsConfigureDesignationServiceActive = "";
        }
        public void DefineCarPolicy()
        {
            ViewModel.IsCompanyService = false;
            ViewModel.IsDefineCarPolicy = true;
            ViewModel.IsConfigureDesignationService = false;
            ViewModel.IsCompanyServiceActive = "";
            ViewModel.IsDefineCarPolicyActive = "active";
            ViewModel.IsConfigureDesignationServiceActive = "";
        }
        public void ConfigureDesignationService()
        {
            ViewModel.IsCompanyService = false;
            ViewModel.IsDefineCarPolicy = false;
            ViewModel.IsConfigureDesignationService = true;
            ViewModel.IsCompanyServiceActive = "";
            ViewModel.IsDefineCarPolicyActive = "";
            ViewModel.IsConfigureDesignationServiceActive = "active";
        }
    }
}
