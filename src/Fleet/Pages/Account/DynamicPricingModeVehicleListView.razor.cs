/*
 * Holds state for a vehicle list view in public properties and fields, with no methods. Most
 * members start as empty collections, empty strings or new instances, so they can be read before
 * anything assigns them.
 */
using System.Collections.Generic;
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public class DynamicPricingModeVehicleListView
    {
        /// <summary>
        /// This list has no initialiser, so it stays null until assigned and must be null-checked
        /// before iterating.
        /// </summary>
        public List<GetCompanyVehiclesByMangerResponseModel> GetCompanyVehiclesByMangerResponse { get; set; }
        public GetClientCompanyVehiclesQueryRequestModel GetClientCompanyVehiclesQueryRequest { get; set; } = new GetClientCompanyVehiclesQueryRequestModel();

        public DisplayCommunicationPreference DisplayCommunicationPreference { get; set; } = new DisplayCommunicationPreference();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        public List<VehicleUsers> VehicleManagersResponse = new List<VehicleUsers>();
        public string pageName = "Vehicles";
        public string AccessToken = string.Empty;
        public string companyName = string.Empty;
        /// <summary>
        /// Starts at 50 and is a public field, so any holder of the instance can change it.
        /// </summary>
        public int PageSize = 50;
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; }=new List<GetAllCompanyForDropDownResponseModel>();
        public List<MetaDataModel> CarStatus = new List<MetaDataModel>();

    }
}
