/*
 * Backs a Blazor page for a leased vehicle's return, identified by the BookingId parameter. On
 * initialization it fetches the costing detail, the return photos, the return checklist and the
 * vehicle details, one after another. Each result is stored in a protected field the markup can
 * bind to. The photo response is split by dictionary key into four image lists. Two action methods
 * send the booking to smart repair or back to the leasor, and every fetch reuses one private
 * request model whose action, page and id are rewritten before each call.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Fleet.Pages.FleetBookings
{
    public class LeasingReturnBase : ComponentBase
    {
        /// <summary>
        /// Loader
        /// </summary>
        protected bool Loader;
        protected bool MediaLoader;
        protected bool WheelLoader;
        protected bool OutsideLoader;
        protected bool InsideLoader;
        /// <summary>
        /// Set true for the duration of OnInitializedAsync and reset in its finally block, so it
        /// returns to false even when loading fails.
        /// </summary>
        protected bool PageProcessing = false;


        #region Services 
        /// <summary>
        /// SessionStorage Service
        /// </summary>
        [Inject]
        private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }

        /// <summary>
        /// BookingLeasingReturnService
        /// </summary>
        [Inject]
        public IBookingLeasingReturnService BookingLeasingReturnService { get; set; }

        /// <summary>
        /// CompanyVehicleService
        /// </summary>
        [Inject]
        public ICompanyVehicleService CompanyVehicleService { get; set; }

        /// <summary>
        /// NavigationManager
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Logger
        /// </summary>
        [Inject]
        public ILogger<LeasingReturnBase> Logger { get; set; }
        #endregion
        #region Localizer
        /// <summary>
        /// IStringLocalizer
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainBookings> Localizer { get; set; }


        /// <summary>
        /// Global value state
        /// </summary>
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Booking identifier as a string. Each fetch converts it with Convert.ToInt32 for the
        /// request model's Id, and some also pass the raw string to the service. A null value
        /// converts to 0, while a non-numeric or out-of-range value throws inside the fetch's try
        /// block and is logged there.
        /// </summary>
        [Parameter]
        public string BookingId { get; set; }

        [Parameter]
        public string BookingType { get; set; }

        /// <summary>
        /// DisplayHelper
        /// </summary>
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        #endregion
        #region key
        /// <summary>
        /// The response fields start as empty instances so the markup can bind to them before, or
        /// without, a successful load. Each is replaced only when its fetch succeeds with non-null
        /// data.
        /// </summary>
        protected GetAllLeasingReturnCheckListResponse getAllLeasingReturnCheckListResponse = new GetAllLeasingReturnCheckListResponse();
        protected BookingLeasingCostingDetailResponse bookingLeasingCostingDetailResponse = new BookingLeasingCostingDetailResponse();
        protected GetCompanyVehicleByBookingIdResponse getCompanyVehicleByBookingIdResponse = new GetCompanyVehicleByBookingIdResponse();
        protected LeasingReturnResponceModel leasingReturnResponse = new LeasingReturnResponceModel();
        /// <summary>
        /// Image lists filled by GetAllVehicleImages from the returned media dictionary, one list
        /// per recognised key. They start empty.
        /// </summary>
        protected List<AzureBlobStorageModel> photoMediaTaken = new List<AzureBlobStorageModel>();
        protected List<AzureBlobStorageModel> photoDamageWheel = new List<AzureBlobStorageModel>();
        protected List<AzureBlobStorageModel> photoDamageOutside = new List<AzureBlobStorageModel>();
        protected List<AzureBlobStorageModel> photoDamageInside = new List<AzureBlobStorageModel>();
        /// <summary>
        /// Request body for the two approval actions, reused across calls with its BookingId,
        /// ActionName and PageName reassigned each time.
        /// </summary>
        protected LeasingRequestModel leasingRequestModel = new LeasingRequestModel();

        /// <summary>
        /// Shared by every fetch method, each of which overwrites ActionName, PageName and Id
        /// before its own service call.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        protected string PageName = "Leasing return";
        #endregion
        #region Methods   
        /// <summary>
        /// OnInitializedAsync
        /// </summary>
        /// <returns></returns>
        protected async override Task OnInitializedAsync()
        {
            try
            {

                // The four fetches run in this order, each awaited before the next starts, so the
                // shared baseModel is not rewritten while a request built from it is still
                // pending.
                PageProcessing = true;
                // Each helper catches and reports its own exceptions, so one failing fetch shows a
                // notice and the remaining fetches still run.
                await GetBookingLeasingCostingDetail();
                await GetAllVehicleImages();
                await GetBookingLeasingReturnCheckList();
                await GetByBookingIdVehicleDetails();

            }
            catch (Exception ex)
            {
                // Logs the booking id as JSON context through the shared message template, then
                // shows the generic exception notice.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Get all leasing return checklist
        /// </summary>
        ///  <returns></returns>
        public async Task GetBookingLeasingReturnCheckList()
        {
            try
            {
                baseModel.ActionName = "GetBookingLeasingReturnCheckList";
                baseModel.PageName = "Leasing return";
                // For example, BookingId "42" gives Id 42.
                baseModel.Id = Convert.ToInt32(BookingId);
                var result = await BookingLeasingReturnService.GetBookingLeasingReturnCheckList<GetAllLeasingReturnCheckListResponse>(baseModel);

                // On failure or missing data the field keeps its previous value, which on first
                // load is the empty default instance.
                if (result.Succeeded && result.Data is not null)
                {
                    getAllLeasingReturnCheckListResponse = result.Data;
                }
            }
            catch (Exception ex)
            {
                // The logged context is the request model and its Id, serialized to JSON.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetBookingLeasingReturnCheckList), JsonHelper.ToJson(new { baseModel, baseModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }


        /// <summary>
        /// Get booking Leasing Costing Detail
        /// </summary>
        ///  <returns></returns>
        public async Task GetBookingLeasingCostingDetail()
        {
            try
            {
                baseModel.ActionName = "GetBookingLeasingCostingDetail";
                baseModel.PageName = PageName;
                baseModel.Id = Convert.ToInt32(BookingId);
                // Unlike the checklist call, this passes the raw BookingId string to the service
                // alongside the model.
                var result = await BookingLeasingReturnService.GetBookingLeasingCostingDetail<BookingLeasingCostingDetailResponse>(baseModel, BookingId);

                if (result.Succeeded && result.Data is not null)
                {
                    bookingLeasingCostingDetailResponse = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetBookingLeasingCostingDetail), JsonHelper.ToJson(new { baseModel, baseModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Get by booking id vehicle details
        /// </summary>
        ///  <returns></returns>
        public async Task GetByBookingIdVehicleDetails()
        {
            try
            {
                baseModel.ActionName = "GetByBookingIdVehicleDetails";
                baseModel.PageName = PageName;
                baseModel.Id = Convert.ToInt32(BookingId);
                // The vehicle lookup goes through CompanyVehicleService rather than the
                // leasing-return service, keyed by the same booking id.
                var result = await CompanyVehicleService.GetByBookingId<GetCompanyVehicleByBookingIdResponse>(baseModel, BookingId);

                if (result.Succeeded && result.Data is not null)
                {
                    getCompanyVehicleByBookingIdResponse = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetByBookingIdVehicleDetails), JsonHelper.ToJson(new { baseModel, baseModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Approve for smart repair
        /// </summary>
        ///  <returns></returns>
        public async Task ApproveForSmartRepair()
        {
            try
            {
                // The service result is typed as int, but only Succeeded and Messages are read
                // here.
                leasingRequestModel.BookingId = BookingId;
                leasingRequestModel.ActionName = "ApproveForSmartRepair"; leasingRequestModel.PageName = PageName;
                var result = await BookingLeasingReturnService.ConfirmForSmartRepair<int>(leasingRequestModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["approval-success-smart-repair"]));
                    // Navigation happens only on success, after the notice, and takes the user off
                    // this page.
                    NavigationManager?.NavigateTo("/thankyou");
                }
                else if (result is not null && !result.Succeeded && (result.Messages.Count > 0))
                {
                    // Only the first message is shown. A failed result with an empty message list
                    // produces no notice at all.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                // The logged context is baseModel, which holds whatever the last fetch wrote to
                // it.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveForSmartRepair), JsonHelper.ToJson(new { baseModel, baseModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Approve and return to leasor
        /// </summary>
        ///  <returns></returns>
        public async Task ApproveAndReturnToLeasor()
        {
            try
            {
                leasingRequestModel.BookingId = BookingId;
                leasingRequestModel.ActionName = "ApproveForSmartRepair"; leasingRequestModel.PageName = PageName;
                var result = await BookingLeasingReturnService.ReturnToLeasor<int>(leasingRequestModel);
                // On success this method stays on the page and only shows a notice, unlike
                // ApproveForSmartRepair, which navigates away.
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["leasor-approve-success"]));
                }
                else if (result is not null && !result.Succeeded && (result.Messages.Count > 0))
                {
                    // As with the smart repair action, only the first validation message is shown.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveAndReturnToLeasor), JsonHelper.ToJson(new { baseModel, baseModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// GetAllVehicleImages
        /// </summary>
        /// <returns></returns>
        protected async Task GetAllVehicleImages()
        {
            try
            {
                baseModel.Id = Convert.ToInt32(BookingId);
                baseModel.PageName = PageName;
                baseModel.ActionName = "Get";
                // Fetches the employee leasing detail, whose BookingMedias dictionary groups the
                // return's media by category key.
                var result = await BookingLeasingReturnService.GetEmployeeLeasingDetail<LeasingReturnResponceModel>(baseModel, BookingId);

                // This check reads Data rather than Succeeded, so any non-null data is used.
                if (result is not null && result.Data is not null)
                {
                    leasingReturnResponse = result.Data;

                    // Keys are compared with case-sensitive string equality, and entries under any
                    // other key are ignored. For example, a LeasingReturnVehicleDamageWheel entry
                    // with three items adds three models to photoDamageWheel. A null BookingMedias
                    // dictionary throws here and is handled by the catch below.
                    foreach (KeyValuePair<string, List<BookingMedias>> entry in leasingReturnResponse.BookingMedias)
                    {
                        if (entry.Key == "MediaTaken")
                        {
                            foreach (BookingMedias media in entry.Value)
                            {
                                // Each media item becomes a blob model: Id and
                                // MediaTakenAtLocation carry over, and MediaUrl becomes ImageUrl.
                                // The same mapping is used for all four lists.
                                photoMediaTaken.Add(new AzureBlobStorageModel { Id = media.Id, ImageUrl = media.MediaUrl, MediaTakenAtLocation = media.MediaTakenAtLocation });
                            }

                        }


                        if (entry.Key == "LeasingReturnVehicleDamageWheel")
                        {
                            foreach (BookingMedias media in entry.Value)
                            {
                                photoDamageWheel.Add(new AzureBlobStorageModel { Id = media.Id, ImageUrl = media.MediaUrl, MediaTakenAtLocation = media.MediaTakenAtLocation });
                            }

                        }
                        if (entry.Key == "LeasingReturnVehicleDamageOutside")
                        {
                            foreach (BookingMedias media in entry.Value)
                            {
                                photoDamageOutside.Add(new AzureBlobStorageModel { Id = media.Id, ImageUrl = media.MediaUrl, MediaTakenAtLocation = media.MediaTakenAtLocation });
                            }

                        }
                        if (entry.Key == "LeasingReturnVehicleDamageInside")
                        {
                            foreach (BookingMedias media in entry.Value)
                            {
                                photoDamageInside.Add(new AzureBlobStorageModel { Id = media.Id, ImageUrl = media.MediaUrl, MediaTakenAtLocation = media.MediaTakenAtLocation });
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Logs only baseModel, which at this point holds this method's id, page name and
                // action.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllVehicleImages), JsonHelper.ToJson(new { baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion
    }
}
