/*
 * Code-behind for a booking details page. On start it restores the login, uses the session-stored
 * booking id when none was supplied, loads pre-approval details and, when an auth token exists,
 * the company approval header, then seeds the alternate garage filter. Each approve or reject
 * choice on an additional work item goes through the change handler into a selected list, which
 * ApproveRecommendation checks and writes back into the service summary. The garage filter is one
 * shared composite descriptor that GetFilters edits in place and GetData hands to the filter model
 * before reloading garages.
 */
using Application.Models;
using Application.Models.MapEndPointsModels;
using Application.Models.Tire;
using AntDesign;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Extensions;
using Fleet.Constants.Session;
using Fleet.Constants.CommonProperty;
using Fleet.Constants.URLConstants;
using Fleet.Shared;
using Fleet.Shared.Modal;
using Infrastructure.Common;
using Application.Interfaces.Logic;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Fleet.Constants.CommonProperty.ConstantVariables;
using Fleet.Pages.Component;
using Microsoft.AspNetCore.Authorization;
using Fleet.Helper;
using StringExtention = CoreLibrary.Extensions.StringExtention;
using static Fleet.Constants.CommonProperty.Enums;

namespace Fleet.Pages.FleetBookings
{
    [Authorize]
    public partial class BookingDetailsDynamicBase : BaseModel
    {
        [Inject] IBookingLogic BookingLogic { get; set; }
        [Inject] ILocalStorageService localStorageService { get; set; }
        [Inject] protected ISessionStorageService SessionStorageService { get; set; }

        [Inject] IVehicleLogic VehicleLogic { get; set; }
        [Inject] ICommonLogic commonLogic { get; set; }
        [Inject] IGarageSearchLogic garageSearchLogic { get; set; }
        [Inject] protected IStringLocalizer<Booking> localizer { get; set; }
        [Inject] IStringLocalizer<AppNavMenu> locNav { get; set; }
        public List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new();
        public string backgroundChange { get; set; } = "content-center";
        protected override async Task OnInitializedAsync()
        {
            await CheckUserLoginDetails();
            // A supplied BookingId wins; session storage is read only when it is null, and this
            // happens before the pre-approval load.
            BookingId = BookingId ?? await SessionStorageService.GetItemAsync<string>(SessionConstants.ShortBookingId);
            await BookingDetailsPreApproval();
            var token = await localStorageService.GetItemAsync<string>(SessionConstants.AuthToken);
            if (!string.IsNullOrEmpty(token))
            {
                // Reached only with a non-empty token; the stored login's company id selects the
                // approval header.
                var userInfo = await LocalStorageService.GetItemAsync<LoginModel>(SessionConstants.UserInformation);
                await BookingApprovalHeader(userInfo.result.companyId);
            }
            // GetFilters reads IsAlternateFavourite before the next line sets it to false, so the
            // first filter follows whatever value the model already held.
            AlternateFilterModel.FilterCriterias = GetFilters();
            AlternateFilterModel.IsAlternateFavourite = false;
            AlternateFilterModel.SortColumn = AlternateGaragefilterOption.Distance;
            AlternateFilterModel.SortOrder = SortOrder.DESC;
            garageListModels = new();
        }

        /// <summary>
        /// Holds the items the user has decided on; the change handler fills it and
        /// ApproveRecommendation reads it.
        /// </summary>
        public List<AdditionalWorkItemDetails> AdditionalServiceSelected = new List<AdditionalWorkItemDetails>();

        /// <summary>
        /// The missing-reason check runs first, so a rejected item with an empty comment triggers
        /// that warning even when other items are still undecided. The list is written back only
        /// when the summary has both AdditionalWorkDetails and its item list; otherwise nothing is
        /// stored and no message appears.
        /// </summary>
        protected async Task ApproveRecommendation()
        {
            if (AdditionalServiceSelected.Any(d => d.IsApproved == false && string.IsNullOrEmpty(d.ApproveRejectComment)))
            {
                await _notifyService.Warning($"{localizer["Reasonisrequired"]}");
                return;
            }

            if (AdditionalServiceSelected.Any(d => d.IsApproved == null))
            {
                await _notifyService.Warning($"{localizer["approvalOrRejectStatus"]}");
                return;
            }

            if (getServiceSummaryModel.AdditionalWorkDetails != null && getServiceSummaryModel.AdditionalWorkDetails.AdditionalWorkItemDetails != null)
            {
                getServiceSummaryModel.AdditionalWorkDetails.AdditionalWorkItemDetails = AdditionalServiceSelected;
                await _notifyService.Success($"{localizer["approvedsuccessfully"]}");
            }
        }

