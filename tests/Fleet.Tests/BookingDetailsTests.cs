/*
 * bUnit tests for the booking detail pages: concierge, dynamic, without-concierge and leasing
 * return, plus the tyre hotel address form. Each test builds its own FleetTestContext through
 * SignedIn. It renders a page through a helper that waits until the page has loaded and drives
 * inputs inside InvokeAsync. It then checks the markup, or reads the stored JSON back through the
 * HttpClient from the same container. Waits on the page give up after 10 seconds, and waits on
 * stored state poll 50 times at 100 ms.
 */
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.FleetBookings;
using Fleet.StateManagement;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class BookingDetailsTests
    {
        /// <summary>
        /// SignIn yields a task that itself yields a task, so both levels are awaited. The user id
        /// must sit in session storage before any page renders, because pages are only rendered
        /// after this returns.
        /// </summary>
        private static async Task<FleetTestContext> SignedIn(string manager, string userId)
        {
            // Each call makes a fresh context, so the data one test changes does not carry into
            // another; callers dispose it through using.
            var context = new FleetTestContext();
            await await context.SignIn(manager);
            // What the side menu stores on sign-in.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("AspNetUserId", userId);
            return context;
        }

        /// <summary>
        /// Signs in as the manager whose pages the concierge, without-concierge and leasing return
        /// tests use.
        /// </summary>
        private static Task<FleetTestContext> Fixed() => SignedIn(FleetTestContext.FixedManager, "5343804f-2b9c-494a-9652-6e72f67b4f9d");
        /// <summary>
        /// Signs in as the manager whose bookings open on the dynamic details page.
        /// </summary>
        private static Task<FleetTestContext> Dynamic() => SignedIn(FleetTestContext.DynamicManager, "e74717dc-8593-4bce-8fe0-0cd14440bc1f");

        // What the layout does: hosts the notification the pages show their messages in.
        private static IRenderedComponent<TelerikNotification> Notification(FleetTestContext context)
        {
            var notification = context.Render<TelerikNotification>();
            // Pages find the notification through GlobalValueState, so this must run before the
            // page under test is rendered, as the tests do.
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            return notification;
        }

        private static IRenderedComponent<LeasingReturn> LeasingReturn(FleetTestContext context, string bookingId)
        {
            // The page loads its data asynchronously; waiting for the loading panel to go and
            // "vehicle-details" to appear keeps assertions off a half-loaded page. bUnit fails the
            // test if the state is not reached within 10 seconds.
            var page = context.Render<LeasingReturn>(p => p.Add(l => l.BookingId, bookingId));
            page.WaitForState(() => page.FindAll(".loading-panel-wrapper").Count == 0 && page.Markup.Contains("vehicle-details"), TimeSpan.FromSeconds(10));
            return page;
        }

        /// <summary>
        /// Returns the raw JSON body. Tests match exact fragments such as
        /// "\"status\":\"Confirmed\"", so they depend on the server's property casing and its lack
        /// of spaces.
        /// </summary>
        private static async Task<string> Stored(FleetTestContext context, string path) =>
            await context.Services.GetRequiredService<HttpClient>().GetStringAsync(path);

        /// <summary>
        /// The caller passes the radio count of the state it expects. For example, 4 is the count
        /// on a fresh load, and 2 is the count after reloading once a service was approved. Waiting
        /// on that count confirms which state was loaded, not just that a booking number appeared.
        /// </summary>
        private static IRenderedComponent<BookingDetails> ConciergeDetails(FleetTestContext context, int radios)
        {
            var page = context.Render<BookingDetails>(p => p.Add(d => d.BookingId, "4").Add(d => d.BookingType, "Active"));
            page.WaitForState(() => page.Markup.Contains("FB-2001") && page.FindAll("input.k-radio").Count == radios, TimeSpan.FromSeconds(10));
            return page;
        }

        [Fact]
        public async Task ApprovingAConciergeBookingsServicesConfirmsItAndShowsThemDecidedAfterReload()
        {
            using var context = await Fixed();
            var page = ConciergeDetails(context, 4);
            Assert.Contains("Friedrichstraße", page.Markup);
            Assert.Contains("Wiper blades streak", page.Markup);

            // Index 1 takes the second "True" radio, and the last green button saves the decision.
            await page.InvokeAsync(() => page.FindAll("input.k-radio[value=True]")[1].Change(true));
            await page.InvokeAsync(() => page.FindAll("button.btn-green").Last().Click());
            page.WaitForState(() => page.Markup.Contains("Bookinghasbeenapproved"), TimeSpan.FromSeconds(10));

            // A second render in the same context fetches booking 4 again. Two radios and no
            // "UVVDiscount" show that the approved service is now displayed as decided.
            var reloaded = ConciergeDetails(context, 2);
            Assert.DoesNotContain("UVVDiscount", reloaded.Markup);
            Assert.Contains("\"status\":\"Confirmed\"", await Stored(context, "api/booking/4"));
        }

        [Fact]
        public async Task ANewErpNumberRefusedByTheServerShowsItsMessageAndKeepsTheOldNumber()
        {
            using var context = await Fixed();
            var page = ConciergeDetails(context, 4);
            // The booking is deleted on the server after the page loaded, so the ERP change sent
            // next is refused with the server's "Not found".
            await context.Services.GetRequiredService<HttpClient>().DeleteAsync("api/booking/4");

            // Opens the ERP editor by its "change" link, types a new number and confirms; the
            // links are picked by text because several share the same class.
            await page.InvokeAsync(() => page.FindAll("a.btn-default").First(a => a.TextContent == "change").Click());
            await page.InvokeAsync(() => page.Find("input[placeholder=erpOrderNumber]").Input("ERP-4711"));
            await page.InvokeAsync(() => page.FindAll("a.btn-green").First(a => a.TextContent == "confirm").Click());

            // The old number must still show alongside the refusal, so a failed save leaves the
            // displayed value unchanged.
            page.WaitForState(() => page.Markup.Contains("Not found") && page.Markup.Contains("ERP-2001"), TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("ERP-4711", page.Markup);
        }

        [Fact]
        public async Task ATyreHotelAddressIsStoredForTheBookingAndLoadedToEdit()
        {
            using var context = await Fixed();
            var form = context.Render<TierHotel>(p => p.Add(t => t.BookingId, "4"));
            // Fills the five address fields, each found by its placeholder.
            foreach (var (field, value) in new[] { ("businessname", "Reifenhotel Nord"), ("street", "Lagerstraße"), ("Number", "7"), ("postcode", "10115"), ("mobilenumber", "301234567") })
                await form.InvokeAsync(() => form.Find($"input[placeholder={field}]").Input(value));
            // The verify button resolves the postcode. Submitting before the city select is filled
            // would store an address without a city, hence the wait for Berlin.
            await form.InvokeAsync(() => form.Find("button.verify-btn").Click());
            form.WaitForState(() => form.FindAll("#City option[selected]").Any(o => o.TextContent == "Berlin"), TimeSpan.FromSeconds(10));
            await form.InvokeAsync(() => form.Find("form").Submit());

            // Submission is asynchronous, so this polls the stored address up to 50 times, 100 ms
            // apart, until the business name appears.
            for (var i = 0; i < 50 && !(await Stored(context, "api/bookingwheelhoteladdress/booking/4")).Contains("Reifenhotel"); i++) await Task.Delay(100);
            // The number is stored with "49" put in front of what was typed: "301234567" becomes
            // "49301234567".
            Assert.Contains("\"phoneNo\":\"49301234567\"", await Stored(context, "api/bookingwheelhoteladdress/booking/4"));
            // In "Update" mode the form loads the stored address, and the mobile field shows the
            // number without the "49" prefix.
            var edit = context.Render<TierHotel>(p => p.Add(t => t.BookingId, "4").Add(t => t.EditTier, "Update"));
            edit.WaitForState(() => edit.FindAll("input[value=Lagerstraße]").Count == 1, TimeSpan.FromSeconds(10));
            Assert.Single(edit.FindAll("input[value='301234567']"));

            var page = ConciergeDetails(context, 4);
            // A local function so that every use re-queries the card after a rerender, instead of
            // holding a stale element.
            AngleSharp.Dom.IElement Wheels() => Card(page, "Wheelcollectiondetails");
            // Opens the wheel collection editor; its second select chooses the location type, and
            // choosing TireHotel loads the stored address into the card.
            await page.InvokeAsync(() => Wheels().QuerySelector("a.btn-default")!.Click());
            page.WaitForState(() => Wheels().QuerySelectorAll("select").Length == 2, TimeSpan.FromSeconds(10));
            await page.InvokeAsync(() => Wheels().QuerySelectorAll("select")[1].Change("TireHotel"));
            page.WaitForState(() => Wheels().TextContent.Contains("Reifenhotel Nord"), TimeSpan.FromSeconds(10));
            // The red icon asks for deletion, and the "delete" button of the confirmation carries
            // it out.
            await page.InvokeAsync(() => Wheels().QuerySelector("button.fill-red-icon")!.Click());
            await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == "delete").Click());
            page.WaitForState(() => page.Markup.Contains("tierHotelDeleted"), TimeSpan.FromSeconds(10));
            // An edit opened on a page loaded before the deletion finds no address and shows an empty form.
            var stale = context.Render<TierHotel>(p => p.Add(t => t.BookingId, "4").Add(t => t.EditTier, "Update"));
            // Waiting on the placeholder input alone confirms that the form rendered with no
            // address to fill in.
            stale.WaitForState(() => stale.FindAll("input[placeholder=businessname]").Count == 1, TimeSpan.FromSeconds(10));
            // With the hotel address gone, saving the wheel card stores the booking's wheel
            // location type as Home.
            await page.InvokeAsync(() => Wheels().QuerySelector("a.btn-green")!.Click());
            page.WaitForState(() => page.Markup.Contains("addWheelHotel"), TimeSpan.FromSeconds(10));
            Assert.Contains("\"wheelLocationType\":\"Home\"", await Stored(context, "api/booking/4"));
        }

        /// <summary>
        /// The null-conditional and the comparison with true skip cards without a header. First
        /// throws if no header contains the text, which fails the test.
        /// </summary>
        private static AngleSharp.Dom.IElement Card(IRenderedComponent<BookingDetails> page, string header) =>
            page.FindAll(".card").First(c => c.QuerySelector(".card-header")?.TextContent.Contains(header) == true);

        [Fact]
        public async Task ChangingTheServicesPricesTheBookingAgain()
        {
            using var context = await Fixed();
            var page = ConciergeDetails(context, 4);

            // The "change" link of the services card switches it to a checklist of the services
            // that can be booked.
            await page.InvokeAsync(() => Card(page, "servicesbooked").QuerySelector("a.btn-default")!.Click());
            page.WaitForState(() => Card(page, "servicesbooked").TextContent.Contains("Brake service"), TimeSpan.FromSeconds(10));
            // The Fixed booking is offered its own flow's services, each once.
            Assert.Single(Card(page, "servicesbooked").QuerySelectorAll("label"), l => l.TextContent.Contains("Oil change"));
            Assert.DoesNotContain("Diagnosis", Card(page, "servicesbooked").TextContent);
            // Ticks Brake service beside the already booked Oil change, and the green link saves
            // the selection.
            await page.InvokeAsync(() => Card(page, "servicesbooked").QuerySelectorAll("label").First(l => l.TextContent.Contains("Brake service")).QuerySelector("input")!.Change(true));
            await page.InvokeAsync(() => Card(page, "servicesbooked").QuerySelector("a.btn-green")!.Click());

            // Oil change 79 + Brake service 119: booked, no additional work, subtotal.
            page.WaitForAssertion(() => Assert.Equal(new[] { "€198", "€0", "€198" },
                Card(page, "bookingamount").QuerySelectorAll("div.text-right").Take(3).Select(d => d.TextContent.Trim())), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task AnAuthorizedUserAddedAndEditedOnTheDetailsIsStoredAndListedAfterReload()
        {
            using var context = await Fixed();
            var page = ConciergeDetails(context, 4);
            AngleSharp.Dom.IElement Users() => page.Find(".authorized-users");
            async Task Fill(params object[] values) // name, mobile, e-mail, pick-up, delivery
            {
                // Waits for the five fields of the add or edit form before typing.
                page.WaitForState(() => Users().QuerySelectorAll("form input").Length == 5, TimeSpan.FromSeconds(10));
                for (var i = 0; i < values.Length; i++)
                {
                    // n keeps this iteration's index for the lambda, so it does not read the
                    // shared loop variable.
                    var n = i;
                    await page.InvokeAsync(() => { var input = Users().QuerySelectorAll("form input")[n]; if (values[n] is string text) input.Input(text); else input.Change(values[n]); });
                }
                await page.InvokeAsync(() => page.Find("#saveAuthUser").Click());
            }

            // The section's first button opens it, and "Add" then shows the empty form.
            await page.InvokeAsync(() => Users().QuerySelector("button")!.Click());
            page.WaitForState(() => Users().TextContent.Contains("Add"), TimeSpan.FromSeconds(10));
            await page.InvokeAsync(() => Users().QuerySelectorAll("button").First(b => b.TextContent == "Add").Click());
            await Fill("Anna Abholer", "15112345678", "anna@fleet.test", true, true);
            page.WaitForState(() => Users().TextContent.Contains("Anna Abholer"), TimeSpan.FromSeconds(10));
            // The link button opens the stored user for editing; the wait on the first field's
            // value confirms the user was loaded before it is overwritten.
            await page.InvokeAsync(() => Users().QuerySelector("button.btn-link")!.Click());
            page.WaitForState(() => Users().QuerySelector("form input")?.GetAttribute("value") == "Anna Abholer", TimeSpan.FromSeconds(10)); // the user loaded
            // Only the name is passed, so the mobile, e-mail and both flags keep their stored
            // values.
            await Fill("Anna Bringer");
            page.WaitForState(() => Users().TextContent.Contains("Anna Bringer"), TimeSpan.FromSeconds(10));
            await page.InvokeAsync(() => Users().QuerySelector("button.btn-green")!.Click());
            // The overview shows the mobile as stored, with "49" in front: "15112345678" becomes
            // "4915112345678".
            Assert.Contains("Anna Bringer 4915112345678", Users().QuerySelector("ul")!.TextContent); // the overview, as stored

            var reloaded = ConciergeDetails(context, 4);
            // After a reload, both ticked flags are listed behind the number.
            Assert.Contains("Anna Bringer 4915112345678 (pick-up) (delivery)", reloaded.Find(".authorized-users").TextContent);
        }

        [Fact]
        public async Task LeasingReturnShowsTheBookingsCostingVehicleAndChecklist()
        {
            using var context = await Fixed();
            var page = LeasingReturn(context, "6");

            // Vehicle and checklist data arrive after the first load mark, so the page waits for
            // them separately.
            page.WaitForState(() => page.Markup.Contains("W-FX-203") && page.Markup.Contains("Second key"), TimeSpan.FromSeconds(10));
            Assert.Contains("18500 €", page.Markup);
            Assert.Contains("Passat Variant", page.Markup);
            Assert.Contains("Inspection 60,000 km", page.Markup);
        }

        /// <summary>
        /// Each approval button of a leasing return moves booking 6 to its own status.
        /// </summary>
        [Theory]
        [InlineData("approve-for-smart-repair", "In Progress")]
        [InlineData("return-to-leasor", "Completed")]
        public async Task ApprovingALeasingReturnChangesItsBookingsStatus(string button, string status)
        {
            using var context = await Fixed();
            var page = LeasingReturn(context, "6");

            await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == button).Click());

            // Polls the stored booking for up to about 5 seconds until the status appears, then
            // asserts the exact JSON fragment.
            for (var i = 0; i < 50 && !(await Stored(context, "api/booking/6")).Contains(status); i++) await Task.Delay(100);
            Assert.Contains($"\"status\":\"{status}\"", await Stored(context, "api/booking/6"));
        }

        [Fact]
        public async Task ApprovingAnUnknownLeasingReturnShowsTheRefusal()
        {
            using var context = await Fixed();
            // The notification is rendered first so the page has somewhere to show the server's
            // refusal.
            var notification = Notification(context);
            var page = LeasingReturn(context, "999");
            // For an unknown booking the page still renders and shows "-" placeholders instead of
            // values.
            Assert.Contains("<p><span>-</span></p>", page.Markup);

            await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == "return-to-leasor").Click());

            notification.WaitForState(() => notification.Markup.Contains("Booking not found."), TimeSpan.FromSeconds(10));
        }
    
        private static IRenderedComponent<BookingDetailsDynamic> DynamicDetails(FleetTestContext context, string bookingId)
        {
            // A loaded dynamic booking shows "Booking confirmed" and four radios: an approve and a
            // reject radio for each of the two items.
            var page = context.Render<BookingDetailsDynamic>(p => p.Add(d => d.BookingId, bookingId).Add(d => d.BookingType, "Active"));
            page.WaitForState(() => page.Markup.Contains("Booking confirmed") && page.FindAll("input.k-radio").Count == 4, TimeSpan.FromSeconds(10));
            return page;
        }

        [Fact]
        public async Task DynamicDetailsShowTheBookingItsSummaryAndTracker()
        {
            using var context = await Dynamic();
            var page = DynamicDetails(context, "1");

            Assert.Contains("FB-1001", page.Markup);
            Assert.Contains("Werkstatt Mitte", page.Markup);
            Assert.Contains("Front brake pads worn", page.Markup);
            Assert.Contains("Vehicle collected, at the workshop", page.Markup); // a step of its tracker
        }

        [Fact]
        public async Task ChangingTheErpOrderNumberIsStoredOnTheBooking()
        {
            using var context = await Dynamic();
            var page = DynamicDetails(context, "1");

            await page.InvokeAsync(() => page.FindAll("a.btn-default").First(a => a.TextContent == "change").Click());
            await page.InvokeAsync(() => page.Find("input[placeholder=erpOrderNumber]").Input("ERP-4711"));
            await page.InvokeAsync(() => page.FindAll("a.btn-green").First(a => a.TextContent == "confirm").Click());

            // The save is asynchronous, so this polls the stored booking until the new ERP number
            // appears.
            for (var i = 0; i < 50 && !(await Stored(context, "api/booking/1")).Contains("ERP-4711"); i++) await Task.Delay(100);
            Assert.Contains("\"erpOrderId\":\"ERP-4711\"", await Stored(context, "api/booking/1"));
        }

        /// <summary>
        /// Radio 1 with the green link approves the service and stores it under serviceDetails,
        /// adding 0. Radio 0 with the default button approves recommended work under
        /// companyPendingAdditionalWorkDetails, adding 240.
        /// </summary>
        [Theory]
        [InlineData(1, "a.btn-green", "serviceDetails", 0)]
        [InlineData(0, "button.btn-default", "companyPendingAdditionalWorkDetails", 240)]
        public async Task ApprovingAServiceOrRecommendedWorkIsStoredInTheSummary(int radio, string save, string part, int additionalWork)
        {
            using var context = await Dynamic();
            var page = DynamicDetails(context, "1");

            await page.InvokeAsync(() => page.FindAll("input.k-radio[value=True]")[radio].Change(true));
            await page.InvokeAsync(() => page.Find(save).Click());

            // summary starts empty, so the loop always fetches at least once. The delay sits in
            // the increment clause, so it runs after each fetch that has not yet shown an
            // approval.
            var summary = "";
            for (var i = 0; i < 50 && !summary.Contains("\"isApproved\":true"); i++, await Task.Delay(100)) summary = await Stored(context, "api/booking/servicesummary/1");
            // The null-forgiving operators make a missing "data" or part fail the test. Only that
            // part is checked, so an approval stored elsewhere would not satisfy it.
            var stored = System.Text.Json.Nodes.JsonNode.Parse(summary)!["data"]![part]!.ToJsonString();
            Assert.Contains("\"isApproved\":true", stored);
            // Approved recommended work is counted on the booking (inspection 189 + brakes 240).
            Assert.Contains($"\"additionalWorkAmount\":{additionalWork},\"serviceAndAdditionalWorkAmount\":{189 + additionalWork}", await Stored(context, "api/booking/1"));
        }

        [Fact]
        public async Task RejectingRecommendedWorkWithoutAReasonIsRefused()
        {
            using var context = await Dynamic();
            var notification = Notification(context);
            var page = DynamicDetails(context, "1");

            // Chooses rejection of the first item without giving any reason.
            await page.InvokeAsync(() => page.FindAll("input.k-radio[value=False]")[0].Change(true));
            await page.InvokeAsync(() => page.Find("button.btn-default").Click());

            notification.WaitForState(() => notification.Markup.Contains("rejectReason"), TimeSpan.FromSeconds(10));
            // Nothing may be stored for the refused rejection, so the summary has no approval flag
            // at all.
            Assert.DoesNotContain("isApproved", await Stored(context, "api/booking/servicesummary/1"));
        }

        private static IRenderedComponent<BookingDetailsWithoutConcierge> WithoutConcierge(FleetTestContext context)
        {
            // Booking 5 is the without-concierge booking of the Fixed manager; it too loads with
            // four radios.
            var page = context.Render<BookingDetailsWithoutConcierge>(p => p.Add(d => d.BookingId, "5").Add(d => d.BookingType, "Active"));
            page.WaitForState(() => page.Markup.Contains("FB-2002") && page.FindAll("input.k-radio").Count == 4, TimeSpan.FromSeconds(10));
            return page;
        }

        [Fact]
        public async Task WithoutConciergeDetailsShowTheBookingAndStoreTheServicesApproval()
        {
            using var context = await Fixed();
            var page = WithoutConcierge(context);
            Assert.Contains("Autoservice Nord", page.Markup);
            Assert.Contains("Car pulls to the left", page.Markup);

            // The second "True" radio approves the service, and the green button saves it.
            await page.InvokeAsync(() => page.FindAll("input.k-radio[value=True]")[1].Change(true));
            await page.InvokeAsync(() => page.Find("button.btn-green").Click());

            var summary = "";
            for (var i = 0; i < 50 && !summary.Contains("\"isApproved\":true"); i++, await Task.Delay(100)) summary = await Stored(context, "api/booking/servicesummary/5");
            Assert.Contains("\"isApproved\":true", System.Text.Json.Nodes.JsonNode.Parse(summary)!["data"]!["serviceDetails"]!.ToJsonString());
        }

        private static async Task<IRenderedComponent<BookingDetailsWithoutConcierge>> GaragesNear(FleetTestContext context)
        {
            var page = WithoutConcierge(context);
            // The last card with that header is the appointment and garage card; its "change" link
            // lists the garages near the booking.
            await page.InvokeAsync(() => page.FindAll(".card").Last(c => c.QuerySelector(".card-header")?.TextContent.Contains("appointmentDateAndGarage") == true).QuerySelector("a.btn-default")!.Click());
            // Each garage is a bordered box, and this booking's postcode yields exactly two.
            page.WaitForState(() => page.FindAll("div.border.p-3").Count == 2, TimeSpan.FromSeconds(10));
            return page;
        }

        [Fact]
        public async Task ChangingTheGarageStoresTheChosenGarageOnTheBooking()
        {
            using var context = await Fixed();
            var page = await GaragesNear(context);
            // Single fails the test if the garage is listed zero times or more than once.
            await page.InvokeAsync(() => page.FindAll("div.border.p-3").Single(g => g.TextContent.Contains("Werkstatt Mitte")).QuerySelector("button")!.Click());
            await page.InvokeAsync(() => page.FindAll("a.btn-green").First(a => a.TextContent == "confirm").Click());

            for (var i = 0; i < 50 && !(await Stored(context, "api/booking/5")).Contains("garage-berlin-mitte"); i++) await Task.Delay(100);
            Assert.Contains("\"aspnetUserId\":\"garage-berlin-mitte\"", await Stored(context, "api/booking/5"));
            // After saving, the page shows the chosen garage's address.
            page.WaitForAssertion(() => Assert.Contains("Invalidenstraße 10", page.Markup), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task APostcodeWithNoGarageNearShowsTheRefusalInsteadOfTheGarages()
        {
            using var context = await Fixed();
            // Adds a postcode that resolves to a city but has no garage near it, so the search
            // below comes back empty.
            await context.Services.GetRequiredService<HttpClient>().PostAsJsonAsync("api/postcode", new { id = "20095", postalCode = "20095", city = "Hamburg", iswithoutConcierge = true });
            var page = await GaragesNear(context);

            await page.InvokeAsync(() => page.Find("input.k-textbox[placeholder=postcode]").Change("20095"));
            // The first verify button checks the postcode and fills in the city; the second
            // searches for garages near it.
            await page.InvokeAsync(() => page.FindAll("button.verify-btn")[0].Click());
            page.WaitForState(() => page.Markup.Contains("Hamburg"), TimeSpan.FromSeconds(10));
            await page.InvokeAsync(() => page.FindAll("button.verify-btn")[1].Click());

            page.WaitForAssertion(() => Assert.Contains("No garage is near this postcode.", page.Markup), TimeSpan.FromSeconds(10));
            // The refusal replaces the earlier list, so no garage boxes remain.
            Assert.Empty(page.FindAll("div.border.p-3"));
        }
    }
}
