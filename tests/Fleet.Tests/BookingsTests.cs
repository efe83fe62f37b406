/*
 * bUnit tests for the bookings list page, the booking info panel, the additional services list and
 * the shared booking links page. SignedIn prepares a context the way a sign-in would, storing both
 * the user id and the pricing model in session storage. Open navigates before rendering Bookings
 * so the page can read its tab from the query string, and Rows flattens the listed rows for text
 * checks. Writes go through the container's HttpClient. WaitFor polls stored state for about 5
 * seconds before making its final assertion.
 */
extern alias FleetApi;
using Bunit;
using Blazored.SessionStorage;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Application.Models;
using Fleet.Pages.FleetBookings;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    public class BookingsTests
    {
        /// <summary>
        /// Unlike the details tests, this also stores the pricing model, which the list page needs
        /// alongside the user id.
        /// </summary>
        private static async Task<FleetTestContext> SignedIn(string manager, string userId, string pricingModel)
        {
            var context = new FleetTestContext();
            await await context.SignIn(manager);
            // What the side menu stores on sign-in.
            var session = context.Services.GetRequiredService<ISessionStorageService>();
            await session.SetItemAsync("AspNetUserId", userId);
            await session.SetItemAsync("PricingModel", pricingModel);
            return context;
        }

        private static async Task<FleetTestContext> Fixed() => await SignedIn(FleetTestContext.FixedManager, "5343804f-2b9c-494a-9652-6e72f67b4f9d", "Fixed");
        private static async Task<FleetTestContext> Dynamic() => await SignedIn(FleetTestContext.DynamicManager, "e74717dc-8593-4bce-8fe0-0cd14440bc1f", "Dynamic");

        private static IRenderedComponent<Bookings> Open(FleetTestContext context, string uri = "/bookings")
        {
            context.Services.GetRequiredService<NavigationManager>().NavigateTo(uri);
            var page = context.Render<Bookings>();
            page.WaitForState(() => page.FindAll("tr.k-master-row").Count > 0 && page.FindAll(".loading-panel-wrapper").Count == 0, TimeSpan.FromSeconds(10));
            return page;
        }

        /// <summary>
        /// Joins every row's text with "|" so a booking number can be checked in one string.
        /// </summary>
        private static string Rows(IRenderedComponent<Bookings> page) => string.Join("|", page.FindAll("tr.k-master-row").Select(r => r.TextContent));

        [Fact]
        public async Task ActiveTabListsTheCompanysOpenBookingsAndArchiveTheClosedOnes()
        {
            using var context = await Fixed();
            var page = Open(context);

            Assert.Contains("FB-2001", Rows(page));
            Assert.Contains("FB-2003", Rows(page));
            Assert.DoesNotContain("FB-2004", Rows(page));
            Assert.DoesNotContain("FB-1001", Rows(page));

            // Replacement mobility: FB-2001 has a replacement car, the others none.
            await context.Services.GetRequiredService<HttpClient>().PostAsJsonAsync("api/replacementmobility", new { bookingId = 4, carPlateNumber = "W-RM-1" });
            // Finds a filter field by its floating label's text and returns the input or select
            // inside it.
            AngleSharp.Dom.IElement Filter(string label) => page.FindAll("span.k-floating-label-container").First(f => f.QuerySelector("label")?.TextContent == label).QuerySelector("input, select");
            // Each tuple gives the availability filter, the plate filter, a booking that must be
            // listed and one that must be hidden. The lower-case "w-rm-1" still finds "W-RM-1".
            foreach (var (available, plate, listed, hidden) in new[] { ("True", "", "FB-2001", "FB-2003"), ("False", "", "FB-2003", "FB-2001"), ("", "w-rm-1", "FB-2001", "FB-2003") })
            {
                await page.InvokeAsync(() => Filter("RMAvailablilty").Change(available));
                await page.InvokeAsync(() => Filter("RMLicensePlate").Input(plate));
                await page.InvokeAsync(() => page.FindAll("button").First(b => b.InnerHtml.Contains("bx-search")).Click());
                page.WaitForState(() => Rows(page).Contains(listed) && !Rows(page).Contains(hidden), TimeSpan.FromSeconds(10));
            }

            // The second tab holds the archive, where closed bookings such as FB-2004 appear.
            await page.InvokeAsync(() => page.FindAll("li.nav-item")[1].Click());
            page.WaitForState(() => Rows(page).Contains("FB-2004"), TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("FB-2001", Rows(page));

            // The booking date, a field of the archive tab only, narrows the archive and not the open bookings.
            await page.InvokeAsync(() => page.Find("input[type=date]").Change("2026-09-01"));
            await page.InvokeAsync(() => page.FindAll("button").First(b => b.InnerHtml.Contains("bx-search")).Click());
            page.WaitForState(() => Rows(page).Contains("FB-2004"), TimeSpan.FromSeconds(10));
            // Back on the open bookings tab, FB-2001 is listed again, so the date set on the
            // archive did not narrow it.
            await page.InvokeAsync(() => page.FindAll("li.nav-item")[0].Click());
            page.WaitForState(() => Rows(page).Contains("FB-2001"), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task ApprovingASelectedToDoConfirmsItsBooking()
        {
            using var context = await Fixed();
            var page = Open(context, "/bookings?type=ToDo");
            // FB-2002 is not among the To-do bookings.
            Assert.DoesNotContain("FB-2002", Rows(page));

            // Ticks the first row's checkbox, and the button input approves the selection.
            await page.InvokeAsync(() => page.Find("tr.k-master-row input[type=checkbox]").Change(true));
            await page.InvokeAsync(() => page.Find("input[type=button]").Click());

            // Once approved, the booking leaves the To-do list, which here leaves it empty.
            page.WaitForState(() => page.FindAll("tr.k-master-row").Count == 0, TimeSpan.FromSeconds(10));
            var booking = await context.Services.GetRequiredService<HttpClient>().GetStringAsync("api/booking/4");
            Assert.Contains("\"status\":\"Confirmed\"", booking);
        }

        [Fact]
        public async Task EachKindOfBookingOpensItsOwnDetailsPage()
        {
            // Clicks each row's button in turn and records where it navigated. The buttons are
            // found again on every pass because each click rerenders the list. Unescaping turns
            // the %20 of "Leasing Return" back into a space.
            async Task<List<string>> Targets(FleetTestContext context)
            {
                var page = Open(context);
                var navigation = context.Services.GetRequiredService<NavigationManager>();
                var targets = new List<string>();
                for (var i = 0; i < page.FindAll("tr.k-master-row button").Count; i++)
                {
                    await page.InvokeAsync(() => page.FindAll("tr.k-master-row button")[i].Click());
                    targets.Add(Uri.UnescapeDataString(navigation.ToBaseRelativePath(navigation.Uri)));
                }
                return targets;
            }
            using var dynamicContext = await Dynamic();
            using var fixedContext = await Fixed();

            // The dynamic manager's two bookings and the fixed manager's three each open a page
            // chosen by their kind.
            Assert.Equal(new[] { "booking-details-dynamic/1/Active", "accidental-damage-tab/2/1" }, await Targets(dynamicContext));
            Assert.Equal(new[] { "booking-details/4/Active", "booking-details-withoutconcierge/5/Active", "leasingreturn-booking-details/6/Leasing Return" }, await Targets(fixedContext));
        }

        [Fact]
        public async Task ABookingOrderedForAClientsCarIsListedFoundByItsClientAndOpenToChanges()
        {
            using var context = await Dynamic();
            // Sets the user's own company, whose list includes bookings for its clients' cars.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", 1);
            var http = context.Services.GetRequiredService<HttpClient>();
            // Posts a body and returns the "data" node of the JSON reply.
            async Task<JsonNode> Post(string path, object body) => (await (await http.PostAsJsonAsync(path, body)).Content.ReadFromJsonAsync<JsonObject>())["data"];
            var car = (int)await Post("api/companyvehicle", new { companyId = 3, licensePlateNumber = "B-CL-101" });
            // Creates a booking for the client's car. Its list number is 3000 plus its id, for
            // example id 7 is shown as FB-3007.
            var id = (int)(await Post("api/booking", new { companyVehicleId = car, aspnetUserId = "e74717dc-8593-4bce-8fe0-0cd14440bc1f", servicePriceMatrixDetails = new[] { new { priceMatrixId = 101 } } }))["id"];
            await Post("api/garagebooking", new { bookingId = id, aspnetUserId = "garage-berlin-mitte" });
            await Post("api/order", new { bookingId = id });

            var page = Open(context);
            Assert.Contains($"FB-{3000 + id}", Rows(page));
            // Choosing client "3" in the client filter and searching drops the other bookings such
            // as FB-1002, while the new booking stays.
            await page.InvokeAsync(() => page.FindAll("select").First(s => s.TextContent.Contains("Client One AG")).Change("3"));
            await page.InvokeAsync(() => page.FindAll("button").First(b => b.InnerHtml.Contains("bx-search")).Click());
            page.WaitForState(() => !Rows(page).Contains("FB-1002"), TimeSpan.FromSeconds(10));
            Assert.Contains($"FB-{3000 + id}", Rows(page));

            var details = context.Render<BookingDetailsDynamic>(p => p.Add(d => d.BookingId, id.ToString()).Add(d => d.BookingType, "Active"));
            // The new booking's details page offers the "change" link.
            details.WaitForAssertion(() => Assert.Contains(details.FindAll("a.btn-default"), a => a.TextContent == "change"), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task ApprovingWithNothingSelectedAsksForABooking()
        {
            using var context = await Fixed();
            var page = Open(context, "/bookings?type=ToDo");

            // Clicking approve with no row ticked stores nothing and only shows a notification.
            await page.InvokeAsync(() => page.Find("input[type=button]").Click());

            page.WaitForState(() => page.FindAll(".k-notification").Count > 0);
            Assert.Contains("pleaseSelectBooking", page.Find(".k-notification").TextContent);
        }
            [Fact]
        public async Task BookingInfoShowsTheStoredMileageErpNumberAndRemarks()
        {
            using var context = await Dynamic();
            // The booking is fetched through the service and handed to BookingInfo as a parameter,
            // so the panel renders it without loading anything itself.
            var booking = await context.Services.GetRequiredService<IBookingService>().GetByBookingId<BookingModel>(new BaseModel(), 1);

            var info = context.Render<Fleet.Pages.Bookings.BookingInfo>(p => p.Add(i => i.BookingId, 1).Add(i => i.GetBookingByIdResponse, booking.Data));

            Assert.Contains("45000", info.Markup);
            Assert.Contains("ERP-1001", info.Markup);
            Assert.Contains("Customer waits on site", info.Markup);
        }
            [Fact]
        public async Task AdditionalWorkIsListedAndAnApprovalIsStored()
        {
            using var context = await Fixed();
            // Booking 4 has two additional works listed.
            var list = context.Render<Fleet.Pages.AdditionalService.AdditionalServicesList>(p => p.Add(l => l.BookingId, 4));
            list.WaitForState(() => list.FindAll("tr.k-master-row").Count == 2, TimeSpan.FromSeconds(10));
            Assert.Contains("Brake fluid change", list.Markup);

            // The first row's first radio approves that work, and the choice is stored at once
            // without a save button.
            await list.InvokeAsync(() => list.FindAll("tr.k-master-row")[0].QuerySelector("input[type=radio]").Change(true));

            var http = context.Services.GetRequiredService<HttpClient>();
            await WaitFor(async () => (await http.GetStringAsync("api/bookingadditionalservice/1")).Contains("\"isApproved\":true"));

            // A rejection without a reason is refused and not kept as chosen; chosen again once the reason is typed, it is stored.
            var reject = () => list.FindAll("tr.k-master-row")[1].QuerySelectorAll("input[type=radio]")[1];
            await list.InvokeAsync(() => reject().Change(true));
            list.WaitForAssertion(() => Assert.False(reject().HasAttribute("checked")));
            Assert.DoesNotContain("isApproved", await http.GetStringAsync("api/bookingadditionalservice/2"));
            // With the reason typed, choosing reject again is accepted and stored.
            await list.InvokeAsync(() => list.FindAll("tr.k-master-row")[1].QuerySelector("textarea").Change("Done last month"));
            await list.InvokeAsync(() => reject().Change(true));
            await WaitFor(async () => (await http.GetStringAsync("api/bookingadditionalservice/2")).Contains("\"isApproved\":false"));
            // The approved work only is counted on the booking: oil change 79 + 35.50.
            Assert.Contains("\"additionalWorkAmount\":35.5,\"serviceAndAdditionalWorkAmount\":114.5", await http.GetStringAsync("api/booking/4"));
            // A fresh render loads the stored reason back.
            var reloaded = context.Render<Fleet.Pages.AdditionalService.AdditionalServicesList>(p => p.Add(l => l.BookingId, 4));
            reloaded.WaitForAssertion(() => Assert.Contains("Done last month", reloaded.Markup), TimeSpan.FromSeconds(10));
        }
            [Fact]
        public async Task SharedLinksAreListedByDateAndAResendMarksTheLinkReshared()
        {
            using var context = await Fixed();
            // Company 2 is the fixed manager's company; the client created next has it as its
            // parent.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", 2);
            var http = context.Services.GetRequiredService<HttpClient>();
            // A link sent today for a client's car is listed with the company's, naming the manager who sent it and the client.
            var client = (int)(await (await http.PostAsJsonAsync("api/company", new { companyName = "Client Gamma", parentCompanyId = 2 })).Content.ReadFromJsonAsync<JsonObject>())["data"];
            await http.PostAsJsonAsync("api/companyvehicle", new { companyId = client, licensePlateNumber = "W-CL-301" });
            // Giving the sending user's id lets the list name the manager next to the client.
            await http.PostAsJsonAsync("api/garage/sendbookinglink", new { licensePlateNumber = "W-CL-301", garageName = "Werkstatt Wien", email = "garage@werkstatt.test",
                aspNetUserId = "5343804f-2b9c-494a-9652-6e72f67b4f9d" });
            var page = context.Render<BookingLinkSharedDetail>();
            page.WaitForState(() => page.FindAll("tr.k-master-row").Count == 3, TimeSpan.FromSeconds(10));
            // The cells' text runs together, so the manager, client and plate read as one string.
            Assert.Contains("Felix FixedClient GammaW-CL-301", page.FindAll("tr.k-master-row").Single(r => r.TextContent.Contains("W-CL-301")).TextContent);
            // More links than a page holds are shown a page at a time.
            for (var i = 0; i < 8; i++)
                await http.PostAsJsonAsync("api/garage/sendbookinglink", new { licensePlateNumber = "W-CL-301", garageName = $"Werkstatt {i}", email = "garage@werkstatt.test" });
            var paged = context.Render<BookingLinkSharedDetail>();
            // Ten rows fill the first page, and the eleventh is on page 2.
            paged.WaitForState(() => paged.FindAll("tr.k-master-row").Count == 10, TimeSpan.FromSeconds(10));
            await paged.InvokeAsync(() => paged.Find("button[title='Page 2']").Click());
            paged.WaitForState(() => paged.FindAll("tr.k-master-row").Count == 1, TimeSpan.FromSeconds(10));

            // The first field sets the start and the second the end of the window; searching
            // narrows the first rendered page to the one link in it.
            await page.InvokeAsync(() => page.FindAll("input.k-input-inner, input[type=date]")[0].Change("2026-10-25"));
            await page.InvokeAsync(() => page.FindAll("input.k-input-inner, input[type=date]")[1].Change("2026-11-05"));
            await page.InvokeAsync(() => page.FindAll("button").First(b => b.InnerHtml.Contains("bx-search")).Click());
            page.WaitForState(() => page.FindAll("tr.k-master-row").Count == 1, TimeSpan.FromSeconds(10));
            Assert.Contains("FB-2001", page.Find("tr.k-master-row").TextContent);
            Assert.Contains("Felix FixedW-FX-201", page.Find("tr.k-master-row").TextContent);

            // Resending the listed link is checked by its result: a new Shared link appears, and
            // the old link 1 is set to Reshared.
            await page.InvokeAsync(() => page.Find("tr.k-master-row button.send-booking").Click());
            await WaitFor(async () => (await http.GetStringAsync("api/sharedbookinglink?linkStatus=Shared")).Contains("frieda@fixed-fleet.test"));
            Assert.Contains("\"linkStatus\":\"Reshared\"", await http.GetStringAsync("api/sharedbookinglink/1"));

            // A window with no links (January 2026) shows none.
            await page.InvokeAsync(() => page.FindAll("input.k-input-inner, input[type=date]")[0].Change("2026-01-01"));
            await page.InvokeAsync(() => page.FindAll("input.k-input-inner, input[type=date]")[1].Change("2026-01-31"));
            await page.InvokeAsync(() => page.FindAll("button").First(b => b.InnerHtml.Contains("bx-search")).Click());
            page.WaitForState(() => page.FindAll("tr.k-master-row").Count == 0, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Checks up to 50 times, 100 ms apart, about 5 seconds in all. It then evaluates the
        /// condition once more inside Assert.True, so a timeout fails the test instead of passing
        /// silently.
        /// </summary>
        private static async Task WaitFor(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 50 && !await condition(); i++) await Task.Delay(100);
            Assert.True(await condition());
        }
    }
}
