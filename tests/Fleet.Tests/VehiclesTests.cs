using System.Net.Http.Json;
using System.Text.Json.Nodes;
using AngleSharp.Dom;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Bunit;
using Bunit.Rendering;
using Fleet.Pages.Account;
using Fleet.Shared;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class VehiclesTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>Signs in, renders the side menu as the layout does, and keeps the company the dashboard keeps.</summary>
        private static async Task<(FleetTestContext Context, Task<AuthenticationState> Auth)> SignedIn(string manager, int companyId)
        {
            var context = new FleetTestContext();
            var auth = await context.SignIn(manager);
            var menu = context.Render<NavMenu>(parameters => parameters.AddCascadingValue(auth));
            menu.WaitForState(() => menu.FindAll("a[href='/dashboard']").Count > 0, Wait);
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", companyId);
            await context.Services.GetRequiredService<ILocalStorageService>().SetItemAsync("CompanyId", companyId);
            return (context, auth);
        }

        private static HttpClient Api(FleetTestContext context) => context.Services.GetRequiredService<HttpClient>();

        private static async Task<int> StoreVehicle(FleetTestContext context, object vehicle)
        {
            var answer = await (await Api(context).PostAsJsonAsync("api/companyvehicle", vehicle)).Content.ReadFromJsonAsync<JsonObject>();
            return (int)answer["data"];
        }

        private static async Task<JsonNode> Get(FleetTestContext context, string url)
            => (await Api(context).GetFromJsonAsync<JsonObject>(url))["data"];

        private static async Task<string> ManagerId(FleetTestContext context)
            => await context.Services.GetRequiredService<ISessionStorageService>().GetItemAsync<string>("AspNetUserId");

        /// <summary>The layout's notification, which the pages show their messages in.</summary>
        private static IRenderedComponent<TelerikNotification> Notifications(FleetTestContext context)
        {
            var notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            return notification;
        }

        /// <summary>Acts on an element found afresh, again while a render still in flight replaces its handlers.</summary>
        private static void Act(Action act)
        {
            for (var attempt = 0; ; attempt++)
            {
                try { act(); return; }
                catch (UnknownEventHandlerIdException) when (attempt < 50) { Thread.Sleep(100); }
            }
        }

        [Fact]
        public async Task FixedManagerListsTheCompanyVehiclesAndSearchesByPlateAndStatus()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-FX-101", vehicleManufactureId = 1, vehicleModelId = 1 });
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-FX-202", carStatusValue = "Sold" });
            await StoreVehicle(context, new { companyId = 1, licensePlateNumber = "B-DY-303" });

            var page = context.Render<VehicleListTab>(parameters => parameters.AddCascadingValue(auth));

            page.WaitForState(() => page.Markup.Contains("W-FX-101"), Wait);
            Assert.Contains("Volkswagen", page.Markup);
            Assert.Contains("W-FX-202", page.Markup);
            Assert.DoesNotContain("B-DY-303", page.Markup);

            Act(() => page.Find("input.k-textbox").Input("101"));
            Act(() => page.Find("button[title='search']").Click());
            page.WaitForState(() => page.Markup.Contains("W-FX-101") && !page.Markup.Contains("W-FX-202"), Wait);

            Act(() => page.Find("input.k-textbox").Input(""));
            Act(() => page.Find("select#CarStatus").Change("Sold"));
            Act(() => page.Find("button[title='search']").Click());
            page.WaitForState(() => !page.Markup.Contains("W-FX-101") && page.Markup.Contains("W-FX-202"), Wait);
        }

        [Fact]
        public async Task DynamicManagerListsClientVehiclesFilteredByClient()
        {
            var (context, auth) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _ = context;
            await StoreVehicle(context, new { companyId = 3, licensePlateNumber = "B-CA-1" });
            await StoreVehicle(context, new { companyId = 4, licensePlateNumber = "B-CB-2" });
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-OT-3" });

            var page = context.Render<VehicleListTab>(parameters => parameters.AddCascadingValue(auth));

            page.WaitForState(() => page.Markup.Contains("B-CA-1") && page.Markup.Contains("B-CB-2"), Wait);
            Assert.Contains("Client Beta KG", page.Markup);
            Assert.DoesNotContain("W-OT-3", page.Markup);
            Assert.NotNull(page.Find("button:contains('importUserVehicle')"));

            page.WaitForState(() => page.FindAll("select option[value='3']").Count > 0, Wait);
            Act(() => page.FindAll("select")[0].Change("3"));
            Act(() => page.Find("button[title='search']").Click());
            page.WaitForState(() => !page.Markup.Contains("B-CB-2"), Wait);
            Assert.Contains("B-CA-1", page.Markup);
        }
    }
}
