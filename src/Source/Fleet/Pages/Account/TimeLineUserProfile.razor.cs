/*
 * Groups the state a vehicle-information view works with: a list of vehicles and one selected
 * vehicle, communication preferences, a notification component, a vehicle query request and car
 * status metadata.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public class ViewVehicleInformation
    {
        /// <summary>
        /// Unlike the other members it is not initialized, so it stays null until assigned and
        /// callers must check before iterating.
        /// </summary>
        public List<EmployeeVehicleModel> EmployeeVehicleModels { get; set; }
        public EmployeeVehicleModel EmployeeVehicleModel { get; set; } = new EmployeeVehicleModel();
        public DisplayCommunicationPreference DisplayCommunicationPreference { get; set; } = new DisplayCommunicationPreference();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        public GetClientCompanyVehiclesQueryRequestModel GetClientCompanyVehiclesQueryRequestModel { get; set; } = new GetClientCompanyVehiclesQueryRequestModel();
        /// <summary>
        /// A public field, not a property, created empty so status lookups work before any data is
        /// loaded.
        /// </summary>
        public List<MetaDataModel> CarStatus = new List<MetaDataModel>();
    }
}
