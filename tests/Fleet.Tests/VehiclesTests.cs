/*
 * Drives the vehicle pages through bUnit as a signed-in manager: each test gets a context from
 * SignedIn, seeds data by posting JSON to the program's api endpoints, renders a page with the
 * authentication state cascaded, acts on its elements through Act, waits on its markup with
 * WaitForState and reads results back through the same endpoints. Fixed-manager tests work in
 * company 2 and see only its vehicles, while dynamic-manager tests work in company 1 and see
 * vehicles of client companies 3 and 4. Navigation here only moves the NavigationManager URI, so a
 * test that follows a page change renders the next page itself.
 */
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
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;
using Xunit;

namespace Fleet.Tests
{
    public class VehiclesTests
    {
        /// <summary>
        /// Timeout for every WaitForState call below; a wait that does not reach its condition
        /// within it fails the test.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>Signs in, renders the side menu as the layout does, and keeps the company the dashboard keeps.</summary>
        private static async Task<(FleetTestContext Context, Task<AuthenticationState> Auth)> SignedIn(string manager, int companyId)
        {
            // The caller owns the returned context and must dispose it, which each test does with
            // using var _ right after deconstructing the tuple.
            var context = new FleetTestContext();
            var auth = await context.SignIn(manager);
            var menu = context.Render<NavMenu>(parameters => parameters.AddCascadingValue(auth));
            // Waits until the menu has rendered its dashboard link before any page is rendered
            // against the same services.
            menu.WaitForState(() => menu.FindAll("a[href='/dashboard']").Count > 0, Wait);
            // CompanyId goes into both session and local storage so that a page reading either
            // store sees the same company.
            await context.Services.GetRequiredService<ISessionStorageService>().SetItemAsync("CompanyId", companyId);
            await context.Services.GetRequiredService<ILocalStorageService>().SetItemAsync("CompanyId", companyId);
            return (context, auth);
        }

        /// <summary>
        /// Every api call below goes through this registered client, with its URLs resolved against
        /// the client's base address.
        /// </summary>
        private static HttpClient Api(FleetTestContext context) => context.Services.GetRequiredService<HttpClient>();

        /// <summary>
        /// Posts the anonymous object as a vehicle and returns the id the API gives back in its
        /// data field; fields left out of the object are simply absent from the JSON.
        /// </summary>
        private static async Task<int> StoreVehicle(FleetTestContext context, object vehicle)
        {
            var answer = await (await Api(context).PostAsJsonAsync("api/companyvehicle", vehicle)).Content.ReadFromJsonAsync<JsonObject>();
            return (int)answer["data"];
        }

        /// <summary>
        /// Unwraps the data field of the API's response envelope; callers read it as an array or as
        /// a single object.
        /// </summary>
        private static async Task<JsonNode> Get(FleetTestContext context, string url)
            => (await Api(context).GetFromJsonAsync<JsonObject>(url))["data"];

        /// <summary>
        /// The signed-in manager's user id as kept in session storage under AspNetUserId, used to
        /// make a vehicle the manager's own or to pick the manager from an owner list.
        /// </summary>
        private static async Task<string> ManagerId(FleetTestContext context)
            => await context.Services.GetRequiredService<ISessionStorageService>().GetItemAsync<string>("AspNetUserId");

        /// <summary>The layout's notification, which the pages show their messages in.</summary>
        private static IRenderedComponent<TelerikNotification> Notifications(FleetTestContext context)
        {
            var notification = context.Render<TelerikNotification>();
            // Pages show their messages through the component held in GlobalValueState, so call
            // this before rendering the page under test to have its messages land in this rendered
            // component.
            context.Services.GetRequiredService<GlobalValueState>().NotificationComponent = notification.Instance;
            return notification;
        }

        /// <summary>Acts on an element found afresh, again while a render still in flight replaces its handlers.</summary>
        private static void Act(Func<Task> act)
        {
            // Runs act synchronously and retries when the event handler id it used has gone stale:
            // attempts 0 to 49 sleep 100 ms and try again, and a failure on the 51st attempt
            // propagates, so a stale handler is retried for about 5 seconds at most. Each attempt
            // calls the lambda afresh, which is why callers look the element up inside the lambda
            // rather than before it.
            for (var attempt = 0; ; attempt++)
            {
                try { act().GetAwaiter().GetResult(); return; }
                catch (UnknownEventHandlerIdException) when (attempt < 50) { Thread.Sleep(100); }
            }
        }

