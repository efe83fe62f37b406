/*
 * Exercises the company pages by rendering them with bUnit, driving their inputs and forms, and
 * then checking the result both in the markup and through the application's own API. Each test
 * starts from SignedIn, which yields a context with a signed-in user and CompanyId 1 in both
 * browser stores. The small helpers resolve IServices and NavigationManager from that same
 * context, so a test's API calls and page renders share one set of services. After a submit, tests
 * usually wait on the navigation target with Uri before rendering the next page, and only then
 * query stored data.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account;
using Fleet.Pages.Account.CompanyClients;
using Fleet.Pages.Account.CompanyClients.ClientInvoices;
using Fleet.Pages.Account.CompanyClients.Designation;
using Fleet.Pages.Account.CompanyClients.RecurringFee;
using Fleet.Pages.Damage;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    /// <summary>
    /// Area A4: the company, its clients and their designations, the invoices, recurring fees and the damage service.
    /// </summary>
    public class CompanyTests
    {
        /// <summary>
        /// Upper bound for every WaitForAssertion below; the assertion is retried after each render
        /// until it passes or this time runs out.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        /// <summary>The Dynamic-pricing manager signed in, with the company id the dashboard stores at start.</summary>
        private static async Task<FleetTestContext> SignedIn()
        {
            var context = new FleetTestContext();
            // SignIn yields an awaitable that itself yields a task, so the first await gets the
            // inner task and the second waits for the sign-in to finish.
            await await context.SignIn(FleetTestContext.DynamicManager);
            // CompanyId 1 is written to session and local storage before any page renders, so a
            // page reading either store finds the company that every test treats as the parent.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", 1);
            await context.Services.GetRequiredService<ILocalStorageService>().SetItemAsync("CompanyId", 1);
            return context;
        }

        private static IServices Api(FleetTestContext context) => context.Services.GetRequiredService<IServices>();

        /// <summary>
        /// Posts a new client under parent company 1 and returns the response's Data, which callers
        /// use as the new client's id in component parameters and routes.
        /// </summary>
        private static async Task<int> StoreClient(FleetTestContext context, string name)
            => (await Api(context).Post<int>("api/company", new { ParentCompanyId = 1, CompanyName = name, CompanyEmail = "c@client.test" })).Data;

        /// <summary>
        /// Both nulls are passed through unchanged; only the query object filters the list, and
        /// just the Data list of the paginated result is returned.
        /// </summary>
        private static async Task<List<T>> List<T>(FleetTestContext context, string url, object query)
            => (await Api(context).GetPaginatedResult<T>(url, null, null, query)).Data;

        /// <summary>
        /// Current address of the test NavigationManager; tests compare its end to the route a
        /// successful submit should reach.
        /// </summary>
        private static string Uri(FleetTestContext context) => context.Services.GetRequiredService<NavigationManager>().Uri;

        [Fact]
        public async Task CompanyChangeIsSavedAndShownOnTheCompanyPage()
        {
            using var context = await SignedIn();
            var edit = context.Render<CompanyInformation>();
            // Waiting for the stored contact name proves the form has loaded before it is edited.
            edit.WaitForAssertion(() => Assert.Equal("Dora Dynamic", edit.Find("input[placeholder='contactPerson']").GetAttribute("value")), Wait);

            edit.Find("input[placeholder='contactPerson']").Change("Dora Changed");
            await edit.Find("form").SubmitAsync();

            edit.WaitForAssertion(() => Assert.EndsWith("/company", Uri(context)), Wait);
            var company = context.Render<Company>();
            company.WaitForAssertion(() => Assert.Contains("Dora Changed", company.Markup), Wait);
            // Reads company 1 as a settings model after the save, checking that the three widget
            // flags are all still true.
            var settings = (await Api(context).GetResult<EmployeeSettingsModel>("api/company", null, null, 1)).Data; // kept on the row beside the page's model
            Assert.True(settings.IsUpcomingServicesWidgetEnabled && settings.IsEmployeeLicenceExpiryWidgetEnabled && settings.IsVehicleContractExpiryWidgetEnabled);
        }

        [Fact]
        public async Task ClientAddedInItsTabIsListedAndReopensThereAndSeedClientsSaveUnchanged()
        {
            using var context = await SignedIn();
            var tab = context.Render<CompanyClinetTab>(p => p.Add(t => t.ParentCompanyId, 1));
            // The third select having more than its first option and no loading panel shown means
            // the lookup data has arrived and the form can be filled.
            tab.WaitForAssertion(() => Assert.True(tab.FindAll("select")[2].QuerySelectorAll("option").Length > 1 && tab.FindAll(".loading-panel-wrapper").Count == 0), Wait);

            // Ten inputs, each located by its placeholder, get the new client's data.
            foreach (var (field, value) in new[] { ("ClientName", "Nordwind Transport"), ("contactPerson", "Nina Nord"), ("email", "nina@nordwind.test"),
                ("mobilenumber", "1761112223"), ("phonenumber", "301112223"), ("vatnumber", "DE999888777"), ("addressbranchname", "Depot"),
                ("street", "Nordallee"), ("houseno", "7"), ("postcode", "80331") })
                tab.Find($"input[placeholder='{field}']").Change(value);
            // The verify button looks the postcode up; running the click through InvokeAsync lets
            // the page's awaits complete on the renderer's dispatcher.
            await tab.InvokeAsync(() => tab.Find("button.verify-btn").ClickAsync());
            // For postcode 80331 the sixth select is expected to end with Bayern as its selected
            // option.
            tab.WaitForAssertion(() => Assert.Equal("Bayern", tab.FindAll("select")[5].QuerySelector("option[selected]")?.TextContent), Wait);
            // on the renderer's dispatcher, where the page's awaits come back as they do in the browser
            await tab.InvokeAsync(() => tab.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 137, 80, 78, 71 }, "logo.png", contentType: "image/png")));
            // The upload is finished once the preview shows a base64 data URI and the loading
            // panel is gone.
            tab.WaitForAssertion(() => Assert.True(tab.Markup.Contains("data:image/*;base64,") && tab.FindAll(".loading-panel-wrapper").Count == 0), Wait);
            tab.FindAll("select")[2].Change("Corporate");
            // Waiting for the bound value confirms the change reached the component before the
            // form is submitted.
            tab.WaitForAssertion(() => Assert.Equal("Corporate", tab.FindAll("select")[2].GetAttribute("value")), Wait);
            await tab.InvokeAsync(() => tab.Find("form").SubmitAsync());
            // A successful save navigates to the client list.
            tab.WaitForAssertion(() => Assert.EndsWith("/compnay-client-list", Uri(context)), Wait);

            var list = context.Render<CompanyClientList>();
            list.WaitForAssertion(() => Assert.Contains("Nordwind Transport", list.Find("table").TextContent), Wait);
            // Single fails the test if no client or more than one client has this name, so the id
            // fetched is unambiguous.
            var id = (await List<GetAllCompanyClientsResponseModel>(context, "api/company/clients", new { ParentCompanyId = 1 })).Single(c => c.CompanyName == "Nordwind Transport").Id;
            var opened = context.Render<CompanyClinetTab>(p => p.Add(t => t.ParentCompanyId, 1).Add(t => t.Id, id));
            opened.WaitForAssertion(() => Assert.Equal("Nina Nord", opened.Find("input[placeholder='contactPerson']").GetAttribute("value")), Wait);
            // Once saved, the logo is served from stored blob content rather than the inline data
            // URI shown after upload.
            opened.WaitForAssertion(() => Assert.Contains("/blob/", opened.Find("img.img-fluid").GetAttribute("src")), Wait);

            foreach (var seedId in new[] { 3, 61, 4 }) // the seed's clients hold all the form requires: saved unchanged, the page goes back to the list
            {
                // Navigating away from the list first makes the later EndsWith check prove that
                // this seed's save navigated back again.
                context.Services.GetRequiredService<NavigationManager>().NavigateTo($"/company-client-tab/1/{seedId}");
                var seed = context.Render<CompanyClinetTab>(p => p.Add(t => t.ParentCompanyId, 1).Add(t => t.Id, seedId));
                // A non-empty selected value in the sixth select, with no loading panel, shows the
                // stored client has been loaded into the form.
                seed.WaitForAssertion(() => Assert.True(seed.FindAll("select")[5].QuerySelector("option[selected]")?.GetAttribute("value") is { Length: > 0 } && seed.FindAll(".loading-panel-wrapper").Count == 0), Wait);
                await seed.InvokeAsync(() => seed.Find("form").SubmitAsync());
                seed.WaitForAssertion(() => Assert.EndsWith("/compnay-client-list", Uri(context)), Wait);
            }
        }

        [Fact]
        public async Task DesignationAddedToAClientShowsInItsList()
        {
            using var context = await SignedIn();
            // A freshly stored client starts with no designations, so the one added here is the
            // only entry.
            var clientId = await StoreClient(context, "Acme");
            var edit = context.Render<DesignationEdit>(p => p.Add(d => d.ParentCompanyId, 1).Add(d => d.CompanyClientId, clientId));

            edit.Find("input[placeholder='designation-name']").Change("Driver");
            await edit.Find("form").SubmitAsync();

            // After saving, the page returns to that client's tab with the last segment 1, which
            // the next render passes as ActiveTab.
            edit.WaitForAssertion(() => Assert.EndsWith($"/company-client-tab/1/{clientId}/1", Uri(context)), Wait);
            var tab = context.Render<CompanyClinetTab>(p => p.Add(t => t.ParentCompanyId, 1).Add(t => t.Id, clientId).Add(t => t.ActiveTab, 1));
            tab.WaitForAssertion(() => Assert.Contains("Driver", tab.Find("table").TextContent), Wait);
        }

        [Fact]
        public async Task InvoicesListForTheChosenMonthAndOpenTheirDetails()
        {
            using var context = await SignedIn();
            var invoices = context.Render<Invoices>();
            // Filters are changed only after the initial load, so that load cannot overwrite them.
            invoices.WaitForAssertion(() => Assert.Empty(invoices.FindAll(".loading-panel-wrapper")), Wait);

            // Year 2026 and month 11 are chosen in the first two selects, then the search is run.
            invoices.FindAll("select")[0].Change("2026");
            invoices.FindAll("select")[1].Change("11");
            invoices.Find("button[title='search']").Click();
            invoices.WaitForAssertion(() => Assert.Contains("INV-2026-11-002", invoices.Find("table").TextContent), Wait);
            // The October invoice is absent, so the month filter applied.
            Assert.DoesNotContain("INV-2026-10-001", invoices.Find("table").TextContent);

            // Clicking the link records the chosen invoice in state that the InvoiceDetails render
            // then reads.
            invoices.FindAll("a[href='/invoice-detials']").First(a => a.TextContent == "INV-2026-11-001").Click();
            var details = context.Render<InvoiceDetails>();
            // The details for INV-2026-11-001 show 299.40 together with BK-1101 and BK-1102, while
            // BK-1103 is left out.
            details.WaitForAssertion(() => Assert.Contains("299.40", details.Markup), Wait);
            Assert.Contains("BK-1101", details.Markup);
            Assert.Contains("BK-1102", details.Markup);
            Assert.DoesNotContain("BK-1103", details.Markup);

            // Reloaded, the page has lost the chosen invoice but finds it in the session.
            await invoices.InvokeAsync(() => context.Services.GetRequiredService<StateContainerService>().SetValue(null));
            var reloaded = context.Render<InvoiceDetails>();
            reloaded.WaitForAssertion(() => Assert.Contains("299.40", reloaded.Markup), Wait);
            Assert.DoesNotContain("BK-1103", reloaded.Markup);

            // The second text input filters by booking number; BK-9999 matches none, so both the
            // rows and the 299.40 total are expected to disappear.
            details.FindAll("input[type=text]")[1].Change("BK-9999");
            details.Find("button[title='search']").Click();
            details.WaitForAssertion(() => Assert.DoesNotContain("BK-1101", details.Markup), Wait);
            Assert.DoesNotContain("299.40", details.Markup);
        }

        [Fact]
        public async Task RecurringFeeInvoicesAreListedWithTheirDownloads()
        {
            using var context = await SignedIn();
            var list = context.Render<RecurringFeeInvoiceList>();
            list.WaitForAssertion(() => Assert.Contains("RF-2026-11", list.Find("table").TextContent), Wait);
            // The download link for the recurring fee invoice opens in a new tab and ends with the
            // invoice's API route, id 2.
            Assert.Contains(list.FindAll("a[target='_blank']"), a => a.GetAttribute("href").EndsWith("/api/recurringfeeinvoice/2"));
        }

        [Fact]
        public async Task DamageServiceShowsThePortalInItsFrame()
        {
            using var context = await SignedIn();
            // The page builds the iframe address from this session value, so it is set before the
            // render.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("AspNetUserId", "e74717dc-8593-4bce-8fe0-0cd14440bc1f");
            var page = context.Render<DamageService>();
            // The trailing ampersand in the expected text shows that further query parameters
            // follow the user id.
            page.WaitForAssertion(() => Assert.Contains("/damage-portal?user=e74717dc-8593-4bce-8fe0-0cd14440bc1f&", page.Find("iframe").GetAttribute("src")), Wait);
        }

        [Fact]
        public async Task DesignationWithoutATitleIsNotSaved()
        {
            using var context = await SignedIn();
            var clientId = await StoreClient(context, "Acme");
            var edit = context.Render<DesignationEdit>(p => p.Add(d => d.ParentCompanyId, 1).Add(d => d.CompanyClientId, clientId));

            // The form is submitted with the designation name left empty.
            await edit.Find("form").SubmitAsync();

            Assert.NotEmpty(edit.FindAll(".validation-message"));
            // Besides the validation message, the API confirms that nothing was stored for this
            // client.
            Assert.Empty(await List<CompanyDesignationResponseModel>(context, "api/companydesignation", new { CompanyId = clientId }));
        }

        [Fact]
        public async Task CompanyWithTooShortBankNumbersIsNotSaved()
        {
            using var context = await SignedIn();
            var edit = context.Render<CompanyInformation>();
            // Find throws until the input is rendered, so this waits until the form has loaded.
            edit.WaitForAssertion(() => edit.Find("input[placeholder='iBAN']"), Wait);

            edit.Find("input[placeholder='contactPerson']").Change("Dora Changed");
            // A valid contact change is paired with the too short IBAN, so the unchanged stored
            // name shows that the whole save was refused.
            edit.Find("input[placeholder='iBAN']").Change("DE1");
            await edit.Find("form").SubmitAsync();

            Assert.Equal("Dora Dynamic", (await Api(context).GetResult<FleetCompanyModel>("api/company", null, null, 1)).Data.ContactPersonName);
        }

        [Fact]
        public async Task UnknownPostcodeClearsTheAddressAndTheClientIsNotSaved()
        {
            using var context = await SignedIn();
            var tab = context.Render<CompanyClinetTab>(p => p.Add(t => t.ParentCompanyId, 1));
            tab.WaitForAssertion(() => tab.Find("input[placeholder='postcode']"), Wait);

            tab.Find("input[placeholder='ClientName']").Change("Nowhere Ltd");
            // 99999 is treated as an unknown postcode; verifying it is expected to empty the
            // postcode input.
            tab.Find("input[placeholder='postcode']").Change("99999");
            tab.Find("button.verify-btn").Click();
            // A missing value attribute counts as empty, the same as an empty string.
            tab.WaitForAssertion(() => Assert.Equal("", tab.Find("input[placeholder='postcode']").GetAttribute("value") ?? ""), Wait);
            await tab.Find("form").SubmitAsync();

            Assert.DoesNotContain(await List<GetAllCompanyClientsResponseModel>(context, "api/company/clients", new { ParentCompanyId = 1 }), c => c.CompanyName == "Nowhere Ltd");
        }

        [Fact]
        public async Task ClientIsDeletedOnlyWhenTheDeletionIsConfirmed()
        {
            using var context = await SignedIn();
            await StoreClient(context, "Short Lived");
            // With these eleven clients the grid holds 14 rows in all: page 1 shows 10 and page 2
            // the remaining 4, among them Paged 10.
            for (var i = 1; i <= 10; i++) await StoreClient(context, $"Paged {i:00}");
            var list = context.Render<CompanyClientList>();
            list.WaitForAssertion(() => Assert.Contains("Short Lived", list.Find("table").TextContent), Wait);
            // The whole list is loaded; the grid shows it a page at a time.
            Assert.Equal(10, list.FindAll("tbody tr").Count);
            await list.InvokeAsync(() => list.Find("button[title='Page 2']").Click());
            list.WaitForAssertion(() => Assert.Equal(4, list.FindAll("tbody tr").Count), Wait);
            Assert.Contains("Paged 10", list.Find("tbody").TextContent);
            // Back on page 1, the Short Lived row is visible again so its delete button can be
            // found.
            await list.InvokeAsync(() => list.Find("button[title='Page 1']").Click());
            list.WaitForAssertion(() => Assert.Contains("Short Lived", list.Find("table").TextContent), Wait);

            await list.InvokeAsync(() => list.FindAll("tr").Single(row => row.TextContent.Contains("Short Lived")).QuerySelector("button[title='delete']").Click());
            list.WaitForAssertion(() => list.Find(".delete-pop"), Wait);
            // Cancelling the confirmation leaves the client stored, as the API check right after
            // shows.
            list.FindAll(".delete-pop button").First(b => b.TextContent.Contains("cancel")).Click();
            Assert.Contains(await List<GetAllCompanyClientsResponseModel>(context, "api/company/clients", new { ParentCompanyId = 1 }), client => client.CompanyName == "Short Lived");

            await list.InvokeAsync(() => list.FindAll("tr").Single(row => row.TextContent.Contains("Short Lived")).QuerySelector("button[title='delete']").Click());
            list.WaitForAssertion(() => list.Find(".delete-pop"), Wait);
            // The last button in the popup that is not cancel confirms, and the row then leaves
            // both the table and the API list.
            list.FindAll(".delete-pop button").Last(b => !b.TextContent.Contains("cancel")).Click();
            list.WaitForAssertion(() => Assert.DoesNotContain("Short Lived", list.Find("table").TextContent), Wait);
            Assert.DoesNotContain(await List<GetAllCompanyClientsResponseModel>(context, "api/company/clients", new { ParentCompanyId = 1 }), client => client.CompanyName == "Short Lived");
        }

        [Fact]
        public async Task ClearingTheMonthListsTheInvoicesOfEveryMonth()
        {
            using var context = await SignedIn();
            var invoices = context.Render<Invoices>();
            invoices.WaitForAssertion(() => invoices.Find("button[title='clear']"), Wait);

            // Clearing drops the month filter, so invoices from October and November both appear.
            await invoices.InvokeAsync(() => invoices.Find("button[title='clear']").Click());

            invoices.WaitForAssertion(() =>
            {
                Assert.Contains("INV-2026-10-001", invoices.Find("table").TextContent);
                Assert.Contains("INV-2026-11-001", invoices.Find("table").TextContent);
            }, Wait);
        }
    }
}
