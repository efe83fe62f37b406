/*
 * Exercises the configuration pages (cost centres, communication preferences, reminders and their
 * templates, archive, e-mail log and company settings) by rendering each in a FleetTestContext,
 * driving it and checking the markup or what the app's services return. SignedIn registers
 * DefaultAuthorizationService, signs in, reads the user id from the nameidentifier claim and
 * stores it with the company id in session and local storage, returning the context and the
 * authentication state. Tests dispose the context through a second using variable because the
 * tuple is deconstructed first. Press, Type and Service keep the element lookups and service
 * resolution short; most waits use the default timeout SignedIn sets.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account.CompanyClients.ClientReminders;
using Fleet.Pages.Configuration;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Fleet.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Sign-in of the administrator, used where a page or permission needs one.
        /// </summary>
        private const string Admin = "admin@fleet.test";

        // Signed in, with the company and user ids that the dashboard and the side menu keep for the pages.
        private static async Task<(FleetTestContext, Task<AuthenticationState>)> SignedIn(string email, int companyId)
        {
            // Sets the static default used by every WaitForAssertion without an explicit timeout,
            // in all tests run afterwards.
            BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            var context = new FleetTestContext();
            // Lets AuthorizeRouteView evaluate the policies and roles on the pages it renders.
            context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
            var state = await context.SignIn(email);
            // Claim types are full URIs, so Contains matches the name identifier claim; First
            // throws if the user has none.
            var userId = (await state).User.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
            await context.Services.GetRequiredService<ILocalStorageService>().SetItemAsync("CompanyId", companyId);
            var session = context.Services.GetRequiredService<ISessionStorageService>();
            await session.SetItemAsync("CompanyId", companyId);
            // Some pages read the company and user id from session storage, as the dashboard and
            // side menu would leave them.
            await session.SetItemAsync("AspNetUserId", userId);
            return (context, state);
        }

        /// <summary>
        /// Finds buttons under the optional scope selector (Trim turns an empty scope into plain
        /// "button"), clicks the first whose trimmed text equals text on the dispatcher, and blocks
        /// until its handler finishes; it throws if no button matches.
        /// </summary>
        private static void Press<T>(IRenderedComponent<T> page, string text, string scope = "") where T : IComponent =>
            page.InvokeAsync(() => page.FindAll($"{scope} button".Trim()).First(button => button.TextContent.Trim() == text).Click()).Wait();

        private static T Service<T>(FleetTestContext context) => context.Services.GetRequiredService<T>();

        /// <summary>
        /// Fills the input with the given placeholder, raising its change event.
        /// </summary>
        private static void Type<T>(IRenderedComponent<T> page, string placeholder, string value) where T : IComponent =>
            page.Find($"input[placeholder='{placeholder}']").Change(value);

        [Fact]
        public async Task CostCentreAddedShowsInTheListAndEditsStick()
        {
            // The fixed-pricing manager works on company 2.
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var add = context.Render<CostCenter>();
            // "Mr" appears once the salutation options have loaded, so the form is ready.
            add.WaitForAssertion(() => Assert.Contains("Mr", add.Markup));
            foreach (var (field, value) in new[] { ("costcentername", "Sales"), ("costcenternumber", "4711"), ("addressname", "Sales office"),
                ("phoneno", "301234567"), ("street", "Ringstraße"), ("buildnumber", "2"), ("postcode", "10115") })
                Type(add, field, value);
            // Verify looks up postcode 10115 and fills city and country.
            await add.InvokeAsync(() => add.Find("button.verify-btn").ClickAsync(new()));
            add.WaitForAssertion(() => Assert.Equal("Germany", add.Find("input[placeholder='country']").GetAttribute("value")));
            await add.InvokeAsync(() => add.Find("form").SubmitAsync());

            var list = context.Render<CostCenterList>();
            // The list shows the address built from street, number, postcode and the city found by
            // verify.
            list.WaitForAssertion(() => Assert.Contains("Ringstraße 2, 10115 Berlin", list.Markup));
            // Reads company 2's "Invoice" addresses through the service; Single holds because this
            // test added the only cost centre.
            var id = (await Service<ICompanyAddressService>(context).GetAddressType<CompanyOfficeAddressModel>(new BaseModel(), "2", "Invoice")).Data.Single().Id;
            // Passing AddressId opens the page in edit mode for that record.
            var edit = context.Render<CostCenter>(p => p.Add(c => c.AddressId, id.ToString()));
            edit.WaitForAssertion(() => Assert.Equal("Sales", edit.Find("input[placeholder='costcentername']").GetAttribute("value")));
            Type(edit, "costcentername", "Sales North");
            await edit.InvokeAsync(() => edit.Find("form").SubmitAsync());

            list = context.Render<CostCenterList>();
            // The list entry shows the name and number joined by " - ", so the new name proves the
            // edit was saved.
            list.WaitForAssertion(() => Assert.Contains("Sales North - 4711", list.Markup));
        }

        [Fact]
        public async Task CostCentreWithoutItsRequiredFieldsIsNotSaved()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var add = context.Render<CostCenter>();
            add.WaitForAssertion(() => Assert.Contains("Mr", add.Markup));

            // Submitted with every field empty.
            add.Find("form").Submit();

            Assert.NotEmpty(add.FindAll(".validation-message"));
            // Company 2 still has no cost centre in the service.
            Assert.Empty((await Service<ICompanyAddressService>(context).GetAddressType<CompanyOfficeAddressModel>(new BaseModel(), "2", "Invoice")).Data);
        }

        [Fact]
        public async Task CostCentreIsDeletedOnlyOnceConfirmed()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            // Seeds a cost centre through the service so only deletion is tested.
            await Service<ICompanyAddressService>(context).Post<int>(new CostCenterModel { CompanyId = 2, AddressType = "Invoice", CostCenterName = "Fleet" });
            var list = context.Render<CostCenterList>();
            list.WaitForAssertion(() => Assert.Contains("Fleet", list.Find("tbody").TextContent));

            list.Find("button[title='delete']").Click();
            // Cancelling the dialog must leave the row.
            Press(list, "cancel", "[role=dialog]");
            Assert.Contains("Fleet", list.Find("tbody").TextContent);
            list.Find("button[title='delete']").Click();
            // Confirming deletes it, so the row leaves the list.
            Press(list, "delete", "[role=dialog]");

            list.WaitForAssertion(() => Assert.DoesNotContain("Fleet", list.Find("tbody").TextContent));
        }

        [Fact]
        public async Task SavedCommunicationPreferencesComeBackTicked()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<CommunicationPreferences>();
            // Waits for both checkboxes and the end of loading, so the tick is not undone by the
            // load.
            page.WaitForAssertion(() => Assert.True(page.FindAll("input[type=checkbox]").Count == 2 && page.FindAll(".loading-panel-wrapper").Count == 0));

            // Ticks only the second box.
            await page.InvokeAsync(() => page.FindAll("input[type=checkbox]")[1].Change(true));
            await page.InvokeAsync(() => page.Find("button.btn-green").Click());
            page.WaitForAssertion(() => Assert.Contains("updatedsuccessfully", page.Markup));

            var again = context.Render<CommunicationPreferences>();
            // A fresh render reads the saved preferences: first unticked, second ticked.
            again.WaitForAssertion(() => Assert.Equal(new[] { false, true }, again.FindAll("input[type=checkbox]").Select(box => box.HasAttribute("checked")).ToArray()));
        }

        [Fact]
        public async Task ReminderAddedShowsInItsListAndIsDeletedOnlyOnceConfirmed()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var list = context.Render<ReminderSettingList>();
            // Company 2 starts without reminder settings.
            list.WaitForAssertion(() => Assert.Contains("No records", list.Markup));

            // The green button opens the form whose select lists the services.
            list.Find("button.btn-green").Click();
            list.WaitForAssertion(() => Assert.Contains("Inspection", list.Find("select").InnerHtml));
            list.Find("select").Change("Inspection");
            Press(list, "save");

            // The saved Inspection reminder appears with "Vehicle data" in its row.
            list.WaitForAssertion(() => Assert.Contains("Vehicle data", list.Find("tbody").TextContent));
            list.Find("button[title='delete']").Click();
            Press(list, "delete", "[role=dialog]");
            // After confirming, the list is empty again.
            list.WaitForAssertion(() => Assert.Contains("No records", list.Markup));
        }

        [Fact]
        public async Task ClientRemindersShowTheChosenClientsReminders()
        {
            // Company 1 is the parent whose clients the page lists.
            var (context, _) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _context = context;
            var reminders = Service<ICompanyReminderSettingService>(context);
            // Seeds one reminder for client 61 and one for company 1, so the page must show only
            // the chosen client's.
            await reminders.PostReminderSettingsId<bool>(new SendReminderModel { ReminderSettings = new() { new ReminderModel { CompanyId = 61, ServiceCode = "Uvv", ReminderType = "ServiceReminder1" } } });
            await reminders.PostReminderSettingsId<bool>(new SendReminderModel { ReminderSettings = new() { new ReminderModel { CompanyId = 1, ServiceCode = "Inspection", ReminderType = "ServiceReminder1" } } });
            var page = context.Render<ClientReminderSetting>();
            page.WaitForAssertion(() => Assert.Contains("Client Alpha AG", page.Find("select").InnerHtml));

            // Picking client 61 loads that client's reminders.
            page.Find("select").Change("61");

            page.WaitForAssertion(() => Assert.Contains("UVV check", page.Find("tbody").TextContent));
            // Company 1's Inspection reminder must not leak into client 61's list.
            Assert.DoesNotContain("Inspection", page.Find("tbody").TextContent);
        }

        [Fact]
        public async Task ReminderTemplateSavedShowsAgain()
        {
            // The template page is for administrators.
            var (context, _) = await SignedIn(Admin, 2);
            using var _context = context;
            var page = context.Render<Reminders>();
            page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("input.k-textbox")));

            // Changes the first template's text before saving.
            page.FindAll("input.k-textbox")[0].Change("Inspection due soon");
            Press(page, "save");

            var again = context.Render<Reminders>();
            // A fresh render loads the saved text back.
            again.WaitForAssertion(() => Assert.Equal("Inspection due soon", again.FindAll("input.k-textbox")[0].GetAttribute("value")));
        }

        [Theory]
        [InlineData(Admin, true)]
        [InlineData(FleetTestContext.FixedManager, false)]
        public async Task ReminderTemplatesAreForAdministratorsWithThePermission(string email, bool allowed)
        {
            var (context, state) = await SignedIn(email, 2);
            using var _context = context;

            // Routes to Reminders through AuthorizeRouteView with the signed-in state cascaded;
            // "refused" is rendered only when authorization fails.
            var view = context.Render<AuthorizeRouteView>(p => p
                .Add(v => v.RouteData, new RouteData(typeof(Reminders), new Dictionary<string, object>()))
                .Add(v => v.NotAuthorized, _ => builder => builder.AddContent(0, "refused"))
                .AddCascadingValue(state));

            // The administrator sees the page and the manager is refused.
            view.WaitForAssertion(() => Assert.Equal(allowed, !view.Markup.Contains("refused")));
        }

        [Fact]
        public async Task ArchiveAndEmailLogListAndOpenTheirEntries()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<MessagesTab>();
            // The archive tab loads first; its entries include this name.
            page.WaitForAssertion(() => Assert.Contains("Erika Muster", page.Markup));

            // The button's text is "showemail", which opens the entry's details.
            Press(page, "showemail");
            page.WaitForAssertion(() => Assert.Contains("the inspection of your car B-FF-101 is due", page.Find(".archive-details").TextContent));
            // Switches to the e-mail log tab before opening one of its entries.
            Press(page, "E-mails");
            page.WaitForAssertion(() => Assert.Contains("BK-1002", page.Markup));
            Press(page, "ShowDetails");

            page.WaitForAssertion(() => Assert.Contains("Your booking BK-1001 for the inspection is confirmed.", page.Find(".email-details").TextContent));
        }

        [Theory]
        [InlineData(0, "uvv", "Max Beispiel", "Erika Muster")]
        [InlineData(1, "erika", "Erika Muster", "Max Beispiel")]
        [InlineData(3, "2026-02-03", "Max Beispiel", "Erika Muster")]
        public async Task ArchiveSearchFindsEntriesByPartOfTheirTextAndByDay(int filter, string value, string found, string left)
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<Archive>();
            // Waits for the entry that the search should remove, then for loading to end, so the
            // search runs on the full list.
            page.WaitForAssertion(() => Assert.Contains(left, page.Find("tbody").TextContent));
            page.WaitForAssertion(() => Assert.Empty(page.FindAll(".loading-panel-wrapper")));

            await page.InvokeAsync(() => page.FindAll("input")[filter].Change(value));
            await page.InvokeAsync(() => page.Find("button[title='search']").ClickAsync(new()));

            // Both conditions sit in one assertion so the wait keeps retrying until the filtered
            // rows replace the full list.
            page.WaitForAssertion(() => Assert.True(!page.Find("tbody").TextContent.Contains(left) && page.Find("tbody").TextContent.Contains(found)));
        }

        [Fact]
        public async Task EmailLogSearchFindsAnEmailByPartOfItsBookingNumber()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<MessageList>();
            page.WaitForAssertion(() => Assert.Contains("BK-1001", page.Find("tbody").TextContent));
            page.WaitForAssertion(() => Assert.Empty(page.FindAll(".loading-panel-wrapper")));

            // Part of a booking number is enough to find the e-mail.
            page.FindAll("input")[0].Change("1002");
            page.Find("button[title='search']").Click();

            page.WaitForAssertion(() => Assert.DoesNotContain("BK-1001", page.Find("tbody").TextContent));
            Assert.Contains("BK-1002", page.Find("tbody").TextContent);

            // No match: the rows found before do not stay.
            await page.InvokeAsync(() => page.FindAll("input")[0].Change("NOTHING"));
            await page.InvokeAsync(() => page.Find("button[title='search']").Click());
            // "noDataDisplay" shows that an empty result replaced the earlier rows; a shorter
            // timeout suits the short search.
            page.WaitForAssertion(() => Assert.Contains("noDataDisplay", page.Find("tbody").TextContent), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task SettingsAndApprovalsSavedShowAgain()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<SettingsAndApprovals>();
            // The page is ready once all four number inputs have rendered.
            page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("input[type=number]").Count));

            // Each section has its own save action, so every change is saved before the next.
            page.Find(".card input[type=number]").Change("333");
            Press(page, "save");
            page.Find("form#ContractSetting input[type=number]").Change("7");
            page.Find("form#ContractSetting").Submit();
            page.Find(".employee-settings input[value=True]").Change(true);
            page.Find(".employee-settings button").Click();
            page.Find("#profile-depth").Change("2.5");
            page.Find(".performance-settings button").Click();
            // Waits for the last save's message before rendering the page again.
            page.WaitForAssertion(() => Assert.Contains("performancecombination updatedsuccessfully", page.Markup));

            var again = context.Render<SettingsAndApprovals>();
            again.WaitForAssertion(() => Assert.Equal(4, again.FindAll("input[type=number]").Count));
            // A fresh render shows every saved value: depth, the card value, contract days and the
            // ticked employee option.
            Assert.Equal("2.5", again.Find("#profile-depth").GetAttribute("value"));
            Assert.Equal("333", again.Find(".card input[type=number]").GetAttribute("value"));
            Assert.Equal("7", again.Find("form#ContractSetting input[type=number]").GetAttribute("value"));
            Assert.True(again.Find(".employee-settings input[value=True]").HasAttribute("checked"));
        }

        [Fact]
        public async Task ProfileDepthUnderOnePointSixIsRefused()
        {
            var (context, _) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _context = context;
            var page = context.Render<PerformanceSettings>();
            page.WaitForAssertion(() => Assert.NotNull(page.Find("#profile-depth")));

            // 1.2 is below the minimum profile depth, so saving is refused.
            page.Find("#profile-depth").Change("1.2");
            page.Find(".performance-settings button").Click();

            // The message key appears instead of a success message.
            page.WaitForAssertion(() => Assert.Contains("MinDefaultProfileDepth", page.Markup));
            // The service still reports no default profile depth for company 2.
            Assert.Null((await Service<ICompanySettingService>(context).CompanySettingById<EmployeeSettingsModel>(new BaseModel(), 2)).Data.DefaultProfileDepth);
        }
    }
}
