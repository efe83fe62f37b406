/*
 * Exercises the booking pages (order views, booking shortcut, sending the booking link, concierge
 * and non-concierge booking, and BookService) against the in-process API. xUnit makes a new
 * instance for each test, so each test has its own FleetTestContext and API host, disposed through
 * IDisposable. Employees, cars, addresses and bookings are seeded through IServices,
 * IBookingService or the raw HttpClient. Pages are driven by button text or title, and results are
 * read back as JSON from the API, from NavigationManager.Uri or from session storage. SignIn must
 * come first, because it sets the default wait, the cascaded authentication state and the
 * AspNetUserId session entry.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Application.Models;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.FleetBookings;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class NewBookingTests : IDisposable
    {
        /// <summary>
        /// SignIn puts this value in session as AspNetUserId, and the delete/cancel theory passes
        /// it as the booking's AspnetUserId.
        /// </summary>
        private const string FixedUserId = "5343804f-2b9c-494a-9652-6e72f67b4f9d";
        private readonly FleetTestContext context = new();
        /// <summary>
        /// This is null until Notification or ConciergeBooking renders one. Notified treats null as
        /// no alert.
        /// </summary>
        private IRenderedComponent<TelerikNotification> notification;
        /// <summary>
        /// Set by SignIn and cascaded into the pages that take the signed-in state as a cascading
        /// value.
        /// </summary>
        private Task<AuthenticationState> state;
        private IServices Api => context.Services.GetRequiredService<IServices>();
        private ISessionStorageService Session => context.Services.GetRequiredService<ISessionStorageService>();

        public void Dispose() => context.Dispose();

        private async Task SignIn()
        {
            // DefaultWaitTimeout is static on BunitContext, so this raises the wait for every
            // later WaitFor call that passes no timeout of its own.
            BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            state = await context.SignIn(FleetTestContext.FixedManager);
            await Session.SetItemAsync("AspNetUserId", FixedUserId);
        }

        /// <summary>
        /// Stores a company-2 booking with the given number and status, one Inspection service and
        /// a garage, and returns the id from the response's Data. The remark, plate and service
        /// name are what the order pages are later checked for.
        /// </summary>
        private async Task<int> StoredBooking(string number, string statusCode) => (await Api.Post<int>("api/booking", new
        {
            CompanyId = 2, BookingNo = number, StatusCode = statusCode, LicensePlateNumber = "W-AB-123", EmployeeName = "Erika Muster",
            VehichleManufactureName = "VW", VehicleModelNnumber = "Golf", Remarks = "Key at the desk",
            ServicePriceMatrixDetails = new[] { new { ServiceId = 1, ServiceName = "Inspection" } },
            GarageDetail = new { GarageName = "Werkstatt Wien", Street = "Ring 1", Pincode = "1010", City = "Wien" },
        })).Data;

        // A car of the fixed company driven by a new employee.
        private async Task<CompanyVehicleModelList> Car(DateTime? contractEnd = null)
        {
            // Each call gets a new plate from the first four characters of a new GUID, so the
            // plate search in BookServiceFor can match exactly one row.
            var plate = $"W-T-{Guid.NewGuid().ToString()[..4]}";
            var employee = (await Api.Post<string>("api/employee", new { CompanyId = 2, FirstName = "Erika", LastName = "Muster", Email = "erika@fleet.test", Mobile = "436601234567" })).Data;
            // Current mileage 42000 and contract total 120000 are the bounds the mileage test
            // hits: 41000 is refused as lower than the car's mileage, and 130000 as higher than
            // the contract's.
            var id = (await Api.Post<int>("api/companyvehicle", new { CompanyId = 2, LicensePlateNumber = plate, Make = "VW", Model = "Golf", CurrentMilleage = 42000,
                TotalMileageInContract = 120000, AspnetUserId = employee, ContractEndDate = contractEnd ?? DateTime.Today.AddYears(1) })).Data;
            // The model is built locally, not read back. EnteredMileage 43000 lies inside those
            // bounds, and postcode 80331 is one that leads to booking without concierge.
            return new CompanyVehicleModelList { Id = id, LicensePlateNumber = plate, Make = "VW", Model = "Golf", EnteredMileage = 43000, Postcode = "80331" };
        }

        /// <summary>
        /// Must run before the page under test renders, so that the page's messages land in this
        /// instance and Notified can see them.
        /// </summary>
        private void Notification()
        {
            notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
        }

        /// <summary>
        /// Matches a button on trimmed text or on its title attribute and clicks the first match,
        /// because the pages label some buttons only by title.
        /// </summary>
        private static Task Press(IRenderedComponent<BookService> page, string text) =>
            page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == text || b.GetAttribute("title") == text).Click());

        // The book-service page with the postcode entered and checked, and the car searched for.
        private async Task<IRenderedComponent<BookService>> BookServiceFor(string postcode, CompanyVehicleModelList car)
        {
            // The first input takes the postcode. The wait ends on one check icon or on any alert,
            // so a refused postcode returns here and the caller decides which case happened. With
            // no notification rendered, Notified stays false, and a refused step instead fails the
            // wait with a timeout.
            var page = context.Render<BookService>();
            await page.InvokeAsync(() => page.FindAll("input")[0].Change(postcode));
            await Press(page, "verify");
            page.WaitForState(() => page.FindAll(".bxs-check-circle").Count == 1 || Notified, TimeSpan.FromSeconds(10));
            // The second input takes the plate. The search waits for exactly one table row or for
            // an alert.
            await page.InvokeAsync(() => page.FindAll("input")[1].Change(car.LicensePlateNumber));
            await Press(page, "searchVehicle");
            page.WaitForState(() => page.FindAll("tbody tr").Count == 1 || Notified, TimeSpan.FromSeconds(10));
            return page;
        }

        /// <summary>
        /// When notification is null, the lifted comparison null &gt; 0 is false, so no rendered
        /// notification counts as no alert.
        /// </summary>
        private bool Notified => notification?.FindAll("[role=alert]").Count > 0;

        /// <summary>
        /// Parses a raw API response with Newtonsoft. Callers index into its data or messages.
        /// </summary>
        private async Task<JObject> Stored(string path) => JObject.Parse(await context.Services.GetRequiredService<HttpClient>().GetStringAsync(path));

        [Fact]
        public async Task OrderBookedShowsTheBookingAndHowFarItGot()
        {
            await SignIn();
            var id = await StoredBooking("FB-9001", "BookingConfirmed");
            // The BookingId parameter takes a string, so the int id is converted.
            var page = context.Render<OrderBooked>(p => p.Add(c => c.BookingId, id.ToString()).AddCascadingValue(state));
            page.WaitForAssertion(() => Assert.Contains("FB-9001", page.Markup));
            Assert.Contains("Key at the desk", page.Markup);
            // A BookingConfirmed booking must show exactly one tracking step checked, labelled
            // "Booking confirmed".
            Assert.Single(page.FindAll(".order-track input[checked]"));
            Assert.Contains("Booking confirmed", page.Find(".order-track").TextContent);
            Assert.Equal("/bookings", page.Find(".tracking-order a").GetAttribute("href"));
        }

        [Fact]
        public async Task OrderBookedWithoutConciergeShowsTheBooking()
        {
            await SignIn();
            var id = await StoredBooking("FB-9002", "AtWorkshop");
            var page = context.Render<OrderBookedWithoutConcierge>(p => p.Add(c => c.BookingId, id.ToString()).AddCascadingValue(state));
            page.WaitForAssertion(() => Assert.Contains("FB-9002", page.Markup));
            Assert.Contains("W-AB-123", page.Markup);
            Assert.Contains("Inspection", page.Markup);
        }

        [Fact]
        public async Task SendBookingLinkSendsTheLinkForTheCarKeptInSession()
        {
            await SignIn();
            await Session.SetItemAsync("CarPlateNumber", "W-AB-123");
            var page = context.Render<SendBookingLink>();
            // The session holds W-AB-123, and the page's first input is expected to show W, its
            // first hyphen-separated segment.
            page.WaitForAssertion(() => Assert.Equal("W", page.FindAll("input")[0].GetAttribute("value")));
            page.Find("input[placeholder='name']").Change("Erika Muster");
            page.Find("input[placeholder='emailAddress']").Change("erika@fleet.test");
            page.Find("form").Submit();

            // Submitting navigates to /book-service. The last link record stored for that plate is
            // then read back.
            page.WaitForAssertion(() => Assert.EndsWith("/book-service", context.Services.GetRequiredService<NavigationManager>().Uri));
            var sent = (JObject)(await Stored("api/sharedbookinglink?licensePlateNumber=W-AB-123"))["data"]!.Last!;
            Assert.Equal("erika@fleet.test", (string)sent["linkSharedOnEmail"]);
            // managerName must come from the signed-in manager, since no name for the manager is
            // typed into the form.
            Assert.Equal("Felix Fixed", (string)sent["managerName"]);
        }

        [Fact]
        public async Task ShortcutFindsABookingByNumberAndForceCompletesCollectionThenDelivery()
        {
            await SignIn();
            var id = await StoredBooking("FB-9003", "BookingConfirmed");
            var other = await StoredBooking("FB-9006", "BookingConfirmed");
            var page = context.Render<BookingShortcut>();
            page.WaitForAssertion(() => page.Find("input"));
            page.FindAll("input")[0].Change("FB-9003");
            page.FindAll("button")[0].Click();
            page.WaitForAssertion(() => Assert.Equal("Erika Muster", page.Find("#EmployeeName").GetAttribute("value")));
            Assert.Equal("VW Golf", page.Find("#CarModel").GetAttribute("value"));

            // The number is only typed, not searched, so the checkboxes below must still act on
            // FB-9003, the booking loaded by the last search. FB-9006 must stay BookingConfirmed.
            await page.InvokeAsync(() => page.FindAll("input")[0].Change("FB-9006")); // typed, not searched
            page.FindAll("input.k-checkbox")[0].Change(true);
            // Ticking the first box moves the loaded booking to AtWorkshop, and only then is the
            // second box enabled. The wait is on the disabled attribute going away.
            page.WaitForAssertion(() => Assert.Null(page.FindAll("input.k-checkbox")[1].GetAttribute("disabled")), TimeSpan.FromSeconds(5));
            Assert.Equal("AtWorkshop", (string)(await Stored($"api/booking/{id}"))["data"]!["statusCode"]);
            page.FindAll("input.k-checkbox")[1].Change(true);
            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("input.k-checkbox[checked]").Count), TimeSpan.FromSeconds(5));
            // Ticking the second box completes the booking, and both boxes then show as checked.
            Assert.Equal("BookingCompleted", (string)(await Stored($"api/booking/{id}"))["data"]!["statusCode"]);
            Assert.Equal("BookingConfirmed", (string)(await Stored($"api/booking/{other}"))["data"]!["statusCode"]);
        }

        [Fact]
        public async Task ShortcutOffersOnlyTheStepTheBookingIsAtAndFindsNoUnknownNumber()
        {
            await SignIn();
            await StoredBooking("FB-9004", "BookingConfirmed");
            await StoredBooking("FB-9005", "BookingCompleted");
            var page = context.Render<BookingShortcut>();
            Task Search(string number) => page.InvokeAsync(() =>
            {
                page.FindAll("input")[0].Change(number);
                page.FindAll("button")[0].Click();
            });
            // Renders each checkbox as "checked/disabled". For example, { "False/False",
            // "False/True" } means step one is open and step two locked.
            string[] Boxes() => page.FindAll("input.k-checkbox").Select(b => $"{b.HasAttribute("checked")}/{b.HasAttribute("disabled")}").ToArray();

            await Search("FB-9004");
            page.WaitForAssertion(() => Assert.Equal(new[] { "False/False", "False/True" }, Boxes()));
            await Search("FB-9005");
            // A BookingCompleted booking shows both steps done and locked.
            page.WaitForAssertion(() => Assert.Equal(new[] { "True/True", "True/True" }, Boxes()));
            await Search("FB-0000");
            // An unknown number leaves the previous booking's boxes unchanged, and the API itself
            // answers "Booking not found" for that number.
            page.WaitForAssertion(() => Assert.Equal(new[] { "True/True", "True/True" }, Boxes()));
            Assert.Equal("Booking not found", (string)(await Stored("api/booking/number/FB-0000"))["messages"]![0]);
        }

        // The car as BookService hands it to the concierge booking: driven by an employee whose address is in a concierge postcode.
        private async Task<IRenderedComponent<WithConciergeBooking>> ConciergeBooking()
        {
            await SignIn();
            await Session.SetItemAsync("CompanyId", 2);
            var http = context.Services.GetRequiredService<HttpClient>();
            var plate = $"W-C-{Guid.NewGuid().ToString()[..4]}";
            // Posts the item and returns the response's data node. The employee post returns a
            // string user id, and the vehicle post an int id.
            async Task<JsonNode> Post(string path, object item) => (await (await http.PostAsJsonAsync(path, item)).Content.ReadFromJsonAsync<JsonObject>())!["data"]!;
            var employee = (string)await Post("api/employee", new { companyId = 2, firstName = "Erika", lastName = "Muster", email = "erika@fleet.test", mobile = "491701112233" });
            var car = await Post("api/companyvehicle", new { companyId = 2, licensePlateNumber = plate, make = "VW", model = "Golf", aspnetUserId = employee });
            // The employee's default pick-up and delivery address has postcode 10115, which the
            // BookService theory shows leads to concierge booking.
            await http.PostAsJsonAsync("api/employeeaddress", new { aspnetUserId = employee, street = "Invalidenstraße", house = "20", postCode = "10115", city = "Berlin", isPickUpDefault = true, isDeliveryDefault = true });
            notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            var vehicle = new CompanyVehicleModelList { Id = (int)car, LicensePlateNumber = plate, Make = "VW", Model = "Golf", CompanyId = 2, EnteredMileage = 43000 };
            var page = context.Render<WithConciergeBooking>(p => p.Add(c => c.VehicleDeatail, vehicle).AddCascadingValue(state));
            // Waits for the service checkboxes and ticks the first, so a service is chosen before
            // the caller confirms.
            page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input.k-checkbox")));
            await page.InvokeAsync(() => page.FindAll("input.k-checkbox")[0].Change(true));
            return page;
        }

        /// <summary>
        /// With last set, it clicks the final button with that text. The concierge flow renders
        /// several "confirm" buttons, and the ERP step's button is the last.
        /// </summary>
        private static Task Click(IRenderedComponent<WithConciergeBooking> page, string text, bool last = false) => page.InvokeAsync(() =>
            (last ? page.FindAll("button").Last(b => b.TextContent.Trim() == text) : page.FindAll("button").First(b => b.TextContent.Trim() == text)).Click());

        [Fact]
        public async Task ConciergeBookingRunsFromServicesToTheOrder()
        {
            var page = await ConciergeBooking();
            await Click(page, "confirmservice");
            // Once services are confirmed, the pick-up times load, starting with 08:00 - 10:00.
            page.WaitForAssertion(() => Assert.Contains("08:00 - 10:00", page.Find("#PickUpTime").TextContent));
            await page.InvokeAsync(() => page.Find("textarea").Change("Key at the desk"));
            await Click(page, "confirm");
            // Choosing pick-up slot 1 loads the drop-off days, and exactly two options with
            // non-empty values are expected.
            await page.InvokeAsync(() => page.Find("#PickUpTime").Change("1"));
            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("select")[1].QuerySelectorAll("option[value]:not([value=''])").Length));
            // Selects the first real day by the value the page rendered for it, so the test does
            // not fix a date.
            await page.InvokeAsync(() => page.FindAll("select")[1].Change(page.FindAll("select")[1].QuerySelectorAll("option")[1].GetAttribute("value")));
            // The drop-off times then list 10:00 - 12:00, which is chosen as value 2.
            page.WaitForAssertion(() => Assert.Contains("10:00 - 12:00", page.FindAll("select")[2].TextContent));
            await page.InvokeAsync(() => page.FindAll("select")[2].Change("2"));
            await Click(page, "confirmslot");
            page.WaitForAssertion(() => Assert.Contains("Erika Muster", page.Markup));
            await Click(page, "confirmUser");
            page.WaitForAssertion(() => Assert.Contains("Invalidenstraße, 20, 10115", page.Markup));
            await Click(page, "confirmaddress");
            // The last form-control input is the ERP order id.
            await page.InvokeAsync(() => page.FindAll("input.form-control").Last().Change("ERP-77"));
            await Click(page, "confirm", last: true);
            await Click(page, "confirmbooking");

            // Confirming the booking navigates to /order-booked/{id}. The id taken from the URL is
            // used to read the booking back and compare each field with what was chosen, for
            // example pickupTime 08:00 - 10:00 and dropOffTime 10:00 - 12:00.
            page.WaitForAssertion(() => Assert.Matches("/order-booked/\\d+$", context.Services.GetRequiredService<NavigationManager>().Uri));
            var id = context.Services.GetRequiredService<NavigationManager>().Uri.Split('/').Last();
            var booking = (JObject)(await Stored($"api/booking/{id}"))["data"]!;
            Assert.Equal(new[] { "BookingConfirmed", "Key at the desk", "ERP-77", "08:00 - 10:00", "10:00 - 12:00" },
                new[] { "statusCode", "remarks", "erpOrderId", "pickupTime", "dropOffTime" }.Select(f => (string)booking[f]));
            // The stored order must point back to the same booking id.
            Assert.Equal(id, (string)booking["order"]!["bookingId"]);
        }

        [Fact]
        public async Task ConciergeBookingIsNotConfirmedWithoutASlot()
        {
            var page = await ConciergeBooking();
            await Click(page, "confirmservice");
            page.WaitForAssertion(() => Assert.Contains("08:00 - 10:00", page.Find("#PickUpTime").TextContent));
            // Confirming before any slot is picked must raise selectPickupTime instead of booking.
            await Click(page, "confirmbooking");
            page.WaitForAssertion(() => Assert.Contains("selectPickupTime", notification.Markup));
        }

        [Fact]
        public async Task WithoutConciergeSetsTheGarageAndConfirmsToTheOrderPage()
        {
            await SignIn();
            var car = await Car();
            var page = context.Render<WithoutConciergeBooking>(p => p.Add(c => c.VehicleDeatail, car));
            // The cards are the booking steps in order. Each call queries afresh, so it reflects
            // the latest render.
            AngleSharp.Dom.IElement Card(int i) => page.FindAll(".bkng-create > .card")[i];
            page.WaitForAssertion(() => Assert.Contains("Inspection", Card(1).TextContent));

            await page.InvokeAsync(() => page.FindAll("label").First(l => l.TextContent == "Inspection").QuerySelector("input")!.Change(true));
            await page.InvokeAsync(() => Card(1).QuerySelector("button")!.Click());
            // A step counts as opened when its card body's style contains block.
            page.WaitForAssertion(() => Assert.Contains("block", Card(2).QuerySelector(".card-body")!.GetAttribute("style")));
            await page.InvokeAsync(() => Card(2).QuerySelector("textarea")!.Change("Rattles when braking"));
            await page.InvokeAsync(() => Card(2).QuerySelector("button")!.Click());
            page.WaitForAssertion(() => Assert.Contains("Erika Muster", Card(3).TextContent));
            await page.InvokeAsync(() => Card(3).QuerySelectorAll("button").Last().Click());
            // Picks a weekday at least a week ahead. For example, if today plus 7 is a Saturday,
            // the loop adds 2 days to reach Monday.
            var day = DateTime.Today.AddDays(7);
            while (day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday) day = day.AddDays(1);
            await page.InvokeAsync(() => Card(4).QuerySelector("input")!.Change(day.ToString("yyyy-MM-dd")));
            await page.InvokeAsync(() => Card(4).QuerySelector("button")!.Click());
            // Searching that date must list the garage Werkstatt Isartor for the car's postcode,
            // 80331.
            page.WaitForAssertion(() => Assert.Contains("Werkstatt Isartor", Card(4).TextContent));
            // Picks the first garage row, then the step's last confirm button.
            await page.InvokeAsync(() => Card(4).QuerySelectorAll(".table-bookservice button")[0].Click());
            await page.InvokeAsync(() => Card(4).QuerySelectorAll("button").Last(b => b.TextContent == "confirm").Click());
            page.WaitForAssertion(() => Assert.Contains("block", Card(5).QuerySelector(".card-body")!.GetAttribute("style")));
            await page.InvokeAsync(() => Card(5).QuerySelector("input")!.Change("ERP-77"));
            await page.InvokeAsync(() => Card(5).QuerySelector("button")!.Click());
            await page.InvokeAsync(() => page.Find("button[type=submit]").Click());

            page.WaitForAssertion(() => Assert.Contains("/order-booked-withoutconcierge/", context.Services.GetRequiredService<NavigationManager>().Uri));
            var id = context.Services.GetRequiredService<NavigationManager>().Uri.Split('/').Last();
            var booking = (JObject)(await Stored($"api/booking/{id}"))["data"]!;
            // This flow is checked on status (Confirmed), while the concierge flow is checked on
            // statusCode.
            Assert.Equal("Confirmed", (string)booking["status"]);
            Assert.Equal("Werkstatt Isartor", (string)booking["garageDetail"]!["garageName"]);
            Assert.Equal("Rattles when braking", (string)booking["remarks"]);
            Assert.True((bool)booking["withOutConcierge"]);
            Assert.Equal(id, (string)booking["order"]!["bookingId"]);
        }

        /// <summary>
        /// 10115 leads to the concierge component and 80331 to the one without it. The radio
        /// buttons appear only in the concierge case (2 against 0).
        /// </summary>
        [Theory]
        [InlineData("10115", true)]
        [InlineData("80331", false)]
        public async Task BookServiceStartsTheBookingThePostcodeOffers(string postcode, bool concierge)
        {
            await SignIn();
            var car = await Car();
            var page = await BookServiceFor(postcode, car);
            await Press(page, "selectContinue");
            // The third input is the mileage, and 43000 lies between the car's 42000 and the
            // contract's 120000.
            await page.InvokeAsync(() => page.FindAll("input")[2].Change("43000"));
            Assert.Equal(concierge ? 2 : 0, page.FindAll("input[type=radio]").Count);
            await Press(page, "useVehicle");

            page.WaitForAssertion(() => Assert.Equal(concierge, page.HasComponent<WithConciergeBooking>()));
            Assert.Equal(!concierge, page.HasComponent<WithoutConciergeBooking>());
            // useVehicle keeps the chosen plate in session under CarPlateNumber.
            Assert.Equal(car.LicensePlateNumber, await Session.GetItemAsync<string>("CarPlateNumber"));
        }

        [Fact]
        public async Task BookServiceRefusesAPostcodeWithoutServiceAndSearchesNoCarForIt()
        {
            await SignIn();
            Notification();
            // The first alert ends both waits in BookServiceFor, so the plate search is still
            // attempted. An empty table shows that no car was found for this postcode.
            var page = await BookServiceFor("1010", await Car());
            notification.WaitForAssertion(() => Assert.Contains("enterVelidPostcode", notification.Markup));
            Assert.Contains("serviceNotAvailable", notification.Markup);
            Assert.Empty(page.FindAll("tbody tr"));
        }

        [Fact]
        public async Task BookServiceStartsNoBookingForAMileageBelowTheCarsOrAboveTheContracts()
        {
            await SignIn();
            Notification();
            var page = await BookServiceFor("80331", await Car());
            await Press(page, "selectContinue");
            // Both values are tried in turn on the same page. 41000 is below the car's 42000 and
            // 130000 is above the contract's 120000, and each message carries its bound.
            foreach (var (mileage, message) in new[] { ("41000", "mileageLessThan42000 km."), ("130000", "mileageGreaterThan120000 km.") })
            {
                await page.InvokeAsync(() => page.FindAll("input")[2].Change(mileage));
                await Press(page, "useVehicle");
                notification.WaitForAssertion(() => Assert.Contains(message, notification.Markup));
            }
            Assert.False(page.HasComponent<WithoutConciergeBooking>());
        }

        [Fact]
        public async Task BookServiceRefusesACarWhoseContractHasEnded()
        {
            await SignIn();
            Notification();
            var ended = DateTime.Today.AddDays(-1);
            var page = await BookServiceFor("80331", await Car(ended));
            await Press(page, "selectContinue");
            // The contract ended yesterday. The message carries that date as dd-MM-yyyy, and the
            // plate must not be put into session.
            notification.WaitForAssertion(() => Assert.Contains($"endedContractDate{ended:dd-MM-yyyy}.", notification.Markup));
            Assert.Null(await Session.GetItemAsync<string>("CarPlateNumber"));
        }

        [Theory]
        [InlineData("deleteBooking", "delete")]
        [InlineData("cancelBooking", "yes")]
        public async Task BookServiceDeletesAnInCartBookingAndCancelsAConfirmedOne(string action, string confirm)
        {
            await SignIn();
            var car = await Car();
            // Books through the app's IBookingService for this car with price matrix 1, and
            // returns the new id.
            async Task<int> Book() => (await context.Services.GetRequiredService<Fleet.Services.Interface.IBookingService>().CreateBooking<SuccessData>(new CreateBookingModel
                { CompanyVehicleId = car.Id, AspnetUserId = FixedUserId, ServicePriceMatrixDetails = new() { new ServicePriceMatrixDetails { PriceMatrixId = 1 } } })).Data.Id;
            var id = await Book();
            // Only the cancel case moves the booking to Confirmed first, through a PUT of its
            // status.
            if (action == "cancelBooking") await Api.Put<int>("api/booking", new { Status = "Confirmed" }, id.ToString());
            var page = await BookServiceFor("80331", car);

            await Press(page, action);
            await Press(page, confirm);

            page.WaitForAssertion(() => Assert.NotNull(page.Find("button[title=selectContinue]")));
            // After a delete there is no data.status, and SelectToken gives null. After a cancel
            // the status is Cancelled.
            Assert.Equal(action == "deleteBooking" ? null : "Cancelled", (string)(await Stored($"api/booking/{id}")).SelectToken("data.status"));
            Assert.NotEqual(id, await Book()); // a deleted booking's id is not given again
        }

        [Fact]
        public async Task BookServiceSendsTheBookingLinkForTheCarChosen()
        {
            await SignIn();
            var car = await Car();
            var page = await BookServiceFor("80331", car);
            await Press(page, "selectContinue");
            await Press(page, "sendBookingLink");
            // sendBookingLink navigates to /sendbookinglink with the chosen car's plate in
            // session, where SendBookingLink reads it.
            page.WaitForAssertion(() => Assert.EndsWith("/sendbookinglink", context.Services.GetRequiredService<NavigationManager>().Uri));
            Assert.Equal(car.LicensePlateNumber, await Session.GetItemAsync<string>("CarPlateNumber"));
        }
    }
}
