/*
 * Backs a Blazor page for returning a leased vehicle. It loads the booking, vehicle, appraisal and
 * photo data together with the company's return checklist, lets the user fill in that checklist,
 * and then moves the booking and vehicle into either a return or a smart-repair state. On
 * initialization two loaders run side by side and fill the shared fields the markup binds to,
 * while PageProcessing keeps the page in its loading state until both finish. A checklist draft is
 * kept in session storage under a booking-specific key while the per-booking menu state is
 * "InProcess". Saving to the backend or approving removes that draft and sets the in-process flag
 * to false.
 */
using Application.Interfaces.Services;
using Application.Models;
using Application.Request.Compensation.CompensationPaymentReceiveExecution;
using Application.Request.Companies.Company_User;
using Application.Request.Fleet.Bookings;
using Application.Request.LeasingReturn.AccessoriesCheckList;
using Application.Request.Media;
using Application.Response.Common;
using Application.Response.Companies.Company;
using Application.Response.Companies.Company_User;
using Application.Response.Compensation.CompensationPaymentReceiveExecution;
using Application.Response.Fleet.Bookings;
using Application.Response.Fleet.Vehicle;
using Application.Response.LeasingRequest.Costing;
using Application.Response.LeasingReturn.ChecklistAccessorieses;
using Application.Response.Media;
using Application.Response.MobileResources;
using AspNetCoreHero.ToastNotification.Abstractions;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Extensions;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public class LeasingReturnBase : ComponentBase
    {
        #region DI
        [Inject] public IBookingService BookingService { get; set; }
        [Inject] public IVehicleService VehicleService { get; set; }
        [Inject] public IFleetMediaService MediaService { get; set; }
        [Inject] public IMobileResourceService MobileResourceService { get; set; }
        [Inject] public IMenuItemAccessControlService MenuItemAccessControlService { get; set; }
        [Inject] public ICompanyService CompanyService { get; set; }
        [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private ISessionStorageService _sessionStorage { get; set; }
        [Inject] private NavigationManager navigationManager { get; set; }
        [Inject] private IToastService ToastService { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        #endregion 
        #region Parameter
        [Parameter] public string BookingId { get; set; }
        [Parameter] public string BookingType { get; set; }
        #endregion

        #region Variables
        public List<GetBookingResponse> getBookingsResponse = new();
        public GetCompanyByIdResponse companyResponse = new();
        /// <summary>
        /// The one working copy of the checklist. It is seeded from the company template and may be
        /// replaced by the cached draft or the backend copy. The form edits it, HandleValidSubmit
        /// writes it to session storage and UpdateLeasingReturnCheckList sends it to the backend.
        /// </summary>
        public GetLeasingReturnAccessoriesaChecklistResponse getAllLeasingReturnCheckListResponse { get; set; } = new();
        public GetBookingLeasingCostingDetailResponse bookingLeasingCostingDetailResponse { get; set; } = new();
        public BookingAppraisalServices getAppraisalDetailResponse = new();
        public GetCompanyVehicleByBookingIdResponse getCompanyVehicleByBookingIdResponse = new();
        /// <summary>
        /// The four photo lists are subsets of the generated media, split by preset type. They stay
        /// empty when the booking has no media.
        /// </summary>
        public List<AzureBlobStorageModel>? photoMediaTaken = new();
        public List<AzureBlobStorageModel>? photoDamageWheel = new();
        public List<AzureBlobStorageModel>? photoDamageOutside = new();
        public List<AzureBlobStorageModel>? photoDamageInside = new();
        public GetPreSignedURlMediaRequest inspectionMedia = new();
        public UpdateAllLeasingReturnAccessoriesaChecklistRequest updateAllLeasingReturnCheckListRequest { get; set; } = new();
        public List<ReceiveExecutionMedias>? receiveExecutionMedias { get; set; } = new();
        public List<AccessoriesCheckList> accessoriesCheckLists { get; set; } = new();
        public FleetBookingStateConfiguration bookingStatus { get; set; } = new();
        public FleetCheckListStateResponse checkListStatus = new();
        /// <summary>
        /// Set in GetLeasingCLReturnHeckListDetails to a key that includes BookingId, so drafts of
        /// different bookings do not overwrite each other.
        /// </summary>
        public string cacheKeyCheckList { get; set; } = string.Empty;
        public GetCompanyUserLoginTokenResponse companyUserResponse = new();
        /// <summary>
        /// After GetBookingData this holds the same object as bookingLeasingCostingDetailResponse.
        /// Both approval methods read VehicleId from it.
        /// </summary>
        public GetBookingLeasingCostingDetailResponse bookingResponse = new();
        public LeasingReturnResponse leasingReturnResponse = new();
        /// <summary>
        /// Starts as true so the page shows its loading state until OnInitializedAsync clears it.
        /// </summary>
        public bool PageProcessing { get; set; } = true;
        public bool MediaLoader { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
            // Both loaders start before anything is awaited, so their steps interleave; neither
            // may rely on fields the other one fills.
            List<Task> tasks = new List<Task>
            {
                GetLeasingCLReturnHeckListDetails(),
                GetBookingData()
            };

            await Task.WhenAll(tasks);
            PageProcessing = false;
        }
        private async Task GetLeasingCLReturnHeckListDetails()
        {
            // Reads the logged-in user from session storage under "companyUsers". The id of its
            // active company selects which company, and so which checklist template, is loaded.
            companyUserResponse = await _sessionStorage.GetItemAsync<GetCompanyUserLoginTokenResponse?>("companyUsers");
            var backendResponse = await CompanyService.BackendApiGetCompanyById(companyUserResponse!.ActiveCompany!.Id);
            companyResponse = backendResponse.Result!;

            // The company's configured accessory and assessment items are appended to the
            // initially empty lists, so a new checklist starts from the company template.
            getAllLeasingReturnCheckListResponse!.AccessoriesCheckList.AddRange(companyResponse.LeasingReturnChecklist!.AccessoriesCheckList!);
            getAllLeasingReturnCheckListResponse!.AssessmentCheckList.AddRange(companyResponse.LeasingReturnChecklist.AssessmentCheckList!);

            cacheKeyCheckList = $"GetLeasingCheckListReturnResponse_{BookingId}";

            // The state is fetched or created per booking, and its Status decides where the
            // checklist comes from. Any status other than the two tested below keeps the template
            // as it is.
            checkListStatus = await MenuItemAccessControlService!.GetOrCreateMenuItemState(BookingId, new FleetBookingLeasingReturnChecklistProcessStateValidator());
            // "InProcess" means a draft was saved by HandleValidSubmit. Only when that cached copy
            // is found do its three parts overwrite the template, including
            // CheckListAdditionalInfo, which the template does not supply.
            if (checkListStatus.Status == "InProcess")
            {
                // Get cached response
                var cachedResponse = await _sessionStorage.GetItemAsync<GetLeasingReturnAccessoriesaChecklistResponse?>(cacheKeyCheckList);

                if (cachedResponse != null)
                {
                    getAllLeasingReturnCheckListResponse.AccessoriesCheckList = cachedResponse.AccessoriesCheckList;
                    getAllLeasingReturnCheckListResponse.AssessmentCheckList = cachedResponse.AssessmentCheckList;
                    getAllLeasingReturnCheckListResponse.CheckListAdditionalInfo = cachedResponse.CheckListAdditionalInfo;
                }
            }
            else if (checkListStatus.Status == "Finished")
            {
                // For a finished checklist the stored backend copy replaces the whole object,
                // discarding the template appended above.
                var Response = await BookingService.BackendApiGetLeasingReturnAccessoriesOrAssessmentChecklistByBookingId(BookingId);
                getAllLeasingReturnCheckListResponse = Response.Result;
            }
        }
        private async Task GetBookingData()
        {
            // A single backend call returns the costing detail, vehicle, appraisal and media
            // identifiers that the following lines split into separate fields.
            var backendResponse = await BookingService.BackendApiGetLeasingReturnBookingByBookingId(BookingId);
            leasingReturnResponse = backendResponse.Result;
            bookingLeasingCostingDetailResponse = backendResponse!.Result.GetBookingLeasingCostingDetailResponse!;
            bookingResponse = bookingLeasingCostingDetailResponse;
            getCompanyVehicleByBookingIdResponse = backendResponse!.Result.GetCompanyVehicleByBookingIdResponse!;
            getAppraisalDetailResponse = backendResponse!.Result.BookingAppraisalServices!;

            // Renders the booking data at once instead of waiting for the media URL generation
            // that follows.
            StateHasChanged();
            if (leasingReturnResponse.BookingMedias != null && leasingReturnResponse.BookingMedias.Count > 0)
            {
                // All media identifiers of the booking go in one request to obtain viewable
                // entries.
                GenerateMediaUrlResponse response1 = await MediaService.GenerateViewMedias(leasingReturnResponse!.BookingMedias!.Select(x => x.FleetMediaFileIdentifier).ToList());
                if (response1.ResponseModel != null)
                {
                    if (response1.ResponseModel is not null)
                    {
                        // Every returned entry is appended to the vehicle's media list, including
                        // preset types that match none of the four filters below.
                        getCompanyVehicleByBookingIdResponse.BookingMedias.AddRange(response1.ResponseModel);
                        // Each preset type, compared by its string form, feeds one gallery. For
                        // example, an entry whose type prints as "WheelPhotographs" lands only in
                        // photoDamageWheel, and an entry of any other type lands in none.
                        photoMediaTaken = response1.ResponseModel
                            .Where(x => x.MediaPresetType.ToString() == "ActualVehiclePhotographs")
                            .ToList();
                        photoDamageOutside = response1.ResponseModel
                            .Where(x => x.MediaPresetType.ToString() == "DamageAndCosmetic")
                            .ToList();
                        photoDamageInside = response1.ResponseModel
                            .Where(x => x.MediaPresetType.ToString() == "InsideVehicleDamagePhotographs")
                            .ToList();
                        photoDamageWheel = response1.ResponseModel
                            .Where(x => x.MediaPresetType.ToString() == "WheelPhotographs")
                            .ToList();
                    }
                }

            }
        }
        /// <summary>
        /// Saves the checklist as a local draft without calling the backend. Marking the state in
        /// process lets the next visit restore the draft in GetLeasingCLReturnHeckListDetails
        /// before returning to the bookings list.
        /// </summary>
        public async Task HandleValidSubmit()
        {
            PageProcessing = true;
            if (companyUserResponse != null || companyUserResponse.CompanyId != null || companyUserResponse!.ActiveCompany!.Id != null)
            {
                await _sessionStorage.SetItemAsync(cacheKeyCheckList, getAllLeasingReturnCheckListResponse);
                await MenuItemAccessControlService.UpdateLeasingReturnCheckListInProcessState(BookingId, true);
                ToastService.ShowSuccess(locCommon["booking-check-list-success"].ToString(), locCommon["booking-check-list-success"].ToString());
                navigationManager.NavigateTo("/bookings");
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Copies the three checklist parts into the request and persists them for this booking.
        /// Only a 200 status removes the local draft and clears the in-process flag. On any other
        /// status the draft and the flag stay as they were and no message is shown.
        /// </summary>
        public async Task UpdateLeasingReturnCheckList()
        {
            updateAllLeasingReturnCheckListRequest.BookingId = BookingId;
            updateAllLeasingReturnCheckListRequest.AllLeasingReturnCheckListDetails.AccessoriesCheckList = getAllLeasingReturnCheckListResponse.AccessoriesCheckList;
            updateAllLeasingReturnCheckListRequest.AllLeasingReturnCheckListDetails.AssessmentCheckList = getAllLeasingReturnCheckListResponse.AssessmentCheckList;
            updateAllLeasingReturnCheckListRequest.AllLeasingReturnCheckListDetails.CheckListAdditionalInfo = getAllLeasingReturnCheckListResponse.CheckListAdditionalInfo;
            ApiResponse response = await BookingService!.BackendApiUpdateLeasingReturnAccessoriesOrAssessmentChecklistByBookingId(BookingId, updateAllLeasingReturnCheckListRequest);
            if (response!.Status == 200)
            {
                await _sessionStorage.RemoveItemAsync(cacheKeyCheckList);
                await MenuItemAccessControlService.UpdateLeasingReturnCheckListInProcessState(BookingId, false);
                ToastService.ShowSuccess(locCommon["booking-check-list-success"].ToString(), locCommon["booking-check-list-success"].ToString());
            }
        }

        /// <summary>
        /// Moves the booking to ReadyForReturn and the vehicle to WaitingForReturn through two
        /// separate JSON Patch calls. The vehicle call is made even if the booking call failed.
        /// Only when both return 200 are the draft and the flag cleared and the user sent back to
        /// the bookings list; PageProcessing is reset either way.
        /// </summary>
        public async Task ApproveAndReturnToLeasor()
        {
            PageProcessing = true;
            JsonPatchDocument patchUpdateBookingStatus = new();
            // A single replace operation on the BookingStatus path, so no other booking field is
            // sent.
            patchUpdateBookingStatus.Replace("/BookingStatus", BookingStatus.ReadyForReturn);

            ApiResponse response = await BookingService!.BackendApiUpdateRangeBookingByBookingId(BookingId, patchUpdateBookingStatus);

            JsonPatchDocument patchUpdateVehicleStatus = new JsonPatchDocument();
            patchUpdateVehicleStatus.Replace("/VehicleState", VehicleState.WaitingForReturn);
            // The vehicle id comes from the costing detail loaded in GetBookingData, so this
            // depends on initialization having completed.
            ApiResponse vehicleResponse = await VehicleService!.BackendApiUpdateRangeVehicleByVehicleId(bookingResponse.VehicleId!, patchUpdateVehicleStatus);

            if (response.Status == 200 && vehicleResponse.Status == 200)
            {
                await _sessionStorage.RemoveItemAsync(cacheKeyCheckList);
                await MenuItemAccessControlService.UpdateLeasingReturnCheckListInProcessState(BookingId, false);
                ToastService.ShowSuccess(locCommon["summary-succeed-message"].ToString(), locCommon["summary-succeed-message-heading"].ToString());
                navigationManager.NavigateTo("/bookings");
            }
            PageProcessing = false;
        }
        /// <summary>
        /// Follows the same sequence as ApproveAndReturnToLeasor, with ReadyForSmartRepair for the
        /// booking and WaitingForSmartRepair for the vehicle. Here PageProcessing is set back to
        /// false only inside the branch where both updates returned 200.
        /// </summary>
        public async Task ApproveForSmartRepair()
        {
            PageProcessing = true;
            JsonPatchDocument patchUpdateBookingStatus = new();
            patchUpdateBookingStatus.Replace("/BookingStatus", BookingStatus.ReadyForSmartRepair);

            ApiResponse response = await BookingService!.BackendApiUpdateRangeBookingByBookingId(BookingId, patchUpdateBookingStatus);

            JsonPatchDocument patchUpdateVehicleStatus = new JsonPatchDocument();
            patchUpdateVehicleStatus.Replace("/VehicleState", VehicleState.WaitingForSmartRepair);
            ApiResponse vehicleResponse = await VehicleService!.BackendApiUpdateRangeVehicleByVehicleId(bookingResponse.VehicleId!, patchUpdateVehicleStatus);

            if (response.Status == 200 && vehicleResponse.Status == 200)
            {
                await _sessionStorage.RemoveItemAsync(cacheKeyCheckList);
                await MenuItemAccessControlService.UpdateLeasingReturnCheckListInProcessState(BookingId, false);
                ToastService.ShowSuccess(locCommon["summary-succeed-message"].ToString(), locCommon["summary-succeed-message-heading"].ToString());
                navigationManager.NavigateTo("/bookings");
                PageProcessing = false;
            }
        }

        #endregion
    }
}
