/*
 * Code-behind for a Blazor fleet bookings page. It reads the user, company and pricing values from
 * browser session and local storage, loads bookings from the booking service into a Telerik grid,
 * and approves the bookings the user selects. OnInitializedAsync picks the starting filter from
 * the "type" query string, builds the filter dictionaries and loads the client dropdown. After
 * that, the grid's ReadItems calls GetBookingList, which fills ViewModel.GetFleetBookings and
 * TotalRecord. The filter and clear handlers only change fields and call Rebind, so the grid reads
 * its data again through ReadItems. Row selection lives in each booking's SelectRow flag and in
 * the SelectAll field, which GetBookingList applies again after every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AntDesign;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using JsonPatch = Microsoft.AspNetCore.JsonPatch;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using PaginatedResult = Infrastructure.Wrapper.PaginatedResult<Application.Models.GetAllCompanyForDropDownResponseModel>;
using Telerik.Blazor.Components.Common;
using Microsoft.AspNetCore.Components.Web;

namespace Fleet.Pages.FleetBookings
{
	/// <summary>
	/// Holds the page's filter, paging and selection state as fields, which every handler reads and
	/// changes between grid reads.
	/// </summary>
	public class BookingsBase : ComponentBase
	{
		#region Dependency

		[Inject] private ILocalStorageService LocalStorage { get; set; }
		[Inject] private ISessionStorageService SessionStorage { get; set; }
		[Inject] private IBookingService BookingService { get; set; }
		[Inject] private ICompanyService CompanyService { get; set; }
		[Inject] public IServices ApiServices { get; set; }
		[Inject] private NavigationManager NavigationManager { get; set; }
		[Inject] public ILogger<Bookings> Logger { get; set; }
		[Inject] private IStringLocalizer<ResourceMainBookings> Localizer { get; set; }
		[Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
		#endregion

		#region Parameter

		[Parameter] public string type { get; set; }

		#endregion

		#region Cascading parameters

		[CascadingParameter] public DialogFactory Dialogs { get; set; }

		#endregion

		#region Public Properties

		/// <summary>
		/// Set by GetBookingList as a deferred Where over the loaded page, so enumerating it later
		/// reflects the SelectRow flags at that moment; ApproveBooking builds its request from it.
		/// </summary>
		public IEnumerable<FleetBooking> SelectedItems { get; set; } = Enumerable.Empty<FleetBooking>();
		protected readonly FleetBookingView ViewModel = new FleetBookingView();
		protected string CompanyLogo = string.Empty;
		private DisplayHelper DisplayHelper { get; set; }
		protected bool Loader = true;
		public int? ClientId { get; set; }
		protected TelerikGrid<FleetBooking> GridRef { get; set; } = new TelerikGrid<FleetBooking>();
		protected int PageNumber { get; set; } = 1;
		/// <summary>
		/// ReadItems raises this for a single load when grid filters are active, then sets it back
		/// to this default.
		/// </summary>
		protected int PageSize { get; set; } = ConstantVariables.PageSize;
		private readonly string pageName = "Bookings";
		protected int TotalRecord { get; set; } = 0;
		protected bool columnVisible { get; set; } = false;
		protected bool HideColumn { get; set; } = false;
		protected string AspNetUserId = string.Empty;
		protected string bookingFilterType = string.Empty;
		protected int CompanyId = 0;
		protected bool TodoShowColumn { get; set; } = false;

        #endregion
        /// <summary>
        /// KeyHandlerTb reads this: 1 runs BookingFilterChanged, and any other value runs
        /// BookingFilterChangedforArchived.
        /// </summary>
        protected int tab = 1;
		#region New
		protected Dictionary<string, string> Filters;
		protected string bookingType;
		/// <summary>
		/// Maps a localized label to the three-state RMAvailable filter; the "select" entry maps to
		/// null, so no availability value is sent.
		/// </summary>
		protected Dictionary<string, bool?> RMAvailablilty;
		protected string bookingNo;
		protected string carPlateNo;
		protected string employeeName;
		protected string RMLicensePlate;
		protected bool? RMAvailable;
		/// <summary>
		/// Receives the raw "type" query value in OnInitializedAsync.
		/// </summary>
		StringValues bType = string.Empty;
		protected DateTime? bookingDate;
		public string PricingModel { get; set; }
		protected bool IsDynamicClient = false;
		protected bool SelectAll = false;
		protected bool bookingSelected { get; set; } = false;
		public ToDoBookingRequest ToDoBookings = new();

		private BaseModel baseModel = new();
		protected bool IsClientManager = false;

		#endregion

		protected override async Task OnInitializedAsync()
		{
			try
			{
				Loader = true;
				QueryHelpers.ParseQuery(NavigationManager.ToAbsoluteUri(NavigationManager.Uri).Query).TryGetValue("type", out bType);
				if (!string.IsNullOrEmpty(bType))
				{
					bookingType = bType;
					TodoShowColumn = true;
				}
				else
				{
					bookingType = "Active";
					TodoShowColumn = false;
				}
				GridRef = new TelerikGrid<FleetBooking>();
				// Keys are the internal filter names that GetBookingList switches on; values are
				// the localized labels shown to the user. "Archive" is not a key here and is only
				// set by ClearArchive.
				Filters = new Dictionary<string, string>
				{
					{"Active", Localizer["active"] },
					{"Pending Approvals", Localizer["pendingapproval"] },
					{"In-Progress Bookings", Localizer["inprogressapproval"] },
					{"InCart", Localizer["incart"]},
					{"All", Localizer["all"]},
					{"ToDo", Localizer["ToDo"] }
				};
				RMAvailablilty = new()
				{
					{Localizer["select"], null },
					{LocalizerComman["yes"], true },
					{LocalizerComman["no"], false},
				};
				// The catch blocks of every method use this helper to build their notification
				// text.
				DisplayHelper = new DisplayHelper(LocalizerComman);
				CompanyLogo = await SessionStorage.GetItemAsync<string>("CompanyLogo");
				AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
				PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
				// IsClientManager and CompanyId come from local storage, and GetBookingList reads
				// them again before each request. GetClientsByCompanyForDropDown reads its company
				// id from session storage instead.
				IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
				CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
                // The comparison ignores case; a missing PricingModel counts as non-dynamic and
                // hides the column.
                if (PricingModel?.ToLower() == "dynamic")
				{
					IsDynamicClient = true;
					HideColumn = false;
				}
				else
					HideColumn = true;
				// Loaded last; this call sets Loader back to false in its own finally block before
				// the outer finally runs.
				await GetClientsByCompanyForDropDown();
			}
			catch (Exception exception)
			{
				Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), new { AspNetUserId }.ToJson());
				ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		/// <summary>
		/// columnVisible is true only for "Pending Approvals". Rebind makes the grid call
		/// ReadItems, which reloads with the current fields.
		/// </summary>
		public Task BookingFilterChanged()
		{
			if (bookingType == "Pending Approvals")
				columnVisible = true;
			else
				columnVisible = false;
			GridRef?.Rebind();
			return Task.CompletedTask;
		}

		public Task BookingFilterChangedforArchived()
		{
			GridRef?.Rebind();
			return Task.CompletedTask;
		}

		public async Task KeyHandlerTb(KeyboardEventArgs e)
		{
			// The key name is lowercased, so only the Enter key starts a search from the text
			// boxes.
			if (e.Key.ToLower() == "enter")
			{
				if (tab == 1)
					await BookingFilterChanged();
				else
					await BookingFilterChangedforArchived();
			}
		}

		/// <summary>
		/// The storage reads at the top sit outside the try, so a failure there reaches the caller,
		/// where ReadItems catches it.
		/// </summary>
		protected async Task GetBookingList(string type)
		{
			var request = new GetBookingGridModel();
			IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
			CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
			try
			{
				Loader = true;
				AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
				// Turns the internal filter name into the booking type the service expects, e.g.
				// "In-Progress Bookings" becomes "InProgressBookings".
				switch (type)
				{
					case "Active":
						bookingFilterType = "Active"; break;
					case "In-Progress Bookings":
						bookingFilterType = "InProgressBookings"; break;
					case "Pending Approvals":
						bookingFilterType = "PendingApprovals"; break;
					case "Archive":
						bookingFilterType = "Archive"; break;
					case "InCart":
						bookingFilterType = "InCart"; break;
					case "All":
						bookingFilterType = "All"; break;
					case "ToDo":
						bookingFilterType = "ToDo"; break;
					default:
						throw new NotSupportedException();
				}
				request.PageName = pageName;
				request.ActionName = "Load";
				request.PageNumber = PageNumber;
				request.PageSize = PageSize;
				request.ManagerAspnetUserId = AspNetUserId;
				request.BookingType = bookingFilterType;
				// Empty text filters are sent as null, and non-empty ones are trimmed.
				request.BookingNumber = !string.IsNullOrEmpty(bookingNo) ? bookingNo.Trim() : null;
				request.CarPlaateNumber = !string.IsNullOrEmpty(carPlateNo) ? carPlateNo.Trim() : null;
				request.RMLicencePlate = !string.IsNullOrEmpty(RMLicensePlate) ? RMLicensePlate.Trim() : null;
				request.RMAvailability = RMAvailable;
				// A client manager is always limited to their stored company id; other users send
				// the dropdown's ClientId, which is null after either clear method.
				if (IsClientManager)
				{
					request.ClientId = CompanyId;
				}
				else
				{
					request.ClientId = ClientId;
				}
				// Employee name and booking date are sent only for the archive filter; every other
				// type sends null for both.
				if (bookingFilterType.ToLower() == "archive") { request.EmployeeName = !string.IsNullOrEmpty(employeeName) ? employeeName.Trim() : null; }
				request.BookingDate = bookingFilterType.ToLower() == "archive" ? bookingDate : null;
				request = WhiteSpaceHelper.RtrimLtrim(request);
				var response = await BookingService.GetByFleetManagerId<FleetBooking>(request);
				// If the call fails or returns no data, the previous list, TotalRecord and
				// bookingType stay as they were.
				if (response.Succeeded && response.Data != null)
				{
					ViewModel.GetFleetBookings = response.Data;
					bookingType = type;
					TotalRecord = response.TotalCount;
					SelectedItems = ViewModel.GetFleetBookings?.Where(x => x.SelectRow.GetValueOrDefault()).AsEnumerable();
				}
				// SelectAll carries over to each newly loaded page, so every row on it starts
				// selected until SelectAll is cleared.
				if (SelectAll)
				{
					ViewModel.GetFleetBookings.ForEach(s => s.SelectRow = true);
				}
			}
			catch (Exception exception)
			{
				Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetBookingList),
					new { AspNetUserId, type, request, ViewModel.GetFleetBookings }.ToJson());
				ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		/// <summary>
		/// Approves every selected booking in one service call, sending each row's ApprovalType and
		/// Id with IsApproved set to true.
		/// </summary>
		protected async Task ApproveBooking()
		{
			try
			{
				Loader = true;
				ToDoBookings.PageName = pageName;
				ToDoBookings.ActionName = "Post";
				// The list is rebuilt on each call so bookings from an earlier approval are not
				// sent again.
				ToDoBookings.ToDoBookingList = new List<ToDoBooking>();
				SelectedItems.ForEach(x => ToDoBookings.ToDoBookingList.Add(new ToDoBooking() { ApprovalType = x.ApprovalType, BookingId = x.Id, IsApproved = true}));
				if (SelectedItems.Any())
				{
					var response = await BookingService.ApproveBookingAndOE<bool>(ToDoBookings);
					// On success the grid reloads and SelectAll is cleared; on failure only the
					// first returned message is shown.
					if (response != null && response.Succeeded)
					{
						GridRef?.Rebind();
                        SelectAll = false;
                        ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenapproved"]));
					}
					else if (response != null && response.Messages != null && response.Messages.Any())
					{
						ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
					}
				}
				else
				{
					// With nothing selected no request is sent, and a validation message is shown
					// instead.
					ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["pleaseSelectBooking"]));
				}
			}
			catch (Exception exception)
			{
				Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load",
					new { ToDoBookings }.ToJson());
				ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

        protected void SelectAllChangeHandler(Object value)
        {
            // The value comes from the select-all checkbox and must be a bool for this cast; it
            // sets SelectRow on every row of the loaded page.
            if ((bool)value)
            {
                ViewModel.GetFleetBookings.ForEach(s => s.SelectRow = true);
            }
            else
            {
				ViewModel.GetFleetBookings.ForEach(s => s.SelectRow = false);
			}
        }

		protected void ChangeHandler(Object value)
        {
			// SelectAll turns false only when a loaded row has SelectRow exactly false. For
			// example, three rows with true, true and null give SelectAll true, because a null
			// flag does not count as false.
			if(ViewModel.GetFleetBookings.Where(x => x.SelectRow == false).Count() > 0)
            {
				SelectAll = false;
			}
            else
            {
				SelectAll = true;
            }
        }

		/// <summary>
		/// Resets the search fields and returns to the "Active" filter; employeeName is left as it
		/// is because only archive loads send it.
		/// </summary>
		protected void Clear()
		{
			bookingNo = null;
			bookingType = "Active";
			carPlateNo = null;
			bookingDate = null;
			RMLicensePlate = null;
			RMAvailable = null;
			ClientId = null;
			GridRef?.Rebind();
		}

		/// <summary>
		/// Like Clear, but it also clears employeeName and returns to the "Archive" filter.
		/// </summary>
		protected void ClearArchive()
		{
			bookingNo = null;
			bookingType = "Archive";
			employeeName = null;
			carPlateNo = null;
			bookingDate = null;
			RMLicensePlate = null;
			RMAvailable = null;
			ClientId = null;
			GridRef?.Rebind();
		}

		protected void Navigate(string url)
		{
			NavigationManager.NavigateTo(url);
		}

		/// <summary>
		/// Read items event is invoked as neeeded
		/// </summary>
		/// <param name="args">Grid ReadEventArgs</param>
		protected async Task ReadItems(GridReadEventArgs args)
		{
			try
			{
				// When grid filters are set, every booking is fetched in one request and then
				// filtered and paged in memory by ToDataSourceResult.
				if (args.Request.Filters.Count > 0)
				{
					foreach (var f in args.Request.Filters)
					{
						if (f.GetType() == typeof(CompositeFilterDescriptor))
						{
							CompositeFilterDescriptor compositeFilter = f as CompositeFilterDescriptor;
							string member = ((FilterDescriptor)compositeFilter.FilterDescriptors[0]).Value.ToString();
							string op = ((FilterDescriptor)compositeFilter.FilterDescriptors[0]).Member;
						}
					}

					PageNumber = 1;
					// The page size uses the total from the previous load, so every record arrives
					// on page 1. For example, with TotalRecord 250 and a default of 10, one
					// request asks for 250 rows.
					PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
					await GetBookingList(bookingType);
					PageSize = ConstantVariables.PageSize;
					DataSourceResult result = (ViewModel.GetFleetBookings).ToDataSourceResult(args.Request);
					args.Data = result.Data;
					args.Total = result.Total;
				}
				else
				{
					// Without filters, paging is done by the server: the grid's page number is
					// sent, and the total comes from the service's count.
					PageNumber = args.Request.Page;
					if (bookingType == "ToDo")
						TodoShowColumn = true;
					await GetBookingList(bookingType);
					args.Data = ViewModel.GetFleetBookings;
					args.Total = TotalRecord;
				}
			}
			catch (Exception exception)
			{
				Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems),
					new { AspNetUserId, ViewModel.GetFleetBookings }.ToJson());
				ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
			}
		}

		/// <summary>
		/// Get Clients By Company For DropDown
		/// </summary>
		protected async Task GetClientsByCompanyForDropDown()
		{
			try
			{
				Loader = true;
				baseModel.PageName = pageName;
				baseModel.ActionName = "GetClientsByCompanyForDropDown";
				// The company id for the dropdown comes from session storage, unlike the
				// local-storage CompanyId used for bookings.
				ViewModel.CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
				var response = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, ViewModel.CompanyId);
				ViewModel.GetAllCompanyForDropDownResponse = response.Data;
			}
			catch (Exception exception)
			{
				Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown),
					new { ViewModel.CompanyId, ViewModel.GetAllCompanyForDropDownResponse }.ToJson());
				ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}
	}
}
