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
    public class CarPolicyTests : IDisposable
    {
        private readonly FleetTestContext context = new FleetTestContext();
        private HttpClient Api => context.Services.GetRequiredService<HttpClient>();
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
            var state = context.Services.GetRequiredService<GlobalValueState>();
            page.WaitForState(() => !state.Loader && page.FindAll(ready).Count > 0 && page.FindAll(".small-loading").Count == 0, TimeSpan.FromSeconds(10));
            return page;
        }

        private async Task<int> Post(string path, object item) => (await (await Api.PostAsJsonAsync(path, item)).Content.ReadFromJsonAsync<JsonObject>())["data"].GetValue<int>();

        private async Task<JsonNode> Get(string path) => (await Api.GetFromJsonAsync<JsonObject>(path))["data"];

        // A client of the seed company with services 1 and 2 chosen for it, and one designation.
        private async Task<(int Client, int Designation)> ClientWithServices()
        {
            var client = await Post("api/company", new { companyName = "Client One", parentCompanyId = 1 });
            await Api.PutAsJsonAsync("api/companyservice/1", new { companyId = 1, serviceIdList = new[] { 1, 2, 4 } });
            await Api.PutAsJsonAsync($"api/companyservice/{client}", new { companyId = client, serviceIdList = new[] { 1, 2 } });
            return (client, await Post("api/companydesignation", new { companyId = client, designationTitle = "Driver" }));
        }

        private static void Click(IRenderedComponent<CarPolicyTab> page, string selector, string text) =>
            page.InvokeAsync(() => page.FindAll(selector).First(e => e.TextContent.Trim() == text).Click());

        private static void Tick(IRenderedComponent<CarPolicyTab> page, string rowText, bool on = true) =>
            page.InvokeAsync(() => page.FindAll("tr").First(row => row.TextContent.Contains(rowText)).QuerySelector("input.k-checkbox").Change(on));

        private static List<int> Ids(JsonNode choice) => choice["serviceIdList"].AsArray().Select(id => id.GetValue<int>()).ToList();

        [Fact]
        public async Task CompanyServicesTickedOnTheCarPolicyPageAreStoredAndShown()
        {
            var page = await Open();

            Click(page, "#company-services a", "Change");
            Tick(page, "Oil change");
            Tick(page, "Tyre change");
            Click(page, "#company-services button", "Confirm");

            page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("#company-services tbody tr").Count));
            Assert.Contains("Tyre change", page.Find("#company-services tbody").TextContent);
            Assert.Equal(new List<int> { 2, 4 }, Ids(await Get("api/companyservice/1")));
        }

        [Fact]
        public async Task SingleInvoiceSettingIsPatchedOntoTheCompany()
        {
            var page = await Open();

            Click(page, "#invoice-setting a", "Change");
            page.Find("#generate-single-invoice").Change(true);
            Click(page, "#invoice-setting button", "Confirm");

            await Task.Delay(200);
            Assert.True((await Get("api/company/1"))["generateSingleInvoice"].GetValue<bool>());
        }

        [Fact]
        public async Task ClientPolicyServicesTickedForAClientStayTicked()
        {
            var (client, _) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.DefineCarPolicy, "#link-expiry-days-setting");

            Assert.Contains("Client One", page.Find("select").TextContent);
            Click(page, "a.btn-green", "change");
            Assert.Contains("Tyre change", page.Find("table").TextContent);
            Assert.DoesNotContain("Brake service", page.Find("table").TextContent);
            Tick(page, "Inspection", false);
            Click(page, "button", "confirm");

            page.WaitForAssertion(() => Assert.Equal("Oil change", page.Find("table tbody").TextContent.Trim()));
            Assert.Equal(new List<int> { 2 }, Ids(await Get($"api/companyservice/{client}")));
        }

        [Fact]
        public async Task DesignationServicesTickedForAClientsDesignationAreStored()
        {
            var (_, designation) = await ClientWithServices();
            var page = await Open((int)ViewActiveTab.ConfigureDesignationService);

            Assert.Contains("Driver", page.FindAll("select")[1].TextContent);
            Click(page, "a.btn-green", "change");
            Tick(page, "Inspection");
            Click(page, "button", "confirm");

            page.WaitForAssertion(() => Assert.Equal("Inspection", page.Find("table tbody").TextContent.Trim()));
            Assert.Equal(new List<int> { 1 }, Ids(await Get($"api/designationservice/{designation}")));
        }
    }
}