        [Fact]
        public async Task FixedManagerListsTheCompanyVehiclesAndSearchesByPlateAndStatus()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            // Three vehicles: two in company 2, one of them with a manufacturer and model and one
            // marked Sold, and one in company 1 that must stay out of the list.
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-FX-101", vehicleManufactureId = 1, vehicleModelId = 1 });
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-FX-202", carStatusValue = "Sold" });
            await StoreVehicle(context, new { companyId = 1, licensePlateNumber = "B-DY-303" });

            var page = context.Render<VehicleListTab>(parameters => parameters.AddCascadingValue(auth));

            page.WaitForState(() => page.Markup.Contains("W-FX-101"), Wait);
            // Manufacturer id 1 is shown in the list as its make name.
            Assert.Contains("Volkswagen", page.Markup);
            Assert.Contains("W-FX-202", page.Markup);
            Assert.DoesNotContain("B-DY-303", page.Markup);

            Act(() => page.Find("input.k-textbox").InputAsync(new ChangeEventArgs { Value = "101" }));
            Act(() => page.Find("button[title='search']").ClickAsync(new MouseEventArgs()));
            page.WaitForState(() => page.Markup.Contains("W-FX-101") && !page.Markup.Contains("W-FX-202"), Wait);

            // The plate text is emptied first so only the status filter decides the result; with
            // 101 still entered, W-FX-202 would not match the plate text.
            Act(() => page.Find("input.k-textbox").InputAsync(new ChangeEventArgs { Value = "" }));
            Act(() => page.Find("select#CarStatus").ChangeAsync(new ChangeEventArgs { Value = "Sold" }));
            Act(() => page.Find("button[title='search']").ClickAsync(new MouseEventArgs()));
            page.WaitForState(() => !page.Markup.Contains("W-FX-101") && page.Markup.Contains("W-FX-202"), Wait);
        }

        [Fact]
        public async Task DynamicManagerListsClientVehiclesFilteredByClient()
        {
            var (context, auth) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _ = context;
            // Client One's cars: one driven by Carla, a sales representative whom Clara Client manages, one driven by Clara herself.
            var carla = (await (await Api(context).PostAsJsonAsync("api/employee", new { companyId = 1, managerId = 3, companyDesignationId = 1, firstName = "Carla", lastName = "Client" }))
                .Content.ReadFromJsonAsync<JsonObject>())["data"].ToString();
            // B-CA-1 and B-CA-3 belong to client company 3, one driven by the employee just
            // created and one by a manager user id given as a literal; B-CB-2 belongs to client
            // company 4, and W-OT-3 to company 2 must not be listed.
            await StoreVehicle(context, new { companyId = 3, licensePlateNumber = "B-CA-1", aspnetUserId = carla, vehicleManageBy = "Employee" });
            await StoreVehicle(context, new { companyId = 3, licensePlateNumber = "B-CA-3", aspnetUserId = "0c1e4a7e-3b8f-4d21-9a6c-5f2b8e9d1a03", vehicleManageBy = "Manager" });
            await StoreVehicle(context, new { companyId = 4, licensePlateNumber = "B-CB-2" });
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-OT-3" });

            var page = context.Render<VehicleListTab>(parameters => parameters.AddCascadingValue(auth));

            page.WaitForState(() => page.Markup.Contains("B-CA-1") && page.Markup.Contains("B-CB-2"), Wait);
            Assert.Contains("Client Beta KG", page.Markup);
            // Row returns a row's text with its cell texts run together, which is why the names
            // below appear concatenated without separators.
            string Row(string plate) => page.FindAll("tbody tr").First(row => row.TextContent.Contains(plate)).TextContent;
            Assert.Contains("Clara ClientCarla ClientCarla Client", Row("B-CA-1")); // manager, employee, assigned to
            Assert.Contains("Sales representative", Row("B-CA-1"));
            Assert.Contains("Clara ClientClara ClientClara Client", Row("B-CA-3"));
            Assert.DoesNotContain("W-OT-3", page.Markup);
            // The dynamic manager's list also offers the spreadsheet import.
            Assert.NotNull(page.Find("button:contains('importUserVehicle')"));

            // The client options load after the first render; changing the select before option 3
            // exists would find no matching value.
            page.WaitForState(() => page.FindAll("select option[value='3']").Count > 0, Wait);
            // The first select is the client filter: choosing client 3 and searching drops company
            // 4's vehicle while company 3's stays.
            Act(() => page.FindAll("select")[0].ChangeAsync(new ChangeEventArgs { Value = "3" }));
            Act(() => page.Find("button[title='search']").ClickAsync(new MouseEventArgs()));
            page.WaitForState(() => !page.Markup.Contains("B-CB-2"), Wait);
            Assert.Contains("B-CA-1", page.Markup);
        }

