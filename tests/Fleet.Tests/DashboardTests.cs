/*
 * Component tests for the dashboard and its report pages, run over a small fleet that each test
 * stores through the API. SignInWithFleet signs in and stores the employees and vehicles, and its
 * ids feed the navigation asserts. Open renders a report page and waits until it has stopped
 * rendering, so later finds see the loaded grid. Type, Click and Press act on the page through the
 * renderer's dispatcher, and Text and Plates read the grid back for the asserts. Each report test
 * follows the same order: store data, open the page, search or filter, then clear and check that
 * the full list is back.
 */
using AngleSharp.Dom;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account.CompanyClients.ClientReports;
using Fleet.Pages.Dashboard;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    /// <summary>
    /// Area A1: the dashboard, its reports and the client reports, over a fleet the tests store through the API.
    /// </summary>
    public class DashboardTests : IDisposable
    {
        /// <summary>
        /// Every stored date is an offset from this one value, so each "days left" the reports show
        /// is the offset used here, e.g. AddDays(30) shows as 30.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// The upper bound for every WaitForState and WaitForAssertion in this class; past it bUnit
        /// throws and the test fails.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own context, and
        /// Dispose releases it.
        /// </summary>
        private readonly FleetTestContext context = new FleetTestContext();
        /// <summary>
        /// Set by SignInWithFleet; Open and the tests pass it to each page as a cascading value, so
        /// SignInWithFleet must run before any render.
        /// </summary>
        private Task<AuthenticationState> authenticationState;
        /// <summary>
        /// Ids the API returns for the first two vehicles of company 1; the tests expect them in
        /// the vehicle details links.
        /// </summary>
        private int contractVehicle, inspectionVehicle;

        public void Dispose() => context.Dispose();

        /// <summary>
        /// Resolved from the context's container on each use, so it calls the API as the signed-in
        /// user.
        /// </summary>
        private IServices Api => context.Services.GetRequiredService<IServices>();

        /// <summary>
        /// Signs the dynamic-pricing manager (company 1) in and stores: Erika, whose licence check is due in 5 days and who
        /// drives B-EM 100 (contract ends in 30 days, UVV due in 10 days); Max, checked for a year; B-XY 200, whose contract
        /// runs two more years and whose inspection is overdue; and another company's vehicle.
        /// </summary>
        private async Task SignInWithFleet()
        {
            authenticationState = await context.SignIn(FleetTestContext.DynamicManager);
            // The employee Post returns the new employee's id in Data; the first vehicle takes it
            // as AspnetUserId, which makes Erika its driver.
            var erika = (await Api.Post<string>("api/employee", new { CompanyId = 1, FirstName = "Erika", LastName = "Muster", LicenseControlDate = Today.AddDays(5), DrivingLicenceNumber = "B072" })).Data;
            await Api.Post<string>("api/employee", new { CompanyId = 1, FirstName = "Max", LastName = "Mann", LicenseControlDate = Today.AddYears(1) });
            contractVehicle = (await Api.Post<int>("api/companyvehicle", new { CompanyId = 1, AspnetUserId = erika, LicensePlateNumber = "B-EM 100", ContractStartDate = Today.AddYears(-3), ContractEndDate = Today.AddDays(30), LastUvvDate = Today.AddYears(-1).AddDays(10) })).Data;
            inspectionVehicle = (await Api.Post<int>("api/companyvehicle", new { CompanyId = 1, LicensePlateNumber = "B-XY 200", ContractEndDate = Today.AddYears(2), LastInspectionDate = Today.AddYears(-2), LastInspectionMileage = 40000 })).Data;
            // Company 2's vehicle has a contract ending in 3 days and a UVV a year old, so it
            // would show in every company 1 report if the company filter were ignored.
            await Api.Post<int>("api/companyvehicle", new { CompanyId = 2, LicensePlateNumber = "W-OT 300", ContractEndDate = Today.AddDays(3), LastUvvDate = Today.AddYears(-1) });
        }

        // Renders the page and waits until its own loads (the page's and the grid's, which may overlap) are done.
        private async Task<IRenderedComponent<TPage>> Open<TPage>() where TPage : IComponent
        {
            // The auth state goes in as a cascading value, the same way the tests that render the
            // Dashboard directly pass it.
            var page = context.Render<TPage>(parameters => parameters.AddCascadingValue(authenticationState));
            // More than one td cell and no loading panel means the grid has rows and the page's
            // loading overlay has gone.
            page.WaitForState(() => page.FindAll("td").Count > 1 && page.FindAll(".loading-panel-wrapper").Count == 0, Wait);
            // Repeats until RenderCount stays the same over a 100 ms delay; starting at -1 forces
            // at least one pass, so a late render from the grid's own load is waited for as well.
            for (var renders = -1; renders != page.RenderCount; await Task.Delay(100))
                renders = page.RenderCount;
            return page;
        }

        /// <summary>
        /// Keeps only rows whose text holds a "B-" or "W-" plate, so other rows are not counted;
        /// counting "W-" too lets another company's car show up in the count.
        /// </summary>
        private static List<string> Plates(IElement part) =>
            part.QuerySelectorAll("tbody tr").Select(row => row.TextContent).Where(text => text.Contains("B-") || text.Contains("W-")).ToList();

        // Finds and acts in one go on the renderer, so that no render comes in between.
        private static Task Type<TPage>(IRenderedComponent<TPage> page, string selector, string text) where TPage : IComponent
            => page.InvokeAsync(() => page.FindAll(selector).Last().ChangeAsync(new ChangeEventArgs { Value = text }));

        /// <summary>
        /// Index picks among several matches; the default 0 takes the first.
        /// </summary>
        private static Task Click<TPage>(IRenderedComponent<TPage> page, string selector, int index = 0) where TPage : IComponent
            => page.InvokeAsync(() => page.FindAll(selector)[index].Click());

        /// <summary>
        /// The page's icon buttons are found by their title attribute, e.g. "search", "clear" or
        /// "Page 2".
        /// </summary>
        private static Task Press<TPage>(IRenderedComponent<TPage> page, string title) where TPage : IComponent => Click(page, $"button[title='{title}']");

        /// <summary>
        /// The text of the first tbody on the page, which in these tests is the report grid.
        /// </summary>
        private static string Text<TPage>(IRenderedComponent<TPage> page) where TPage : IComponent => page.Find("tbody").TextContent;

        [Fact]
        public async Task DashboardShowsPendingCountCompanyAndTopRowsOfEachReport()
        {
            await SignInWithFleet();
            // Only the pending booking adds to the to-do count; the completed one must not.
            await Api.Post<int>("api/booking", new { CompanyId = 1, ApprovalType = "Cost", Status = "Pending Approval" });
            await Api.Post<int>("api/booking", new { CompanyId = 1, ApprovalType = "Cost", Status = "Completed" });
            // A client's car, and the month's spending: this month's bookings that are not cancelled, with tax.
            await Api.Post<int>("api/companyvehicle", new { CompanyId = 3, LicensePlateNumber = "B-CL 400" });
            foreach (var (status, date, total) in new[] { ("Confirmed", Today, 238m), ("Cancelled", Today, 100m), ("Completed", Today.AddMonths(-1), 50m) })
                await Api.Post<int>("api/booking", new { CompanyId = 1, ClientId = 3, Status = status, BookingDate = date, TotalPriceWithTax = total });

            var page = context.Render<Dashboard>(parameters => parameters.AddCascadingValue(authenticationState));
            page.WaitForState(() => page.FindAll(".card-header").Count == 3 && page.Markup.Contains("Erika Muster"), Wait);
            IElement Widget(string title) => page.FindAll(".card").First(card => card.QuerySelector("h6")?.TextContent == title);

            Assert.Equal("2", page.Find(".text-black").TextContent); // the seed's to-do booking of company 1 and the one stored here
            // The first figure is the month's spending: the confirmed booking of 238 counts, the
            // cancelled 100 and last month's completed 50 do not, giving €238.
            Assert.Equal(new[] { "€238", "3", "2" }, page.FindAll(".font-18.fw-bold").Take(3).Select(stat => stat.TextContent));
            // Two company 1 vehicles appear, B-EM 100 and B-XY 200; W-OT 300 belongs to company 2
            // and must be left out.
            Assert.Equal(2, Plates(Widget("UpcomingServiceReminder")).Count);
            Assert.Contains("Erika Muster", Widget("EmployeeLicenceExpiry").TextContent);
            Assert.DoesNotContain("Max Mann", Widget("EmployeeLicenceExpiry").TextContent);
            // B-EM 100 is the only company 1 contract near its end (30 days); B-XY 200's runs two
            // more years, and W-OT 300's 3 days belong to company 2.
            Assert.Contains("B-EM 100", Assert.Single(Plates(Widget("VehicleContractExpiry"))));
            // Rendering the dashboard stores the signed-in manager's company id, 1, in session
            // storage.
            Assert.Equal(1, await context.Services.GetRequiredService<ISessionStorageService>().GetItemAsync<int>("CompanyId"));
            Assert.Contains(page.FindAll("a"), link => link.GetAttribute("href") == "/bookings?type=ToDo");

            // The row's button leads to the vehicle details of that car, with "dashboard" at the
            // end of the link.
            await page.InvokeAsync(() => Widget("VehicleContractExpiry").QuerySelector("tbody button").Click());
            Assert.EndsWith($"/vehicledetailstab/{contractVehicle}/dashboard", context.Services.GetRequiredService<NavigationManager>().Uri);
        }

        [Fact]
        public async Task DashboardShowsOnlyTheReportsTheCompanySettingsEnable()
        {
            await SignInWithFleet();
            // Two JSON Patch replace operations on company "1" turn off the licence and contract
            // widgets; the service reminder widget keeps its setting.
            await Api.Patch<int>("api/company", new[]
            {
                new { op = "replace", path = "/isEmployeeLicenceExpiryWidgetEnabled", value = false },
                new { op = "replace", path = "/isVehicleContractExpiryWidgetEnabled", value = false },
            }, "1");

            var page = context.Render<Dashboard>(parameters => parameters.AddCascadingValue(authenticationState));
            page.WaitForState(() => page.FindAll(".card-header").Count > 0, Wait);

            Assert.Equal(new[] { "UpcomingServiceReminder" }, page.FindAll(".card-header h6").Select(title => title.TextContent));
        }

        [Fact]
        public async Task UpcomingServiceRemindersSearchByPlateAndServiceThenClear()
        {
            await SignInWithFleet();
            var page = await Open<UpcomingServiceReminder>();
            Assert.Contains("B-EM 100", Text(page));
            Assert.Contains("B-XY 200", Text(page));
            Assert.DoesNotContain("W-OT 300", Text(page));

            // "xy" in lower case is expected to match B-XY 200, and its row names the service as
            // Inspection.
            await Type(page, "input.k-textbox", "xy");
            await Press(page, "search");
            page.WaitForAssertion(() => { Assert.DoesNotContain("B-EM 100", Text(page)); Assert.Contains("Inspection", Text(page)); }, Wait);

            // Clear resets the plate search; the service type select set to UVV then leaves only
            // Erika's car, whose UVV falls due in 10 days.
            await Press(page, "clear");
            await Type(page, "select", "UVV");
            page.WaitForAssertion(() => { Assert.DoesNotContain("B-XY 200", Text(page)); Assert.Contains("Erika Muster", Text(page)); }, Wait);

            // With the UVV filter on, the first row is B-EM 100, so the first menu button leads to
            // contractVehicle's details.
            await Click(page, "li.k-menu-item button");
            Assert.EndsWith($"/vehicledetailstab/{contractVehicle}/upcoming-service-reminder", context.Services.GetRequiredService<NavigationManager>().Uri);
        }

        [Fact]
        public async Task EmployeeLicenceExpirySearchesByNameAndClears()
        {
            await SignInWithFleet();
            // Jana's licence check was 3 days ago; overdue checks are expected to stay in the
            // list, while Max's, a year away, is not.
            var jana = (await Api.Post<string>("api/employee", new { CompanyId = 1, FirstName = "Jana", LastName = "Jung", LicenseControlDate = Today.AddDays(-3) })).Data;
            var page = await Open<EmployeeLicenceExpiry>();
            Assert.Contains("Erika Muster", Text(page));
            // The row for Erika also shows the plate of the car she drives.
            Assert.Contains("B-EM 100", Text(page));
            Assert.DoesNotContain("Max Mann", Text(page));

            await Type(page, "input.k-textbox", "jung");
            await Press(page, "search");
            page.WaitForAssertion(() => Assert.DoesNotContain("Erika Muster", Text(page)), Wait);
            Assert.Contains("Jana Jung", Text(page));

            await Press(page, "clear");
            page.WaitForAssertion(() => Assert.Contains("Erika Muster", Text(page)), Wait);
            // Index 1 takes the second matching menu button, which the test expects to open Jana's
            // update page.
            await Click(page, "li.k-menu-item button", 1);
            Assert.EndsWith("/employee-information-update/" + jana, context.Services.GetRequiredService<NavigationManager>().Uri);
        }

        [Fact]
        public async Task VehicleContractExpiryListsContractsEndingSoonAndSearchesByPlate()
        {
            await SignInWithFleet();
            // A contract ending in 60 days is expected in the list, unlike B-XY 200's, which ends
            // in two years.
            await Api.Post<int>("api/companyvehicle", new { CompanyId = 1, LicensePlateNumber = "B-AB 400", ContractEndDate = Today.AddDays(60) });
            var page = await Open<VehicleContractExpiry>();
            Assert.Contains("B-EM 100", Text(page));
            Assert.Contains("B-AB 400", Text(page));
            Assert.Contains("Erika Muster", Text(page));
            Assert.DoesNotContain("B-XY 200", Text(page));

            await Type(page, "input.k-textbox", "AB");
            await Press(page, "search");
            page.WaitForAssertion(() => Assert.DoesNotContain("B-EM 100", Text(page)), Wait);
            // The remaining row shows its 60 days left.
            Assert.Contains("60", Text(page));

            await Press(page, "clear");
            page.WaitForAssertion(() => Assert.Contains("B-EM 100", Text(page)), Wait);
        }

        [Fact]
        public async Task UpcomingInspectionsListVehiclesWhoseInspectionFallsDue()
        {
            await SignInWithFleet();
            // Ten more vehicles with inspection dates a year ago plus 1 to 10 days give B-IN 01 to
            // B-IN 10; B-IN 10 has the latest date.
            for (var day = 1; day <= 10; day++)
                await Api.Post<int>("api/companyvehicle", new { CompanyId = 1, LicensePlateNumber = $"B-IN {day:00}", LastInspectionDate = Today.AddYears(-1).AddDays(day) });
            var page = await Open<UpcomingInspectionService>();

            Assert.Contains("B-XY 200", Text(page));
            Assert.Contains("40000", Text(page));
            // B-EM 100 has no inspection date, so it has no inspection to fall due.
            Assert.DoesNotContain("B-EM 100", Text(page));
            Assert.DoesNotContain("B-IN 10", Text(page));
            await Click(page, "li.k-menu-item button");
            Assert.EndsWith($"/vehicledetailstab/{inspectionVehicle}/upcoming-inspection-service", context.Services.GetRequiredService<NavigationManager>().Uri);

            // Together the asserts require B-XY 200, two years overdue, on the first page and B-IN
            // 10 on the second.
            await Press(page, "Page 2");
            page.WaitForAssertion(() => Assert.Contains("B-IN 10", Text(page)), Wait);
            Assert.DoesNotContain("B-XY 200", Text(page));
        }

        [Fact]
        public async Task ClientReportsFilterByClient()
        {
            await SignInWithFleet();
            // The client company has company 1 as its parent, so company 1's client reports are
            // expected to list it.
            var client = (await Api.Post<int>("api/company", new { CompanyName = "Client One", ParentCompanyId = 1 })).Data;
            // stored as the vehicle and employee forms store a client's rows: under the client's company, the car's model and variant by their ids
            await Api.Post<int>("api/companyvehicle", new { CompanyId = client, LicensePlateNumber = "B-CL 500", VehicleModelId = 3, VehicleModelVariantId = 3, ContractEndDate = Today.AddDays(20), LastMOTDate = Today.AddYears(-2) });
            await Api.Post<int>("api/employee", new { CompanyId = client, FirstName = "Carl", LastName = "Client", LicenseControlDate = Today });
            var storage = context.Services.GetRequiredService<ISessionStorageService>();
            // The client report pages read the company id and user id from session storage, so
            // both are set before the pages open.
            await storage.SetItemAsync("CompanyId", 1);
            await storage.SetItemAsync("AspNetUserId", "e74717dc-8593-4bce-8fe0-0cd14440bc1f");

            // Opens the page, selects the client by id, searches, and checks that only the
            // client's rows remain with the client's name, then that clear brings the other row
            // back.
            async Task ByClient<TPage>(string clientRow, string otherRow) where TPage : IComponent
            {
                var page = await Open<TPage>();
                Assert.Contains(otherRow, Text(page));
                // Type's Last() takes the last select on the page, which receives the client id as
                // its value.
                await Type(page, "select", client.ToString());
                await Press(page, "search");
                page.WaitForAssertion(() => Assert.DoesNotContain(otherRow, Text(page)), Wait);
                Assert.Contains(clientRow, Text(page));
                Assert.Contains("Client One", Text(page));
                await Press(page, "clear");
                page.WaitForAssertion(() => Assert.Contains(otherRow, Text(page)), Wait);
            }

            // The client's rows are recognised by the model and variant text the reports show for
            // the stored ids.
            await ByClient<ClientUpcomingServiceReminder>("3er", "B-EM 100");
            await ByClient<ClientEmployeeLicenceExpiry>("Carl Client", "Erika Muster");
            await ByClient<ClientVehicleContractExpiry>("320d Sport Line", "B-EM 100");
        }

        [Fact]
        public async Task SearchWithoutMatchShowsTheEmptyList()
        {
            await SignInWithFleet();
            var page = await Open<EmployeeLicenceExpiry>();

            await Type(page, "input.k-textbox", "nobody");
            await Press(page, "search");

            // A search with no match leaves the grid with only its empty message.
            page.WaitForAssertion(() => Assert.Equal("No records available.", Text(page).Trim()), Wait);
        }

        [Fact]
        public async Task DashboardWhoseCallsFailShowsNoReportsAndNoPendingActions()
        {
            await SignInWithFleet();
            // Deleting the user stored under this id makes the dashboard's calls fail.
            await Api.Delete<int>("api/users", "e74717dc-8593-4bce-8fe0-0cd14440bc1f");

            var page = context.Render<Dashboard>(parameters => parameters.AddCascadingValue(authenticationState));
            // The page is rendered directly because Open waits for grid cells, which this page
            // does not get.
            page.WaitForState(() => page.FindAll(".text-black").Count == 1, Wait);

            // With the calls failing, the to-do count shows 0 and no widget cards are rendered.
            Assert.Equal("0", page.Find(".text-black").TextContent);
            Assert.Empty(page.FindAll(".card-header"));
        }
    }
}
