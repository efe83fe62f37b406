/*
 * bUnit tests that render the accidental damage tab against the test context's API and check both
 * the markup and what the API stored. Open signs in, seeds booking 100 with a PUT and renders the
 * tab. Each test then drives cards, picked by their h6 title, through their "change" and "save"
 * buttons. Each test owns its context from Open and disposes it with using. The helpers wait for
 * an element before they act on it, so asynchronous loads and re-renders don't fail a test early.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using Fleet.Pages.FleetBookings.AccidentalDamage;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    public class AccidentalDamageTests
    {
        /// <summary>
        /// Signs in before seeding and rendering, so both calls run as the manager. It returns only
        /// after the questionnaire text shows, so callers start from a loaded page.
        /// </summary>
        private static async Task<(FleetTestContext Context, HttpClient Api, IRenderedComponent<AccidentalDamageTab> Page)> Open()
        {
            var context = new FleetTestContext();
            await context.SignIn(FleetTestContext.FixedManager);
            var api = context.Services.GetRequiredService<HttpClient>();
            // Later tests read the plate, VIN, make, model and the 42000 mileage from this
            // payload.
            await api.PutAsJsonAsync("api/booking/100", new { bookingNo = "B-1001", serviceType = "Accidental Damage", licensePlateNumber = "B-XY 123", vin = "WVWZZZ1KZ8W000100", vehichleManufactureName = "VW", vehicleModelNnumber = "Golf", mileageSelectedForBooking = 42000 });
            var page = context.Render<AccidentalDamageTab>(parameters => parameters.Add(p => p.BookingId, 100).Add(p => p.CompanyId, 2));
            page.WaitForAssertion(() => Assert.Contains("Was glass damaged?", page.Markup), TimeSpan.FromSeconds(10));
            return (context, api, page);
        }

        /// <summary>
        /// Matches on Contains, so a title that is part of a longer heading also counts, and the
        /// last matching card in document order wins. Last throws when no card matches.
        /// </summary>
        private static AngleSharp.Dom.IElement Card(IRenderedComponent<AccidentalDamageTab> page, string title)
            => page.FindAll(".card").Last(card => card.QuerySelector("h6")?.TextContent.Contains(title) == true);

        // The element once the page shows it, found again right before the event is raised.
        private static AngleSharp.Dom.IElement Wait(IRenderedComponent<AccidentalDamageTab> page, Func<AngleSharp.Dom.IElement> find)
        {
            page.WaitForAssertion(() => Assert.NotNull(find()), TimeSpan.FromSeconds(10));
            return find();
        }

        /// <summary>
        /// The button text must equal the given word after Trim. If no such button shows within 10
        /// seconds, the wait fails the test.
        /// </summary>
        private static void Click(IRenderedComponent<AccidentalDamageTab> page, string title, string button)
            => Wait(page, () => Card(page, title).QuerySelectorAll("button").FirstOrDefault(b => b.TextContent.Trim() == button)).Click();

        /// <summary>
        /// Unwraps the response's "data" member. It yields null when that key is absent.
        /// </summary>
        private static async Task<JsonNode> Get(HttpClient api, string url) => (await api.GetFromJsonAsync<JsonObject>(url))["data"];

        [Fact]
        public async Task ManagerSeesTheDamageBookingAndSavesItsMileage()
        {
            var (context, api, page) = await Open();
            using var _c = context;
            // The card fills in asynchronously, so the first check waits and the ones after it can
            // assert directly.
            page.WaitForAssertion(() => Assert.Contains("B-XY 123", Card(page, "Vehicledata").TextContent), TimeSpan.FromSeconds(10));
            Assert.Contains("VW Golf", Card(page, "Vehicledata").TextContent);
            Assert.Contains("WVWZZZ1KZ8W000100", Card(page, "Vehicledata").TextContent);

            Click(page, "Vehicledata", "change");
            // Takes either a number input or a styled text input, but never a file input, and
            // replaces the seeded 42000.
            Wait(page, () => Card(page, "Vehicledata").QuerySelector("input[type=number], input.k-input:not([type=file])")).Change("43000");
            Click(page, "Vehicledata", "save");

            // Waiting for the change button again lets the save finish before the API is read.
            Click(page, "Vehicledata", "change");
            Assert.Equal(43000, (int)(await Get(api, "api/booking/100"))["mileageSelectedForBooking"]);
            // A second, fresh instance shows 43000 only if the value was persisted, not just held
            // in the first page's state.
            var reloaded = context.Render<AccidentalDamageTab>(parameters => parameters.Add(p => p.BookingId, 100).Add(p => p.CompanyId, 2));
            reloaded.WaitForAssertion(() => Assert.Contains("43000", reloaded.Markup), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task AnswerSavedInTheQuestionnaireSetsTheReasonCard()
        {
            var (context, api, page) = await Open();
            using var _c = context;

            Click(page, "Accidentquestionnaire", "change");
            // Disabled radios are skipped, so only the editable "Yes" answer is picked.
            Wait(page, () => Card(page, "Accidentquestionnaire").QuerySelectorAll("input[type=radio]").FirstOrDefault(r => r.ParentElement.TextContent.Contains("Yes") && !r.HasAttribute("disabled"))).Change(true);
            Wait(page, () => Card(page, "Accidentquestionnaire").QuerySelectorAll("input[type=radio]").FirstOrDefault(r => r.ParentElement.TextContent.Contains("While parking"))).Change(true);
            Click(page, "Accidentquestionnaire", "save");

            // The "While parking" answer fills in the reason and damage type, read from each
            // input's value attribute.
            page.WaitForAssertion(() => Assert.Equal("Parking damage", page.Find("#AccidentReason").GetAttribute("value")), TimeSpan.FromSeconds(10));
            Assert.Equal("Bodywork", page.Find("#DamageType").GetAttribute("value"));
            // ToJsonString yields the JSON literal true, so a string "true" would not pass.
            Assert.Equal("true", (await Get(api, "api/accidentdamage/otherparty/100"))["isAnotherCarInvolved"].ToJsonString());
        }

        [Fact]
        public async Task PoliceReportPhotoIsStoredShownAndRemoved()
        {
            var (context, api, page) = await Open();
            using var _c = context;

            Click(page, "PoliceAccidentReport", "change");
            Wait(page, () => Card(page, "PoliceAccidentReport").QuerySelector("textarea")).Change("Reported at station 5");
            Wait(page, () => Card(page, "PoliceAccidentReport").QuerySelector("input[type=file]"));
            // Three bytes named note.png go to the last InputFile. The preview img must show
            // before save.
            page.FindComponents<InputFile>().Last().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "note.png"));
            page.WaitForAssertion(() => Assert.NotNull(Card(page, "PoliceAccidentReport").QuerySelector("img")), TimeSpan.FromSeconds(10));
            Click(page, "PoliceAccidentReport", "save");

            // After save the image source points to a /blob/ address.
            page.WaitForAssertion(() => Assert.Contains("/blob/", Card(page, "PoliceAccidentReport").QuerySelector("img")?.GetAttribute("src")), TimeSpan.FromSeconds(10));
            var report = await Get(api, "api/accidentdamage/policereport/100");
            Assert.Equal("Reported at station 5", (string)report["accidentReportNote"]);
            // Exactly one media entry is stored under the note key.
            Assert.Single(report["bookingMedias"]["AccidentalDamageAccidentNote"].AsArray());

            Click(page, "PoliceAccidentReport", "change");
            // The red icon button removes the photo.
            Wait(page, () => Card(page, "PoliceAccidentReport").QuerySelector("button.fill-red-icon")).Click();
            page.WaitForAssertion(() => Assert.Null(Card(page, "PoliceAccidentReport").QuerySelector("img[src*='/blob/']")), TimeSpan.FromSeconds(10));
            // Once the photo is removed the key is gone, so the indexer yields null.
            Assert.Null((await Get(api, "api/accidentdamage/policereport/100"))["bookingMedias"]["AccidentalDamageAccidentNote"]);
        }

        [Fact]
        public async Task ServiceSummaryTabShowsTheApprovalSummary()
        {
            var (context, _, page) = await Open();
            using var _c = context;

            // Matches the tab text exactly, without Trim.
            page.FindAll("button").First(b => b.TextContent == "servicesummary").Click();

            // The summary placeholder replaces the questionnaire rather than showing beside it.
            page.WaitForAssertion(() => Assert.Contains("noDataDisplay", page.Markup), TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("Was glass damaged?", page.Markup);
        }
    }
}
