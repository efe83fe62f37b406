/*
 * Loads the pricing model and company id from browser session storage when the component
 * initialises, and keeps them on a view model for the employees tab to bind to.
 */
using AntDesign;
using Blazored.SessionStorage;
using CoreLibrary;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.JsonPatch;
using System.Dynamic;
using System.Threading.Tasks;


namespace Fleet.Pages.Account
{
    public class EmployeesTabView 
    {
        public int CompanyId { get; set; }

        public string PricingModel = string.Empty;

    }

    public class EmployeesTabBase : ComponentBase
    {

        /// <summary>
        /// Filled during initialisation, so markup rendered before the reads finish sees the empty
        /// defaults.
        /// </summary>
        public EmployeesTabView ViewModel = new();

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

       
        protected override async Task OnInitializedAsync()
        {

            ViewModel.PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
            // Read after the pricing model, because each await finishes before the next storage
            // call starts.
            ViewModel.CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
        }




    }
}
