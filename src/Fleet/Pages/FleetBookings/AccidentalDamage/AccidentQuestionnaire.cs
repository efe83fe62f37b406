/*
 * Loads the accidental-damage questions for one booking, lets the user pick one option per
 * question while in edit mode, and posts the picks back. AccidentQuestionnaireView holds all page
 * state, and AccidentQuestionnaireBase fills it using the booking passed in as a parameter.
 * Loading the component, entering edit mode, leaving it and a successful save each end in
 * GetAccidentQuestions, which replaces the shown answers with the server's copy. After a
 * successful post, the parent is notified through two callbacks before the page reloads.
 */
using Application.Models;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Helper;
using Fleet.Constants.CommonProperty;
using Fleet.Constants;
using Application.Models.ResponseModel;
using Application.Models.RequestModel;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Holds the state shared between the component and its markup. The query and save request
    /// objects are kept here and reused across calls, and each call overwrites their fields.
    /// </summary>
    public class AccidentQuestionnaireView
    {
        public string PageName { get; set; } = nameof(AccidentQuestionnaireBase);
        public bool Loader { get; set; } = false;
        public bool IsButtonDisabled { get; set; } = false;
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; } = false;
        /// <summary>
        /// Maps true and false to the localized Yes and No labels. It is built in
        /// OnInitializedAsync, so it stays null until then.
        /// </summary>
        public Dictionary<bool, string> AccidentInvolving { get; set; }
        /// <summary>
        /// Replaced as a whole on each successful load. Save reads SelectedOptionId from its
        /// questions, so any picks made between a load and a save live here.
        /// </summary>
        public GetAllAccidentalDamageQuestionResponseModel GetAllAccidentalDamageQuestionResponse = new();
        public GetAllAccidentalDamageQuestionQueryRequestModel GetAllAccidentalDamageQuestionQueryRequest { get; set; } = new();
        public SaveAccidentalDamageQuestionOptionCommandRequestModel SaveAccidentalDamageQuestionOptionCommandRequest = new();
        public BaseModel BaseRequest { get; set; } = new();
    }
    public class AccidentQuestionnaireBase : ComponentBase
    {

        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<AccidentQuestionnaireBase> Logger { get; set; }
        [Inject] public IStringLocalizer<ResourceCommon> Localizer { get; set; }
        [Inject] public IStringLocalizer<ResourceCommon> LocCommon { get; set; }

        [Inject] public IAccidentDamageService AccidentDamageService { get; set; }
        [Inject] public ICommonService CommonService { get; set; }

        [Inject] IDisplayHelper DisplayHelper { get; set; }
        public AccidentQuestionnaireView ViewModel { get; set; } = new AccidentQuestionnaireView();
        [Parameter] public EventCallback UpdateOtherAccidentPartyDetails { get; set; }
        [Parameter] public EventCallback UpdateAccidentReasonPartyDetails { get; set; }
        /// <summary>
        /// Only its Id is read, and that Id scopes both the load request and the save request.
        /// </summary>
        [Parameter] public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The loader is cleared again in the finally block. GetAccidentQuestions also
                // clears it in its own finally, before this method returns.
                ViewModel.Loader = true;
                ViewModel.AccidentInvolving = new Dictionary<bool, string>
                {
                    { true, LocCommon["Yes"] },
                    { false, LocCommon["No"] }
                };
                // Built once per initialization from the page name and the booking Id.
                ViewModel.BaseRequest = new BaseModel()
                {
                    PageName = ViewModel.PageName,
                    Id = GetBookingByIdResponse.Id
                };
                await GetAccidentQuestions();
            }
            catch (Exception e)
            {
                // Logging is skipped when no logger is injected, but the error notification is
                // shown either way.
                if (Logger == null) { }
                else { Logger.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync)); }
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        public async Task OnChangeServicesClose()
        {
            try
            {
                // Leaving edit mode reloads from the server instead of keeping the local picks, so
                // any unsaved selections are replaced by the fresh response.
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
                await GetAccidentQuestions();
            }
            catch (Exception e)
            {
                if (Logger == null) { }
                else { Logger.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServicesClose), JsonHelper.ToJson(new { ViewModel.IsChangeServices })); }
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        public async Task OnChangeServices()
        {
            try
            {
                ViewModel.Loader = true;
                // Both flags turn on together, and OnChangeServicesClose turns both off.
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;
                await GetAccidentQuestions();
            }
            catch (Exception e)
            {
                if (Logger == null) { }
                else { Logger.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { ViewModel.IsChangeServices })); }
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Fills the reusable query for this booking and replaces the view's response with the
        /// result. Exceptions are logged and shown here and are not passed back to the caller.
        /// </summary>
        protected async Task GetAccidentQuestions()
        {
            try
            {
                ViewModel.GetAllAccidentalDamageQuestionQueryRequest.BookingId = GetBookingByIdResponse.Id;
                // Always requests page 1 with the shared PageSize constant.
                ViewModel.GetAllAccidentalDamageQuestionQueryRequest.PageSize = ConstantVariables.PageSize;
                ViewModel.GetAllAccidentalDamageQuestionQueryRequest.PageNumber = 1;
                ViewModel.GetAllAccidentalDamageQuestionQueryRequest.PageName = ViewModel.PageName;
                ViewModel.GetAllAccidentalDamageQuestionQueryRequest.ActionName = nameof(WebMethods.Get);
                var result = await AccidentDamageService.GetAccidentQuestions<GetAllAccidentalDamageQuestionResponseModel>(ViewModel.GetAllAccidentalDamageQuestionQueryRequest);
                if (result != null && result.Data != null)
                {
                    ViewModel.GetAllAccidentalDamageQuestionResponse = result.Data;
                    // A null IsAnotherCarInvolved from the server becomes false in the save
                    // request.
                    ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.IsAnotherCarInvolved = ViewModel.GetAllAccidentalDamageQuestionResponse.IsAnotherCarInvolved.GetValueOrDefault();
                    // Derives each question's SelectedOptionId from its options. An option with
                    // IsSelected true sets it, and null or false leaves it as it is. For example,
                    // options 4 (false) and 7 (true) give 7. If two options are true, the later
                    // one wins. If none is true, the value from the response stays.
                    foreach (var data in ViewModel.GetAllAccidentalDamageQuestionResponse.AllQuestionsOptionsList)
                    {
                        foreach (var item in data.QuestionsOptionsList)
                        {
                            if (item.IsSelected.HasValue)
                            {
                                if ((bool)item.IsSelected)
                                {
                                    data.SelectedOptionId = item.OptionId;
                                }
                            }
                        }
                    }
                }
                else if (result != null && result.Messages != null && result.Messages.Any())
                {
                    // When Data is null, only the first server message is shown. A null result, or
                    // one with no messages, shows nothing.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception e)
            {
                if (Logger == null) { }
                else { Logger.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAccidentQuestions), JsonHelper.ToJson(new { ViewModel.GetAllAccidentalDamageQuestionQueryRequest })); }
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Sends the current picks for the booking. On success it notifies the parent and leaves
        /// edit mode; otherwise it shows the first server message.
        /// </summary>
        protected async Task Save()
        {
            // A fresh list on each call keeps entries from an earlier save from being sent again.
            ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.AccidentalDamageQustionOptionList = new List<AccidentalDamageQustionOption>();
            ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.PageName = ViewModel.PageName;
            ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.ActionName = nameof(WebMethods.Post);
            ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.BookingId = GetBookingByIdResponse.Id;
            try
            {
                ViewModel.Loader = true;
                foreach (var data in ViewModel.GetAllAccidentalDamageQuestionResponse.AllQuestionsOptionsList)
                {
                    // Only a positive SelectedOptionId is sent, so null, zero and negative values
                    // are dropped. For example, questions with 7, null and 0 send just one entry.
                    if (data.SelectedOptionId is not null)
                    {
                        if (data.SelectedOptionId > 0)
                        {
                            ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest.AccidentalDamageQustionOptionList.Add(new AccidentalDamageQustionOption
                            {
                                QuestionId = data.QuestionId,
                                OptionId = (int)data.SelectedOptionId
                            });
                        }
                    }
                }
                // Posts the list with the booking Id and the IsAnotherCarInvolved value held in
                // the same request.
                var result = await AccidentDamageService.PostAccidentQuestions<bool>(ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest);
                if (result != null && result.Succeeded)
                {
                    // After a successful post, both parent callbacks run in this order.
                    // OnChangeServicesClose then leaves edit mode and reloads the questions.
                    await UpdateOtherAccidentPartyDetails.InvokeAsync();
                    await UpdateAccidentReasonPartyDetails.InvokeAsync();
                    await OnChangeServicesClose();
                }
                else if (result != null && result.Messages != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception e)
            {
                if (Logger == null) { }
                else { Logger.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { ViewModel.SaveAccidentalDamageQuestionOptionCommandRequest })); }
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

    }
}
