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
        private const string FixedUserId = "5343804f-2b9c-494a-9652-6e72f67b4f9d";
        private readonly FleetTestContext context = new();
        private IRenderedComponent<TelerikNotification> notification;
        private Task<AuthenticationState> state;
        private IServices Api => context.Services.GetRequiredService<IServices>();
        private ISessionStorageService Session => context.Services.GetRequiredService<ISessionStorageService>();

        public void Dispose() => context.Dispose();

        private async Task SignIn()
        {
            BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            state = await context.SignIn(FleetTestContext.FixedManager);
            await Session.SetItemAsync("AspNetUserId", FixedUserId);
        }

        private async Task<int> StoredBooking(string number, string statusCode) => (await Api.Post<int>("api/booking", new
        {
            CompanyId = 2, BookingNo = number, StatusCode = statusCode, LicensePlateNumber = "W-AB-123", EmployeeName = "Erika Muster",
            VehichleManufactureName = "VW", VehicleModelNnumber = "Golf", Remarks = "Key at the desk",
            ServicePriceMatrixDetails = new[] { new { ServiceId = 1, ServiceName = "Inspection" } },
            GarageDetail = new { GarageName = "Werkstatt Wien", Street = "Ring 1", Pincode = "1010", City = "Wien" },
        })).Data;

        private async Task<JObject> Stored(string path) => JObject.Parse(await context.Services.GetRequiredService<HttpClient>().GetStringAsync(path));

        [Fact]
        public async Task OrderBookedShowsTheBookingAndHowFarItGot()
        {
            await SignIn();
            var id = await StoredBooking("FB-9001", "BookingConfirmed");
            var page = context.Render<OrderBooked>(p => p.Add(c => c.BookingId, id.ToString()).AddCascadingValue(state));
            page.WaitForAssertion(() => Assert.Contains("FB-9001", page.Markup));
            Assert.Contains("Key at the desk", page.Markup);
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
            page.WaitForAssertion(() => Assert.Equal("W", page.FindAll("input")[0].GetAttribute("value")));
            page.Find("input[placeholder='name']").Change("Erika Muster");
            page.Find("input[placeholder='emailAddress']").Change("erika@fleet.test");
            page.Find("form").Submit();

            page.WaitForAssertion(() => Assert.EndsWith("/book-service", context.Services.GetRequiredService<NavigationManager>().Uri));
            var sent = (JObject)(await Stored("api/booking/sendlink"))["data"]!.Last!;
            Assert.Equal("W-AB-123", (string)sent["licensePlateNumber"]);
            Assert.Equal("erika@fleet.test", (string)sent["email"]);
        }

        [Fact]
        public async Task ShortcutFindsABookingByNumberAndForceCompletesCollectionThenDelivery()
        {
            await SignIn();
            var id = await StoredBooking("FB-9003", "BookingConfirmed");
            var page = context.Render<BookingShortcut>();
            page.WaitForAssertion(() => page.Find("input"));
            page.FindAll("input")[0].Change("FB-9003");
            page.FindAll("button")[0].Click();
            page.WaitForAssertion(() => Assert.Equal("Erika Muster", page.Find("#EmployeeName").GetAttribute("value")));
            Assert.Equal("VW Golf", page.Find("#CarModel").GetAttribute("value"));

            page.FindAll("input.k-checkbox")[0].Change(true);
            page.WaitForAssertion(() => Assert.Null(page.FindAll("input.k-checkbox")[1].GetAttribute("disabled")), TimeSpan.FromSeconds(5));
            Assert.Equal("AtWorkshop", (string)(await Stored($"api/booking/{id}"))["data"]!["statusCode"]);
            page.FindAll("input.k-checkbox")[1].Change(true);
            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("input.k-checkbox[checked]").Count), TimeSpan.FromSeconds(5));
            Assert.Equal("BookingCompleted", (string)(await Stored($"api/booking/{id}"))["data"]!["statusCode"]);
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
            string[] Boxes() => page.FindAll("input.k-checkbox").Select(b => $"{b.HasAttribute("checked")}/{b.HasAttribute("disabled")}").ToArray();

            await Search("FB-9004");
            page.WaitForAssertion(() => Assert.Equal(new[] { "False/False", "False/True" }, Boxes()));
            await Search("FB-9005");
            page.WaitForAssertion(() => Assert.Equal(new[] { "True/True", "True/True" }, Boxes()));
            await Search("FB-0000");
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
            async Task<JsonNode> Post(string path, object item) => (await (await http.PostAsJsonAsync(path, item)).Content.ReadFromJsonAsync<JsonObject>())!["data"]!;
            var employee = (string)await Post("api/employee", new { companyId = 2, firstName = "Erika", lastName = "Muster", email = "erika@fleet.test", mobile = "491701112233" });
            var car = await Post("api/companyvehicle", new { companyId = 2, licensePlateNumber = plate, make = "VW", model = "Golf", aspnetUserId = employee });
            await http.PostAsJsonAsync("api/employeeaddress", new { aspnetUserId = employee, street = "Invalidenstraße", house = "20", postCode = "10115", city = "Berlin", isPickUpDefault = true, isDeliveryDefault = true });
            notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            var vehicle = new CompanyVehicleModelList { Id = (int)car, LicensePlateNumber = plate, Make = "VW", Model = "Golf", CompanyId = 2, EnteredMileage = 43000 };
            var page = context.Render<WithConciergeBooking>(p => p.Add(c => c.VehicleDeatail, vehicle).AddCascadingValue(state));
            page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input.k-checkbox")));
            await page.InvokeAsync(() => page.FindAll("input.k-checkbox")[0].Change(true));
            return page;
        }

        private static Task Click(IRenderedComponent<WithConciergeBooking> page, string text, bool last = false) => page.InvokeAsync(() =>
            (last ? page.FindAll("button").Last(b => b.TextContent.Trim() == text) : page.FindAll("button").First(b => b.TextContent.Trim() == text)).Click());

        [Fact]
        public async Task ConciergeBookingRunsFromServicesToTheOrder()
        {
            var page = await ConciergeBooking();
            await Click(page, "confirmservice");
            page.WaitForAssertion(() => Assert.Contains("08:00 - 10:00", page.Find("#PickUpTime").TextContent));
            await page.InvokeAsync(() => page.Find("textarea").Change("Key at the desk"));
            await Click(page, "confirm");
            await page.InvokeAsync(() => page.Find("#PickUpTime").Change("1"));
            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("select")[1].QuerySelectorAll("option[value]:not([value=''])").Length));
            await page.InvokeAsync(() => page.FindAll("select")[1].Change(page.FindAll("select")[1].QuerySelectorAll("option")[1].GetAttribute("value")));
            page.WaitForAssertion(() => Assert.Contains("10:00 - 12:00", page.FindAll("select")[2].TextContent));
            await page.InvokeAsync(() => page.FindAll("select")[2].Change("2"));
            await Click(page, "confirmslot");
            page.WaitForAssertion(() => Assert.Contains("Erika Muster", page.Markup));
            await Click(page, "confirmUser");
            page.WaitForAssertion(() => Assert.Contains("Invalidenstraße, 20, 10115", page.Markup));
            await Click(page, "confirmaddress");
            await page.InvokeAsync(() => page.FindAll("input.form-control").Last().Change("ERP-77"));
            await Click(page, "confirm", last: true);
            await Click(page, "confirmbooking");

            page.WaitForAssertion(() => Assert.Matches("/order-booked/\\d+$", context.Services.GetRequiredService<NavigationManager>().Uri));
            var id = context.Services.GetRequiredService<NavigationManager>().Uri.Split('/').Last();
            var booking = (JObject)(await Stored($"api/booking/{id}"))["data"]!;
            Assert.Equal(new[] { "BookingConfirmed", "Key at the desk", "ERP-77", "08:00 - 10:00", "10:00 - 12:00" },
                new[] { "statusCode", "remarks", "erpOrderId", "pickupTime", "dropOffTime" }.Select(f => (string)booking[f]));
            Assert.Equal(id, (string)booking["order"]!["bookingId"]);
        }

        [Fact]
        public async Task ConciergeBookingIsNotConfirmedWithoutASlot()
        {
            var page = await ConciergeBooking();
            await Click(page, "confirmservice");
            page.WaitForAssertion(() => Assert.Contains("08:00 - 10:00", page.Find("#PickUpTime").TextContent));
            await Click(page, "confirmbooking");
            page.WaitForAssertion(() => Assert.Contains("selectPickupTime", notification.Markup));
        }
    }
}
