/*
 * Backs a page that lists the checklist documents of one booking and lets the user open the
 * documents of a single checklist entry. On initialization, Load fetches the booking's document
 * list through DocumentList when a BookingId parameter is set. ViewDocuments switches from the
 * list to a detail view and fetches that checklist's documents, and close switches back without
 * reloading. Both fetches share baseModel, whose page and action names are overwritten before each
 * call. They also share LoaderDocument, which is set while a fetch runs and cleared in finally.
 * Exceptions are logged with the booking id and reported through the shared notification
 * component.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.FleetBookings
{
    public class ServiceDocumentListBase : ComponentBase
    {
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private IBookingCheckListDocumentService BookingCheckListDocumentService { get; set; }
        [Inject] public ILogger<ReplacementMobilityBase> Logger { get; set; }

        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// The id arrives as text and is converted with Convert.ToInt32 before each service call.
        /// </summary>
        [Parameter] public string BookingId { get; set; }
        [Parameter] public string TireProtocolDocumentPath { get; set; }
        protected List<BookingCheckListDocumentResponseModel> bookingCheckListDocumentResponseModels = new List<BookingCheckListDocumentResponseModel>();
        protected BookingCheckListDocumentResponseModel bookingCheckListDocumentResponseModel = new BookingCheckListDocumentResponseModel();
        protected string displayServiceName = string.Empty;
        private BaseModel baseModel = new BaseModel();
        protected List<GetCheckListDocumentResponse> ServiceCheckListDocuments { get; set; } = new List<GetCheckListDocumentResponse>();
        /// <summary>
        /// When true the booking's document list is shown; when false the documents of the
        /// checklist chosen in ViewDocuments are shown. Only ViewDocuments and close change it.
        /// </summary>
        public bool BookingDocumentList = true;
        /// <summary>
        /// Starts true so the page shows loading until the first fetch ends. If BookingId is empty,
        /// no fetch runs and it stays true.
        /// </summary>
        protected bool LoaderDocument = true;
        public string pageName = "Upload Service Document";
        private DisplayHelper DisplayHelper { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before Load so that the catch blocks there and below can format error
                // messages.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                await Load();
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// this function is used to load 
        /// </summary>
        /// <returns></returns>
        public async Task Load()
        {
            try
            {
                // With an empty or null id nothing is fetched, and the document list stays empty.
                if (!string.IsNullOrEmpty(BookingId))
                {
                    await DocumentList(BookingId);
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// this function is used to document list
        /// </summary>
        /// <param name="bookingId"></param>
        /// <returns></returns>
        protected async Task DocumentList(string bookingId)
        {
            try
            {
                LoaderDocument = true;
                BookingId = bookingId;
                baseModel.PageName = pageName;
                baseModel.ActionName = "DocumentList";
                // Convert.ToInt32 turns a null id into 0 and throws FormatException for text that
                // is not a number; the catch below then logs the error and notifies.
                var result = await BookingCheckListDocumentService.GetByBookingId<BookingCheckListDocumentResponseModel>(baseModel, Convert.ToInt32(bookingId));
                bookingCheckListDocumentResponseModels = result.Data;
                // Returned messages are shown as a validation notice even when data also came
                // back, and only the first is displayed.
                if (result != null && result.Messages != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DocumentList", JsonHelper.ToJson(new { bookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderDocument = false;
            }
        }

        /// <summary>
        /// this function is used to view documents
        /// </summary>
        /// <param name="checkListId"></param>
        /// <param name="checkListName"></param>
        /// <returns></returns>
        protected async Task ViewDocuments(int? checkListId, string checkListName)
        {
            try
            {
                // The view switches to detail before the fetch, so the detail view shows the
                // loader while its documents load.
                BookingDocumentList = false;
                baseModel.PageName = pageName;
                baseModel.ActionName = "ViewDocuments";
                LoaderDocument = true;
                BookingId = BookingId;
                displayServiceName = checkListName;
                // A null checkListId converts to 0 here, so the service is asked for checklist 0.
                var result = await BookingCheckListDocumentService.GetByCheckListId<GetCheckListDocumentResponse>(baseModel, Convert.ToInt32(BookingId), Convert.ToInt32(checkListId));
                ServiceCheckListDocuments = result.Data;
                if (result != null && result.Messages != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ViewDocuments", JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderDocument = false;
            }
        }

        /// <summary>
        /// this function is used to close
        /// </summary>
        /// <returns></returns>
        protected async Task close()
        {
            // The last fetched checklist documents stay in memory, and the booking list is shown
            // again without a new fetch.
            BookingDocumentList = true;
        }
    }
}
