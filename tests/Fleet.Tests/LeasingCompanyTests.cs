/*
 * Drives the leasing-company page through bUnit against the in-process API, signed in as
 * FixedManager with CompanyId "2" in session storage. Each test checks its outcome twice: once in
 * the rendered table or markup, and once in the rows read back with GET api/leasingcompany. Rows
 * can also be seeded straight through POST, bypassing the page. Each test owns its context and
 * disposes it, which also disposes the hosted API. The Empty and Single assertions rely on every
 * fresh context starting with no stored leasing company.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account;
using Fleet.StateManagement;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class LeasingCompanyTests
    {
        /// <summary>
        /// The order of steps matters: sign in and store CompanyId before anything renders, and
        /// register the notification instance in GlobalValueState before the page renders, so all
        /// three are in place for the page's first load. The wait of up to 10 s for noDataDisplay
        /// means every test starts from a loaded, empty list. The caller must dispose the returned
        /// context.
        /// </summary>
        private static async Task<(FleetTestContext Context, IRenderedComponent<TelerikNotification> Notes, IRenderedComponent<LeasingCompany> Page)> Open()
        {
            var context = new FleetTestContext();
            await context.SignIn(FleetTestContext.FixedManager);
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", "2");
            var notes = context.Render<TelerikNotification>();
            // The postcode test reads messages from notes.Markup, so the page's messages must
            // reach this rendered instance.
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notes.Instance;
            var page = context.Render<LeasingCompany>();
            page.WaitForAssertion(() => Assert.Contains("noDataDisplay", page.Markup), TimeSpan.FromSeconds(10));
            return (context, notes, page);
        }

        /// <summary>
        /// Goes through the same in-process HttpClient the app uses, so it sees what the page
        /// stored without going through the page. The rows are the array under "data".
        /// </summary>
        private static async Task<JsonArray> Stored(FleetTestContext context)
            => (await context.Services.GetRequiredService<HttpClient>().GetFromJsonAsync<JsonObject>("api/leasingcompany"))["data"].AsArray();

        /// <summary>
        /// Seeds a row for company 2 without the page, and the response is not checked. The page
        /// shows the row only after a search click reloads the list.
        /// </summary>
        private static Task Store(FleetTestContext context, string name, string mode)
            => context.Services.GetRequiredService<HttpClient>().PostAsJsonAsync("api/leasingcompany", new { name, leasingMode = mode, companyId = 2 });

        /// <summary>
        /// Clicks whatever button the selector function returns, then waits up to 10 s for "Body
        /// and paint", which the tests take as the sign that the form has rendered.
        /// </summary>
        private static void OpenForm(IRenderedComponent<LeasingCompany> page, Func<IRenderedComponent<LeasingCompany>, AngleSharp.Dom.IElement> button)
        {
            button(page).Click();
            page.WaitForAssertion(() => Assert.Contains("Body and paint", page.Markup), TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Takes the last button, in document order, whose trimmed text matches. This decides which
        /// one is clicked when a label appears more than once.
        /// </summary>
        private static AngleSharp.Dom.IElement Button(IRenderedComponent<LeasingCompany> page, string text)
            => page.FindAll("button").Last(b => b.TextContent.Trim() == text);

        /// <summary>
        /// Index 0 is used because the form renders each of these address placeholders more than
        /// once. The first set is the invoice address, as the stored invoiceAddress phone check in
        /// the add test shows. WaitForElements lets an input that appears only after a re-render
        /// still be found.
        /// </summary>
        private static void FillInvoiceAddress(IRenderedComponent<LeasingCompany> page, string postcode)
        {
            page.Find("input[placeholder=leasingcompanyname]").Input("Alpha Leasing");
            page.Find("#LeasingCompany").Change("FullServiceLeasing");
            foreach (var (field, value) in new[] { ("addressbranchname", "Main"), ("contactPerson", "Anna"), ("street", "Weg"), ("houseno", "5"), ("postcode", postcode), ("emailAddress", "a@b.de"), ("phonenumber", "301234567") })
                page.WaitForElements($"input[placeholder={field}]")[0].Input(value);
            // The first verify button looks up the postcode. As the tests assert, 10115 selects
            // Berlin as the city, while 99999 raises "Not found" and clears the postcode.
            page.FindAll("button.verify-btn")[0].Click();
        }

        [Fact]
        public async Task ManagerAddsALeasingCompanyAndEditsIt()
        {
            var (context, _, page) = await Open();
            // A using declaration disposes the context, and with it the API host, when the test
            // ends, even if an assertion throws.
            using var _c = context;

            OpenForm(page, p => p.Find("button:contains('addleasingcompany')"));
            FillInvoiceAddress(page, "10115");
            // Berlin becomes the selected option only after the postcode lookup returns, so this
            // is polled rather than asserted once.
            page.WaitForAssertion(() => Assert.Equal("Berlin", page.Find("#Country option[selected]").TextContent));
            // Ticking the only checkbox makes the cost-approval address follow the invoice
            // address. Here the stored costApprovalAddress gets Berlin, and in the third edit its
            // street goes from Allee back to Weg.
            page.Find("input[type=checkbox]").Change(true);
            page.WaitForElement("form").Submit();

            page.WaitForAssertion(() => Assert.Contains("Full service leasing", page.Find("table").TextContent), TimeSpan.FromSeconds(10));
            Assert.Contains("Alpha Leasing", page.Find("table").TextContent);
            var stored = (await Stored(context)).Single();
            Assert.Equal("Berlin", stored["costApprovalAddress"]["city"].GetValue<string>());
            // The phone is typed as 301234567 and stored as 49301234567, with a 49 prefix added on
            // save.
            Assert.Equal("49301234567", stored["invoiceAddress"]["phone"].GetValue<string>());

            OpenForm(page, p => p.Find("button[title=edit]"));
            Assert.Equal("301234567", page.FindAll("input[placeholder=phonenumber]")[0].GetAttribute("value"));
            page.Find("input[placeholder=leasingcompanyname]").Input("Beta Leasing");
            page.WaitForElement("form").Submit();

            page.WaitForAssertion(() => Assert.Contains("Beta Leasing", page.Find("table").TextContent), TimeSpan.FromSeconds(10));
            Assert.Equal("49301234567", (await Stored(context)).Single()["invoiceAddress"]["phone"].GetValue<string>());

            // Through the API alone, this gives the two addresses distinct ids, 11 and 12, and a
            // cost-approval address that differs (street Allee, isSameAsInvoiceAddress false). The
            // form then edits that state.
            var row = (await Stored(context)).Single();
            row["invoiceAddress"]["id"] = 11;
            row["costApprovalAddress"] = row["invoiceAddress"].DeepClone();
            row["costApprovalAddress"]["id"] = 12;
            row["costApprovalAddress"]["street"] = "Allee";
            row["costApprovalAddress"]["isSameAsInvoiceAddress"] = false;
            await context.Services.GetRequiredService<HttpClient>().PutAsJsonAsync($"api/leasingcompany/{row["id"]}", row);
            OpenForm(page, p => p.Find("button[title=edit]"));
            page.Find("input[placeholder=leasingcompanyname]").Input("Gamma Leasing");
            page.Find("input[type=checkbox]").Change(true);
            page.WaitForElement("form").Submit();

            page.WaitForAssertion(() => Assert.Contains("Gamma Leasing", page.Find("table").TextContent), TimeSpan.FromSeconds(10));
            var saved = (await Stored(context)).Single();
            // Re-ticking the box copies the invoice fields over the cost-approval address but
            // keeps each address's own id: 11 and 12 survive, and the street becomes Weg again.
            Assert.Equal(11, saved["invoiceAddress"]["id"].GetValue<int>());
            Assert.Equal(12, saved["costApprovalAddress"]["id"].GetValue<int>());
            Assert.Equal("Weg", saved["costApprovalAddress"]["street"].GetValue<string>());
        }

        /// <summary>
        /// Delete must go through a confirmation. Cancel leaves the stored row, and delete removes
        /// it and returns the list to noDataDisplay.
        /// </summary>
        [Fact]
        public async Task DeleteAsksFirstAndRemovesOnlyWhenConfirmed()
        {
            var (context, _, page) = await Open();
            using var _c = context;
            await Store(context, "Gamma Leasing", "FinancialLeasing");
            // The row was stored without the page, so a search click is needed to reload the list.
            // Clicks run through InvokeAsync so that they happen on the renderer's dispatcher.
            await page.InvokeAsync(() => page.Find("button[title=search]").Click());
            page.WaitForAssertion(() => Assert.Contains("Financial leasing", page.Find("table").TextContent), TimeSpan.FromSeconds(10));

            await page.InvokeAsync(() => page.Find("button[title=delete]").Click());
            await page.InvokeAsync(() => Button(page, "cancel").Click());
            // This is asserted straight after cancel, with no wait: cancelling must not have
            // removed anything.
            Assert.Single(await Stored(context));

            await page.InvokeAsync(() => page.Find("button[title=delete]").Click());
            await page.InvokeAsync(() => Button(page, "delete").Click());
            page.WaitForAssertion(() => Assert.Contains("noDataDisplay", page.Markup), TimeSpan.FromSeconds(10));
            Assert.Empty(await Stored(context));
        }

        [Fact]
        public async Task SearchFiltersByNameAndByLeasingMode()
        {
            var (context, _, page) = await Open();
            using var _c = context;
            await Store(context, "Gamma Leasing", "FinancialLeasing");
            await Store(context, "Delta Leasing", "FullServiceLeasing");

            // Searching for lowercase "delta" must find "Delta Leasing" and hide Gamma, so the
            // name filter is expected to ignore case.
            await page.InvokeAsync(() => page.Find("input.form-control").Input("delta"));
            await page.InvokeAsync(() => page.Find("button[title=search]").Click());
            page.WaitForAssertion(() => Assert.True(page.Find("table").TextContent.Contains("Delta Leasing") && !page.Find("table").TextContent.Contains("Gamma")), TimeSpan.FromSeconds(10));

            // Clear must bring both rows back before the leasing-mode filter is tried alone.
            // Otherwise the name filter would still hide Gamma.
            await page.InvokeAsync(() => page.Find("button[title=clear]").Click());
            page.WaitForAssertion(() => Assert.Contains("Gamma", page.Find("table").TextContent), TimeSpan.FromSeconds(10));
            // select.form-control is the leasing-mode filter. FinancialLeasing plus search must
            // leave only Gamma Leasing.
            await page.InvokeAsync(() => page.WaitForElement("select.form-control").Change("FinancialLeasing"));
            await page.InvokeAsync(() => page.Find("button[title=search]").Click());
            page.WaitForAssertion(() => Assert.True(!page.Find("table").TextContent.Contains("Delta") && page.Find("table").TextContent.Contains("Gamma Leasing")), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task EmptyFormShowsRequiredFieldsAndStoresNothing()
        {
            var (context, _, page) = await Open();
            using var _c = context;

            OpenForm(page, p => p.Find("button:contains('addleasingcompany')"));
            // Submitting an untouched form must show validation messages for both the Name and
            // BranchName fields.
            page.WaitForElement("form").Submit();

            Assert.Contains("The Name field is required.", page.Markup);
            Assert.Contains("The BranchName field is required.", page.Markup);
            // Read with no wait: validation must stop the submit before any write reaches the API.
            Assert.Empty(await Stored(context));
        }

        [Fact]
        public async Task UnknownPostcodeIsRefusedAndLeavesTheCityRequired()
        {
            var (context, notes, page) = await Open();
            using var _c = context;

            OpenForm(page, p => p.Find("button:contains('addleasingcompany')"));
            FillInvoiceAddress(page, "99999");
            // The lookup failure reaches the user only through the notification component
            // registered in Open.
            notes.WaitForAssertion(() => Assert.Contains("Not found", notes.Markup));
            // GetAttribute returns null when there is no value attribute, and ?? "" treats a
            // missing value and an empty value alike, since both mean the postcode was cleared.
            Assert.Equal("", page.WaitForElements("input[placeholder=postcode]")[0].GetAttribute("value") ?? "");

            page.WaitForElement("form").Submit();
            // With the lookup refused, no city gets set, so the City field stays required and
            // nothing is stored.
            Assert.Contains("The City field is required.", page.Markup);
            Assert.Empty(await Stored(context));
        }
    }
}