        [Fact]
        public async Task AddingAVehicleIdentifiesItByKbaAndStoresTheDataEntered()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            var managerId = await ManagerId(context);
            // Creates an invoice address carrying a cost-centre name; its id, read as a string, is
            // the option value picked in the cost-centre select later.
            var costCentre = (await (await Api(context).PostAsJsonAsync("api/companyaddress", new { companyId = 2, addressType = "Invoice", costCenterName = "Wien head office" })).Content.ReadFromJsonAsync<JsonObject>())["data"].ToString();

            var search = context.Render<AddVehicle>(parameters => parameters.AddCascadingValue(auth));
            // The search form holds two text boxes, KBA field 21 then field 22, plus the
            // registration date input.
            search.WaitForState(() => search.FindAll("input.k-textbox").Count == 2, Wait);
            Act(() => search.FindAll("input.k-textbox")[0].InputAsync(new ChangeEventArgs { Value = "0603" }));
            Act(() => search.FindAll("input.k-textbox")[1].InputAsync(new ChangeEventArgs { Value = "BJM" }));
            Act(() => search.Find("input#RegDate").ChangeAsync(new ChangeEventArgs { Value = "2021-03-15" }));
            Act(() => search.Find("form").SubmitAsync());
            // The KBA pair yields two candidate models, each with a select button; the first one
            // is taken.
            search.WaitForState(() => search.FindAll("button.select").Count == 2, Wait);
            Assert.Contains("Passat 1.5 TSI", search.Markup);
            Act(() => search.FindAll("button.select")[0].ClickAsync(new MouseEventArgs()));
            // Choosing a candidate only moves the NavigationManager URI, so the next page is
            // rendered by hand below.
            search.WaitForState(() => context.Services.GetRequiredService<NavigationManager>().Uri.EndsWith("/AddUpdateVehicleInformation"), Wait);

            var page = context.Render<AddUpdateVehicleInformation>(parameters => parameters.AddCascadingValue(auth));
            // The wait covers both the form and the loaded model name; the KBA field 21 value and
            // the registration date from the search come prefilled, as the next asserts check.
            page.WaitForState(() => page.FindAll("input#contractStartDate").Count == 1 && page.Markup.Contains("Golf 2.0 TDI"), Wait);
            Assert.Equal("0603", page.FindAll("input.k-textbox")[4].GetAttribute("value"));
            Assert.Equal("2021-03-15", page.Find("input#service-date").GetAttribute("value"));
            // Text boxes 0 to 3 take the VIN and the three plate parts; indexes here and for the
            // number inputs and selects follow the page's markup order and shift if fields are
            // added or moved.
            Act(() => page.FindAll("input.k-textbox")[0].InputAsync(new ChangeEventArgs { Value = "WVWZZZ1KZAW000001" }));
            // The plate parts m, ab and 1234 are stored joined and upper-cased as M-AB-1234, as
            // checked after saving.
            Act(() => page.FindAll("input.k-textbox")[1].InputAsync(new ChangeEventArgs { Value = "m" }));
            Act(() => page.FindAll("input.k-textbox")[2].InputAsync(new ChangeEventArgs { Value = "ab" }));
            Act(() => page.FindAll("input.k-textbox")[3].InputAsync(new ChangeEventArgs { Value = "1234" }));
            Act(() => page.Find("input#contractStartDate").ChangeAsync(new ChangeEventArgs { Value = "2026-01-01" }));
            Act(() => page.Find("input#contractEndDate").ChangeAsync(new ChangeEventArgs { Value = "2029-12-31" }));
            Act(() => page.FindAll("input[type=number]")[3].ChangeAsync(new ChangeEventArgs { Value = "90000" }));
            Act(() => page.FindAll("input[type=number]")[5].ChangeAsync(new ChangeEventArgs { Value = "12000" }));
            // Selects 6 and 7 choose a season and a size that the add link appends as a wheel-size
            // entry; the stored first entry's size of 17 is checked later.
            Act(() => page.FindAll("select")[4].ChangeAsync(new ChangeEventArgs { Value = "Summer" }));
            Act(() => page.FindAll("select")[6].ChangeAsync(new ChangeEventArgs { Value = "Winter" }));
            Act(() => page.FindAll("select")[7].ChangeAsync(new ChangeEventArgs { Value = "17" }));
            Act(() => page.Find("a[title='add']").ClickAsync(new MouseEventArgs()));
            // The owner select's options for the manager appear only after the manager list has
            // loaded, hence the wait before choosing the manager id.
            Act(() => page.Find("input[type=radio][value='Owned']").ChangeAsync(new ChangeEventArgs { Value = true }));
            Act(() => page.FindAll("select")[8].ChangeAsync(new ChangeEventArgs { Value = costCentre }));
            Act(() => page.FindAll("select")[9].ChangeAsync(new ChangeEventArgs { Value = "Owned" }));
            page.WaitForState(() => page.FindAll($"select option[value='{managerId}']").Count == 1, Wait);
            Act(() => page.FindAll("select")[10].ChangeAsync(new ChangeEventArgs { Value = managerId }));
            // A successful save navigates to the vehicles tab; the vehicle is then fetched by its
            // VIN and must be the only match.
            Act(() => page.Find("form").SubmitAsync());

