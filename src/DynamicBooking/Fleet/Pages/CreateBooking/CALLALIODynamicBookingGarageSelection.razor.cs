/*
 * Runs the garage step of a booking. On load it reads the booking properties from session storage,
 * marks them "incart", builds a comma list of service ids, fetches the booking to set the earliest
 * allowed date, loads the sort options and decides whether prices show. The user then picks a date
 * (GetAppointmentDate) and searches (GetAllGarage), which fills garageListModels and
 * updatedGarageList, the list the sort handler reorders from. Choosing a day and then a slot
 * records SelectedDateTime, SelectedSlotTime and GarageAspNetId. SubmitCart patches the booking
 * with them, posts the garage booking and moves on to the review page.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.CreateBooking
{
	/// <summary>
	/// Code-behind for the garage selection step of the dynamic booking flow.
	/// </summary>
	public class CALLALIODynamicBookingGarageSelectionBase : ComponentBase
	{
		#region Parameters and Variables
		/// <summary>
		/// Shows the busy state; each async step sets it and clears it again in its finally block.
		/// </summary>
		protected bool Loader;
		protected bool garageIsAvailable;
		/// <summary>
		/// True only once a slot or garage has been chosen; a new date, a new search or a change of
		/// day clears it.
		/// </summary>
		protected bool NextButtonEnable;
		protected bool ConceirgeServiceAvailable;
		protected bool SelectedConceirgeSlot;
		/// <summary>
		/// Number of garages shown; after a search it comes from the service's TotalCount, and
		/// after a sort from the list count.
		/// </summary>
		protected int TotalGarage;
		protected DateTime? AppointmentDate;

		/// <summary>
		/// using booking for resposanse & request
		/// </summary>
		protected BookingModel bookingModel = new BookingModel();

		/// <summary>
		/// using dynamicBookingPropertyModel for get dynamicBooking Value
		/// </summary>
		protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();

		/// <summary>
		/// using conceirgeServiceAvailableResponceModel for manage conceirge Service request and response
		/// </summary>
		protected ConceirgeServiceAvailableResponceModel conceirgeServiceAvailableResponceModel = new ConceirgeServiceAvailableResponceModel();

		/// <summary>
		/// using conceirgeServiceDropOffResponceModel for manage conceirge Service request and response
		/// </summary>
		protected List<ConceirgeServiceDropOffResponceModel> conceirgeServiceDropOffResponceModel = new();

		/// <summary>
		/// using for manage and store all garage response
		/// </summary>
		protected List<GarageListModel> garageListModels = new List<GarageListModel>();

		/// <summary>
		/// using for single garagelist detail
		/// </summary>
		protected GarageListModel garageListModel = new GarageListModel();

		/// <summary>
		/// sort options for the garage list
		/// </summary>
		protected List<MetaDataModel> GarageSortByFilter = new List<MetaDataModel>();

		/// <summary>
		/// confirm pickup slot selected
		/// </summary>
		protected bool confirmSlotSelected = true;

		/// <summary>
		/// postcode used for the garage search
		/// </summary>
		protected string postCode = string.Empty;

		/// <summary>
		/// message shown when no garage is found
		/// </summary>
		protected string noRecords = string.Empty;

		/// <summary>
		/// selected droptime
		/// </summary>
		private DateTime? SelectedDropOffDate;

		/// <summary>
		/// selected droptime
		/// </summary>
		protected String SelectedDropOffTime = string.Empty;

		/// <summary>
		/// Comma-separated service ids sent with the garage search, built in OnInitializedAsync.
		/// </summary>
		private string WerkStarsId;
		private string BookingId;
		protected TimeSlot BindAppointmentSlots;
		protected string[] Slots;
		protected int i;
		protected bool isReplacementService;
		private int CompanyId;

		/// <summary>
		/// Page Name
		/// </summary>
		string PageName = "CALLALIODynamicBookingGarageSelection";
		[Inject] public IVehicleServiceBooking vehicleServiceBooking { get; set; }
		[Inject] public IGarageBookingService GarageBookingService { get; set; }
		[Inject] public IBookingService BookingService { get; set; }
		[Inject] public ISettingService SettingService { get; set; }
		[Inject] NavigationManager NavigationManager { get; set; }
		[Inject] private ILogger<CALLALIODynamicBookingGarageSelectionBase> Logger { get; set; }
		[Inject] public GlobalValueState ValueStateManagement { get; set; }
		[Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
		[Inject] ILocalStorageService LocalStorage { get; set; }
		[Inject] private ISessionStorageService SessionStorage { get; set; }
		[Inject] IDisplayHelper DisplayHelper { get; set; }
		[Inject] public IMetaDataService MetaDataService { get; set; }
		[Inject] ICompanySettingService CompanySettingService { get; set; }

		protected bool SearchResult = true;
		protected bool IsContractEnd = true;

		/// <summary>
		/// this property use for disableData in calander not as per bussines rule.
		/// </summary>
		protected List<DateTime> DisabledDates = new List<DateTime>();
		/// <summary>
		/// Range for DisabledDates, starting yesterday at the current time of day and ending before
		/// 31 December three years from now.
		/// </summary>
		private DateTime startDate = DateTime.Now.AddDays(-1);
		private DateTime endDate = new DateTime(DateTime.Now.Year + 3, 12, 31);
		/// <summary>
		/// Lazily yields one value per day from start, keeping start's time of day, and stops
		/// before end, so end itself is never returned.
		/// </summary>
		private IEnumerable<DateTime> GetDaysBetween(DateTime start, DateTime end)
		{
			for (DateTime i = start; i < end; i = i.AddDays(1))
				yield return i;
		}

		/// <summary>
		/// Replaced in GetBookingDetails by today plus the configured lead time.
		/// </summary>
		protected DateTime minDate = DateTime.Now;
		protected DateTime maxDate = new DateTime(DateTime.Now.Year + 3, 12, 31);

		protected string FilterDefaultValue = string.Empty;


		/// <summary>
		/// Id of the concierge pickup slot that selectedGarage looks up; each search resets it to
		/// 0.
		/// </summary>
		protected int PickUpTimeId { get; set; } = 0;
		protected int DropOffTimeId { get; set; } = 0;

		/// <summary>
		/// display and bind droptime
		/// </summary>
		protected List<DropOffTimeSlots> BindDropTime = new List<DropOffTimeSlots>();

		bool WithOutConcierge = true;
		/// <summary>
		/// SelectedSlotTime, SelectedDateTime and GarageAspNetId carry the user's choice from the
		/// slot handlers to SubmitCart, which refuses to submit while SelectedSlotTime is empty.
		/// </summary>
		string SelectedSlotTime = string.Empty;
		string GarageAspNetId = string.Empty;

		#endregion

		#region Methods

		/// <summary>
		/// Method invoked when the component is ready to start, having received its
		/// initial parameters from its parent in the render tree.
		/// Override this method if you will perform an asynchronous operation and
		/// want to receive a notification when the operation has completed.
		/// component.
		/// </summary>
		/// <returns>Task.</returns>
		protected override async Task OnInitializedAsync()
		{
			try
			{
				Loader = true;

				// Every Saturday and Sunday in the range is disabled in the calendar.
				DisabledDates = GetDaysBetween(startDate, endDate).Where(d => d.DayOfWeek == DayOfWeek.Sunday || d.DayOfWeek == DayOfWeek.Saturday).ToList();

				// The booking properties saved by the earlier step are read, set to "incart" and
				// written back, so later steps see the new status; if nothing is stored, the next
				// line throws and the catch shows the error message.
				dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");

				dynamicBookingPropertyModel.StatusCode = "incart";
				postCode = dynamicBookingPropertyModel.Postcode;

				await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);

				// Each positive id is put in front of the string built so far, and a null start
				// concatenates as empty. For ids 5 then 7 this gives "5," and then "7,5,", and the
				// Remove below trims the trailing comma to "7,5".
				foreach (var serviceId in dynamicBookingPropertyModel.ServiceList)
				{
					if (serviceId.WerkStarsId > 0 && serviceId.WerkStarsId != null)
					{
						WerkStarsId = serviceId.WerkStarsId + "," + WerkStarsId;
					}
				}
				if (!string.IsNullOrEmpty(WerkStarsId))
				{
					WerkStarsId = WerkStarsId.Remove(WerkStarsId.Length - 1, 1);
				}
				// GetGarageDetails receives the booking id as this string, while the other calls
				// convert it back with Convert.ToInt32.
				BookingId = Convert.ToString(dynamicBookingPropertyModel.BookingId);
				// These run in order, and each one catches its own errors, so a failure in one
				// does not stop the next.
				await GetBookingDetails();
				await GetGarageSortByCriteria();
				await GetToDisplayPrice();
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		protected async Task GetGarageSortByCriteria()
		{
			try
			{
				Loader = true;

				MetaDataBaseModel metaDataBaseModel = new MetaDataBaseModel();
				metaDataBaseModel.PageName = garageListModel.PageName;
				metaDataBaseModel.ActionName = "LoadMetaData";
				metaDataBaseModel.MetaDataName = "GarageSortBy";
				var result = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
				if (result.Succeeded)
				{
					GarageSortByFilter = result.Data;
					// Matches the distance order that GetAllGarage applies to fresh results.
					FilterDefaultValue = "Distance";
				}
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GarageSortBy");
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		protected List<GarageListModel> updatedGarageList = new List<GarageListModel>();
		protected async Task GetToDisplayPrice()
		{
			BaseModel baseModel = new BaseModel();
			// The role flag comes from local storage and the company id from session storage.
			IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
			CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
			baseModel.PageName = PageName;
			baseModel.ActionName = "Get";
			var result = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(baseModel, CompanyId);
			if (result.Succeeded && result.Data != null)
			{
				CompanySettingResponse = result.Data;
				// Prices show for any user who is not a client manager, and for client managers
				// only when the company setting allows it. Because && binds tighter than ||, the
				// null check guards only the setting test. If the settings call fails,
				// gridColumnDisplay stays false for everyone.
				if (!IsClientManager || CompanySettingResponse != null && CompanySettingResponse.IfShowPricesToClientManager==true)
				{
					gridColumnDisplay = true;
				}
			}
		}

		protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();
		protected bool gridColumnDisplay;

		/// <summary>
		/// Reorders from updatedGarageList, the last search result, so switching between sorts
		/// keeps every garage; any other value only updates FilterDefaultValue.
		/// </summary>
		protected void SelectGarageSortByCriteriaChangedAsync(string metadataValue)
		{
			try
			{
				FilterDefaultValue = metadataValue;
				switch (metadataValue)
				{
					case "Distance":
						if (garageListModels != null)
						{
							garageListModels = updatedGarageList.OrderBy(x => x.Distance).ToList();
							TotalGarage = garageListModels.Count();
							RebindGarageList();
						}
						break;
					case "Availability":
						if (garageListModels != null)
						{
							if (AppointmentDate != null)
							{
								var Date = AppointmentDate.Value.Date;
								var appointmentDate = Date.ToString("yyyy-MM-dd");
								// Garages with a slot on the appointment date come first, ordered
								// by their earliest slot time and then by distance; for example, A
								// (09:00, 5 km) and B (08:30, 10 km) sort as B, A. All other
								// garages follow by distance. The ordering uses the slot entries
								// as they were before RebindGarageList runs.
								garageListModels = updatedGarageList.Where(x => x.SlotSelectedAndCSS != null && x.SlotSelectedAndCSS.Any(a => a.Date == appointmentDate)).OrderBy(x => x.SlotSelectedAndCSS.Min(a => a.availableSlots)).ThenBy(x => x.Distance).ToList();
								var remainingGarageList = updatedGarageList.Where(x => x.SlotSelectedAndCSS == null || !x.SlotSelectedAndCSS.Any(a => a.Date == appointmentDate)).OrderBy(x => x.Distance).ToList();
								if (remainingGarageList != null && remainingGarageList.Any())
								{
									garageListModels.AddRange(remainingGarageList);
								}
							}
							TotalGarage = garageListModels.Count();
							// Rebinding resets each garage to its first offered day, so any day or
							// slot chosen before the sort is dropped.
							RebindGarageList();

						}

						break;
				}
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectGarageSortByCriteriaChangedAsync), JsonHelper.ToJson(new { metadataValue }));
				ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
			}
		}

		/// <summary>
		/// Rebuilds each garage's slot buttons from its first offered day. It clears every day's
		/// highlight, marks day 0 active and parses each slot string with TimeSpan.Parse for the
		/// availability sort, so "09:30" becomes 9h30m. A garage with no TimeSlot list ends up with
		/// an empty slot list.
		/// </summary>
		void RebindGarageList()
		{
			foreach (var data in garageListModels)
			{
				data.SlotSelectedAndCSS = new List<SlotSelectedAndCSS>();
				if (data != null && data.TimeSlot != null && data.TimeSlot[0] != null)
				{
					foreach (var slot in data.TimeSlot)
					{
						slot.SelectedDateCSS = string.Empty;
					}
					data.TimeSlot[0].SelectedDateCSS = "calendar-active";

					foreach (var slot in data.TimeSlot[0].Slot)
					{
						data.SlotSelectedAndCSS.Add(new SlotSelectedAndCSS
						{
							Date = data.TimeSlot[0].Date,
							DispalySlots = slot,
							SelectedSlotCSS = String.Empty,
							availableSlots = TimeSpan.Parse(slot)
						});
					}
				}
			}
		}

		/// <summary>
		/// Loads the booking and sets the earliest selectable appointment date.
		/// </summary>
		protected async Task GetBookingDetails()
		{
			BaseModel baseModel = new BaseModel();
			try
			{
				baseModel.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
				baseModel.PageName = PageName;
				baseModel.ActionName = "Load";
				var bookingData = await BookingService.GetByBookingId<BookingModel>(baseModel);
				if (bookingData.Succeeded && bookingData.Data != null)
				{
					bookingModel = bookingData.Data;

					// DatafromAppsetting holds the replacement-mobility lead time only when such a
					// service is booked; otherwise it stays a fresh result, and the general
					// AppointmentdateAfter value is compared against it.
					Infrastructure.Wrapper.IResult<int>? DatafromAppsetting = new Infrastructure.Wrapper.Result<int>();
					Infrastructure.Wrapper.IResult<int> WerkstarDate = new Infrastructure.Wrapper.Result<int>();

					var res = 0;
					// The sub-component name is compared in lower case, and a null name counts as
					// empty.
					isReplacementService = bookingModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "replacementmobility");
					if (isReplacementService)
					{
						WerkstarDate = await SettingService.GetSettingValue<int>(baseModel, "WithReplacementMobilityAppointmentdateAfter");
						DatafromAppsetting = WerkstarDate;
					}
					WerkstarDate = await SettingService.GetSettingValue<int>(baseModel, "AppointmentdateAfter");

					// The larger lead time wins. minDate is today plus that number of days less
					// one, so res = 3 makes the earliest selectable day two days from now.
					if (WerkstarDate.Data > DatafromAppsetting.Data)
					{
						res = WerkstarDate.Data;
					}
					else
					{
						res = DatafromAppsetting.Data;
					}
					minDate = DateTime.Now.AddDays(res - 1);

					DatafromAppsetting = null;
				}
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetBookingDetails), JsonHelper.ToJson(new { baseModel }));
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
			}
		}

		/// <summary>
		/// Stores the chosen appointment date and clears the previous search.
		/// </summary>
		protected void GetAppointmentDate(DateTime? appointmentDate)
		{
			// A new date discards the previous results and selection, so the user must search
			// again before Next is enabled.
			TotalGarage = 0;
			noRecords = string.Empty;
			NextButtonEnable = false;
			ConceirgeServiceAvailable = false;
			AppointmentDate = appointmentDate;
			garageListModels = new List<GarageListModel>();
			garageListModel = new GarageListModel();
		}

		/// <summary>
		/// Searches the garages for the postcode and appointment date.
		/// </summary>
		protected async Task GetAllGarage()
		{
			try
			{
				// A postcode of only spaces counts as empty. Nothing is reset before these checks,
				// so a failed check leaves the earlier results on screen.
				if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
					return;
				}

				if (AppointmentDate == null)
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
					return;
				}

				// All selection state is cleared before the calls, so no earlier choice survives a
				// new search.
				Loader = true;
				SelectedConceirgeSlot = false;
				SearchResult = false;
				SelectedSlotTime = string.Empty;
				TotalGarage = 0;
				confirmSlotSelected = true;
				PickUpTimeId = 0;
				DropOffTimeId = 0;
				NextButtonEnable = false;
				BindDropTime = new List<DropOffTimeSlots>();
				WithOutConcierge = true;

				// The postcode is checked first. Only when that check succeeds is the cart status
				// updated and the garage list fetched; a failure with messages shows its first
				// message as noRecords.
				var result = await vehicleServiceBooking.GetByPostcode<DefaultPostalCodeModel>(PageName, "Load", postCode.Trim(), "B2B");

				if (result != null && result.Succeeded)
				{
					//Update booking status for abandonment Service
					await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(PageName, Convert.ToInt32(BookingId), "PostcodeAndAppointmentDate");

					garageListModel = new GarageListModel();
					BaseModel baseModel = new BaseModel();
					baseModel.PageName = PageName;
					baseModel.ActionName = "Load";
					// The date is sent as yyyy-MM-dd together with the comma list of service ids
					// and the booking id.
					var garageListResult = await vehicleServiceBooking.GetGarageDetails<GarageListModel>(baseModel, postCode, AppointmentDate?.ToString("yyyy-MM-dd"), WerkStarsId, BookingId);

					if (garageListResult != null && garageListResult.Data != null)
					{
						IsContractEnd = true;
						garageListModels = garageListResult.Data;

						TotalGarage = garageListResult.TotalCount;
						garageIsAvailable = true;
						// ToList makes a new list of the same garage objects, so setting
						// SelectionText changes the garages in garageListModels.
						garageListModels.ToList().ForEach(s => s.SelectionText = LocalizerComman["selectText"]);

						garageListModels = garageListModels.OrderBy(x => x.Distance).ToList();
						FilterDefaultValue = "Distance";
						// Same slot building as RebindGarageList, without clearing other days'
						// highlights, since the results are fresh.
						foreach (var data in garageListModels)
						{
							data.SlotSelectedAndCSS = new List<SlotSelectedAndCSS>();
							if (data != null && data.TimeSlot != null && data.TimeSlot[0] != null)
							{
								data.TimeSlot[0].SelectedDateCSS = "calendar-active";

								foreach (var slot in data.TimeSlot[0].Slot)
								{
									data.SlotSelectedAndCSS.Add(new SlotSelectedAndCSS
									{
										Date = data.TimeSlot[0].Date,
										DispalySlots = slot,
										SelectedSlotCSS = string.Empty,
										availableSlots = TimeSpan.Parse(slot)
									});
								}
							}
						}
						// Both fields now refer to the same list, which the sort handler uses as
						// its source.
						updatedGarageList = garageListModels;
					}
					else if (garageListResult != null && garageListResult.Messages != null && garageListResult.Messages.Any())
					{
						garageIsAvailable = false;
						// With more than one message, the second is shown and IsContractEnd is
						// cleared; with exactly one, that one is shown.
						if (garageListResult.Messages.Count() > 1)
						{
							IsContractEnd = false;
							noRecords = garageListResult.Messages[1];
						}
						else
						{
							noRecords = garageListResult.Messages[0];
						}
						return;
					}
				}
				else if (result != null && result.Messages != null && result.Messages.Any())
				{
					garageIsAvailable = false;
					noRecords = result.Messages[0];
				}
				return;
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllGarage), JsonHelper.ToJson(new { postCode, AppointmentDate }));
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		/// <summary>
		/// Saves the chosen slot and garage and continues to the review.
		/// </summary>
		/// <returns></returns>
		protected async Task SubmitCart()
		{
			GarageRequestModel garageRequest = new GarageRequestModel();
			PatchBaseModel patchNewModel = new PatchBaseModel();
			try
			{
				if (AppointmentDate == null)
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
					return;
				}
				if (string.IsNullOrEmpty(SelectedSlotTime))
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectSlots"]));
					return;
				}
				Loader = true;

				// SelectedDateTime is the yyyy-MM-dd date of the chosen slot (or the appointment
				// date from selectedGarage) and is converted back to a date for PickupDate.
				JsonPatchDocument<BookingModel> patchDoc = new JsonPatchDocument<BookingModel>();
				patchDoc.Replace(e => e.PickupDate, ConvertToDatetime.ConvertStringToDate(SelectedDateTime));
				patchDoc.Replace(e => e.PostCode, postCode);
				patchDoc.Replace(e => e.PickupTime, SelectedSlotTime);
				patchDoc.Replace(e => e.WithOutConcierge, true);

				string patchBookingRequestStr = JsonConvert.SerializeObject(patchDoc);
				patchNewModel.ActionName = "Patch";
				patchNewModel.PageName = PageName;
				patchNewModel.PatchRequestBody = patchBookingRequestStr;
				// The booking must be patched first; if the patch fails, the method stops before
				// any garage booking is posted.
				var patchResult = await BookingService.GarageAppointmentDateTime<int>(patchNewModel, Convert.ToInt32(BookingId));
				if (patchResult == null || !patchResult.Succeeded)
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
					return;
				}
				garageRequest.AspnetUserId = GarageAspNetId;
				garageRequest.BookingId = Convert.ToInt32(BookingId);
				garageRequest.PageName = PageName;
				garageRequest.ActionName = "Post";
				var garageResult = await GarageBookingService.PostBooking<int>(garageRequest);
				if (garageResult == null || !garageResult.Succeeded)
				{
					ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
					return;
				}

				//Update booking status for abandonment Service
				await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(PageName, Convert.ToInt32(BookingId), "AddedGarage");

				// The page is reached only after the patch, the garage post and the status update
				// have all run.
				NavigationManager?.NavigateTo("/booking-review", false, false);
			}
			catch (Exception ex)
			{
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SubmitCart), JsonHelper.ToJson(new { garageRequest, patchNewModel }));
				ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
			}
			finally
			{
				Loader = false;
			}
		}

		/// <summary>
		/// selected date for available slots
		/// </summary>
		protected void selectedDate(string garareAspNetId, TimeSlot DatetimeSlot)
		{
			// The garage id must exist in the list. Only this garage's day highlights are cleared,
			// but slot highlights are cleared in every garage, because one slot is selected across
			// the whole page.
			garageListModels.Where(x => x.GarageAspNetId == garareAspNetId).FirstOrDefault()!.TimeSlot.ForEach((z => { z.SelectedDateCSS = ""; }));
			garageListModels.ForEach((x =>
			{
				x.SlotSelectedAndCSS.ForEach(y => { y.SelectedSlotCSS = string.Empty; });
			}));
			SelectedSlotTime = string.Empty;
			DatetimeSlot.SelectedDateCSS = "calendar-active";
			// The slot list for the clicked garage is rebuilt from the chosen day's slots.
			garageListModels.Where(x => x.GarageAspNetId == garareAspNetId).FirstOrDefault()!.SlotSelectedAndCSS = new List<SlotSelectedAndCSS>();
			foreach (var slot in DatetimeSlot.Slot)
			{
				garageListModels.Where(x => x.GarageAspNetId == garareAspNetId).FirstOrDefault()!.SlotSelectedAndCSS.Add(new SlotSelectedAndCSS
				{
					Date = DatetimeSlot.Date,
					DispalySlots = slot,
					SelectedSlotCSS = String.Empty
				});
			}
			// The earlier slot was cleared above, so Next stays disabled until a new slot is
			// picked.
			NextButtonEnable = false;
		}

		private string SelectedDateTime;

		/// <summary>
		/// Allows one selected slot on the page: all slot highlights and ActiveGarage marks are
		/// cleared before the chosen slot and its garage are marked. The slot's own Date, not
		/// AppointmentDate, becomes the pickup date that SubmitCart sends.
		/// </summary>
		protected void selectedSlot(string garageAspNetId, SlotSelectedAndCSS slotTime)
		{
			garageListModels.ForEach((x =>
			{
				x.SlotSelectedAndCSS.ForEach(y => { y.SelectedSlotCSS = String.Empty; });
			}));
			SelectedSlotTime = slotTime.DispalySlots;
			slotTime.SelectedSlotCSS = "calendar-active";
			SelectedDateTime = slotTime.Date;
			GarageAspNetId = garageAspNetId;
			NextButtonEnable = true;
			garageListModels.ForEach((x => { x.ActiveGarage = String.Empty; }));
			garageListModels.Where(y => y.GarageAspNetId == garageAspNetId).FirstOrDefault()!.ActiveGarage = "ActiveGarage";
			WithOutConcierge = true;
		}

		/// <summary>
		/// Swaps the CSS display values the view binds to, expanding a garage's details; ShowLess
		/// reverses the swap.
		/// </summary>
		protected void ShowAll(GarageListModel model)
		{
			model.ShowLess = "block";
			model.ShowMore = "none";
		}

		protected void ShowLess(GarageListModel model)
		{
			model.ShowLess = "none";
			model.ShowMore = "block";
		}
		protected bool IsClientManager;

		/// <summary>
		/// Marks the chosen garage as selected with the chosen pickup slot.
		/// </summary>
		protected void selectedGarage(GarageListModel model)
		{
			// Uses the appointment date and the concierge pickup slot whose Id equals
			// PickUpTimeId; such a slot must exist, because the result is dereferenced directly.
			SelectedDateTime = AppointmentDate?.ToString("yyyy-MM-dd");
			GarageAspNetId = model.GarageAspNetId;
			SelectedSlotTime = conceirgeServiceAvailableResponceModel.PickUpTimeSlots.Where(x => x.Id == this.PickUpTimeId).FirstOrDefault()!.TimeSlot;
			if (string.IsNullOrEmpty(SelectedSlotTime))
			{
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectSlots"]));
				return;
			}

			// Every garage is reset to the unselected style and text first, so only the chosen one
			// ends up marked as selected.
			garageListModels.ToList().ForEach(s => { s.SelectedGarage = "btn-green"; s.SelectionText = LocalizerComman["selectText"]; });

			model.SelectionText = LocalizerComman["selected"];
			model.SelectedGarage = "btn-default";
			garageListModel = model;
			NextButtonEnable = true;
		}
		#endregion
	}
}
