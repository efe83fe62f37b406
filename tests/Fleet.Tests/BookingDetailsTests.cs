using Bunit;
using Fleet.Pages.FleetBookings;
using Fleet.StateManagement;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class BookingDetailsTests
    {
        private static async Task<FleetTestContext> Fixed()
        {
            var context = new FleetTestContext();
            await await context.SignIn(FleetTestContext.FixedManager);
            return context;
        }

        // What the layout does: hosts the notification the pages show their messages in.
        private static IRenderedComponent<TelerikNotification> Notification(FleetTestContext context)
        {
            var notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            return notification;
        }

        private static IRenderedComponent<LeasingReturn> LeasingReturn(FleetTestContext context, string bookingId)
        {
            var page = context.Render<LeasingReturn>(p => p.Add(l => l.BookingId, bookingId));
            page.WaitForState(() => page.FindAll(".loading-panel-wrapper").Count == 0 && page.Markup.Contains("vehicle-details"), TimeSpan.FromSeconds(10));
            return page;
        }

        private static async Task<string> Stored(FleetTestContext context, string path) =>
            await context.Services.GetRequiredService<HttpClient>().GetStringAsync(path);

        [Fact]
        public async Task LeasingReturnShowsTheBookingsCostingVehicleAndChecklist()
        {
            using var context = await Fixed();
            var page = LeasingReturn(context, "6");

            page.WaitForState(() => page.Markup.Contains("W-FX 203") && page.Markup.Contains("Second key"), TimeSpan.FromSeconds(10));
            Assert.Contains("18500 €", page.Markup);
            Assert.Contains("Passat Variant", page.Markup);
            Assert.Contains("Inspection 60,000 km", page.Markup);
        }

        [Theory]
        [InlineData("approve-for-smart-repair", "In Progress")]
        [InlineData("return-to-leasor", "Completed")]
        public async Task ApprovingALeasingReturnChangesItsBookingsStatus(string button, string status)
        {
            using var context = await Fixed();
            var page = LeasingReturn(context, "6");

            await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == button).Click());

            for (var i = 0; i < 50 && !(await Stored(context, "api/booking/6")).Contains(status); i++) await Task.Delay(100);
            Assert.Contains($"\"status\":\"{status}\"", await Stored(context, "api/booking/6"));
        }

        [Fact]
        public async Task ApprovingAnUnknownLeasingReturnShowsTheRefusal()
        {
            using var context = await Fixed();
            var notification = Notification(context);
            var page = LeasingReturn(context, "999");
            Assert.Contains("<p><span>-</span></p>", page.Markup);

            await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == "return-to-leasor").Click());

            notification.WaitForState(() => notification.Markup.Contains("Booking not found."), TimeSpan.FromSeconds(10));
        }
    }
}