        private void AdditionalOnChangeHandler(AdditionalWorkItemDetails selectedItem)
        {
            // A null IsApproved also gets RejectText, the same as false.
            selectedItem.ApproveRejectOption = selectedItem.IsApproved != null && selectedItem.IsApproved.Value ? ConstantVariables.ApproveText : ConstantVariables.RejectText;

            if (selectedItem.IsApproved != null)
            {
                selectedItem.ApproveRejectEnable = true;
            }
            if (selectedItem.IsApproved == true)
            {
                // Approving clears any reason typed for an earlier rejection.
                selectedItem.ApproveRejectComment = null;
            }

            // If an entry with the same Service is already selected, the item goes into the first
            // such entry's nested list instead of the top level.
            if (AdditionalServiceSelected.Any(d => d.Service == selectedItem.Service))
            {
                AdditionalServiceSelected.Where(d => d.Service == selectedItem.Service).FirstOrDefault()?.AdditionalWorkItemDetails.Add(selectedItem);
            }
            else
            {
                AdditionalServiceSelected.Add(selectedItem);
            }
        }

        public List<Telerik.DataSource.IFilterDescriptor> Filters { get; set; }
        /// <summary>
        /// Combines its descriptors with And and keeps them between calls, because GetFilters
        /// changes it in place.
        /// </summary>
        public Telerik.DataSource.CompositeFilterDescriptor senderDescriptor = new Telerik.DataSource.CompositeFilterDescriptor() { LogicalOperator = Telerik.DataSource.FilterCompositionLogicalOperator.And };

        /// <summary>
        /// With favourites on, each call adds one IsNotNull "Favorite" descriptor. With favourites
        /// off, the loop removes every descriptor whose member equals "favorite" ignoring case;
        /// entries that are not plain FilterDescriptors are left alone. Filters is reset to an
        /// empty list each time.
        /// </summary>
        public Telerik.DataSource.CompositeFilterDescriptor GetFilters()
        {
            Filters = new();
            if (AlternateFilterModel.IsAlternateFavourite)
            {
                senderDescriptor.FilterDescriptors.Add(new Telerik.DataSource.FilterDescriptor { Member = "Favorite", MemberType = typeof(string), Value = null, Operator = Telerik.DataSource.FilterOperator.IsNotNull, });
            }
            else
            {
                while (senderDescriptor.FilterDescriptors.Any(d => (d as Telerik.DataSource.FilterDescriptor)?.Member?.ToLower() == "favorite"))
                {
                    var alternateFavourite = senderDescriptor.FilterDescriptors.FirstOrDefault(d => (d as Telerik.DataSource.FilterDescriptor)?.Member?.ToLower() == "favorite");
                    senderDescriptor.FilterDescriptors.Remove(alternateFavourite);
                }
            }
            return senderDescriptor;
        }
        /// <summary>
        /// Because it returns void, callers regain control at the first await, before the garage
        /// list reloads.
        /// </summary>
        public async void GetData()
        {
            GetFilters();
            AlternateFilterModel.FilterCriterias = senderDescriptor;
            await GetAllGarage();
        }

        /// <summary>
        /// Toggles the flag; a null AddToCart becomes true. The method never awaits, so it finishes
        /// synchronously.
        /// </summary>
        public async Task ChangeSelection(GetCompanyServiceAndPriceModel service)
        {
            if (service.AddToCart == true)
                service.AddToCart = false;
            else
                service.AddToCart = true;
        }
    }
}
