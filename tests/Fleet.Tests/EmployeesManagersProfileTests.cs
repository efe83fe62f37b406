/*
 * Component tests for the employee, manager, profile and address pages of the account area, for
 * managers of both pricing models. Start signs a manager in, copies into session storage the
 * values the pages read, and registers a rendered notification so that page messages can be
 * asserted. Each test renders a page with the auth state cascaded and drives its form. Settle
 * waits for the markup to stop changing, and Eventually retries reads of stored data through the
 * services. The stored result, not only the markup, is the final check in most tests.
 */
using System.Net.Http.Json;
using Application.Models;
using Blazored.SessionStorage;
using Bunit;
using Fleet.Pages.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    /// <summary>Area A3: employees, managers, profile and addresses.</summary>
    public class EmployeesManagersProfileTests
    {
        /// <summary>
        /// Company ids the tests store data under: 1 for the dynamic pricing manager, 2 for the
        /// fixed one, and 3 for a client company.
        /// </summary>
        private const int DynamicCompany = 1, FixedCompany = 2, ClientCompany = 3;
        /// <summary>
        /// Stored as the ManagerId of a client's employee, and expected among the manager options
        /// once company 3 is chosen.
        /// </summary>
        private const string ClientManager = "0c1e4a7e-3b8f-4d21-9a6c-5f2b8e9d1a03";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh context.
        /// </summary>
        private readonly FleetTestContext context = new();
        private Task<AuthenticationState> authenticationState;
        /// <summary>
        /// Rendered by Start outside the pages, so tests read page messages from its markup.
        /// </summary>
        private IRenderedComponent<TelerikNotification> notification;
        /// <summary>
        /// The signed-in manager's id, taken from the claims; used for the session and to read back
        /// stored data.
        /// </summary>
        private string userId;

        /// <summary>Signs in and keeps what the side menu and the dashboard keep after sign-in; the layout's notification shows messages.</summary>
        private async Task Start(string manager, int companyId, string pricingModel)
        {
            authenticationState = await context.SignIn(manager);
            // First throws if no claim type contains "nameidentifier", so sign-in must give the
            // user that claim.
            userId = (await authenticationState).User.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
            var session = context.Services.GetRequiredService<ISessionStorageService>();
            await session.SetItemAsync("AspNetUserId", userId);
            await session.SetItemAsync("UserRole", "CustomerManager");
            await session.SetItemAsync("PricingModel", pricingModel);
            await session.SetItemAsync("CompanyId", companyId);
            // Pages show messages through GlobalValueState's NotificationComponent, so it must be
            // set before any page renders.
            notification = context.Render<TelerikNotification>();
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
        }

        /// <summary>
        /// Cascades the auth state Start obtained; parameters is optional and is only invoked when
        /// given.
        /// </summary>
        private IRenderedComponent<T> Render<T>(Action<ComponentParameterCollectionBuilder<T>> parameters = null) where T : IComponent
            => context.Render<T>(p => { p.AddCascadingValue(authenticationState); parameters?.Invoke(p); });

        private T Service<T>() => context.Services.GetRequiredService<T>();

        /// <summary>Waits until the page has done its loading (its markup stays the same for a moment).</summary>
        private static void Settle<T>(IRenderedComponent<T> page) where T : IComponent
        {
            // Reads the markup, sleeps 600 ms and reads again, returning only once two reads in a
            // row match; each call therefore takes at least 600 ms.
            for (string last = null; last != page.Markup; Thread.Sleep(600)) last = page.Markup;
        }

        private static async Task Eventually(Func<Task> assertion)
        {
            // Attempts 0 to 49 swallow the exception and retry after 100 ms; at attempt 50 the
            // filter no longer matches, so the last failure propagates, after about 5 seconds in
            // all.
            for (var i = 0; ; i++)
                try { await assertion(); return; }
                catch (Exception) when (i < 50) { await Task.Delay(100); }
        }

        /// <summary>
        /// Matches a button by its trimmed text, e.g. "delete" or "cancel"; First throws if none
        /// matches.
        /// </summary>
        private static void Click<T>(IRenderedComponent<T> page, string text) where T : IComponent
            => page.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

        /// <summary>
        /// Stores through the employee service and returns the new id as text, e.g. for the update
        /// page's EmployeeAspnetUserId; a null id gives an empty string.
        /// </summary>
        private async Task<string> StoreEmployee(string firstName, int companyId, string managerId = null, int? designationId = null)
            => (await Service<IEmployeeService>().Post<Guid?>(new EmployeeModel { FirstName = firstName, LastName = "Muster", Mobile = "491701112233", Email = "muster@fleet.test", CompanyId = companyId, DrivingLicenceNumber = "B0720LICNO1",
                ManagerId = managerId, CompanyDesignationId = designationId })).Data.ToString();

        [Fact]
        public async Task FixedManagerAddsAnEmployeeWhoThenShowsInTheList()
        {
            await Start(FleetTestContext.FixedManager, FixedCompany, "Fixed");
            var page = Render<EmployeesTab>();
            page.WaitForAssertion(() => page.Find("table"));
            Settle(page);

            // The form is opened and then submitted empty, so the required field messages come
            // before anything is stored.
            Click(page, "addNewEmployee");
            Settle(page);
            page.Find("form").Submit();
            page.WaitForAssertion(() => Assert.Contains("The FirstName field is required.", page.Markup));
            Assert.Contains("The Email field is required.", page.Markup);
            // The empty submit stored no employee, since the manager's employee search still
            // counts 0.
            Assert.Equal(0, (await Service<IEmployeeService>().GetById<EmployeeModel>(new SearchEmployeeQuery { managerAspnetUserId = userId })).TotalCount);
            page.FindAll("form input.k-textbox")[0].Change("Erika");
            // The field with id DriverFirstName takes the last name, as the table then shows
            // "Erika Muster".
            page.Find("#DriverFirstName").Change("Muster");
            page.Find("#FleetMobile").Change("1701112233");
            page.Find("#FleetEmail").Change("erika@fleet.test");
            page.Find("#DrivingLicenceNumber").Change("B0720LICNO1");
            page.Find("form").Submit();

            page.WaitForAssertion(() => Assert.Contains("Erika Muster", page.Find("table").TextContent), TimeSpan.FromSeconds(5));
            Assert.Contains("B0720LICNO1", page.Find("table").TextContent);
        }

        [Fact]
        public async Task EmployeeSearchFindsByNameAndClearShowsAllAgain()
        {
            await Start(FleetTestContext.FixedManager, FixedCompany, "Fixed");
            await StoreEmployee("Anna", FixedCompany);
            var bernd = await StoreEmployee("Bernd", FixedCompany);
            // Carla belongs to company 1, so company 2's list must not show her.
            await StoreEmployee("Carla", DynamicCompany);
            // The vehicle is stored straight through HttpClient with Bernd as driver, so the plate
            // search can find him.
            await Service<HttpClient>().PostAsJsonAsync("api/companyvehicle", new { CompanyId = FixedCompany, AspnetUserId = bernd, LicensePlateNumber = "W-BM-777" });
            var page = Render<EmployeesTab>();
            page.WaitForAssertion(() => Assert.Contains("Bernd", page.Find("table").TextContent));
            Settle(page);
            Assert.DoesNotContain("Carla", page.Find("table").TextContent);

            // The first textbox searches by name; "ann" in lower case is expected to find Anna
            // Muster.
            page.FindAll("input.k-textbox")[0].Change("ann");
            page.FindAll("button[title='search']")[0].Click();
            page.WaitForAssertion(() => Assert.DoesNotContain("Bernd", page.Find("table").TextContent));
            Assert.Contains("Anna Muster", page.Find("table").TextContent);

            page.FindAll("button[title='clear']")[0].Click();
            page.WaitForAssertion(() => Assert.Contains("Bernd", page.Find("table").TextContent));

            // A plate finds the employee who drives that car, and the list shows the plate.
            Settle(page);
            // The second textbox searches by plate; find and change run together on the renderer's
            // dispatcher, as the search click does.
            await page.InvokeAsync(() => page.FindAll("input.k-textbox")[1].Change("bm-777"));
            await page.InvokeAsync(() => page.FindAll("button[title='search']")[0].Click());
            page.WaitForAssertion(() => Assert.DoesNotContain("Anna", page.Find("table").TextContent));
            Assert.Contains("Bernd Muster", page.Find("table").TextContent);
            Assert.Contains("W-BM-777", page.Find("table").TextContent);
        }

        /// <summary>
        /// Covers both pricing models; the dynamic case stores a client's employee with
        /// ClientManager as manager and designation 1.
        /// </summary>
        [Theory]
        [InlineData(FleetTestContext.FixedManager, FixedCompany, "Fixed", null, null)]
        [InlineData(FleetTestContext.DynamicManager, DynamicCompany, "Dynamic", ClientManager, 1)] // a client's employee, with its client's designation
        public async Task EditedEmployeeKeepsTheNewName(string manager, int companyId, string pricingModel, string managerId, int? designationId)
        {
            await Start(manager, companyId, pricingModel);
            var id = await StoreEmployee("Anna", companyId, managerId, designationId);
            var form = Render<EmployeesInformationUpdate>(p => p.Add(x => x.EmployeeAspnetUserId, id));
            Settle(form);
            // The DriverFirstName field shows the stored last name, which the edit then replaces.
            Assert.Equal("Muster", form.Find("#DriverFirstName").GetAttribute("value"));

            form.Find("#DriverFirstName").Change("Meier");
            form.Find("form").Submit();

            // Read back by id until the stored LastName is Meier, since the save finishes after
            // Submit returns.
            await Eventually(async () => Assert.Equal("Meier", (await Service<IEmployeeService>().ById<EmployeeModel>(new BaseModel(), id)).Data.LastName));
        }

        /// <summary>
        /// Cancelling leaves the one stored employee, confirming leaves none.
        /// </summary>
        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public async Task EmployeeIsDeletedOnlyWhenTheDeletionIsConfirmed(bool confirm, int left)
        {
            await Start(FleetTestContext.FixedManager, FixedCompany, "Fixed");
            await StoreEmployee("Anna", FixedCompany);
            var page = Render<EmployeesTab>();
            page.WaitForAssertion(() => page.Find("button[title='delete']"));
            Settle(page);
            // The row's delete button opens a dialog, whose button text decides the outcome.
            page.Find("button[title='delete']").Click();

            Click(page, confirm ? "delete" : "cancel");

            await Eventually(async () => Assert.Equal(left, (await Service<IEmployeeService>().GetById<EmployeeModel>(new SearchEmployeeQuery { managerAspnetUserId = userId })).TotalCount));
        }

        [Fact]
        public async Task DynamicEmployeeNeedsAClientAndThenListsWithItsClientAndDesignation()
        {
            await Start(FleetTestContext.DynamicManager, DynamicCompany, "Dynamic");
            var page = Render<EmployeesTab>();
            page.WaitForAssertion(() => page.Find("table"));
            Settle(page);
            Click(page, "addNewEmployee");
            Settle(page);
            page.FindAll("form input.k-textbox")[0].Change("Dieter");
            page.Find("#DriverFirstName").Change("Dynamisch");
            page.Find("#FleetMobile").Change("1701112244");
            page.Find("#FleetEmail").Change("dieter@fleet.test");

            page.Find("form").Submit();
            // A dynamic manager's employee needs a client company and a manager, so both are
            // required on submit.
            page.WaitForAssertion(() => Assert.Contains("The CompanyId field is required.", page.Markup));
            Assert.Contains("The ManagerId field is required.", page.Markup);
            // The second select offers client companies only, not the manager's own company.
            Assert.Contains("Client One AG", page.FindAll("form select")[1].InnerHtml);
            Assert.DoesNotContain("Fleet GmbH", page.FindAll("form select")[1].InnerHtml);

            // Choosing company 3 loads that client's managers into the third select, so Settle
            // must run before it is read.
            page.FindAll("form select")[1].Change(ClientCompany.ToString());
            Settle(page);
            Assert.Contains(ClientManager, page.FindAll("form select")[2].InnerHtml);
            page.FindAll("form select")[2].Change(ClientManager);
            page.FindAll("form select")[3].Change("1");
            page.Find("form").Submit();

            page.WaitForAssertion(() => Assert.Contains("Dieter Dynamisch", page.Find("table").TextContent), TimeSpan.FromSeconds(5));
            Assert.Contains("Client One AG", page.Find("table").TextContent);
            // The list shows the client company and the designation name for designation 1.
            Assert.Contains("Sales representative", page.Find("table").TextContent);
        }

        [Fact]
        public async Task ManagerAddedEditedAndDeletedThroughTheManagerList()
        {
            await Start(FleetTestContext.FixedManager, FixedCompany, "Fixed");
            var page = Render<ManagerList>();
            page.WaitForAssertion(() => Assert.Contains("Felix Fixed", page.Find("table").TextContent));
            Settle(page);

            Click(page, "addNew");
            Settle(page);
            // The role select offers ClientManager, and the client select leaves out the dynamic
            // company.
            Assert.Contains("ClientManager", page.Find("#Role").InnerHtml);
            Assert.DoesNotContain("Dynamic Fleet GmbH", page.Find("#CustomerClientId").InnerHtml);
            page.Find("form").Submit();
            page.WaitForAssertion(() => Assert.Contains("The AdditionalPhoneNumber field is required.", page.Markup));
            // The refused submit must not show the generic error message.
            Assert.DoesNotContain("somethingwentwrong", notification.Markup);
            page.Find("#FirstName").Change("Mara");
            page.Find("#LastName").Change("Manager");
            page.Find("#Email").Change("mara@fleet.test");
            page.Find("#CountryCode").Change("49");
            page.Find("#Mobile").Change("1705556667");
            page.Find("#PhoneCountryCode").Change("49");
            page.Find("#AdditionalPhoneNumber").Change("305556667");
            // The client select takes the fixed company's id, 2.
            page.Find("#CustomerClientId").Change(FixedCompany.ToString());
            page.Find("form").Submit();
            page.WaitForAssertion(() => Assert.Contains("Mara Manager", page.Find("table").TextContent), TimeSpan.FromSeconds(5));
            Assert.Contains("ClientManager", page.Find("table").TextContent);

            Settle(page);
            // The edit button is taken from the row with Mara's name, so other rows' buttons are
            // never used.
            page.FindAll("tr").First(row => row.TextContent.Contains("Mara")).QuerySelector("button[title='edit']").Click();
            Settle(page);
            Assert.Equal("Manager", page.Find("#LastName").GetAttribute("value"));
            // The edit form is filled from the stored manager, with the mobile as it was typed.
            Assert.Equal("1705556667", page.Find("#Mobile").GetAttribute("value"));
            page.Find("#LastName").Change("Mustermann");
            page.Find("form").Submit();
            page.WaitForAssertion(() => Assert.Contains("Mara Mustermann", page.Find("table").TextContent), TimeSpan.FromSeconds(5));
            Settle(page);

            // Delete here is found by button text, then confirmed in the dialog.
            page.FindAll("tr").First(row => row.TextContent.Contains("Mara")).QuerySelectorAll("button").First(b => b.TextContent.Contains("delete")).Click();
            Click(page, "delete");
            page.WaitForAssertion(() => Assert.DoesNotContain("Mara", page.Find("table").TextContent), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task WelcomeEmailAndPasswordResetAreSentForTheChosenManager()
        {
            await Start(FleetTestContext.FixedManager, FixedCompany, "Fixed");
            var page = Render<ManagerList>();
            page.WaitForAssertion(() => Assert.Contains("Felix Fixed", page.Find("table").TextContent));
            Settle(page);

            var api = Service<Infrastructure.Managers.IServices>();
            // The welcome email is expected to go to the signed-in manager, whose id the email
            // endpoint then lists.
            page.FindAll("button").First(b => b.TextContent.Contains("Sendwelcomeemail")).Click();
            page.WaitForAssertion(() => Assert.Contains("Welcomeemailhasbeensentsuccessfullytouser", notification.Markup));
            Assert.Equal(userId, (await api.GetPaginatedResult<ResendWelcomeEmailModel>("api/email/welcome", null, null)).Data.Single().AspNetUserId);
            Settle(page);

            page.FindAll("button").First(b => b.TextContent.Contains("SendResetPasswordLink")).Click();
            page.WaitForAssertion(() => Assert.Contains("ResetPasswordEmailhasbeensenttotheuser", notification.Markup));
            // The reset request is expected to carry the FixedManager value as its email.
            Assert.Equal(FleetTestContext.FixedManager, (await api.GetPaginatedResult<ForgotPasswordModel>("api/identity/resetpassword", null, null)).Data.Single().Email);
        }

        [Fact]
        public async Task ProfileShowsTheManagerAndItsEditSavesTheNewName()
        {
            await Start(FleetTestContext.DynamicManager, DynamicCompany, "Dynamic");
            var profile = Render<Profile>();
            profile.WaitForAssertion(() => Assert.Contains("Dora", profile.Markup));
            // The profile page links to the personal profile form.
            Assert.Equal("/personal-profile-section", profile.Find("a.btn").GetAttribute("href"));

            var edit = Render<PersonalProfile>();
            Settle(edit);
            Assert.Equal("Dynamic", edit.FindAll("form input.k-textbox")[1].GetAttribute("value"));
            // The form shows the mobile as 1701234567, while the stored value, read back later, is
            // 491701234567.
            Assert.Equal("1701234567", edit.FindAll("form input.k-textbox")[3].GetAttribute("value"));
            // An empty first name is refused, and the stored first name stays Dora.
            edit.FindAll("form input.k-textbox")[0].Change("");
            edit.Find("form").Submit();
            edit.WaitForAssertion(() => Assert.Contains("The FirstName field is required.", edit.Markup));
            Assert.Equal("Dora", (await Service<IManagerService>().ById<MyFleetManagerModel>(new BaseModel(), userId)).Data.FirstName);
            edit.FindAll("form input.k-textbox")[0].Change("Dora");
            edit.FindAll("form input.k-textbox")[1].Change("Dynamo");
            edit.Find("form").Submit();

            // A valid save goes back to the profile page.
            edit.WaitForAssertion(() => Assert.EndsWith("/profile", Service<NavigationManager>().Uri));
            var stored = (await Service<IManagerService>().ById<MyFleetManagerModel>(new BaseModel(), userId)).Data;
            Assert.Equal("Dynamo", stored.LastName);
            // The stored mobile keeps its 49 prefix, 491701234567, although the form showed it
            // without.
            Assert.Equal("491701234567", stored.Mobile);
        }

        [Fact]
        public async Task AddressIsAddedWithTheCityOfItsPostcodeAndDeleted()
        {
            await Start(FleetTestContext.DynamicManager, DynamicCompany, "Dynamic");
            var page = Render<Addresses>();
            Settle(page);
            Click(page, "addNewAddress");

            page.FindAll("input.k-textbox")[0].Change("Hauptstraße");
            page.FindAll("input.k-textbox")[1].Change("7");
            page.FindAll("input.k-textbox")[2].Change("80331");
            // Verify looks up postcode 80331, filling Germany as the country and offering München
            // as a city.
            Click(page, "verify");
            Settle(page);
            Assert.Equal("Germany", page.FindAll("input.k-textbox")[3].GetAttribute("value"));
            Assert.Contains("München", page.Find("#City").InnerHtml);
            page.Find("form").Submit();

            // The saved address shows postcode and city together.
            page.WaitForAssertion(() => Assert.Contains("80331 München", page.Markup));
            Assert.Equal("München", (await Service<IManagerAddressService>().GetByManagerId<CompanyAddressModel>(new BaseModel(), userId)).Data.Single().City);

            // Edited with its street emptied, the address is refused and stays as stored.
            await page.InvokeAsync(() => page.Find("button[title='edit']").Click());
            // The edit form is expected to be filled from the stored address.
            page.WaitForAssertion(() => Assert.Equal("Hauptstraße", page.FindAll("input.k-textbox")[0].GetAttribute("value")));
            await page.InvokeAsync(() => page.FindAll("input.k-textbox")[0].Change(""));
            await page.InvokeAsync(() => page.Find("form").Submit());
            page.WaitForAssertion(() => Assert.Contains("The Street field is required.", page.Markup));
            Assert.Equal("Hauptstraße", (await Service<IManagerAddressService>().GetByManagerId<CompanyAddressModel>(new BaseModel(), userId)).Data.Single().Street);
            // Close leaves the edit form without saving.
            await page.InvokeAsync(() => Click(page, "close"));

            page.Find("button[title='delete']").Click();
            Click(page, "delete");
            // Deletion is confirmed in the dialog, then read back until the manager has no
            // addresses.
            await Eventually(async () => Assert.Empty((await Service<IManagerAddressService>().GetByManagerId<CompanyAddressModel>(new BaseModel(), userId)).Data));
        }

        [Fact]
        public async Task UnknownPostcodeIsRefusedAndAnAddressWithoutCityIsNotSaved()
        {
            await Start(FleetTestContext.DynamicManager, DynamicCompany, "Dynamic");
            var page = Render<Addresses>();
            Settle(page);
            await page.InvokeAsync(() => Click(page, "addNewAddress"));

            // An unknown postcode, 99999, is verified with no other fields filled.
            await page.InvokeAsync(() => page.FindAll("input.k-textbox")[2].Change("99999"));
            await page.InvokeAsync(() => Click(page, "verify"));
            page.WaitForAssertion(() =>
            {
                // The lookup reports Not found and empties the postcode field.
                Assert.Contains("Not found", notification.Markup);
                Assert.Equal("", page.FindAll("input.k-textbox")[2].GetAttribute("value") ?? "");
            });

            await page.InvokeAsync(() => page.Find("form").Submit());
            // Without a verified postcode the city and state stay empty, so submit reports all
            // five fields as required.
            page.WaitForAssertion(() => Assert.All(new[] { "Street", "House", "PostCode", "City", "State" }, field => Assert.Contains($"The {field} field is required.", page.Markup)));
            // The refused address is not stored.
            Assert.Empty((await Service<IManagerAddressService>().GetByManagerId<CompanyAddressModel>(new BaseModel(), userId)).Data);
        }
    }
}
