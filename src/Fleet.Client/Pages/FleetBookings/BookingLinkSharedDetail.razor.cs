/*
 * Backs a Blazor page whose Telerik grid lists shared booking links for the signed-in user's
 * company and lets the user reshare a link to a person or to a garage. The grid's read event calls
 * ReadItems. ReadItems sets the paging fields and calls GetBookingLinkSharedDetail, which reads
 * the role, user id and company id from session storage, fills baseModel and stores the service
 * result in BookingLinkSharedDetailResponse and TotalRecord. Each reshare method first marks the
 * link "Reshared", then sends it and rebinds the grid, which runs ReadItems again. Clear and
 * SearchDate reset the page number and grid state before rebinding, so the next read sends
 * baseModel's current criteria.
 */
using Fleet.Constants.CommonProperty;
using Fleet.StateManagement;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using Infrastructure.Managers;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Bookings;
using Blazored.SessionStorage;
using Blazored.LocalStorage;
using Fleet.Services.Interface;
using System.Linq;
using Fleet.Helper;
using Infrastructure.Wrapper;
using Application.Models;
using Fleet.Resources.Common;
using CoreLibrary.Helper;
using Fleet.Constants;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.FleetBookings
{
    public class BookingLinkSharedDetailBase : ComponentBase
    {
        [Inject] private ILocalStorageService LocalStorage { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] public IGarageService GarageService { get; set; }
        [Inject] private ISharedBookingLinkService SharedBookingLinkService { get; set; }
        [Inject] public IServices ApiServices { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public ILogger<Bookings> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainBookings> Localizer { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        /// <summary>
        /// Holds the last response's Data whether or not the call succeeded; it is only used in the
        /// fetch error log.
        /// </summary>
        protected List<BookingLinkSharedDetailModel> GetAllBookingLinkSharedDetail { get; set; } = new List<BookingLinkSharedDetailModel>();
        protected int PageNumber { get; set; } = 1;
        /// <summary>
        /// Starts at the shared default; the filtered path in ReadItems widens it for one fetch and
        /// then puts it back.
        /// </summary>
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        /// <summary>
        /// Set from the service's TotalCount on each fetch. It is the grid total on the unfiltered
        /// path and the fetch size on the filtered path.
        /// </summary>
        protected int TotalRecord { get; set; }
        private readonly string pageName = "BookingLinkSharedDetail";
        protected bool Loader = true;
        public string LinkStatus { get; set; }
        public TelerikGrid<BookingLinkSharedDetailModel> GridRef { get; set; }
        protected bool PageProcessing;
        /// <summary>
        /// Request object reused across reads, so date criteria set on it persist until Clear
        /// replaces it.
        /// </summary>
        public LinkSharedBaseModel baseModel = new LinkSharedBaseModel();
        public string UserRole { get; set; } = string.Empty;
        public string AspnetUserId { get; set; } = string.Empty;
        public string CompanyId { get; set; } = string.Empty;

        /// <summary>
        /// Variable use (FleetBookings - BookingLinkSharedDetail.razor)
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Initialization only creates the grid reference, so the finally block clears
                // Loader whether or not this throws.
                GridRef = new TelerikGrid<BookingLinkSharedDetailModel>();
            }
            catch (Exception exs)
            {
                this.Logger?.LogError(exs, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
            }
            finally
            {
                Loader = false;
            }
        }

        public List<BookingLinkSharedDetailModel> BookingLinkSharedDetailResponse { get; set; } = new List<BookingLinkSharedDetailModel>();
        

        /// <summary>
        /// Variable use (FleetBookings - BookingLinkSharedDetail.razor)
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                PageProcessing = true;
                // With grid filters active, the method fetches everything in one page and lets
                // Telerik filter, sort and page in memory. Without filters, paging is left to the
                // server.
                if (args.Request.Filters.Count > 0)
                {

                    // The loop only reads the first descriptor of each composite filter into
                    // locals; nothing is sent to the service from here.
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor filterDescriptor = filter as CompositeFilterDescriptor;
                            string FilterValue = ((filterDescriptor.FilterDescriptors[0] as FilterDescriptor).Value).ToString();
                            string FilterMemeber = (filterDescriptor.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    PageNumber = 1;
                    // If an earlier read reported 230 records, Max(230, default) asks for all 230
                    // on page 1. If TotalRecord is still 0, only the default page size is fetched,
                    // so filtering covers just that first page.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await GetBookingLinkSharedDetail();
                    // Restores normal paging so a later unfiltered read asks for a regular page.
                    PageSize = ConstantVariables.PageSize;
                    // Applies args.Request's filters, sorts and page to the in-memory list, so
                    // Result.Total is the filtered count, not the server count.
                    DataSourceResult Result = (BookingLinkSharedDetailResponse as IEnumerable<BookingLinkSharedDetailModel>).ToDataSourceResult(args.Request);
                    args.Data = Result.Data;
                    args.Total = Result.Total;
                }
                else
                {
                    // The grid's requested page goes straight to the service, and the server's
                    // total drives the pager.
                    PageNumber = args.Request.Page;
                    await GetBookingLinkSharedDetail();
                    args.Data = BookingLinkSharedDetailResponse;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception exs)
            {
                // Logs the company id, request model and current rows so a failed read can be
                // reproduced.
                this.Logger?.LogError(exs, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", JsonHelper.ToJson(new { CompanyId, baseModel, BookingLinkSharedDetailResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        protected async Task GetBookingLinkSharedDetail()
        {
            // These reads sit outside the try, so a storage failure skips this method's handler
            // and reaches ReadItems' catch instead.
            UserRole = await SessionStorage.GetItemAsync<string>("UserRole");
            AspnetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
            CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.PageNumber = PageNumber;
                baseModel.PageSize = this.PageSize;
                // A null CompanyId converts to 0; a non-numeric one throws FormatException, which
                // the catch below handles.
                baseModel.CompanyId = Convert.ToInt32(CompanyId);
                var response = await SharedBookingLinkService.GetSharedBookingLinkDetail<BookingLinkSharedDetailModel>(baseModel);
                // A ClientManager keeps only rows they shared or that name them as the client. For
                // example, of rows shared by users A and B, user A sees just A's rows plus any
                // with A as client.
                if (UserRole == "ClientManager")
                {
                    response.Data = response.Data.Where(x => x.AspnetUserId == AspnetUserId || x.ClientAspnetUserId == AspnetUserId).ToList();
                }
                // On failure the previous list stays, so the grid keeps showing the last good
                // data.
                if (response.Succeeded)
                {
                    BookingLinkSharedDetailResponse = response.Data;
                }
                TotalRecord = response.TotalCount;
                GetAllBookingLinkSharedDetail = response.Data;
            }
            catch (Exception exs)
            {
                this.Logger?.LogError(exs, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetSharedBookingLinkDetail", JsonHelper.ToJson(new { GetAllBookingLinkSharedDetail }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Variable use (FleetBookings - BookingLinkSharedDetail.razor)
        /// </summary>
        protected async void SendBookingLink(BookingLinkSharedDetailModel model)
        {
            // Declared before the try so the catch can log whatever was filled in before the
            // failure.
            SendBookingLinkModel obj = new SendBookingLinkModel();
            try
            {
                Loader = true;
                // The link is marked Reshared by its row id before the send is attempted.
                BookingLinkSharedDetailModel statusModel = new BookingLinkSharedDetailModel
                {
                    BookingLinkSharedDetailId = model.Id,
                    LinkStatus = "Reshared",
                    PageName = pageName,
                    ActionName = "Post",
                };
                await SharedBookingLinkService.UpdateLinkStatus<int>(statusModel);
                // Session storage is read again here so the sender id is current even if no grid
                // read ran first.
                AspnetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                obj.LicensePlateNumber = model.LicensePlateNumber;
                obj.UserName = model.LinkSharedUserName;
                obj.Email = model.LinkSharedOnEmail;
                // Trimming runs before the user id is set, so only the copied row values are
                // trimmed.
                obj = WhiteSpaceHelper.RtrimLtrim(obj);
                obj.AspNetUserId = AspnetUserId;
                var result = await BookingService.SendBookingLink<string>(obj);

                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookinglinksentMsg"]));
                    // Rebinding triggers ReadItems, so the grid refetches and shows the new
                    // status.
                    GridRef?.Rebind();
                }
                else
                {
                    // Shows only the first message the service returned.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception exs)
            {
                this.Logger?.LogError(exs, LoggerErrorMessageConstant.ActionNameWithViewModel, "SendBookingLink", JsonHelper.ToJson(new { obj }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Variable use (FleetBookings - BookingLinkSharedDetail.razor).
        /// </summary>
        protected async void SendGarageBookingLink(BookingLinkSharedDetailModel model)
        {
            // Mirrors SendBookingLink, but targets the garage service. The shared user name
            // becomes GarageName, and the request also carries PageName and ActionName.
            SendBookingLinkGarageModel obj = new SendBookingLinkGarageModel();
            try
            {
                Loader = true;
                BookingLinkSharedDetailModel statusModel = new BookingLinkSharedDetailModel
                {
                    BookingLinkSharedDetailId = model.Id,
                    LinkStatus = "Reshared",
                    PageName = pageName,
                    ActionName = "Post",
                };
                await SharedBookingLinkService.UpdateLinkStatus<int>(statusModel);
                AspnetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                obj.LicensePlateNumber = model.LicensePlateNumber;
                obj.GarageName = model.LinkSharedUserName;
                obj.Email = model.LinkSharedOnEmail;
                obj.PageName = pageName;
                obj.ActionName = "Post";
                obj = WhiteSpaceHelper.RtrimLtrim(obj);
                obj.AspNetUserId = AspnetUserId;
                var result = await GarageService.SendBookingLinkToGarage<string>(obj);

                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookinglinksentToGarage"]));
                    // Same refetch through ReadItems as after a personal reshare.
                    GridRef?.Rebind();
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception exs)
            {
                this.Logger?.LogError(exs, LoggerErrorMessageConstant.ActionNameWithViewModel, "SendGarageBookingLink", JsonHelper.ToJson(new { obj }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Resets all search input. Replacing baseModel drops any dates, and clearing grid state
        /// removes filters, sorting and paging before the rebind fetches page 1.
        /// </summary>
        protected void Clear()
        {
            IsSearchDateFlag = false;
            PageNumber = 1;
            baseModel = new LinkSharedBaseModel();
            GridRef?.SetStateAsync(null);
            GridRef?.Rebind();
        }
        /// <summary>
        /// Within this class the flag is only ever set false, in Clear.
        /// </summary>
        public bool IsSearchDateFlag;
        /// <summary>
        /// Both dates on baseModel must be set; otherwise a validation message is shown and the
        /// grid is not refreshed.
        /// </summary>
        protected async Task SearchDate()
        {
            if (baseModel.FromDate == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["ValidationFromDate"]));
            }
            else if (baseModel.ToDate == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["ValidationToDate"]));
            }
            else
            {
                // Searching restarts at page 1 with grid state cleared, so earlier filters don't
                // narrow the date results.
                PageNumber = 1;
                GridRef?.SetStateAsync(null);
                GridRef?.Rebind();
            }
        }

        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // The key name is lowercased, so "Enter" in any casing starts the date search.
            if (e.Key.ToLower() == "enter")
            {
                await SearchDate();
            }
        }

        /// <summary>
        /// These strings are separate from baseModel's FromDate and ToDate, which are what
        /// SearchDate checks and the fetch sends.
        /// </summary>
        protected string FromDate { get; set; } = string.Empty;
        protected string ToDate { get; set; } = string.Empty;
    }
}
