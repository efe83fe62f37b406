/*
 * Tests the car-policy tab with bUnit and checks the stored values through the API. Open signs in
 * as the dynamic-pricing manager, puts company 1 in the session, renders the tab on the chosen
 * view and waits through Settle until loading has finished. Tests that need a client call
 * ClientWithServices before Open, so the tab renders with that client and its services in place.
 * Each test then opens a card, ticks or sets its fields, confirms or submits, and reads the result
 * back from the API.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using AngleSharp.Dom;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account.CarPolicy;
using Fleet.StateManagement;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, which releases that test's context.
    /// </summary>
    public class CarPolicyTests : IDisposable
    {
        private readonly FleetTestContext context = new FleetTestContext();
        private HttpClient Api => context.Services.GetRequiredService<HttpClient>();
        /// <summary>
        /// Open assigns this field again on every call, so after a reopen it refers to the new
        /// notification component.
        /// </summary>
        private IRenderedComponent<TelerikNotification> notification;

        public void Dispose() => context.Dispose();

        // Signed in as the Dynamic-pricing manager, with the company id the dashboard keeps in the session.
        private async Task<IRenderedComponent<CarPolicyTab>> Open(int? activeTab = null, string ready = "a.btn-green")
        {
            await context.SignIn(FleetTestContext.DynamicManager);
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", 1);
            notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            var page = context.Render<CarPolicyTab>(parameters => parameters.Add(p => p.ActiveTab, activeTab));
            Settle(page, ready);
            return page;
        }

        // Waits until the page and the cards in it have loaded.
        private void Settle(IRenderedComponent<CarPolicyTab> page, string ready)
        {
            var state = context.Services.GetRequiredService<GlobalValueState>();
            // WaitForState checks this again on every render and only passes once three things
            // hold: the global loader is off, the ready element is present and no small spinner is
            // left. It fails after ten seconds.
            page.WaitForState(() => !state.Loader && page.FindAll(ready).Count > 0 && page.FindAll(".small-loading").Count == 0, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// The API returns the new item's id as an integer in "data".
        /// </summary>
        private async Task<int> Post(string path, object item) => (await (await Api.PostAsJsonAsync(path, item)).Content.ReadFromJsonAsync<JsonObject>())["data"].GetValue<int>();

        private async Task<JsonNode> Get(string path) => (await Api.GetFromJsonAsync<JsonObject>(path))["data"];

        // A client of the seed company (which has services 1, 2 and 4) with services 1 and 2, and one designation.
        private async Task<(int Client, int Designation)> ClientWithServices()
        {
            // The new client is a child of company 1. Every other child is deleted, so the client
            // select offers only this one.
            var client = await Post("api/company", new { companyName = "Client One", parentCompanyId = 1 });
            foreach (var other in (await Get("api/company?parentCompanyId=1")).AsArray().Where(other => (int)other["id"] != client)) // this client is to be the only one
                await Api.DeleteAsync($"api/company/{other["id"]}");
            // Company 1 gets services 1, 2 and 4, and the client gets 1 and 2. The tests show
            // these as Inspection, Oil change and Tyre change.
            await Api.PutAsJsonAsync("api/companyservice/1", new { companyId = 1, serviceIdList = new[] { 1, 2, 4 } });
            await Api.PutAsJsonAsync($"api/companyservice/{client}", new { companyId = client, serviceIdList = new[] { 1, 2 } });
            return (client, await Post("api/companydesignation", new { companyId = client, designationTitle = "Driver" }));
        }

        /// <summary>
        /// Clicks the first element under the selector whose trimmed text equals the given text. It
        /// runs through InvokeAsync on the renderer's dispatcher.
        /// </summary>
        private static Task Click(IRenderedComponent<CarPolicyTab> page, string selector, string text) =>
            page.InvokeAsync(() => page.FindAll(selector).First(e => e.TextContent.Trim() == text).Click());

        /// <summary>
        /// Sets the checkbox in the first table row whose text contains rowText. Passing on as
        /// false clears it.
        /// </summary>
        private static Task Tick(IRenderedComponent<CarPolicyTab> page, string rowText, bool on = true) =>
            page.InvokeAsync(() => page.FindAll("tr").First(row => row.TextContent.Contains(rowText)).QuerySelector("input.k-checkbox").Change(on));

        private static Task Set(IRenderedComponent<CarPolicyTab> page, string selector, object value) =>
            page.InvokeAsync(() => page.Find(selector).Change(value));

        private static Task Submit(IRenderedComponent<CarPolicyTab> page, string form) => page.InvokeAsync(() => page.Find($"form#{form}").Submit());

        // The card whose heading is the given text (a resource key, as the localizer shows it).
        private static Task InCard(IRenderedComponent<CarPolicyTab> page, string title, string selector, string text) =>
            page.InvokeAsync(() => page.FindAll("div.card").Last(c => c.QuerySelector("h5, h6")?.TextContent.Trim() == title)
                .QuerySelectorAll(selector).First(e => e.TextContent.Trim() == text).Click());

        private static string Value(IRenderedComponent<CarPolicyTab> page, string selector) => page.Find(selector).GetAttribute("value");

        /// <summary>
        /// Reads the stored service ids in the order the API returns them, and the tests compare
        /// them in that order.
        /// </summary>
        private static List<int> Ids(JsonNode choice) => choice["serviceIdList"].AsArray().Select(id => id.GetValue<int>()).ToList();

        [Fact]
        public async Task CompanyServicesTickedOnTheCarPolicyPageAreStoredAndShown()
        {
            var page = await Open();

            // The card's "Change" link makes the table editable. "Confirm" then saves the ticked
            // rows.
            await Click(page, "#company-services a", "Change");
            await Tick(page, "Oil change");
            await Tick(page, "Tyre change");
            await Click(page, "#company-services button", "Confirm");

            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("#company-services tbody tr").Count));
            Assert.Contains("Tyre change", page.Find("#company-services tbody").TextContent);
            // Oil change and Tyre change are stored as ids 2 and 4, and the card lists exactly
            // those two rows.
            Assert.Equal(new List<int> { 2, 4 }, Ids(await Get("api/companyservice/1")));
        }

        [Fact]
        public async Task SingleInvoiceSettingIsPatchedOntoTheCompany()
        {
            var page = await Open();

            await Click(page, "#invoice-setting a", "Change");
            page.Find("#generate-single-invoice").Change(true);
            await Click(page, "#invoice-setting button", "Confirm");

            // After saving, the card goes back to read mode, where the checkbox is disabled, so
            // its state is checked before the API is read.
            page.WaitForAssertion(() => Assert.True(page.Find("#generate-single-invoice").HasAttribute("disabled")));
            Assert.True((await Get("api/company/1"))["generateSingleInvoice"].GetValue<bool>());
        }

        [Fact]
        public async Task ClientPolicyServicesTickedForAClientStayTicked()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            // The client select lists the one client left by ClientWithServices.
            Assert.Contains("Client One", page.Find("select").TextContent);
            await Click(page, "a.btn-green", "change");
            // The editable list offers Tyre change, which only the parent company has, but not
            // Brake service, which neither company has.
            Assert.Contains("Tyre change", page.Find("table").TextContent);
            Assert.DoesNotContain("Brake service", page.Find("table").TextContent);
            await Tick(page, "Inspection", false);
            await Click(page, "button", "confirm");

            page.WaitForAssertion(() => Assert.Equal("Oil change", page.Find("table tbody").TextContent.Trim()));
            // Clearing Inspection out of 1 and 2 leaves only id 2, Oil change.
            Assert.Equal(new List<int> { 2 }, Ids(await Get($"api/companyservice/{client}")));
        }

        [Fact]
        public async Task DesignationServicesTickedForAClientsDesignationAreStored()
        {
            var (_, designation) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.ConfigureDesignationService);

            // The second select holds the client's designations, including the "Driver" created in
            // ClientWithServices.
            Assert.Contains("Driver", page.FindAll("select")[1].TextContent);
            await Click(page, "a.btn-green", "change");
            await Tick(page, "Inspection");
            await Click(page, "button", "confirm");

            page.WaitForAssertion(() => Assert.Equal("Inspection", page.Find("table tbody").TextContent.Trim()));
            // The ticked service is stored against the designation's id, not the client's.
            Assert.Equal(new List<int> { 1 }, Ids(await Get($"api/designationservice/{designation}")));
        }

        [Fact]
        public async Task ClientPolicyCardsSaveEachSettingWhichShowsAgainAfterReload()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            // Card headings are resource keys as the localizer shows them. Some cards save by
            // submitting their form, others by a confirm button.
            await InCard(page, "cart-value-settings", "a", "change");
            await Set(page, "#MaxAgreedApprovalPriceByCartValue", "450");
            await Set(page, "#OePriceByCartValue", "120");
            await Submit(page, "CompanyCartValueSettingPatchRequest");
            await InCard(page, "inCartBookingPolicy", "a", "change");
            await Set(page, "#InCartBookingRetentionPeriodValue", "30");
            await Set(page, "#InCartBookingDeletionReminderPeriodValue", "7");
            await InCard(page, "inCartBookingPolicy", "button", "confirm");
            await InCard(page, "Link expiry days", "a", "Change");
            await Set(page, "#link-expiry-day", "5");
            await InCard(page, "Link expiry days", "button", "Confirm");
            await InCard(page, "Show prices", "a", "Change");
            await Set(page, "#show-prices-to-client-manager", true);
            await InCard(page, "Show prices", "button", "Confirm");
            // The wait for the last card to return to read mode comes before the API is read.
            page.WaitForAssertion(() => Assert.True(page.Find("#show-prices-to-client-manager").HasAttribute("disabled")));

            var stored = await Get($"api/company/{client}");
            Assert.Equal(450m, stored["maxAgreedApprovalPriceByCartValue"].GetValue<decimal>());
            Assert.Equal(7, stored["cartBookingDelReminderDays"].GetValue<int>());
            // A fresh render loads every setting again, so the five field values must match what
            // was entered.
            page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");
            Assert.Equal(new[] { "450", "120", "30", "7", "5" }, new[] { "#MaxAgreedApprovalPriceByCartValue", "#OePriceByCartValue",
                "#InCartBookingRetentionPeriodValue", "#InCartBookingDeletionReminderPeriodValue", "#link-expiry-day" }.Select(id => Value(page, id)));
            Assert.True(page.Find("#show-prices-to-client-manager").HasAttribute("checked"));
            // Only the manager option was ticked, so the employee option stays unticked after the
            // reload.
            Assert.False(page.Find("#show-prices-to-employee").HasAttribute("checked"));
        }

        [Fact]
        public async Task ContractAndTyreSettingsAreSavedForTheClient()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            await InCard(page, "contractsettings", "a", "change");
            // Fourteen days is the contract's booking-approval period, and the ticked Brakes row
            // is stored as the only selected group.
            await Set(page, "form#ContractSetting input[type=number]", "14");
            await Tick(page, "Brakes");
            await Submit(page, "ContractSetting");
            await InCard(page, "tyre-and-wheel-settings", "a", "change");
            await Set(page, "#MinimumWinterTyreDepth", "4");
            // The selects are picked by position. Choosing option 1 in the third select fills the
            // fourth, which is then set to brand 2.
            await page.InvokeAsync(() => page.FindAll("form#TyreAndWheelSettingsPatchRequest select")[2].Change("1"));
            page.WaitForAssertion(() => Assert.Equal("selectMichelinContinental", page.FindAll("form#TyreAndWheelSettingsPatchRequest select")[3].TextContent));
            await page.InvokeAsync(() => page.FindAll("form#TyreAndWheelSettingsPatchRequest select")[3].Change("2"));
            await Submit(page, "TyreAndWheelSettingsPatchRequest");
            page.WaitForAssertion(() => Assert.True(page.Find("#MinimumWinterTyreDepth").HasAttribute("disabled")));

            var contract = await Get($"api/contractsetting/{client}");
            Assert.Equal(14, contract["noOfDaysToMandateBookingApproval"].GetValue<int>());
            Assert.Equal(new[] { "Brakes" }, contract["serviceContractSettings"].AsArray().Where(g => g["isSelected"].GetValue<bool>()).Select(g => g["productGroupName"].GetValue<string>()));
            var stored = await Get($"api/company/{client}");
            Assert.Equal(4d, stored["minimumWinterTyreDepth"].GetValue<double>());
            Assert.Equal(2, stored["tyreBrandId"].GetValue<int>());
        }

        [Fact]
        public async Task FixedPriceOfAClientServiceIsEditedFromItsRow()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            // Clicking the last Oil change row opens its fixed price for editing in the
            // #OePriceByCartValue field.
            await page.InvokeAsync(() => page.FindAll("tr").Last(row => row.TextContent.Contains("Oil change")).Click());
            await Set(page, "#OePriceByCartValue", "89.5");
            await InCard(page, "fxiedServicePrices", "button", "confirm");

            page.WaitForAssertion(() => Assert.Contains("Oil change89.5", page.FindAll("div.card").First(c => c.TextContent.Contains("fxiedServicePrices")).TextContent));
            // The edited price is the second entry of the client's fixed service prices.
            Assert.Equal(89.5m, (await Get($"api/fixedserviceprice?CompanyId={client}"))[1]["price"].GetValue<decimal>());
        }

        [Fact]
        public async Task InCartRetentionShorterThanTheReminderIsRefused()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            await InCard(page, "inCartBookingPolicy", "a", "change");
            await Set(page, "#InCartBookingRetentionPeriodValue", "5");
            await Set(page, "#InCartBookingDeletionReminderPeriodValue", "7");
            // A retention of 5 days is shorter than the reminder of 7, so the save is refused with
            // this key and nothing is stored.
            await InCard(page, "inCartBookingPolicy", "button", "confirm");

            notification.WaitForAssertion(() => Assert.Contains("notLessThanReminderDays", notification.Markup));
            Assert.Null((await Get($"api/company/{client}"))["cartBookingDelDays"]);
        }

        [Fact]
        public async Task ConfirmWithoutChangeKeepsTheTickedServicesAndConfirmWithNoneIsRefused()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            await Click(page, "a.btn-green", "change");
            // Confirming without ticking anything keeps services 1 and 2 exactly as they were.
            await Click(page, "button", "confirm");
            page.WaitForAssertion(() => Assert.Equal("InspectionOil change", page.Find("table tbody").TextContent.Trim()));
            Assert.Equal(new List<int> { 1, 2 }, Ids(await Get($"api/companyservice/{client}")));

            // The page reloads after the first confirm, so the test waits for it to settle before
            // the second change.
            Settle(page, "#link-expiry-days-setting");
            await Click(page, "a.btn-green", "change");
            await Tick(page, "Inspection", false);
            await Tick(page, "Oil change", false);
            await Click(page, "button", "confirm");
            // With every service cleared, the confirm is refused and the stored list stays at 1
            // and 2.
            notification.WaitForAssertion(() => Assert.Contains("selectService", notification.Markup));
            Assert.Equal(new List<int> { 1, 2 }, Ids(await Get($"api/companyservice/{client}")));
        }
    }
}
