/*
 * Backs a booking review page: it loads a stored booking's review and the company settings, then
 * turns the booking into a "Pay Later" order. Initialisation reads the booking properties from
 * session storage, fetches the review by that booking's id, and then loads company settings.
 * Submitting depends on the BookingId set during that load. After a successful order, a booking
 * whose price matrix holds an RS9000 service line gets its remarks patched. Loader is raised for
 * the length of the initial load and of each submit.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Constants.CommonProperty;

namespace Fleet.Pages.CreateBooking;

public class CALLALIODynamicBookingReviewForConciergeBase : ComponentBase
{
    protected bool Loader = false;
   
    protected BookingReviewModel bookingReviewModel { get; set; } = new BookingReviewModel();

    protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();

   
    protected GarageListModel garageListModel = new GarageListModel();

    /// <summary>
    /// Set only when the review call succeeds, so SubmitCart sends null here if the initial load
    /// failed.
    /// </summary>
    protected int? BookingId;
   
    [Inject]
    public IOrderService OrderService { get; set; }

    [Inject]
    public IBookingService BookingService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private ILogger<CALLALIODynamicBookingReviewBase> Logger { get; set; }

    [Inject]
    public GlobalValueState ValueStateManagement { get; set; }

    [Inject]
    private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

    [Inject]
    private ILocalStorageService LocalStorage { get; set; }

    [Inject]
    private ISessionStorageService SessionStorage { get; set; }

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; }

    [Inject]
    private ICompanySettingService CompanySettingService { get; set; }

    private string PageName = "CALLALIODynamicBookingReview";

    protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();

    private int CompanyId;
    protected bool IsClientManager;
    protected override async Task OnInitializedAsync()
    {
        try
        {
            Loader = true;
            // Any exception from these reads, the review call or the settings load is caught
            // below, logged and shown as a generic message.
            dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
            garageListModel = await SessionStorage.GetItemAsync<GarageListModel>("TempGarageDetails");

            BaseModel model = new BaseModel()
            {
                Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId),
                PageName = PageName,
                ActionName = BaseModelConstant.ActionNameLoad
            };

            IResult<BookingReviewModel> apiResponse = await BookingService.BookingReviewGetById<BookingReviewModel>(model);

            if (apiResponse.Succeeded && apiResponse != null)
            {
                bookingReviewModel = apiResponse.Data;
                BookingId = dynamicBookingPropertyModel.BookingId;
            }

            // Runs even when the review call failed, because it sits after the success check
            // rather than inside it.
            await GetToDisplayPrice();

        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }

    /// <summary>
    /// Has no catch of its own, so its errors surface to whichever caller awaits it; here that is
    /// OnInitializedAsync. CompanySettingResponse keeps its default empty model when the call fails
    /// or returns no data.
    /// </summary>
    protected async Task GetToDisplayPrice()
    {
        // The client-manager flag comes from local storage, while the company id comes from
        // session storage.
        IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
        CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
       

        BaseModel model = new BaseModel()
        {
            PageName = PageName,
            ActionName = "Get"
        };

        IResult<CompanySettingResponseModel> apiResponse = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(model, CompanyId);

        if (apiResponse.Succeeded && apiResponse.Data != null)
        {
            CompanySettingResponse = apiResponse.Data;
        }
    }
    protected async Task SubmitCart()
    {
        OrderModel orderModel = new OrderModel();
        try
        {
            Loader = true;

            orderModel.BookingId = BookingId;
            orderModel.PageName = PageName;
            orderModel.ActionName = BaseModelConstant.ActionNameCreateOrder;

            // Every order from this page is created with this fixed payment method and
            // WithOutConcierge set to true.
            orderModel.PaymentMethod = "Pay Later";
            orderModel.WithOutConcierge = true;
            orderModel.MileageSelectedForBooking = dynamicBookingPropertyModel.EnteredMileage;

            orderModel = WhiteSpaceHelper.RtrimLtrim(orderModel);

            IResult<CreateOrderResponseModel> result = await OrderService.CreateOrder<CreateOrderResponseModel>(orderModel);

            if (result.Succeeded)
            {
                // The null-conditional chain yields null when the review or its price matrix is
                // missing, and null > 0 is false, so no patch is made. For example, two RS9000
                // lines give a count of 2, which still triggers only one patch.
                var getRS9000ServiceCode = bookingReviewModel?.ServicePriceMatrixDetails?.Where(s => s.ServiceCode == ServiceCode.RS9000).Count();

                if (getRS9000ServiceCode > 0)
                {
                    // Awaited before the success message and navigation. Its exceptions are caught
                    // inside it, so the user is still sent to the booked page if the patch fails.
                    await UpdateAdditonalInformation();
                }

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookingCreated"]));
                NavigationManager?.NavigateTo("/service-order-booked");
            }
            else if (result != null && !result.Succeeded && result.Messages.Count > 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, BaseModelConstant.ActionNameSaveRemark, JsonHelper.ToJson(new { orderModel }));
            ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }

    protected async Task UpdateAdditonalInformation()
    {
        PatchBaseModel model = new PatchBaseModel();
        try
        {
            JsonPatchDocument<BookingModel> patchObject = new JsonPatchDocument<BookingModel>();

            // Prepends the localized text and a space to the existing remarks. A remark of "Front
            // gate" becomes that text, a space, then "Front gate". A null remark is treated as
            // empty by string.Concat, leaving a trailing space.
            patchObject.Replace(e => e.Remarks, string.Concat(LocalizerComman["carCleaningCarWashingText"], " ", bookingReviewModel.Remarks));

            // The patch document is serialized with Newtonsoft and sent as a raw request body
            // rather than as a typed object.
            string patchRequestBody = Newtonsoft.Json.JsonConvert.SerializeObject(patchObject);

            model.ActionName = BaseModelConstant.ActionNamePatch;
            model.PageName = PageName;
            model.PatchRequestBody = patchRequestBody;

            // The returned result is not inspected, so a failed patch is reported only when it
            // throws.
            await BookingService.GarageAppointmentDateTime<int>(model, Convert.ToInt32(BookingId));
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, BaseModelConstant.ActionNameUpdateAdditonalInformation, JsonHelper.ToJson(new { model }));
            ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
        }
    }
}
