/*
 * Runs the dynamic-booking pages end to end with bUnit. Each test first calls SignedInWithCar,
 * which signs in, seeds the session ids, creates an employee, an address and a company car through
 * the API, and wires up the notification component. Some tests then call InCart to put a booking
 * in the cart through the booking services and session storage. Each test renders one page of the
 * flow, drives its inputs, and checks the URL it navigates to, the cart stored in the session and
 * the booking returned by the API. Every helper resolves its services from the one test context,
 * so the pages and the tests share the same HttpClient, storage and NavigationManager.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.CreateBooking;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    /// <summary>
    /// The collection name must match the one in the Collection attribute on the test class, and
    /// nameof keeps the two in step.
    /// </summary>
    [CollectionDefinition(nameof(CALLALIODynamicBookingTests), DisableParallelization = true)]
    public class CALLALIODynamicBookingCollection { }

    // Run apart from the other classes: each flow hosts its own stand-in and renders several pages.
    [Collection(nameof(CALLALIODynamicBookingTests))]
    public class CALLALIODynamicBookingTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets a fresh
        /// context.
        /// </summary>
        private readonly FleetTestContext context = new();
        /// <summary>
        /// SignedInWithCar sets this field. The tests that wait for a refusal message read it, so
        /// they must call that method first.
        /// </summary>
        private IRenderedComponent<TelerikNotification> notification;

        private T Service<T>() => context.Services.GetRequiredService<T>();
        private HttpClient Http => Service<HttpClient>();
        /// <summary>
        /// The URI is read again on every access, so WaitForAssertion sees a navigation that
        /// happens after a click.
        /// </summary>
        private string Uri => Service<NavigationManager>().Uri;
        /// <summary>
        /// The cart is read from the session on every call, so checks made after a page step see
        /// what the page wrote back.
        /// </summary>
        private Task<DynamicBookingPropertyModel> Cart() => Service<ISessionStorageService>().GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty").AsTask();

        // Signed in as the dynamic-pricing manager, with the ids the dashboard keeps, and a car of the company driven by an employee.
        private async Task<(string Plate, int CarId, string ManagerId)> SignedInWithCar()
        {
            // This is a static timeout and applies to every wait. It is raised because each page
            // step makes several API round trips.
            BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            // SignIn yields a task whose result is itself awaited. The manager id is then taken
            // from the claim whose type contains the name-identifier suffix.
            var managerId = (await await context.SignIn(FleetTestContext.DynamicManager)).User.Claims.First(c => c.Type.Contains("nameidentifier")).Value;
            // The pages read the company id and the user id from the session, as the dashboard
            // leaves them.
            await Service<ISessionStorageService>().SetItemAsync("CompanyId", 1);
            await Service<ISessionStorageService>().SetItemAsync("AspNetUserId", managerId);
            await Service<ILocalStorageService>().SetItemAsync("IsClientManager", false);
            // Four characters of a new GUID give a plate such as "B-T-3f9a", so runs do not
            // collide. Later tests look for the third dash-separated part of the plate in the
            // markup.
            var plate = $"B-T-{Guid.NewGuid().ToString()[..4]}";
            // The API answers with the new employee's id in its "data" field. The car below is
            // assigned to that employee.
            var employee = (string)(await (await Http.PostAsJsonAsync("api/employee", new { companyId = 1, firstName = "Erik", lastName = "Employee", email = "erik@fleet.test" })).Content.ReadFromJsonAsync<JsonObject>())["data"];
            // The car starts at 42000 km, and InCart later books it at 43000 km.
            var car = await (await Http.PostAsJsonAsync("api/companyvehicle", new { companyId = 1, licensePlateNumber = plate, make = "Volkswagen", model = "Golf",
                currentMileage = 42000, totalMileageInContract = 120000, aspnetUserId = employee })).Content.ReadFromJsonAsync<JsonObject>();
            // This address is the default for both pick-up and delivery. The concierge pages show
            // it, and the order later shows it as "Invalidenstraße 20".
            await Http.PostAsJsonAsync("api/employeeaddress", new { aspnetUserId = employee, street = "Invalidenstraße", house = "20", postCode = "10115", city = "Berlin", isPickUpDefault = true, isDeliveryDefault = true });
            // Pages report messages through GlobalValueState. Rendering the notification here and
            // assigning it there lets the tests read those messages from its markup.
            notification = context.Render<TelerikNotification>();
            Service<GlobalValueState>().NotificationComponent = notification.Instance;
            return (plate, (int)car["data"], managerId);
        }

        // The cart as the car search and the mileage step leave it, with the chosen services booked in the cart.
        private async Task<int> InCart(int carId, string plate, string managerId, params int[] services)
        {
            // Each service id becomes one price-matrix entry, so InCart(..., 106, 101) books two
            // services. The booking id comes back in the response's Data.
            var booking = await Service<IBookingService>().CreateBooking<SuccessData>(new DynamicCreateBookingModel { CompanyVehicleId = carId, AspnetUserId = managerId,
                MileageSelectedForBooking = 43000, PostCode = "10115", ServicePriceMatrixDetails = services.Select(s => new ServicePriceMatrixDetails { PriceMatrixId = s }).ToList() });
            var id = booking.Data.Id;
            // An authorized user with both pick-up and delivery set lets the review order the
            // booking. One test deletes this user to see the order refused.
            await Service<IBookingAuthorizedUserService>().Post<int>(new BookingAuthorizedUserModel { BookingId = id, UserName = "Erik Employee", UserType = "EMPLOYEE", PickUp = true, Delivery = true });
            // The cart is stored under the key the pages read. It holds the booking id and the
            // status code "incart", as the search and mileage steps would leave it.
            await Service<ISessionStorageService>().SetItemAsync("DynamicBookingProperty", new DynamicBookingPropertyModel { BookingId = id, LicensePlateId = carId, LicensePlateNumber = plate,
                CompanyId = 1, EnteredMileage = 43000, Postcode = "10115", City = "Berlin", StatusCode = "incart", ServiceList = new() });
            return id;
        }

        private async Task<JsonNode> Booking(int id) => (await Http.GetFromJsonAsync<JsonObject>($"api/booking/{id}"))["data"];

        /// <summary>
        /// Returns a weekday at least a week ahead, so the appointment date always lies in the
        /// future.
        /// </summary>
        private static string NextWorkingDay()
        {
            // For example, if the day seven days ahead is a Saturday, the loop moves on to the
            // Monday after it. The yyyy-MM-dd format is what the date input accepts.
            var day = DateTime.Today.AddDays(7);
            while (day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday) day = day.AddDays(1);
            return day.ToString("yyyy-MM-dd");
        }

        [Fact]
        public async Task SearchingThePlateAndBookingTheCarLeadsToTheMileage()
        {
            var (plate, carId, _) = await SignedInWithCar();
            var page = context.Render<CALLALIODynamicBooking>();
            // Input fires the input event, which updates the bound plate field before the search
            // button is clicked.
            page.Find("#carPlateNumber").Input(plate);
            page.Find("#btnSearchCar").Click();
            // The search result for the car shows this name, and the book button is only looked
            // for once it appears.
            page.WaitForAssertion(() => Assert.Contains("Dora Dynamic", page.Markup));

            page.Find("button.book-service").Click();

            page.WaitForAssertion(() => Assert.EndsWith("/service-mileage", Uri));
            // The page stores the found car's id in the session cart before it navigates.
            Assert.Equal(carId, (await Cart()).LicensePlateId);
            // The mileage page for the company's own car offers no link to send the booking to a
            // user.
            Assert.DoesNotContain("sendauthuserbookinglink", context.Render<CALLALIODynamicBookingMileage>().Markup);

            // A client's car managed by its manager: booked under that manager, it can be sent to a user.
            var managed = $"B-M-{Guid.NewGuid().ToString()[..4]}";
            // This car belongs to company 3 and is marked as managed by its manager, which gives
            // the search a client's car to find.
            await Http.PostAsJsonAsync("api/companyvehicle", new { companyId = 3, licensePlateNumber = managed, aspnetUserId = "0c1e4a7e-3b8f-4d21-9a6c-5f2b8e9d1a03", vehicleManageBy = "Manager" });
            // After the earlier awaits, the page is driven through InvokeAsync so the events run
            // on the renderer's dispatcher.
            await page.InvokeAsync(() => page.Find("#carPlateNumber").Input(managed));
            await page.InvokeAsync(() => page.Find("#btnSearchCar").Click());
            page.WaitForAssertion(() => Assert.Contains("Clara Client", page.Markup));
            // The URI already ends in /service-mileage at this point. Navigating away first means
            // the next wait can only pass after a new navigation.
            Service<NavigationManager>().NavigateTo("/service-book");
            await page.InvokeAsync(() => page.Find("button.book-service").Click());
            page.WaitForAssertion(() => Assert.EndsWith("/service-mileage", Uri));
            // A freshly rendered mileage page reads the cart the second booking left behind.
            var mileage = context.Render<CALLALIODynamicBookingMileage>();
            mileage.WaitForAssertion(() => Assert.Contains("sendauthuserbookinglink", mileage.Markup));
        }

        [Fact]
        public async Task MileageAndVerifiedPostcodeLeadToTheServices_AMileageBelowTheCarsIsRefused()
        {
            var (plate, carId, _) = await SignedInWithCar();
            // The cart is put straight into the session with the car's current mileage of 42000,
            // without going through the search page.
            await Service<ISessionStorageService>().SetItemAsync("DynamicBookingProperty", new DynamicBookingPropertyModel { LicensePlateId = carId, LicensePlateNumber = plate,
                CompanyId = 1, CurrentMileage = 42000, TotalMileageInContract = 120000, CompanyName = "Dynamic Fleet GmbH" });
            var page = context.Render<CALLALIODynamicBookingMileage>();
            page.WaitForAssertion(() => Assert.Contains(plate, page.Markup));
            // The second input is the postcode and the first is the mileage. Verifying the
            // postcode fills in the city.
            page.FindAll("input")[1].Change("10115");
            page.Find("button.verify-btn").Click();
            page.WaitForAssertion(() => Assert.Contains("Berlin", page.Markup));

            page.FindAll("input")[0].Change("41000");
            page.Find("#btnMilageNext").Click();
            // The message is the resource key followed by the car's mileage, so 41000 against
            // 42000 shows "mileageLessThan42000 km.".
            notification.WaitForAssertion(() => Assert.Contains("mileageLessThan42000 km.", notification.Markup));
            // The refusal keeps the test on the start URI.
            Assert.EndsWith("/", Uri);

            // The postcode is verified again with a different value. The cart must keep this later
            // postcode, 80331, and not the first one.
            page.FindAll("input")[1].Change("80331");
            page.Find("button.verify-btn").Click();
            page.WaitForAssertion(() => Assert.Contains("München", page.Markup));
            page.FindAll("input")[0].Change("43000");
            page.Find("#btnMilageNext").Click();
            page.WaitForAssertion(() => Assert.EndsWith("/services-list", Uri));
            // 43000 is not below 42000, so this time the step goes on to the services list and
            // stores the mileage entered.
            Assert.Equal(43000, (await Cart()).EnteredMileage);
            Assert.Equal("80331", (await Cart()).Postcode);
            Assert.True((await Cart()).IsWithOutConcierge);
        }

        /// <summary>
        /// Each row gives the category to open, the service to add next to "Oil change", and the
        /// URL the cart should lead to.
        /// </summary>
        [Theory]
        [InlineData("Maintenance", "Inspection", "/garage-selection")]
        [InlineData("Repair", "Diagnosis", "/service-freetext")]
        [InlineData("Mobility", "Concierge pick-up and delivery", "/garage-selection-concierge")]
        public async Task TheServicesInTheCartDecideTheNextStep(string category, string service, string next)
        {
            var (plate, carId, _) = await SignedInWithCar();
            await Service<ISessionStorageService>().SetItemAsync("DynamicBookingProperty", new DynamicBookingPropertyModel { LicensePlateId = carId, LicensePlateNumber = plate, EnteredMileage = 43000 });
            var page = context.Render<CALLALIODynamicBookingServicesList>();
            page.WaitForAssertion(() => Assert.Contains("Inspection", page.Markup));
            Assert.True(page.Find("#btnServicesNext").HasAttribute("disabled")); // an empty cart goes nowhere

            // "Oil change" comes from the list that is shown first, which is the Maintenance list,
            // since that list offers "Inspection".
            page.FindAll("li.service").Single(s => s.TextContent.Contains("Oil change")).QuerySelector("button").Click();
            page.WaitForAssertion(() => Assert.Contains("Oil change", page.Find("ul.cart").TextContent));
            // Maintenance is already the open category, so clicking a category is only needed for
            // the other two.
            if (category != "Maintenance") page.FindAll("li.category").Single(c => c.TextContent == category).Click();
            page.WaitForAssertion(() => Assert.Contains(service, page.Find("ul.services").TextContent));
            // The cart now holds "Oil change" plus the row's service, and that service decides the
            // next page.
            page.FindAll("li.service").Single(s => s.TextContent.Contains(service)).QuerySelector("button").Click();
            page.Find("#btnServicesNext").Click();

            page.WaitForAssertion(() => Assert.EndsWith(next, Uri));
            // The page creates the booking and writes its id into the cart. The booking stays in
            // the InCart status until it is ordered.
            var booking = await Booking((await Cart()).BookingId.Value);
            Assert.Equal("InCart", (string)booking["status"]);
            Assert.Equal(plate, (string)booking["licensePlateNumber"]);
            Assert.Contains(service, (string)booking["services"]);
        }

        [Fact]
        public async Task TheDiagnosisTextIsKeptAndLeadsToTheGarage()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            // Service 104 is the one booked in the cart before the diagnosis page opens.
            var id = await InCart(carId, plate, managerId, 104);
            var page = context.Render<CALLALIODynamicBookingServiceText>();
            page.WaitForAssertion(() => Assert.Contains("Warning light", page.Markup)); // the diagnosis types offered

            page.Find("textarea").Change("Rattles when braking");
            // Ticking the checkbox inside the "Warning light" label adds that type to the
            // diagnosis.
            page.FindAll("label").Single(l => l.TextContent.Trim() == "Warning light").QuerySelector("input").Change(true);
            page.Find("#btnGarageNext").Click();

            page.WaitForAssertion(() => Assert.EndsWith("/garage-selection", Uri));
            // The diagnosis is stored per booking id. The free text is kept as typed, and each
            // ticked type is kept by its name without spaces.
            var stored = (await Http.GetFromJsonAsync<JsonObject>($"api/booking/diagnosisservice/{id}"))["data"];
            Assert.Equal("Rattles when braking", (string)stored["additionalText"]);
            Assert.Equal("[\"WarningLight\"]", stored["additionalServices"].ToJsonString());
            var view = context.Render<CALLALIODynamicBookingServiceTextView>(); // as the order page shows it: the type chosen only
            view.WaitForAssertion(() => Assert.Contains("<li>Warning light</li>", view.Markup));
            Assert.Single(view.FindAll("li"));
        }

        [Fact]
        public async Task AGarageAndSlotChosenAreKeptOnTheBooking()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            // Service 101 is booked, and the garage page lists it as "Inspection".
            var id = await InCart(carId, plate, managerId, 101);
            var page = context.Render<CALLALIODynamicBookingGarageSelection>();
            page.WaitForAssertion(() => Assert.Contains("Inspection", page.Markup));

            // A weekday date is set first, because the garage search runs for that date.
            page.Find("#IdAppointmentDate").Change(NextWorkingDay());
            page.Find("#btnSearchGarage").Click();
            page.WaitForAssertion(() => Assert.Contains("Werkstatt Mitte", page.Markup));
            // Each time slot is a bordered div whose text is its time. The first one reading 10:30
            // is chosen.
            page.FindAll("div.border.pt-1").First(s => s.TextContent.Trim() == "10:30").Click();
            page.Find("#btnGarageNext").Click();

            page.WaitForAssertion(() => Assert.EndsWith("/booking-review", Uri));
            var booking = await Booking(id);
            // The chosen garage and slot are written onto the booking itself before the page moves
            // on to the review.
            Assert.Equal("Werkstatt Mitte", (string)booking["garageDetail"]["garageName"]);
            Assert.Equal("10:30", (string)booking["pickupTime"]);
        }

        [Fact]
        public async Task ConciergeSlotsAndAddressesLeadToTheReview_WhichOrdersTheBooking()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            // Service 106 is the concierge service and 101 the inspection, and together they lead
            // to the concierge garage page.
            var id = await InCart(carId, plate, managerId, 106, 101);
            var garage = context.Render<CALLALIODynamicBookingGarageForConcierge>();
            // The page shows the employee's default address, which is the one posted in
            // SignedInWithCar.
            garage.WaitForAssertion(() => Assert.Contains("Invalidenstraße", garage.Markup));
            garage.Find("#IdAppointmentDate").Change(NextWorkingDay());
            // The pick-up options are only filled once a date is set. The delivery select, the
            // second one, is filled after a pick-up slot is chosen.
            garage.WaitForAssertion(() => Assert.Contains("08:00 - 10:00", garage.Find("#PickUpTime").TextContent));
            garage.Find("#PickUpTime").Change("1");
            garage.WaitForAssertion(() => Assert.Contains("10:00 - 12:00", garage.FindAll("select")[1].TextContent));
            garage.FindAll("select")[1].Change("2");
            garage.Find("#btnconfirmBooking").Click();
            garage.WaitForAssertion(() => Assert.EndsWith("/booking-review-concierge", Uri));

            var review = context.Render<CALLALIODynamicBookingReviewForConcierge>();
            review.WaitForAssertion(() => Assert.Contains("€271.32", review.Markup)); // 39 + 189, plus 19 % VAT
            review.Find("#btnconfirmBooking").Click();

            review.WaitForAssertion(() => Assert.EndsWith("/service-order-booked", Uri));
            Assert.Equal("Confirmed", (string)(await Booking(id))["status"]);
            var order = context.Render<CALLALIODynamicBookingOrder>();
            // The order number is 3000 plus the booking id, so a booking with id 12 shows
            // "FB-3012".
            order.WaitForAssertion(() => Assert.Contains($"FB-{3000 + id}", order.Markup));
            Assert.Contains("Concierge pick-up and delivery", order.Markup);
            Assert.Contains("Invalidenstraße 20", order.Markup); // the pick-up address
        }

        [Fact]
        public async Task TheGarageReviewOrdersTheBookingWithItsServices()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            var id = await InCart(carId, plate, managerId, 101);
            // The garage is attached to the booking directly through the API, so the review opens
            // without the garage step.
            await Http.PostAsJsonAsync("api/garagebooking", new { bookingId = id, aspnetUserId = "garage-berlin-mitte" });
            var review = context.Render<CALLALIODynamicBookingReview>();
            review.WaitForAssertion(() => Assert.Contains("Inspection", review.Markup));
            // The review lists the authorized user that InCart added.
            Assert.Contains("Erik Employee", review.Markup);

            await review.InvokeAsync(() => review.Find("#btnconfirmBooking").Click());

            review.WaitForAssertion(() => Assert.EndsWith("/service-order-booked", Uri));
            Assert.Equal("Confirmed", (string)(await Booking(id))["status"]);
            var order = context.Render<CALLALIODynamicBookingOrder>();
            order.WaitForAssertion(() => Assert.Contains($"FB-{3000 + id}", order.Markup));
            Assert.Contains("Inspection", order.Markup);
        }

        [Fact]
        public async Task WithoutAPickUpUserTheReviewDoesNotOrder_OneAddedInTheUsersFormLetsItOrder()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            var id = await InCart(carId, plate, managerId, 101);
            var users = Service<IBookingAuthorizedUserService>();
            // Every authorized user of the booking is deleted, so no one is left to pick up the
            // car.
            foreach (var user in (await users.GetByBookingId<BookingAuthorizedUserModel>(new BaseModel(), id)).Data) await users.Delete<int>(user);
            await Http.PostAsJsonAsync("api/garagebooking", new { bookingId = id, aspnetUserId = "garage-berlin-mitte" });
            var review = context.Render<CALLALIODynamicBookingReview>();
            review.WaitForAssertion(() => Assert.Contains("Inspection", review.Markup));

            await review.InvokeAsync(() => review.Find("#btnconfirmBooking").Click());
            // Ordering is refused with this resource key, and the booking keeps its InCart status.
            notification.WaitForAssertion(() => Assert.Contains("selectPikupuUser", notification.Markup));
            Assert.Equal("InCart", (string)(await Booking(id))["status"]);

            review.WaitForAssertion(() => Assert.Equal(5, review.FindAll("form input").Count)); // with no user yet, the users form is open
            var values = new object[] { "Anna Abholer", "15112345678", "anna@fleet.test", true, true }; // name, mobile, e-mail, pick-up, delivery
            for (var i = 0; i < values.Length; i++)
            {
                // n copies the loop index, so the lambda reads the index of this pass.
                var n = i;
                // Text fields take Input events and the two checkboxes take Change events with a
                // bool.
                await review.InvokeAsync(() => { var input = review.FindAll("form input")[n]; if (values[n] is string text) input.Input(text); else input.Change(values[n]); });
            }
            await review.InvokeAsync(() => review.Find("#saveAuthUser").Click());
            // The saved mobile number is shown with the country prefix, so "15112345678" becomes
            // "+4915112345678".
            review.WaitForAssertion(() => Assert.Contains("+4915112345678", review.Markup));

            await review.InvokeAsync(() => review.Find("#btnconfirmBooking").Click());
            review.WaitForAssertion(() => Assert.EndsWith("/service-order-booked", Uri));
            Assert.Equal("Confirmed", (string)(await Booking(id))["status"]);
        }

        [Fact]
        public async Task AnInCartBookingOfTheCarFoundIsDeletedOnConfirmation()
        {
            var (plate, carId, managerId) = await SignedInWithCar();
            var id = await InCart(carId, plate, managerId, 101);
            var page = context.Render<CALLALIODynamicBooking>();
            page.Find("#carPlateNumber").Input(plate);
            page.Find("#btnSearchCar").Click();
            // WaitForAssertion retries the click until the search has shown the delete button for
            // the in-cart booking.
            page.WaitForAssertion(() => page.Find("button.delete-booking").Click());

            // The first click only asks for confirmation. The booking is deleted by the "delete"
            // button that then appears.
            page.FindAll("button").First(b => b.TextContent.Trim() == "delete").Click();

            page.WaitForAssertion(() => Assert.Empty(page.FindAll("button.delete-booking")));
            // After deletion, the API answers for the booking's id with "succeeded" set to false.
            Assert.False((bool)(await Http.GetFromJsonAsync<JsonObject>($"api/booking/{id}"))["succeeded"]);
        }

        [Fact]
        public async Task TheBookingLinkGoesToTheGarageFoundByItsEmail_AndToAUserOnlyWithAName()
        {
            var (plate, _, _) = await SignedInWithCar();
            // The link page reads the plate from the session and shows it.
            await Service<ISessionStorageService>().SetItemAsync("CarPlateNumber", plate);
            var page = context.Render<SendBookingLinkToGarage>();
            page.WaitForAssertion(() => Assert.Contains(plate.Split('-')[2], page.Markup));
            // Submitting the empty form shows the required-field message. An address without an @
            // then shows the invalid-address message.
            await page.InvokeAsync(() => page.Find("form").Submit());
            page.WaitForAssertion(() => Assert.Contains("The Email field is required.", page.Markup));
            await page.InvokeAsync(() => page.Find("#email").Change("not-an-email"));
            await page.InvokeAsync(() => page.Find("form").Submit());
            page.WaitForAssertion(() => Assert.Contains("The Email field is not a valid e-mail address.", page.Markup));

            page.Find("#email").Change("service@werkstatt-mitte.test");
            // Leaving the email field looks up the garage by that address and fills in its name.
            page.Find("#email").Blur();
            page.WaitForAssertion(() => Assert.Equal("Werkstatt Mitte", page.Find("#garageName").GetAttribute("value")));
            await page.InvokeAsync(() => page.Find("form").Submit());

            page.WaitForAssertion(() => Assert.EndsWith("/service-book", Uri));
            // Single checks that exactly one link has been shared for the plate so far.
            var sent = (await Http.GetFromJsonAsync<JsonObject>($"api/sharedbookinglink?licensePlateNumber={plate}"))["data"].AsArray().Single();
            Assert.Equal("Werkstatt Mitte", (string)sent["linkSharedUserName"]);

            // Navigating away first means the wait for /service-book below needs a new navigation.
            Service<NavigationManager>().NavigateTo("/sendauthuserbookinglink");
            var user = context.Render<SendAuthUserBookingLink>();
            user.WaitForAssertion(() => Assert.Contains(plate.Split('-')[2], user.Markup));
            user.Find("#email").Change("anna@fleet.test");
            user.Find("form").Submit();
            // A user link needs a name as well as an address.
            user.WaitForAssertion(() => Assert.Contains("The UserName field is required.", user.Markup));
            user.Find("#userName").Change("Anna Authorized");
            user.Find("form").Submit();
            user.WaitForAssertion(() => Assert.EndsWith("/service-book", Uri));
            var links = (await Http.GetFromJsonAsync<JsonObject>($"api/sharedbookinglink?licensePlateNumber={plate}"))["data"].AsArray();
            // Both links are stored for the plate, and the API returns them in the order they were
            // sent.
            Assert.Equal(new[] { "Werkstatt Mitte", "Anna Authorized" }, links.Select(link => (string)link["linkSharedUserName"]));
        }
    }
}
