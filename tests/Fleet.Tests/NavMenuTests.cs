/*
 * Renders the navigation menu for each manager account and compares the hrefs of the links it
 * shows. The DynamicManager account gets the car-policy and client links but not
 * settings-and-approvals. The FixedManager account gets the settings, reminders and
 * leasing-company links but not the client menus.
 */
using Bunit;
using Fleet.Shared;
using Microsoft.AspNetCore.Components.Authorization;
using Xunit;

namespace Fleet.Tests
{
    public class NavMenuTests
    {
        /// <summary>
        /// Signs in and cascades the resulting authentication state into NavMenu. It then waits up
        /// to 10 s for the dashboard link as the sign that the role-based links have rendered. The
        /// hrefs are copied out as strings before the using declaration disposes the context.
        /// </summary>
        private static async Task<List<string>> MenuLinks(string manager)
        {
            using var context = new FleetTestContext();
            var authenticationState = await context.SignIn(manager);

            var menu = context.Render<NavMenu>(parameters => parameters.AddCascadingValue(authenticationState));

            menu.WaitForState(() => menu.FindAll("a[href='/dashboard']").Count > 0, TimeSpan.FromSeconds(10));
            return menu.FindAll("a").Select(link => link.GetAttribute("href")).ToList();
        }

        [Fact]
        public async Task DynamicPricingManagerSeesCarPolicyClientsAndReports()
        {
            var links = await MenuLinks(FleetTestContext.DynamicManager);

            Assert.Contains("/bookings", links);
            Assert.Contains("/car-policy-tab", links);
            Assert.Contains("/compnay-client-list", links);
            Assert.Contains("/client-upcoming-service-reminder", links);
            Assert.Contains("/compnay-client-invoices", links);
            Assert.Contains("/client-reminders-settings", links);
            Assert.DoesNotContain("/settings-and-approvals", links);
        }

        [Fact]
        public async Task FixedPricingManagerSeesSettingsAndApprovalsWithoutClientMenus()
        {
            var links = await MenuLinks(FleetTestContext.FixedManager);

            Assert.Contains("/settings-and-approvals", links);
            Assert.Contains("/reminders", links);
            Assert.Contains("/leasing-company", links);
            Assert.DoesNotContain("/car-policy-tab", links);
            Assert.DoesNotContain("/client-upcoming-service-reminder", links);
        }
    }
}
