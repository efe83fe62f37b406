/*
 * Blazor component base that fills a view model from browser session storage when it initializes,
 * reading the pricing model string first and then the company id.
 */
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Fleet.Pages.Account
{
    public class VehicleListTabBase : ComponentBase
    {
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        /// <summary>
        /// Created with the component, so markup can bind to it before loading finishes.
        /// </summary>
        public VehicleListTabView ViewModel = new VehicleListTabView();

        protected override async Task OnInitializedAsync()
        {
            ViewModel.PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
            ViewModel.CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
        }
    }
}