            page.WaitForState(() => context.Services.GetRequiredService<NavigationManager>().Uri.EndsWith("/vehicles-tab"), Wait);
            var stored = (await Get(context, "api/companyvehicle?vin=WVWZZZ1KZAW000001")).AsArray().Single();
            Assert.Equal("M-AB-1234", (string)stored["licensePlateNumber"]);
            Assert.Equal(2, (int)stored["companyId"]);
            Assert.Equal(1, (int)stored["vehicleModelId"]);
            Assert.Equal(managerId, (string)stored["aspnetUserId"]);
            Assert.Equal(17, (int)stored["vehicleWheelSizes"][0]["wheelSize"]);
            // StartsWith allows the stored registration date to carry a time part after the date
            // entered in the search.
            Assert.StartsWith("2021-03-15", (string)stored["vehicleRegistrationDate"]);

            var list = context.Render<VehicleListTab>(parameters => parameters.AddCascadingValue(auth));
            // The saved vehicle also appears in a freshly rendered list with its plate and model
            // name.
            list.WaitForState(() => list.Markup.Contains("M-AB-1234") && list.Markup.Contains("Golf"), Wait);
        }

        /// <summary>
        /// A fully filled vehicle shared by the detail, document, booking and upload tests: two
        /// wheel sizes, Summer 17 and Winter 16, the plate W-AB-77 and an insurance name the detail
        /// test replaces; aspnetUserId may be null for a vehicle without an owner.
        /// </summary>
        private static object DetailedVehicle(int companyId, string aspnetUserId) => new
        {
            companyId, aspnetUserId, vin = "WBA000TEST", licensePlateNumber = "W-AB-77", kbaField21 = "0005", kbaField22 = "CKV",
            fuelType = "Diesel", vehicleManufactureId = 2, vehicleModelId = 3, vehicleModelVariantId = 3, contractStartDate = "2025-01-01T00:00:00",
            contractEndDate = "2028-01-01T00:00:00", totalMileageInContract = 60000, currentMilleage = 5000, tyreProfile = "Summer", costCenter = "Owned",
            costCenterId = 2, vehicleManageBy = "Owned", insuranceName = "Old insurance",
            vehicleWheelSizes = new[] { new { season = "Summer", wheelSize = 17 }, new { season = "Winter", wheelSize = 16 } },
        };

        [Fact]
        public async Task VehicleDetailsShowTheStoredVehicleAndSaveItsChanges()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            var managerId = await ManagerId(context);
            // Owned by the signed-in manager, so the owner select shows that manager as chosen.
            var id = await StoreVehicle(context, DetailedVehicle(2, managerId));

            var page = context.Render<VehicleDetailsTab>(parameters => parameters.Add(p => p.VehicleId, id.ToString()).AddCascadingValue(auth));

            // The stored VIN showing as an input value marks the vehicle as loaded; text box 3
            // then holds the plate's last part, 77.
            page.WaitForState(() => page.FindAll("input[value='WBA000TEST']").Count == 1, Wait);
            Assert.Equal("77", page.FindAll("input.k-textbox")[3].GetAttribute("value"));
            Act(() => page.Find("input[placeholder='insuranceName']").InputAsync(new ChangeEventArgs { Value = "New insurance" }));
            // Deletes the second wheel-size entry, Winter 16, leaving only Summer, as the stored
            // check at the end confirms.
            Act(() => page.FindAll("a[title='delete']")[1].ClickAsync(new MouseEventArgs()));
            var owner = page.FindAll("select").Last(); // owned by the manager signed in
            // The owner select's value is the manager id and its options include the manager's
            // name.
            Assert.Equal((managerId, true), (owner.GetAttribute("value"), owner.InnerHtml.Contains(">Felix Fixed</option>")));
            Act(() => page.Find("form").SubmitAsync());

            page.WaitForState(() => context.Services.GetRequiredService<NavigationManager>().Uri.EndsWith("/vehicles-tab"), Wait);
            var stored = await Get(context, $"api/companyvehicle/{id}");
            Assert.Equal("New insurance", (string)stored["insuranceName"]);
            Assert.Equal("Owned", (string)stored["vehicleManageBy"]);
            Assert.Equal("Summer", (string)stored["vehicleWheelSizes"].AsArray().Single()["season"]);
        }

        [Fact]
        public async Task AClientsCarIsOfferedTheClientsManagersAndEmployees()
        {
            var (context, auth) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _ = context;
            // An employee of client 3 under manager 3, whose new id the API returns as data.
            var employee = (await (await Api(context).PostAsJsonAsync("api/employee", new { companyId = 1, managerId = 3, firstName = "Carl", lastName = "Client" })).Content.ReadFromJsonAsync<JsonObject>())["data"].ToString();

            var page = context.Render<AddUpdateVehicleInformation>(parameters => parameters.AddCascadingValue(auth));
            page.WaitForState(() => page.FindAll("select option[value='Employee']").Count == 1, Wait);
            // The manage-by select is located by its Employee option instead of a fixed index, and
            // the client select is taken to be the one right after it.
            var manageBy = page.FindAll("select").ToList().FindIndex(s => s.QuerySelector("option[value='Employee']") != null);
            // For each manage-by kind, choosing it and client 3 must offer that person's id as an
            // option: the new employee for Employee and a given user id for Manager.
            foreach (var (kind, person) in new[] { ("Employee", employee), ("Manager", "0c1e4a7e-3b8f-4d21-9a6c-5f2b8e9d1a03") })
            {
                Act(() => page.FindAll("select")[manageBy].ChangeAsync(new ChangeEventArgs { Value = kind }));
                Act(() => page.FindAll("select")[manageBy + 1].ChangeAsync(new ChangeEventArgs { Value = "3" }));
                page.WaitForState(() => page.FindAll($"select option[value='{person}']").Count == 1, Wait);
            }
        }

        /// <summary>
        /// Renders the details page for a vehicle id and clicks a tab by index across more than one
        /// tab-strip markup; index 1 opens the tab with the file upload and index 2 the booking
        /// history in the tests below.
        /// </summary>
        private static IRenderedComponent<VehicleDetailsTab> DetailsTab(FleetTestContext context, Task<AuthenticationState> auth, int id, int tab)
        {
            var page = context.Render<VehicleDetailsTab>(parameters => parameters.Add(p => p.VehicleId, id.ToString()).AddCascadingValue(auth));
            Act(() => page.FindAll("ul.k-tabstrip-items button, .k-tabstrip-items button, button.k-link")[tab].ClickAsync(new MouseEventArgs()));
            return page;
        }

        [Fact]
        public async Task ADocumentUploadedIsListedServedAndDeleted()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            var id = await StoreVehicle(context, DetailedVehicle(2, null));

            var page = DetailsTab(context, auth, id, 1);
            page.WaitForState(() => page.FindAll("input[type=file]").Count == 1, Wait);
            // bUnit uploads plain text under a .pdf name, and the green button then sends it.
            page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("service report", "service.pdf"));
            Act(() => page.Find("button.btn-green").ClickAsync(new MouseEventArgs()));

            // One delete icon means one document is listed; its stored URL must serve back the
            // uploaded text.
            page.WaitForState(() => page.FindAll("button.fill-red-icon").Count == 1, Wait);
            var document = (await Get(context, $"api/vehicledocument?vehicleId={id}")).AsArray().Single();
            Assert.Equal("service report", await Api(context).GetStringAsync((string)document["documentUrl"]));

            Act(() => page.Find("button.fill-red-icon").ClickAsync(new MouseEventArgs()));
            // The delete icon opens a pop-up whose last button confirms; afterwards the API lists
            // no documents for the vehicle.
            Act(() => page.FindAll(".delete-pop button").Last().ClickAsync(new MouseEventArgs()));
            page.WaitForState(() => page.FindAll("button.fill-red-icon").Count == 0, Wait);
            Assert.Empty((await Get(context, $"api/vehicledocument?vehicleId={id}")).AsArray());
        }

        [Fact]
        public async Task BookingHistoryListsTheVehicleBookingsWithLinksToTheirDetails()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            var id = await StoreVehicle(context, DetailedVehicle(2, null));
            // The open booking as the program's booking pages make it: the car named as companyVehicleId.
            var open = (int)(await (await Api(context).PostAsJsonAsync("api/booking", new { companyVehicleId = id, aspnetUserId = await ManagerId(context),
                servicePriceMatrixDetails = new[] { new { priceMatrixId = 101 } } })).Content.ReadFromJsonAsync<JsonObject>())["data"]["id"];
            // The completed booking names the car as vehicleId and carries its own booking number,
            // driver, services and mileage, all of which its row shows.
            await Api(context).PostAsJsonAsync("api/booking", new { vehicleId = id, bookingNo = "BK-DONE", status = "Completed", withOutConcierge = true,
                employeeName = "Frieda Fahrer", services = "Oil change", mileageSelectedForBooking = 48000 });

            var page = DetailsTab(context, auth, id, 2);

            // The open booking's shown number is its id plus 3000, so id 5 shows as FB-3005.
            page.WaitForState(() => page.Markup.Contains($"FB-{3000 + open}") && page.Markup.Contains("BK-DONE"), Wait);
            var done = page.FindAll("tr").First(row => row.TextContent.Contains("BK-DONE")).TextContent; // its driver, services and mileage
            Assert.Contains("Frieda Fahrer", done);
            Assert.Contains("Oil change", done);
            Assert.Contains("48000", done);
            // The open booking links to its Active details, and exactly one link leads to an
            // Archive view.
            Assert.NotNull(page.Find($"a[href='/booking-details/{open}/Active']"));
            Assert.Single(page.FindAll("a[href$='/Archive']"));
        }

        [Fact]
        public async Task ImportedSpreadsheetRowsBecomeClientVehiclesAndTheImportIsListed()
        {
            var (context, auth) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _ = context;
            // MiniExcel writes three rows, the third without a plate; ToArray copies the whole
            // stream whatever its position, so no rewind is needed before the upload.
            var sheet = new MemoryStream();
            MiniExcelLibs.MiniExcel.SaveAs(sheet, new[]
            {
                new Dictionary<string, object> { ["LicensePlateNumber"] = "B-IM-1", ["Vin"] = "VIN-IM-1" },
                new Dictionary<string, object> { ["LicensePlateNumber"] = "B-IM-2", ["Vin"] = "VIN-IM-2" },
                new Dictionary<string, object> { ["LicensePlateNumber"] = null, ["Vin"] = "VIN-IM-3" },
            });

            // The import page takes the company id as a parameter and loads the client companies
            // after rendering, hence the wait for option 3.
            var page = context.Render<ImportUserVehicle>(parameters => parameters.Add(p => p.CompanyId, 1).AddCascadingValue(auth));
            page.WaitForState(() => page.FindAll("select option[value='3']").Count == 1, Wait);
            Act(() => page.Find("select").ChangeAsync(new ChangeEventArgs { Value = "3" }));
            page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(sheet.ToArray(), "fleet.xlsx"));
            Act(() => page.Find("form").SubmitAsync());

            // The link to the original file appears once the import is stored; its record counts
            // all three rows and one issue.
            page.WaitForState(() => page.FindAll("a[title='DownloadOriginalFile']").Count == 1, Wait);
            var import = (await Get(context, "api/importuservehicle?clientId=3")).AsArray().Single();
            Assert.Equal(3, (int)import["totalRecords"]);
            Assert.Equal(1, (int)import["issueFound"]);
            Assert.NotNull(page.Find($"a[href='{(string)import["excelUrl"]}']"));
            // Only the two rows with plates became vehicles of client 3, in sheet order.
            Assert.Equal(new[] { "B-IM-1", "B-IM-2" }, (await Get(context, "api/companyvehicle?companyId=3")).AsArray().Select(v => (string)v["licensePlateNumber"]));
        }

        [Fact]
        public async Task MyVehiclesListsTheManagersOwnVehiclesAndOpensOne()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;
            // One vehicle owned by the manager, one by another user id and one with no owner, then
            // ten more owned by the manager, eleven owned in all.
            var mine = await StoreVehicle(context, new { companyId = 2, aspnetUserId = await ManagerId(context), licensePlateNumber = "W-MY-1" });
            await StoreVehicle(context, new { companyId = 2, aspnetUserId = "someone-else", licensePlateNumber = "W-NOT-2" });
            await StoreVehicle(context, new { companyId = 2, licensePlateNumber = "W-NONE-3" });
            for (var i = 1; i <= 10; i++)
                await StoreVehicle(context, new { companyId = 2, aspnetUserId = await ManagerId(context), licensePlateNumber = $"W-MP-{i:00}" });

            var page = context.Render<MyVehicle>(parameters => parameters.AddCascadingValue(auth));

            page.WaitForState(() => page.Markup.Contains("W-MY-1"), Wait);
            Assert.DoesNotContain("W-NOT-2", page.Markup);
            Assert.DoesNotContain("W-NONE-3", page.Markup);
            // The row's bordered button navigates to the details route for that vehicle id.
            Act(() => page.FindAll("tr").First(row => row.TextContent.Contains("W-MY-1")).QuerySelector("button.btn-border").ClickAsync(new MouseEventArgs()));
            Assert.EndsWith($"/vehicledetailstab/{mine}/vehicles-tab", context.Services.GetRequiredService<NavigationManager>().Uri);

            // Ten rows on the first page and one on the second: with eleven own vehicles and ten
            // per page, the test expects W-MP-10 alone on page 2.
            Assert.Equal(10, page.FindAll("tbody tr").Count);
            Act(() => page.Find("button[title='Page 2']").ClickAsync(new MouseEventArgs()));
            page.WaitForState(() => page.FindAll("tbody tr").Count == 1, Wait);
            Assert.Contains("W-MP-10", page.Find("tbody").TextContent);
        }

        /// <summary>
        /// Runs once per manager type; only the dynamic manager, who picks a client company, gets a
        /// CompanyId requirement on the save form.
        /// </summary>
        [Theory]
        [InlineData(FleetTestContext.FixedManager, 2, false)]
        [InlineData(FleetTestContext.DynamicManager, 1, true)]
        public async Task RequiredFieldsAreRefusedOnSearchAndSave(string manager, int companyId, bool clientAsked)
        {
            var (context, auth) = await SignedIn(manager, companyId);
            using var _ = context;
            // Counts the stored vehicles first so the last assert can show that neither refused
            // submit stored anything.
            var stored = (await Get(context, "api/companyvehicle")).AsArray().Count;

            var search = context.Render<AddVehicle>(parameters => parameters.AddCascadingValue(auth));
            search.WaitForState(() => search.FindAll("form").Count == 1, Wait);
            // An empty search form is refused with a required-field message and offers no
            // candidates.
            Act(() => search.Find("form").SubmitAsync());
            Assert.Contains("The KbaField21 field is required.", search.Markup);
            Assert.Empty(search.FindAll("button.select"));

            var page = context.Render<AddUpdateVehicleInformation>(parameters => parameters.AddCascadingValue(auth));
            page.WaitForState(() => page.FindAll("input#contractStartDate").Count == 1, Wait);
            Act(() => page.Find("form").SubmitAsync());
            Assert.Contains("The Vin field is required.", page.Markup);
            Assert.Contains("The CostCenterId field is required.", page.Markup);
            Assert.Equal(clientAsked, page.Markup.Contains("The CompanyId field is required."));
            Assert.Equal(stored, (await Get(context, "api/companyvehicle")).AsArray().Count);
        }

        [Fact]
        public async Task AnUnknownKbaNumberFindsNoVehicle()
        {
            var (context, auth) = await SignedIn(FleetTestContext.FixedManager, 2);
            using var _ = context;

            var search = context.Render<AddVehicle>(parameters => parameters.AddCascadingValue(auth));
            search.WaitForState(() => search.FindAll("input.k-textbox").Count == 2, Wait);
            Act(() => search.FindAll("input.k-textbox")[0].InputAsync(new ChangeEventArgs { Value = "9999" }));
            Act(() => search.FindAll("input.k-textbox")[1].InputAsync(new ChangeEventArgs { Value = "ZZZ" }));
            // The date is formatted as the date input expects; the KBA pair is unknown, so the
            // not-found message with its contact text appears and no candidate is offered.
            Act(() => search.Find("input#RegDate").ChangeAsync(new ChangeEventArgs { Value = DateTime.Today.ToString("yyyy-MM-dd") }));
            Act(() => search.Find("form").SubmitAsync());

            search.WaitForState(() => search.Markup.Contains("VehicleNotFoundMsg") && search.Markup.Contains("hotline@fleet.test"), Wait);
            Assert.Empty(search.FindAll("button.select"));

            // Known by its KBA numbers, but the vehicle data for its natcode carries none.
            await Api(context).PostAsJsonAsync("api/caridentification", new { hsn = "9999", tsn = "NUL", natCode = "N999", make = "Volkswagen", type = "Polo 1.0 TSI" });
            // The vehicle-detail record is keyed by the natcode; with the KBA pair now registered,
            // searching again with NUL finds one candidate.
            await Api(context).PostAsJsonAsync("api/vehicledetail", new { id = "N999", vehicleModelId = 1 });
            Act(() => search.FindAll("input.k-textbox")[1].InputAsync(new ChangeEventArgs { Value = "NUL" }));
            Act(() => search.Find("form").SubmitAsync());
            search.WaitForState(() => search.FindAll("button.select").Count == 1, Wait);
            Act(() => search.Find("button.select").ClickAsync(new MouseEventArgs()));
            // Choosing that candidate shows the second message block instead of navigating, and
            // the first block stays displayed as well.
            search.WaitForState(() => search.FindAll("div.relative")[1].GetAttribute("style") == "display:block", Wait);
            Assert.Contains("NatcodeNullMsg1", search.FindAll("div.relative")[1].TextContent);
            Assert.DoesNotContain("AddUpdateVehicleInformation", context.Services.GetRequiredService<NavigationManager>().Uri);
            Assert.Equal("display:block", search.FindAll("div.relative")[0].GetAttribute("style"));
        }

        [Fact]
        public async Task FailedUploadsShowTheirMessageAndStoreNothing()
        {
            var (context, auth) = await SignedIn(FleetTestContext.DynamicManager, 1);
            using var _ = context;
            // Rendered before anything else so that both refusals below show their messages in it.
            var notifications = Notifications(context);
            // A vehicle of client company 3, which the dynamic manager can open.
            var id = await StoreVehicle(context, DetailedVehicle(3, null));

            var page = DetailsTab(context, auth, id, 1);
            page.WaitForState(() => page.FindAll("input[type=file]").Count == 1, Wait);
            // A file with an .exe name is refused by its type, and no document is stored.
            page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("MZ", "tool.exe"));
            Act(() => page.Find("button.btn-green").ClickAsync(new MouseEventArgs()));
            notifications.WaitForState(() => notifications.Markup.Contains("OnlydocxJpgPngPdfExcelFormatAllowed"), Wait);
            Assert.Empty((await Get(context, $"api/vehicledocument?vehicleId={id}")).AsArray());

            var import = context.Render<ImportUserVehicle>(parameters => parameters.Add(p => p.CompanyId, 1).AddCascadingValue(auth));
            import.WaitForState(() => import.FindAll("select option[value='3']").Count == 1, Wait);
            Act(() => import.Find("select").ChangeAsync(new ChangeEventArgs { Value = "3" }));
            import.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("not a spreadsheet", "fleet.xlsx"));
            // Content that is not a spreadsheet under an .xlsx name is refused when read, and no
            // import record is kept for client 3.
            Act(() => import.Find("form").SubmitAsync());
            notifications.WaitForState(() => notifications.Markup.Contains("not a readable .xlsx spreadsheet"), Wait);
            Assert.Empty((await Get(context, "api/importuservehicle?clientId=3")).AsArray());
        }
    }
}
