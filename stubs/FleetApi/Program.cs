// A stand-in for the car-service booking platform's back end, which cannot be had.
// A generic in-memory JSON store under /api/ (a collection per resource path), answers wrapped the way
// the client's Result / PaginatedResult read them, plus the few routes whose answer is shaped from
// stored data: sign-in, the dashboard, file upload/download and the client's log sink.
using System.Buffers.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using FleetApi;
using Microsoft.AspNetCore.StaticFiles;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Services.AddCors(o => o.AddDefaultPolicy(p => p.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod()));

var store = new Store();
var seedFile = Path.Combine(AppContext.BaseDirectory, "seed.json");
if (!File.Exists(seedFile)) seedFile = Path.Combine(builder.Environment.ContentRootPath, "seed.json");
store.LoadSeed(seedFile);
builder.Services.AddSingleton(store);

var app = builder.Build();
// Links built as base address + "/" + route (the vehicle export) arrive with a doubled slash.
app.Use((context, next) =>
{
    if (context.Request.Path.Value?.StartsWith("//") == true) context.Request.Path = context.Request.Path.Value[1..];
    return next();
});
app.UseRouting();
app.UseCors();

// ---- Envelope ------------------------------------------------------------------------------------

var jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

IResult Answer(JsonObject body, int status = 200) =>
    Results.Content(body.ToJsonString(jsonOptions), "application/json", Encoding.UTF8, status);

IResult Ok(JsonNode data) =>
    Answer(new JsonObject { ["succeeded"] = true, ["messages"] = new JsonArray(), ["data"] = data });

IResult Fail(string message, int status = 200) =>
    Answer(new JsonObject { ["succeeded"] = false, ["messages"] = new JsonArray(message), ["data"] = null }, status);

static async Task<JsonNode> ReadBody(HttpRequest request)
{
    try { return Store.Normalise(await JsonNode.ParseAsync(request.Body)); }
    catch (JsonException) { return null; }
}

// ---- Special routes ----------------------------------------------------------------------------

const string Secret = "fleet-api-stand-in-signing-secret-0123456789";

static string Jwt(JsonObject claims)
{
    static string B64(byte[] bytes) => Base64Url.EncodeToString(bytes);
    var unsigned = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + B64(Encoding.UTF8.GetBytes(claims.ToJsonString()));
    using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Secret));
    return unsigned + "." + B64(hmac.ComputeHash(Encoding.UTF8.GetBytes(unsigned)));
}

static bool SameText(JsonNode a, JsonNode b) =>
    a != null && b != null && string.Equals(Store.Text(a), Store.Text(b), StringComparison.OrdinalIgnoreCase);

app.MapPost("/api/identity/login", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    JsonObject user;
    JsonObject company;
    lock (store.Gate)
    {
        user = store.Items("users").FirstOrDefault(u => SameText(u["email"], body["email"])
            && Store.Text(u["password"]) == Store.Text(body["password"]))?.DeepClone().AsObject();
        company = user == null ? null : store.Items("company").FirstOrDefault(c => SameText(c["id"], user["companyId"]));
    }
    if (user == null) return Fail("Invalid e-mail or password.");
    var claims = new JsonObject
    {
        ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier"] = Store.Text(user["id"]),
        ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname"] = Store.Text(user["firstName"]),
        ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name"] = $"{Store.Text(user["firstName"])} {Store.Text(user["lastName"])}",
        ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress"] = Store.Text(user["email"]),
        ["http://schemas.microsoft.com/ws/2008/06/identity/claims/role"] = Store.Text(user["role"]),
        ["CompanyPricingModel"] = Store.Text(company?["pricingModel"]),
        ["CompanyId"] = Store.Text(user["companyId"]),
        ["Permission"] = user["permission"]?.DeepClone(),
        ["exp"] = DateTimeOffset.UtcNow.AddHours(8).ToUnixTimeSeconds(),
    };
    return Ok(new JsonObject
    {
        ["isAuthenticated"] = true,
        ["token"] = Jwt(claims),
        ["email"] = user["email"]?.DeepClone(),
        ["firstName"] = user["firstName"]?.DeepClone(),
        ["lastName"] = user["lastName"]?.DeepClone(),
        ["aspNetUserId"] = user["id"]?.DeepClone(),
    });
});

app.MapGet("/api/booking/dashboard/{aspNetUserId}", (string aspNetUserId) =>
{
    lock (store.Gate)
    {
        var user = store.Find("users", aspNetUserId);
        if (user == null) return Fail("Not found");
        var companyId = user["companyId"];
        var company = store.Items("company").FirstOrDefault(c => SameText(c["id"], companyId));
        return Ok(new JsonObject
        {
            ["companyId"] = companyId?.DeepClone(),
            ["compnyLogoUrl"] = company?["logoUrl"]?.DeepClone(),
            ["generateSingleInvoice"] = company?["generateSingleInvoice"]?.DeepClone() ?? false,
            ["isClientManager"] = user["isClientManager"]?.DeepClone() ?? false,
            ["totalEmployees"] = store.Items("employee").Count(e => SameText(e["companyId"], companyId)),
            ["totalVehicles"] = ManagerVehicles(aspNetUserId).Count,
            // This month's bookings of the company and its clients, with tax (not in the cart, not cancelled).
            ["monthlySpndings"] = OfCompany("booking", new QueryCollection(new Dictionary<string, Microsoft.Extensions.Primitives.StringValues> { ["companyId"] = Store.Text(companyId) }))
                .Where(b => Prop(b, "status") is not ("InCart" or "Cancelled") && Day(b["bookingDate"]) is { } d && d.Year == DateTime.Today.Year && d.Month == DateTime.Today.Month)
                .Sum(b => decimal.TryParse(Prop(b, "totalPriceWithTax"), CultureInfo.InvariantCulture, out var p) ? p : 0),
        });
    }
});

app.MapPost("/api/blob/upload", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    if (body["files"] is JsonArray files) // several files: each kept, their addresses answered
    {
        var urls = new JsonArray();
        foreach (var file in files.OfType<JsonObject>())
        {
            var fileId = Guid.NewGuid();
            lock (store.Gate) store.Files[fileId] = Convert.FromBase64String(Store.Text(file["fileData"]) ?? "");
            urls.Add($"{request.Scheme}://{request.Host}/blob/{fileId}/{Uri.EscapeDataString(Store.Text(file["fileName"]) ?? "file")}");
        }
        return Ok(new JsonObject { ["uploadedFiles"] = urls });
    }
    byte[] bytes;
    try { bytes = Convert.FromBase64String(Store.Text(body["fileData"]) ?? ""); }
    catch (FormatException) { return Fail("fileData must be base64.", 400); }
    var id = Guid.NewGuid();
    lock (store.Gate) store.Files[id] = bytes;
    var fileName = Store.Text(body["fileName"]);
    if (string.IsNullOrWhiteSpace(fileName)) fileName = "file";
    var url = $"{request.Scheme}://{request.Host}/blob/{id}/{Uri.EscapeDataString(fileName)}";
    body.Remove("fileData");
    body["filePath"] = url;
    body["imageUrl"] = url;
    return Ok(body);
});

app.MapGet("/blob/{id:guid}/{fileName}", (Guid id, string fileName) =>
{
    byte[] bytes;
    lock (store.Gate) store.Files.TryGetValue(id, out bytes);
    if (bytes == null) return Results.NotFound();
    if (!new FileExtensionContentTypeProvider().TryGetContentType(fileName, out var contentType)) contentType = "application/octet-stream";
    return Results.File(bytes, contentType, enableRangeProcessing: false);
});

app.MapPost("/api/logs", () => Ok(true));

// Bookings list: the manager's company's bookings in the chosen tab, then the grid's filters, paged.
static bool Archived(JsonObject b) => Store.Text(b["status"]) is "Completed" or "Cancelled";
app.MapGet("/api/booking/fleetmanager", (HttpRequest request) =>
{
    var q = request.Query;
    lock (store.Gate)
    {
        var companyId = store.Find("users", Query(q, "managerAspnetUserId"))?["companyId"];
        var rows = store.Items("booking").Where(b => SameText(b["companyId"], companyId)).Where(b => Query(q, "bookingType") switch
        {
            "Archive" => Archived(b),
            "All" => true,
            "ToDo" => !Archived(b) && !string.IsNullOrEmpty(Store.Text(b["approvalType"])),
            "PendingApprovals" => Store.Text(b["status"]) == "Pending Approval",
            "InProgressBookings" => Store.Text(b["status"]) == "In Progress",
            "InCart" => Store.Text(b["status"]) == "InCart",
            _ => !Archived(b) && Store.Text(b["status"]) != "InCart",
        });
        foreach (var (name, field) in new[] { ("bookingNumber", "bookingNo"), ("carPlaateNumber", "licensePlateNumber"), ("employeeName", "employeeName"), ("clientId", "clientId") })
            if (Query(q, name) is { Length: > 0 } wanted) rows = rows.Where(b => string.Equals(Store.Text(b[field]), wanted, StringComparison.OrdinalIgnoreCase));
        // Replacement mobility: bookings with (or without) a replacement car, or whose replacement car has the plate.
        var plate = Query(q, "rmLicencePlate");
        var replaced = store.Items("replacementmobility").Where(m => plate == "" || string.Equals(Prop(m, "carPlateNumber"), plate, StringComparison.OrdinalIgnoreCase))
            .Select(m => Prop(m, "bookingId")).ToHashSet();
        if (bool.TryParse(Query(q, "rmAvailability"), out var available)) rows = rows.Where(b => replaced.Contains(Prop(b, "id")) == available);
        if (plate != "") rows = rows.Where(b => replaced.Contains(Prop(b, "id")));
        if (DateTime.TryParse(Query(q, "bookingDate"), CultureInfo.InvariantCulture, out var day))
            rows = rows.Where(b => DateTime.TryParse(Store.Text(b["bookingDate"]), CultureInfo.InvariantCulture, out var d) && d.Date == day.Date);
        return Page(rows.Select(Shaped), q);
    }
});

// Approving to-dos: each booking named leaves the to-do list as confirmed.
app.MapPost("/api/booking/approve", async (HttpRequest request) =>
{
    var list = (await ReadBody(request))?["toDoBookingList"] as JsonArray;
    lock (store.Gate)
        foreach (var item in list ?? new JsonArray())
            if (store.Find("booking", Store.Text(item?["bookingId"])) is { } booking && item?["isApproved"]?.GetValue<bool>() == true)
            {
                booking["status"] = "Confirmed";
                booking["approvalType"] = null;
            }
    return list == null ? Fail("No bookings to approve.", 400) : Ok(true);
});

// Approving by package: each additional work named keeps its approval or rejection and the reason, and the booking's totals count the approved work.
app.MapPost("/api/booking/approvebypackage", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
        foreach (var item in body["additionalServiceApprovalRejection"] as JsonArray ?? new JsonArray())
            if (store.Find("bookingadditionalservice", Store.Text(item?["id"])) is { } work)
            {
                work["isApproved"] = item["isApproved"]?.DeepClone();
                work["approveRejectComment"] = item["approveRejectComment"]?.DeepClone();
                if (store.Find("booking", Prop(work, "bookingId")) is { } priced) Total(priced);
            }
    lock (store.Gate)
        Decide(Store.Text(body["bookingId"]), "serviceDetails", "bookingServiceDetails", "bookingServiceId", body["priceMatrixDynamicServiceApprovalRejectionApprovalRejections"] as JsonArray);
    // Its services all decided, a booking pending approval is confirmed.
    lock (store.Gate)
        if (store.Find("booking", Store.Text(body["bookingId"])) is { } booking && Prop(booking, "status") == "Pending Approval"
            && store.Find("booking/servicesummary", Prop(booking, "id"))?["serviceDetails"]?["isServiceApprovalPending"]?.GetValue<bool>() == false)
        {
            booking["status"] = "Confirmed";
            booking["statusCode"] = "BookingConfirmed";
            booking["approvalType"] = null;
        }
    return Ok(true);
});

// A booking's service summary: its services (by package) or its recommended work approved or rejected, with the reason;
// once all are decided, none is pending.
void Decide(string bookingId, string part, string list, string key, JsonArray decisions)
{
    var items = store.Find("booking/servicesummary", bookingId)?[part]?[list] as JsonArray;
    foreach (var decision in decisions ?? new JsonArray())
        if (items?.FirstOrDefault(i => SameText(i?[key], decision?["id"])) is JsonObject item)
        {
            item["isApproved"] = decision["isApproved"]?.DeepClone();
            item["approveRejectComment"] = decision["approveRejectComment"]?.DeepClone();
            item["disableApproveRejectButton"] = true;
        }
    if (items != null && items.All(i => i?["disableApproveRejectButton"]?.GetValue<bool>() == true))
        store.Find("booking/servicesummary", bookingId)[part]["isServiceApprovalPending"] = false;
}

app.MapPost("/api/bookingrecommendation/approve", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
    {
        Decide(Store.Text(body["bookingId"]), "companyPendingAdditionalWorkDetails", "additionalWorkItemDetails", "id", body["bookingRecommendationItems"] as JsonArray);
        if (store.Find("booking", Store.Text(body["bookingId"])) is { } booking) Total(booking);
    }
    return Ok(true);
});

// A booking's tyre hotel address: the one last stored for it.
app.MapGet("/api/bookingwheelhoteladdress/booking/{bookingId}", (string bookingId) =>
{
    lock (store.Gate)
        return store.Items("bookingwheelhoteladdress").LastOrDefault(a => Prop(a, "bookingId") == bookingId) is { } address ? Ok(address.DeepClone()) : Fail("Not found");
});

// A booking as read, with what its values name: the display texts of its tyre profile and wheel location, its pick-up and delivery addresses, its authorized users.
JsonObject Shaped(JsonObject booking)
{
    var row = booking.DeepClone().AsObject();
    row["servicePriceMatrixDetails"] ??= new JsonArray();
    row["authorizedUser"] = new JsonArray(store.Items("bookingauthorizeduser").Where(u => Prop(u, "bookingId") == Prop(row, "id")).Select(u => u.DeepClone()).ToArray());
    string Display(string key, string value) => Prop(store.Items("metadata").FirstOrDefault(m => Prop(m, "keyName") == key && Prop(m, "value") == value), "displayText");
    if (Display("TyreProfile", Prop(row, "tyreProfile")) is { } tyre) row["displayTyreProfile"] = tyre;
    if (Display("WheelLocation", Prop(row, "wheelLocationType")) is { } location) row["displayWheelLocationType"] = location;
    foreach (var (part, key) in new[] { ("pickupAddress", "pickupAddressId"), ("dropAddress", "deliveryAddressId") })
        if (BookingAddress(booking, Prop(row, key)) is { } address) row[part] = address.DeepClone();
    if (store.Items("bookingwheelhoteladdress").LastOrDefault(a => Prop(a, "bookingId") == Prop(row, "id")) is { } hotel)
    {
        row["displayWheelHotelAddress"] = $"{Prop(hotel, "businessName")}, {Prop(hotel, "street")} {Prop(hotel, "house")}, {Prop(hotel, "postCode")} {Prop(hotel, "city")}";
        row["storageNumber"] = Prop(hotel, "storageNumber");
    }
    return row;
}

app.MapGet("/api/booking/{id:int}", (int id) =>
{
    lock (store.Gate)
        return store.Find("booking", id.ToString()) is { } booking ? Ok(Shaped(booking)) : Fail("Not found");
});

// The services a booking can be changed to, with their prices: those its booking flow offers (a Fixed booking's flow the
// services of category 0, the Dynamic flow's the others); the ones chosen replace the booking's services, priced again.
app.MapGet("/api/booking/bookedservice", (HttpRequest r) =>
{
    lock (store.Gate)
    {
        var isFixed = Prop(store.Find("booking", Query(r.Query, "bookingId")), "pricingModel") == "Fixed";
        return Page(store.Items("service").Where(s => s["price"] != null && (Prop(s, "categoryId") == "0") == isFixed).Select(s => new JsonObject
        {
            ["id"] = s["id"]?.DeepClone(), ["serviceId"] = s["serviceId"]?.DeepClone(), ["serviceName"] = s["serviceName"]?.DeepClone(),
            ["price"] = s["price"]?.DeepClone(), ["isTyreChangeService"] = Prop(s, "subComponentName") == "Tyres",
        }), r.Query);
    }
});

app.MapPost("/api/booking/bookedservice", async (HttpRequest request) =>
{
    var body = await ReadBody(request);
    lock (store.Gate)
    {
        if (store.Find("booking", Store.Text(body?["bookingId"])) is not { } booking) return Fail("Booking not found.");
        if (body["servicePriceMatrixDetails"] is not JsonArray { Count: > 0 } services) return Fail("Choose at least one service.");
        booking["servicePriceMatrixDetails"] = services.DeepClone();
        PriceBooking(booking);
        return Ok(booking["id"]?.DeepClone());
    }
});


// Leasing return: approving it for smart repair puts the booking in progress; returning it to the leasor completes it.
app.MapPost("/api/bookingleasingreturn/{action:regex(^(smartrepair|returntoleasor)$)}", async (string action, HttpRequest request) =>
{
    var id = Store.Text((await ReadBody(request))?["bookingId"]);
    lock (store.Gate)
    {
        if (store.Find("booking", id) is not { } booking) return Fail("Booking not found.");
        booking["status"] = action == "smartrepair" ? "In Progress" : "Completed";
        return Ok(booking["id"]?.DeepClone());
    }
});

// Shared booking links of a company and of its clients, shared within the date window when one is given, a page at a time.
app.MapGet("/api/sharedbookinglink/bydate", (HttpRequest request) =>
{
    var q = request.Query;
    DateTime? Day(string name) => DateTime.TryParse(Query(q, name), CultureInfo.InvariantCulture, out var d) ? d.Date : null;
    var (from, to) = (Day("fromDate"), Day("toDate"));
    lock (store.Gate)
    {
        var rows = OfCompany("sharedbookinglink", q).Where(l => (from == null || to == null
            || DateTime.TryParse(Store.Text(l["linkSharedDate"]), CultureInfo.InvariantCulture, out var d) && d.Date >= from && d.Date <= to)).ToList();
        return Page(rows, q);
    }
});

// A booking link sent to an authorized user or a garage is kept as a shared link of the car's company, open for a week,
// naming the manager who sent it (the body's, else the signed-in one) and, for a client's car, the client.
foreach (var (route, sharedWith, name) in new[] { ("booking/sendlink", "Auth User", "userName"), ("garage/sendbookinglink", "Garage", "garageName") })
    app.MapPost("/api/" + route, async (HttpRequest request) =>
    {
        var body = (await ReadBody(request))?.AsObject();
        lock (store.Gate)
        {
            var vehicle = store.Items("companyvehicle").FirstOrDefault(v => Prop(v, "licensePlateNumber") == Prop(body, "licensePlateNumber"));
            var company = store.Find("company", Prop(vehicle, "companyId"));
            return Ok(store.Add("sharedbookinglink", new JsonObject
            {
                ["companyId"] = vehicle?["companyId"]?.DeepClone(), ["licensePlateNumber"] = Prop(body, "licensePlateNumber"),
                ["managerName"] = FullName(Person(body?["aspNetUserId"] ?? Claim(request, "nameidentifier"))), ["clientName"] = company?["parentCompanyId"] == null ? null : Prop(company, "companyName"),
                ["linkSharedUser"] = sharedWith, ["linkSharedUserName"] = Prop(body, name), ["linkSharedOnEmail"] = Prop(body, "email"),
                ["linkSharedDate"] = DateTime.Now.ToString("s"), ["linkExpiryDate"] = DateTime.Now.AddDays(7).ToString("s"),
                ["linkStatus"] = "Shared", ["dbLinkStatus"] = "Shared",
            }));
        }
    });

// ---- Dashboard reports: rows selected from the stored vehicles and employees of the manager's company ----

const int ReportDays = 90; // the window ahead in which a contract end, a service or a licence check counts as upcoming

DateTime? Day(JsonNode node) =>
    DateTime.TryParse(Store.Text(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.Date : null;

string Prop(JsonObject o, string name) => o == null ? null : Store.Text(Store.Prop(o, name));

bool Matches(string text, IQueryCollection q, string name) =>
    string.IsNullOrWhiteSpace(Query(q, name)) || (text ?? "").Contains(Query(q, name).Trim(), StringComparison.OrdinalIgnoreCase);

// The rows of the asked company (CompanyId), else of the manager's, and of its clients; a client (ClientId) narrows them to its own.
IEnumerable<JsonObject> OfCompany(string collection, IQueryCollection q)
{
    var company = Query(q, "companyId") is { Length: > 0 } c && c != "0" ? c : Prop(store.Find("users", Query(q, "managerAspNetUserId")), "companyId");
    return store.Items(collection).Where(i => Owner(i) is var owner && (owner == company || Prop(store.Find("company", owner), "parentCompanyId") == company)
        && (string.IsNullOrEmpty(Query(q, "clientId")) || owner == Query(q, "clientId")));
}

// A row's company: an employee's is its manager's (a client's manager for a client's employee), else the row's own.
string Owner(JsonObject row) => Prop(store.Find("manager", Prop(row, "managerId")), "companyId") ?? Prop(row, "companyId");

// A report row: the vehicle and its driver (or the employee and the vehicle assigned), plus the report's own columns.
JsonObject Row(JsonObject vehicle, JsonObject employee, JsonObject row)
{
    var id = (vehicle ?? employee)["id"]?.DeepClone();
    employee ??= Driver(vehicle);
    vehicle ??= DrivenBy(employee);
    var client = Owner(vehicle ?? employee);
    row["id"] = id;
    row["vehicleId"] = vehicle?["id"]?.DeepClone();
    row["aspnetUserId"] = employee == null ? Prop(vehicle, "aspnetUserId") : Prop(employee, "aspnetUserId") ?? Prop(employee, "id");
    row["name"] = employee == null ? null : $"{Prop(employee, "firstName")} {Prop(employee, "lastName")}".Trim();
    row["licensePlateNumber"] = Prop(vehicle, "licensePlateNumber");
    row["model"] = Model(vehicle);
    row["variant"] = Name("vehiclemodelvariant", vehicle?["vehicleModelVariantId"], "variantName") ?? Prop(vehicle, "variant");
    row["clientName"] = client == null ? null : Prop(store.Find("company", client), "companyName");
    return row;
}

// An employee by its AspNetUser id (by its id where it has none).
JsonObject Employee(string aspNetUserId) =>
    store.Items("employee").FirstOrDefault(e => aspNetUserId != null && (Prop(e, "aspnetUserId") ?? Prop(e, "id")) == aspNetUserId);

// A car's driver: the employee whose AspNetUser id the car names, else that manager (a car managed by a manager, or owned).
JsonObject Driver(JsonObject vehicle) => Prop(vehicle, "aspnetUserId") is { } user ? Employee(user) ?? store.Find("manager", user) : null;

// The vehicle whose driver is this employee.
JsonObject DrivenBy(JsonObject employee) =>
    store.Items("companyvehicle").FirstOrDefault(v => employee != null && Prop(v, "aspnetUserId") == (Prop(employee, "aspnetUserId") ?? Prop(employee, "id")));

// One page of the rows, as the client's PaginatedResult reads it (PageNumber from 1; no PageSize: all).
IResult Page(IEnumerable<JsonObject> rows, IQueryCollection query)
{
    var all = rows.ToList();
    var number = int.TryParse(Query(query, "pageNumber"), out var n) && n > 0 ? n : 1;
    var size = int.TryParse(Query(query, "pageSize"), out var s) && s > 0 ? s : Math.Max(all.Count, 1);
    return Answer(new JsonObject
    {
        ["succeeded"] = true,
        ["messages"] = new JsonArray(),
        ["data"] = new JsonArray(all.Skip((number - 1) * size).Take(size).Select(row => row.DeepClone()).ToArray()),
        ["currentPage"] = number,
        ["totalPages"] = (all.Count + size - 1) / size,
        ["totalCount"] = all.Count,
        ["pageSize"] = size,
    });
}

// A service falls due a number of years after it was last done.
var reminderServices = new (string Code, string Name, string Last, int Years)[] { ("UVV", "UVV", "lastUvvDate", 1), ("MOT", "HU/AU", "lastMOTDate", 2), ("Inspection", "Inspection", "lastInspectionDate", 1) };

IEnumerable<JsonObject> ServiceReminders(IQueryCollection q) =>
    from vehicle in OfCompany("companyvehicle", q)
    from service in reminderServices
    let last = Day(Store.Prop(vehicle, service.Last))
    where last != null && last.Value.AddYears(service.Years) <= DateTime.Today.AddDays(ReportDays)
        && (string.IsNullOrEmpty(Query(q, "serviceCode")) || Query(q, "serviceCode") == service.Code)
        && Matches(Prop(vehicle, "licensePlateNumber"), q, "carPlaateNumber")
    orderby last.Value.AddYears(service.Years)
    select Row(vehicle, null, new JsonObject
    {
        ["serviceName"] = service.Name,
        ["firstRegistrationDate"] = Prop(vehicle, "vehicleRegistrationDate"),
        ["lastServiceDate"] = last.Value.ToString("yyyy-MM-dd"),
        ["dueDate"] = last.Value.AddYears(service.Years).ToString("yyyy-MM-dd"),
        ["lastServiceMileage"] = service.Code == "Inspection" ? Store.Prop(vehicle, "lastInspectionMileage")?.DeepClone() : null,
    });

app.MapGet("/api/companyvehicle/upcomingservicereminder", (HttpRequest r) => { lock (store.Gate) return Page(ServiceReminders(r.Query), r.Query); });
app.MapGet("/api/companyvehicle/upcominginspection", (HttpRequest r) =>
{
    lock (store.Gate) return Page(ServiceReminders(r.Query).Where(row => Prop(row, "serviceName") == "Inspection"), r.Query);
});

app.MapGet("/api/companyvehicle/contractexpiry", (HttpRequest r) =>
{
    lock (store.Gate)
        return Page(
            from vehicle in OfCompany("companyvehicle", r.Query)
            let end = Day(Store.Prop(vehicle, "contractEndDate"))
            where end >= DateTime.Today && end <= DateTime.Today.AddDays(ReportDays) && Matches(Prop(vehicle, "licensePlateNumber"), r.Query, "licensePlateNumber")
            orderby end
            select Row(vehicle, null, new JsonObject
            {
                ["contractStart"] = Prop(vehicle, "contractStartDate"),
                ["contractEnd"] = Prop(vehicle, "contractEndDate"),
                ["remainingContractDay"] = (end.Value - DateTime.Today).Days,
            }), r.Query);
});

app.MapGet("/api/employee/licenseexpiry", (HttpRequest r) =>
{
    lock (store.Gate)
        return Page(
            from employee in OfCompany("employee", r.Query)
            let check = Day(Store.Prop(employee, "licenseControlDate"))
            where check <= DateTime.Today.AddDays(ReportDays)
            orderby check
            let row = Row(null, employee, new JsonObject
            {
                ["drivingLicenceNumber"] = Prop(employee, "drivingLicenceNumber"),
                ["licenseControlDate"] = Prop(employee, "licenseControlDate"),
                ["mobile"] = Prop(employee, "mobile"),
                ["email"] = Prop(employee, "email"),
            })
            where Matches(Prop(row, "name"), r.Query, "employeeName")
            select row, r.Query);
});

// Pending actions: the bookings of the manager's company that wait for an approval.
app.MapGet("/api/manager/actionboardcount/{aspNetUserId}", (string aspNetUserId) =>
{
    lock (store.Gate)
    {
        var company = Prop(store.Find("users", aspNetUserId), "companyId");
        return Ok(store.Items("booking").Count(b => company != null && Prop(b, "companyId") == company
            && !Archived(b) && !string.IsNullOrEmpty(Prop(b, "approvalType"))));
    }
});

// ---- Configuration: cost centres, communication preferences, reminders, the e-mail and reminder logs -------

// A company's addresses of one type (cost centres), each with the name, owner and address its list shows.
app.MapGet("/api/companyaddress/addresstype", (HttpRequest request) =>
{
    static string T(JsonObject o, string name) => Store.Text(Store.Prop(o, name)) ?? "";
    lock (store.Gate)
        return List("companyaddress", request.Query, store.Items("companyaddress").Select(a =>
        {
            var row = a.DeepClone().AsObject();
            row["costCenterNameNumber"] = string.Join(" - ", new[] { T(a, "costCenterName"), T(a, "costCenterNumber") }.Where(t => t != ""));
            row["costCenterOwner"] = $"{T(a, "costCenterOwnerTitle")} {T(a, "costCenterOwnerName")}".Trim();
            row["fulladdress"] = $"{T(a, "street")} {T(a, "house")}, {T(a, "postCode")} {T(a, "city")}";
            return row;
        }).ToList());
});

// A manager's communication preferences: the channels last saved as selected.
app.MapGet("/api/communicationpreference/{id}", (string id) =>
{
    lock (store.Gate)
    {
        var saved = store.Find("communicationpreference", id)?["communicationPrefrences"] as JsonArray ?? new JsonArray();
        return Ok(new JsonObject { ["communicationPreferences"] = new JsonArray(saved.Where(p => Store.Text(p?["isSelected"]) == "true").Select(p => p.DeepClone()).ToArray()) });
    }
});

// A company's service reminders: saving a service's reminders replaces those saved before for it.
app.MapPost("/api/companyremindersetting", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body || body["reminderSettings"] is not JsonArray reminders) return Fail("Reminder settings are expected.", 400);
    lock (store.Gate)
        foreach (var reminder in reminders.OfType<JsonObject>())
        {
            store.Items("companyremindersetting").RemoveAll(r => SameText(r["companyId"], reminder["companyId"])
                && SameText(r["serviceCode"], reminder["serviceCode"]) && SameText(r["reminderType"], reminder["reminderType"]));
            var row = reminder.DeepClone().AsObject();
            row["modifiedDate"] = DateTime.UtcNow;
            store.Add("companyremindersetting", row);
        }
    return Ok(true);
});

app.MapDelete("/api/companyremindersetting/{companyId}/{serviceCode}", (string companyId, string serviceCode) =>
{
    lock (store.Gate)
        return store.Items("companyremindersetting").RemoveAll(r => Store.Text(r["companyId"]) == companyId
            && SameText(r["serviceCode"], JsonValue.Create(serviceCode))) > 0 ? Ok(serviceCode) : Fail("Not found");
});

// ... listed each with its service's name and data source.
app.MapGet("/api/companyremindersetting/service", (HttpRequest request) =>
{
    lock (store.Gate)
        return List("companyremindersetting", request.Query, store.Items("companyremindersetting").Select(r =>
        {
            var row = r.DeepClone().AsObject();
            var code = store.Items("reminderservicecode").FirstOrDefault(c => SameText(c["serviceCode"], r["serviceCode"]));
            row["serviceName"] = code?["serviceName"]?.DeepClone();
            row["dataSource"] = code?["dataSource"]?.DeepClone();
            return row;
        }).ToList());
});

// The e-mail log and the reminder and alert log, searched by their filters: text by part, dates by day.
foreach (var (log, filters) in new[] { ("emaillog", new[] { "companyId", "clientId", "bookingNo", "subject", "createdDate" }),
    ("reminderandalertlog", new[] { "companyId", "clientId", "serviceName", "employeeName", "templateKeyName", "createdDate" }) })
    app.MapGet("/api/" + log, (HttpRequest request) =>
    {
        static bool Like(JsonNode value, string wanted) => string.IsNullOrWhiteSpace(wanted)
            || (DateTime.TryParse(wanted, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day)
                && DateTime.TryParse(Store.Text(value), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var at) ? at.Date == day.Date
                : value is JsonValue v && v.GetValueKind() == JsonValueKind.String ? Store.Text(value).Contains(wanted.Trim(), StringComparison.OrdinalIgnoreCase)
                : Store.Text(value) == wanted.Trim());
        lock (store.Gate)
            return List(log, new QueryCollection(request.Query.Where(q => q.Key.StartsWith("page", StringComparison.OrdinalIgnoreCase)).ToDictionary(q => q.Key, q => q.Value)),
                store.Items(log).Where(row => filters.All(f => Like(Store.Prop(row, f), Query(request.Query, f)))).ToList());
    });

// Employees and managers are platform users: each gets a new AspNetUser id, by which the pages then address it.
foreach (var users in new[] { "employee", "manager" })
    app.MapPost("/api/" + users, async (HttpRequest request) =>
    {
        if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
        body["aspnetUserId"] = Guid.NewGuid().ToString();
        lock (store.Gate) store.Add(users, body);
        return Ok(body["aspnetUserId"].DeepClone());
    });

// The employees of the signed-in manager's company, each with its client (its manager's company) and designation,
// found by the employee pages' search fields.
app.MapGet("/api/employee/search", (HttpRequest request) =>
{
    string Q(string name) => Query(request.Query, name);
    static string T(JsonObject o, string name) => o == null ? "" : Store.Text(Store.Prop(o, name)) ?? "";
    static bool Like(string text, string wanted) => string.IsNullOrWhiteSpace(wanted) || text.Contains(wanted.Trim(), StringComparison.OrdinalIgnoreCase);
    var date = DateTime.TryParse(Q("licenseControlDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.ToString("yyyy-MM-dd") : "";
    var rows = new List<JsonObject>();
    lock (store.Gate)
    {
        var companyId = T(store.Find("manager", Q("managerAspnetUserId")), "companyId");
        foreach (var e in store.Items("employee").Where(e => T(e, "companyId") == companyId))
        {
            var client = store.Find("company", T(store.Find("manager", T(e, "managerId")), "companyId"));
            var row = e.DeepClone().AsObject();
            row["clientName"] = client?["companyName"]?.DeepClone();
            row["designationTitle"] = store.Find("companydesignation", T(e, "companyDesignationId"))?["designationTitle"]?.DeepClone();
            row["licensePlateNumber"] = Prop(DrivenBy(e), "licensePlateNumber");
            if (Like(T(e, "firstName") + " " + T(e, "lastName"), Q("employeeName")) && Like(T(e, "email"), Q("employeeEmail"))
                && Like(T(row, "licensePlateNumber"), Q("carPlateNumber")) && Like(T(e, "drivingLicenceNumber"), Q("drivingLicenceNumber"))
                && T(e, "licenseControlDate").StartsWith(date) && (Q("clientId") == "" || Q("clientId") == T(client, "id")))
                rows.Add(row);
        }
        return List("employee", new QueryCollection(request.Query.Where(q => q.Key.ToLowerInvariant() is "pagenumber" or "pagesize").ToDictionary(q => q.Key, q => q.Value)), rows);
    }
});

// An employee as its form reads it: its company is its client, as the search works it out.
app.MapGet("/api/employee/{id}", (string id) =>
{
    lock (store.Gate)
    {
        if (store.Find("employee", id)?.DeepClone().AsObject() is not { } row) return Fail("Not found");
        row["companyId"] = Store.IdNode(Owner(row));
        return Ok(row);
    }
});

// A company's managers, each with the full name the lists show.
app.MapGet("/api/manager/company/{companyId}", (string companyId, HttpRequest request) =>
{
    lock (store.Gate)
        return List("manager", request.Query, store.Items("manager").Where(m => Store.Text(m["companyId"]) == companyId).Select(m =>
        {
            var row = m.DeepClone().AsObject();
            row["managerFullName"] = $"{Store.Text(m["firstName"])} {Store.Text(m["lastName"])}";
            row["name"] = row["managerFullName"].DeepClone();
            return row;
        }).ToList());
});

// A company with its clients, for the drop-downs that choose either.
app.MapGet("/api/company/withclients/{id}", (string id, HttpRequest request) =>
{
    lock (store.Gate)
        return List("company", request.Query, store.Items("company").Where(c => Store.Text(c["id"]) == id || Store.Text(c["parentCompanyId"]) == id).ToList());
});

// A company's vehicles that no employee drives, or that this employee drives.
app.MapGet("/api/companyvehicle/unassigned/{companyId}", (string companyId, HttpRequest request) =>
{
    var user = Query(request.Query, "aspnetUserId");
    lock (store.Gate)
        return List("companyvehicle", new QueryCollection(), store.Items("companyvehicle").Where(v => Store.Text(v["companyId"]) == companyId
            && (string.IsNullOrEmpty(Store.Text(Store.Prop(v, "aspnetUserId"))) || Store.Text(Store.Prop(v, "aspnetUserId")) == user)).ToList());
});

// ---- Vehicles (area A2): look-ups and lists shaped from stored rows -----------------------------

app.MapGet("/api/metadata/name/{names}", (string names) =>
{
    var keys = names.Split(',', StringSplitOptions.TrimEntries);
    lock (store.Gate)
        return Ok(new JsonArray(store.Items("metadata").Where(m => keys.Contains(Store.Text(m["keyName"]), StringComparer.OrdinalIgnoreCase))
            .Select(m =>
            {
                var row = m.DeepClone().AsObject();
                row["metadataValue"] ??= m["value"]?.DeepClone();
                row["displayValue"] ??= m["displayText"]?.DeepClone();
                return (JsonNode)row;
            }).ToArray()));
});

app.MapGet("/api/company/clients/{companyId}", (string companyId) =>
{
    lock (store.Gate)
        return Ok(new JsonArray(store.Items("company").Where(c => Store.Text(c["parentCompanyId"]) == companyId).Select(c => c.DeepClone()).ToArray()));
});

// A person by AspNetUserId: a manager (users) or an employee.
JsonObject Person(JsonNode aspNetUserId) => aspNetUserId == null ? null : store.Find("users", Store.Text(aspNetUserId))
    ?? store.Items("employee").FirstOrDefault(e => SameText(Store.Prop(e, "aspNetUserId") ?? e["id"], aspNetUserId));
// A claim of the signed-in user's bearer token.
JsonNode Claim(HttpRequest request, string name) => request.Headers.Authorization.ToString().Split('.') is { Length: 3 } token
    ? JsonNode.Parse(Base64Url.DecodeFromChars(token[1]))?["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/" + name] : null;
string FullName(JsonObject person) => person == null ? null : $"{Store.Text(person["firstName"])} {Store.Text(person["lastName"])}".Trim();
string Name(string collection, JsonNode id, string property) => id == null ? null : Store.Text(store.Find(collection, Store.Text(id))?[property]);
// A car's make and model: named by the ids the vehicle form stores, else as stored.
string Make(JsonObject vehicle) => Name("vehiclemanufacture", vehicle?["vehicleManufactureId"], "name") ?? Prop(vehicle, "make");
string Model(JsonObject vehicle) => Name("vehiclemodel", vehicle?["vehicleModelId"], "modelName") ?? Prop(vehicle, "model");

// The vehicles of the manager's company and of its clients, joined with the names the lists show.
List<JsonObject> ManagerVehicles(string aspNetUserId)
{
    var companyId = Store.Text(store.Find("users", aspNetUserId ?? "")?["companyId"]);
    return store.Items("companyvehicle")
        .Where(v => companyId != null && (Store.Text(v["companyId"]) == companyId || Name("company", v["companyId"], "parentCompanyId") == companyId))
        .Select(v =>
        {
            var row = v.DeepClone().AsObject();
            // The car's user (its employee, or the manager driving it) and manager (the employee's, or the driving manager).
            var person = Driver(v);
            var employee = Employee(Prop(v, "aspnetUserId"));
            row["vehicleManufactureName"] = Name("vehiclemanufacture", v["vehicleManufactureId"], "name");
            row["vehicleModelName"] = Name("vehiclemodel", v["vehicleModelId"], "modelName");
            row["assignVehicleName"] = FullName(person);
            row["employeeName"] = FullName(person);
            row["employeeEmail"] = Store.Text(person?["email"]);
            row["employeeDesignationTitle"] = Name("companydesignation", employee?["companyDesignationId"], "designationTitle");
            row["managerName"] = FullName(employee == null ? person : store.Find("manager", Prop(employee, "managerId"))) ?? FullName(Person(v["managerAspnetUserId"]));
            row["clientName"] = Name("company", v["companyId"], "companyName");
            return row;
        }).ToList();
}

static bool Contains(JsonNode value, string wanted) => string.IsNullOrEmpty(wanted) || (Store.Text(value)?.Contains(wanted, StringComparison.OrdinalIgnoreCase) ?? false);
static bool Same(JsonNode value, string wanted) => string.IsNullOrEmpty(wanted) || wanted == "0" || string.Equals(Store.Text(value), wanted, StringComparison.OrdinalIgnoreCase);

app.MapGet("/api/companyvehicle/manager", (HttpRequest request) =>
{
    var q = request.Query;
    lock (store.Gate)
    {
        var rows = ManagerVehicles(Query(q, "managerAspnetUserId")).Where(r => Contains(r["licensePlateNumber"], Query(q, "carPlateNumber"))
            && Contains(r["employeeName"], Query(q, "employeeName")) && Contains(r["employeeEmail"], Query(q, "employeeEmail"))
            && Same(r["carStatusValue"], Query(q, "carStatus")) && Same(r["companyId"], Query(q, "clientId"))).ToList();
        return Page(rows, q);
    }
});

app.MapGet("/api/companyvehicle/export/{aspNetUserId}", (string aspNetUserId) =>
{
    List<Dictionary<string, object>> rows;
    lock (store.Gate)
        rows = ManagerVehicles(aspNetUserId).Select(r => new[] { "licensePlateNumber", "vin", "vehicleManufactureName", "vehicleModelName", "carStatusValue", "contractEndDate", "assignVehicleName", "clientName" }
            .ToDictionary(k => k, k => (object)Store.Text(r[k]))).ToList();
    var file = new MemoryStream();
    MiniExcelLibs.MiniExcel.SaveAs(file, rows);
    return Results.File(file.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "vehicles.xlsx");
});

// A vehicle starts Active.
app.MapPost("/api/companyvehicle", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject vehicle) return Fail("A JSON object is expected.", 400);
    vehicle["carStatusValue"] ??= "Active";
    lock (store.Gate) return Ok(store.Add("companyvehicle", vehicle));
});

// A vehicle as its forms read it: a car managed by a manager, or owned, names that person as its manager.
app.MapGet("/api/companyvehicle/{id:int}", (int id) =>
{
    lock (store.Gate)
    {
        if (store.Find("companyvehicle", id.ToString())?.DeepClone().AsObject() is not { } row) return Fail("Not found");
        if (Prop(row, "vehicleManageBy") is "Manager" or "Owned") row["managerAspnetUserId"] = Prop(row, "aspnetUserId");
        return Ok(row);
    }
});

// The vehicle-data look-up: the cars known for the KBA numbers (HSN / TSN) typed.
app.MapPost("/api/schwacke/caridentification", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject query) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
        return Ok(new JsonObject
        {
            ["carIdentificationDetails"] = new JsonArray(store.Items("caridentification")
                .Where(c => SameText(c["hsn"], query["hsn"]) && SameText(c["tsn"], query["tsn"])).Select(c => c.DeepClone()).ToArray()),
        });
});

// The people a vehicle can be assigned to: managers of a company, employees of a company (a client's through their manager) or of a manager's company.
app.MapGet("/api/vehicleusers/{kind}/{key}", (string kind, string key) =>
{
    lock (store.Gate)
    {
        var companyId = kind == "employeebymanager" ? Store.Text(store.Find("users", key)?["companyId"]) : key;
        var people = kind == "manager" ? store.Items("manager") : store.Items("employee");
        return Ok(new JsonArray(people.Where(p => Owner(p) == companyId).Select(p => (JsonNode)new JsonObject
        {
            ["id"] = p["id"]?.DeepClone(),
            ["name"] = FullName(p),
            ["aspnetUserId"] = (Store.Prop(p, "aspNetUserId") ?? p["id"])?.DeepClone(),
            ["userType"] = kind == "manager" ? "Manager" : "Employee",
        }).ToArray()));
    }
});

// A car's bookings, open and past: those naming it as vehicleId or as companyVehicleId.
app.MapGet("/api/booking/vehicle/{vehicleId}", (string vehicleId) =>
{
    static bool Past(JsonObject booking) => new[] { "completed", "cancelled", "bookingcancel", "booking rejected" }.Contains(Store.Text(booking["status"])?.ToLowerInvariant());
    lock (store.Gate)
    {
        var rows = store.Items("booking").Where(b => Store.Text(b["vehicleId"]) == vehicleId || Store.Text(b["companyVehicleId"]) == vehicleId).Select(b =>
        {
            var row = b.DeepClone().AsObject();
            row["bookingId"] = b["id"].DeepClone();
            row["name"] = b["employeeName"]?.DeepClone();
            row["bookedServices"] = b["services"]?.DeepClone();
            row["mileage"] = b["mileageSelectedForBooking"]?.DeepClone();
            return row;
        }).ToList();
        return Ok(new JsonObject
        {
            ["activeBooking"] = new JsonArray(rows.Where(r => !Past(r)).ToArray()),
            ["pastBooking"] = new JsonArray(rows.Where(Past).ToArray()),
        });
    }
});

// Keeps an uploaded file in memory and answers the URL it is served back at.
string Keep(HttpRequest request, byte[] bytes, string fileName)
{
    var id = Guid.NewGuid();
    store.Files[id] = bytes;
    return $"{request.Scheme}://{request.Host}/blob/{id}/{Uri.EscapeDataString(string.IsNullOrWhiteSpace(fileName) ? "file" : fileName)}";
}

static byte[] Bytes(JsonNode base64)
{
    try { return Convert.FromBase64String(Store.Text(base64) ?? ""); }
    catch (FormatException) { return null; }
}

app.MapPost("/api/vehicledocument", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject upload) return Fail("A JSON object is expected.", 400);
    var details = (upload["uploadDetails"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
    if (details.Count == 0 || details.Any(d => Bytes(d["chunkData"]) is not { Length: > 0 })) return Fail("The upload carries no file.");
    lock (store.Gate)
        foreach (var detail in details)
            store.Add("vehicledocument", new JsonObject
            {
                ["vehicleId"] = upload["vehicleId"]?.DeepClone(),
                ["documentName"] = detail["documentName"]?.DeepClone(),
                ["documentUrl"] = Keep(request, Bytes(detail["chunkData"]), Store.Text(detail["documentName"])),
                ["uploadedDate"] = DateTime.UtcNow,
            });
    return Ok(details.Count);
});

// An imported spreadsheet: each row with a licence plate becomes a vehicle of the client (or company); the rest are its issues.
app.MapPost("/api/importuservehicle", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject import) return Fail("A JSON object is expected.", 400);
    List<IDictionary<string, object>> rows;
    var bytes = Bytes(import["chunkData"]) ?? Array.Empty<byte>();
    try { rows = MiniExcelLibs.MiniExcel.Query(new MemoryStream(bytes), useHeaderRow: true).Cast<IDictionary<string, object>>().ToList(); }
    catch (Exception e) when (e is not OutOfMemoryException) { return Fail("The file is not a readable .xlsx spreadsheet."); }
    var issues = rows.Where(r => string.IsNullOrWhiteSpace(r.FirstOrDefault(p => p.Key.Equals("LicensePlateNumber", StringComparison.OrdinalIgnoreCase)).Value?.ToString())).ToList();
    var clientId = Store.Text(import["clientId"]);
    var owner = clientId is null or "0" ? import["companyId"] : import["clientId"];
    var uploadedBy = Store.Text(Claim(request, "givenname"));
    var errorFile = new MemoryStream();
    if (issues.Count > 0) MiniExcelLibs.MiniExcel.SaveAs(errorFile, issues.Select(r => r.ToDictionary(p => p.Key, p => p.Value)).ToList());
    lock (store.Gate)
    {
        foreach (var row in rows.Except(issues))
        {
            var vehicle = new JsonObject { ["companyId"] = owner?.DeepClone(), ["carStatusValue"] = "Active" };
            foreach (var (column, value) in row.Where(p => p.Value != null)) vehicle[Store.Camel(column)] = JsonSerializer.SerializeToNode(value);
            store.Add("companyvehicle", vehicle);
        }
        var fileName = Store.Text(import["fileName"]);
        store.Add("importuservehicle", new JsonObject
        {
            ["companyId"] = import["companyId"]?.DeepClone(), ["clientId"] = import["clientId"]?.DeepClone(), ["fileName"] = fileName,
            ["status"] = "Completed", ["uploadedBy"] = uploadedBy, ["uploadedDate"] = DateTime.UtcNow,
            ["issueFound"] = issues.Count, ["totalRecords"] = rows.Count,
            ["excelUrl"] = Keep(request, bytes, fileName),
            ["errorUrl"] = issues.Count > 0 ? Keep(request, errorFile.ToArray(), "errors-" + fileName) : null,
        });
    }
    return Ok(true);
});

// Leasing companies listed with their leasing mode's display text (a join with the metadata); a name searched matches a part of the name.
app.MapGet("/api/leasingcompany", (HttpRequest request) =>
{
    lock (store.Gate)
    {
        foreach (var item in store.Items("leasingcompany"))
            item["leasingModeValue"] = store.Items("metadata").FirstOrDefault(m => SameText(m["keyName"], "LeasingCompanyMode")
                && SameText(m["metadataValue"], item["leasingMode"]))?["displayValue"]?.DeepClone();
        return List("leasingcompany", new QueryCollection(request.Query.Where(q => !q.Key.Equals("name", StringComparison.OrdinalIgnoreCase)).ToDictionary(q => q.Key, q => q.Value)),
            store.Items("leasingcompany").Where(i => Matches(Prop(i, "name"), request.Query, "name")).ToList());
    }
});

// Metadata of several keys at once (comma-separated), each item named by its key.
app.MapGet("/api/metadata/keys/{names}", (string names, HttpRequest request) =>
{
    lock (store.Gate)
        return Ok(new JsonArray(store.Items("metadata").Where(m => names.Split(',').Any(n => SameText(m["keyName"], n)))
            .Select(m => { var c = m.DeepClone(); c["metadataName"] = m["keyName"]?.DeepClone(); return c; }).ToArray()));
});

// An accident damage card of a booking: what was stored for it, the booking's vehicle and mileage, its photos by
// category, and (questions) the seed's questions with the stored answers or (other party) whether another car was involved.
app.MapGet("/api/accidentdamage/{card}/{bookingId}", (string card, string bookingId) =>
{
    lock (store.Gate)
    {
        var row = store.Find("accident" + card, bookingId)?.DeepClone().AsObject() ?? new JsonObject { ["bookingId"] = Store.IdNode(bookingId) };
        var booking = store.Find("booking", bookingId);
        foreach (var (to, from) in new[] { ("licensePlateNnumber", "licensePlateNumber"), ("vin", "vin"), ("make", "vehichleManufactureName"), ("model", "vehicleModelNnumber"), ("mileage", "mileageSelectedForBooking") })
            row[to] = booking?[from]?.DeepClone();
        var answers = store.Find("accidentquestions", bookingId);
        if (card == "otherparty") row["isAnotherCarInvolved"] = answers?["isAnotherCarInvolved"]?.DeepClone();
        if (card == "questions")
            row["allQuestionsOptionsList"] = new JsonArray(store.Items("accidentquestion").Select(q => (JsonNode)new JsonObject
            {
                ["questionId"] = q["id"]?.DeepClone(),
                ["questionText"] = q["questionText"]?.DeepClone(),
                ["questionsOptionsList"] = new JsonArray(q["options"].AsArray().Select(o => (JsonNode)new JsonObject
                {
                    ["optionId"] = o["optionId"]?.DeepClone(),
                    ["optionText"] = o["optionText"]?.DeepClone(),
                    ["isSelected"] = answers?["accidentalDamageQustionOptionList"]?.AsArray().Any(a => SameText(a["optionId"], o["optionId"])) == true,
                }).ToArray()),
            }).ToArray());
        row["bookingMedias"] = new JsonObject(store.Items("bookingmedia").Where(m => SameText(m["bookingId"], bookingId)).GroupBy(m => Store.Text(m["mediaCategoryKeyName"]) ?? "")
            .Select(g => KeyValuePair.Create(g.Key, (JsonNode)new JsonArray(g.Select(m => (JsonNode)new JsonObject
            {
                ["id"] = m["id"]?.DeepClone(), ["mediaUrl"] = m["filePath"]?.DeepClone(),
                ["mediaCategoryKeyName"] = m["mediaCategoryKeyName"]?.DeepClone(), ["mediaTakenAtLocation"] = m["mediaTakenAtLocation"]?.DeepClone(),
            }).ToArray()))));
        return Ok(row);
    }
});

// Saves a card of a booking; the questionnaire's answers also set the reason and damage type their options name.
app.MapPost("/api/accidentdamage/{card}", async (string card, HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
    {
        var bookingId = Store.Text(body["bookingId"]);
        store.Put("accident" + card, bookingId, body);
        var chosen = store.Items("accidentquestion").SelectMany(q => q["options"].AsArray())
            .Where(o => body["accidentalDamageQustionOptionList"]?.AsArray().Any(a => SameText(a["optionId"], o["optionId"])) == true && o["accidentReason"] != null).ToList();
        if (card == "questions" && chosen.Count > 0)
            store.Put("accidentreason", bookingId, new JsonObject { ["bookingId"] = body["bookingId"]?.DeepClone(),
                ["accidentReason"] = chosen[^1]["accidentReason"]?.DeepClone(), ["damageType"] = chosen[^1]["damageType"]?.DeepClone() });
        return Ok(true);
    }
});

// ---- Car policy: rows shaped from the seed's services and product groups and the stored choices ---------

// The seed's services (or only those chosen for the company `pool`), each marked when chosen in `choices`/`owner`.
JsonArray ServiceChoices(string pool, string choices, string owner)
{
    HashSet<string> Chosen(string collection, string key) =>
        (Store.Prop(store.Find(collection, key ?? "") ?? new JsonObject(), "serviceIdList") as JsonArray ?? new JsonArray()).Select(Store.Text).ToHashSet();
    var allowed = string.IsNullOrEmpty(pool) || pool == "0" ? null : Chosen("companyservice", pool);
    var chosen = Chosen(choices, owner);
    return new JsonArray(store.Items("service").Where(s => allowed?.Contains(Store.Text(s["id"])) != false)
        .Select(s => (JsonNode)new JsonObject { ["serviceId"] = s["id"]?.DeepClone(), ["serviceName"] = s["serviceName"]?.DeepClone(), ["isSelected"] = chosen.Contains(Store.Text(s["id"])) }).ToArray());
}

app.MapGet("/api/companyservice/services", (HttpRequest r) =>
{
    lock (store.Gate) return Ok(ServiceChoices(Query(r.Query, "parentCompanyId"), "companyservice", Query(r.Query, "companyId")));
});

app.MapGet("/api/designationservice/services", (HttpRequest r) =>
{
    lock (store.Gate) return Ok(ServiceChoices(Query(r.Query, "clientId"), "designationservice", Query(r.Query, "designationId")));
});

// A company's services with the fixed price stored for each (PUT api/fixedserviceprice/{companyId}-{serviceId}).
app.MapGet("/api/fixedserviceprice", (HttpRequest r) =>
{
    var companyId = Query(r.Query, "companyId");
    lock (store.Gate)
        return Ok(new JsonArray(ServiceChoices(companyId, "companyservice", companyId).Select(s =>
        {
            var price = store.Find("fixedserviceprice", $"{companyId}-{Store.Text(s["serviceId"])}");
            return (JsonNode)new JsonObject
            {
                ["id"] = s["serviceId"]?.DeepClone(), ["serviceId"] = s["serviceId"]?.DeepClone(), ["serviceName"] = s["serviceName"]?.DeepClone(),
                ["priceType"] = price?["priceType"]?.DeepClone(), ["price"] = price?["fixedPrice"]?.DeepClone(), ["priceInclMarkup"] = price?["fixedPrice"]?.DeepClone(),
            };
        }).ToArray()));
});

// A company's stored contract setting, or a new one listing the seed's product groups.
app.MapGet("/api/contractsetting/{companyId}", (string companyId) =>
{
    lock (store.Gate)
        return Ok(store.Find("contractsetting", companyId)?.DeepClone() ?? new JsonObject
        {
            ["companyId"] = Store.IdNode(companyId),
            ["serviceContractSettings"] = new JsonArray(store.Items("productgroup").Select(g => (JsonNode)new JsonObject
                { ["productGroupId"] = g["id"]?.DeepClone(), ["productGroupName"] = g["productGroupName"]?.DeepClone(), ["isSelected"] = false }).ToArray()),
        });
});

// ---- Company clients, logos, invoice details, damage portal (area A4) ----------------------------

static bool Has(JsonNode node, string text) =>
    string.IsNullOrEmpty(text) || (Store.Text(node) ?? "").Contains(text, StringComparison.OrdinalIgnoreCase);

app.MapGet("/api/company/clients", (HttpRequest request) =>
{
    lock (store.Gate)
    {
        var rows = store.Items("company").Where(c => Store.Text(c["parentCompanyId"]) == Query(request.Query, "ParentCompanyId")
                && Has(c["companyName"], Query(request.Query, "CompanyName")) && Has(c["companyEmail"], Query(request.Query, "CompanyEmail")))
            .Select(c =>
            {
                var row = c.DeepClone().AsObject();
                row["totalVehicles"] = store.Items("companyvehicle").Count(v => SameText(v["companyId"], c["id"]));
                return (JsonNode)row;
            }).ToArray();
        return Answer(new JsonObject { ["succeeded"] = true, ["messages"] = new JsonArray(), ["data"] = new JsonArray(rows), ["currentPage"] = 1, ["totalCount"] = rows.Length });
    }
});

// A logo's chunks are kept as one file, served by URL and named on the company as its logo or e-mail logo.
app.MapPost("/api/company/{kind:regex(^upload(client)?logo$)}", async (string kind, HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body || !Guid.TryParse(Store.Text(body["fileId"]), out var fileId)) return Fail("A chunk is expected.", 400);
    var fileName = Uri.EscapeDataString(Store.Text(body["fileName"]) ?? "logo");
    var url = $"{request.Scheme}://{request.Host}/blob/{fileId}/{fileName}";
    lock (store.Gate)
    {
        var company = store.Find("company", Store.Text(body["id"]));
        if (company == null) return Fail("Not found");
        store.Files[fileId] = (store.Files.GetValueOrDefault(fileId) ?? Array.Empty<byte>()).Concat(Convert.FromBase64String(Store.Text(body["chunkData"]) ?? "")).ToArray();
        company[kind == "uploadlogo" ? "logoUrl" : "emailLogoUrl"] = url;
    }
    return Ok(url);
});

app.MapDelete("/api/company/clientlogo/{id}", (string id) =>
{
    lock (store.Gate)
    {
        if (store.Find("company", id) is not { } company) return Fail("Not found");
        company["emailLogoUrl"] = null;
        return Ok(company["id"].DeepClone());
    }
});

// An invoice's booking rows, filtered as the details page asks (dates window the booking date), with their total.
List<JsonObject> InvoiceRows(IQueryCollection query)
{
    var dates = new[] { "StartDate", "EndDate" }.Select(n => DateTime.TryParse(Query(query, n), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null).ToArray();
    return store.Items("company/invoicedetails").Where(row =>
        query.All(q => Store.Key(row, q.Key) is not { } key || string.IsNullOrEmpty(q.Value) || SameText(row[key], JsonValue.Create(q.Value.ToString())))
        && (string.IsNullOrEmpty(Query(query, "ServiceName")) || row["bookedServices"]!.AsArray().Any(s => SameText(s["serviceName"], JsonValue.Create(Query(query, "ServiceName")))))
        && (DateTime.TryParse(Store.Text(row["bookingDetails"]?["bookingDate"]), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var booked)
            ? (dates[0] == null || booked.Date >= dates[0].Value.Date) && (dates[1] == null || booked.Date <= dates[1].Value.Date) : true)).ToList();
}

app.MapGet("/api/company/invoicedetails", (HttpRequest request) =>
{
    lock (store.Gate)
    {
        var rows = InvoiceRows(request.Query);
        return Ok(new JsonObject
        {
            ["booking"] = new JsonArray(rows.Select(r => (JsonNode)r.DeepClone()).ToArray()),
            ["totalPrice"] = rows.Sum(r => r["subTotal"]?.GetValue<decimal>() ?? 0),
        });
    }
});

app.MapGet("/api/company/exportinvoice/{invoiceNo}", (string invoiceNo) =>
{
    var csv = new StringBuilder("Booking,Client,Licence plate,Service,Price excl. VAT\n");
    lock (store.Gate)
        foreach (var row in store.Items("company/invoicedetails").Where(r => SameText(r["invoiceNo"], JsonValue.Create(invoiceNo))))
            foreach (var service in row["bookedServices"]!.AsArray())
                csv.Append($"{Store.Text(row["bookingNo"])},{Store.Text(row["clientName"])},{Store.Text(row["carPlateNo"])},{Store.Text(service["serviceName"])},{Store.Text(service["priceExeVat"])}\n");
    return Results.File(Encoding.UTF8.GetBytes(csv.ToString()), "text/csv", $"{invoiceNo}.csv");
});

app.MapPost("/api/damage/portallink", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    body["link"] = $"{request.Scheme}://{request.Host}/damage-portal?user={Uri.EscapeDataString(Store.Text(body["user"]) ?? "")}&page={Uri.EscapeDataString(Store.Text(body["page"]) ?? "")}";
    return Ok(body);
});

app.MapGet("/damage-portal", (string user, string page) =>
    Results.Content($"<!DOCTYPE html><html><body><h1>Damage portal</h1><p>Page: {System.Net.WebUtility.HtmlEncode(page)}</p><p>User: {System.Net.WebUtility.HtmlEncode(user)}</p></body></html>", "text/html"));

// ---- CALLALIO dynamic booking: cars with their in-cart booking, bookings priced from the seed's services, garages and slots ----

const decimal TaxPercentage = 19m;

// A company's cars whose plate holds the text searched, each with its employee (if one drives it), its manager (the one driving or owning it, else the
// company's) and open booking (in the cart, awaiting approval, confirmed, ...).
app.MapGet("/api/companyvehicle/search", (HttpRequest r) =>
{
    lock (store.Gate)
    {
        var company = Query(r.Query, "companyId") is { Length: > 0 } c ? c : Prop(store.Find("users", Query(r.Query, "aspNetUserId")), "companyId");
        var manager = store.Items("users").FirstOrDefault(u => Prop(u, "companyId") == company);
        var companyRow = store.Find("company", company);
        return Page(store.Items("companyvehicle").Where(v => (Prop(v, "companyId") == company || Name("company", v["companyId"], "parentCompanyId") == company) && Matches(Prop(v, "licensePlateNumber"), r.Query, "carPlateNumber")).Select(v =>
        {
            var row = v.DeepClone().AsObject();
            var open = store.Items("booking").LastOrDefault(b => Prop(b, "companyVehicleId") == Prop(v, "id") && !Archived(b));
            var employee = Employee(Prop(v, "aspnetUserId"));
            var owner = employee != null ? manager : Driver(v) ?? Person(v["managerAspnetUserId"]);
            row["managerName"] = FullName(owner);
            row["managerEmail"] = Prop(owner, "email");
            row["currentMileage"] = v["currentMilleage"]?.DeepClone();
            row["make"] = Make(v);
            row["model"] = Model(v);
            row["companyName"] = Prop(companyRow, "companyName");
            row["isDemoCompany"] = companyRow?["isDemoCompany"]?.DeepClone();
            row["employeeAspnetUserId"] = employee == null ? null : Prop(v, "aspnetUserId");
            row["isManagerOwnedCar"] = Prop(v, "vehicleManageBy") == "Owned";
            row["withOutConcierge"] = open?["withOutConcierge"]?.DeepClone();
            row["bookingStatus"] = open == null ? null : new JsonObject { ["bookingId"] = open["id"]?.DeepClone(),
                ["statusCode"] = Prop(open, "status") switch { "Confirmed" => "Booking Confirmed", "Pending Approval" => "Awaiting Approval", var status => status } };
            return row;
        }), r.Query);
    }
});

// A booking's services priced from the seed's service list, its car, driver, manager and totals.
void PriceBooking(JsonObject booking)
{
    var vehicle = store.Find("companyvehicle", Prop(booking, "companyVehicleId"));
    var employee = Driver(vehicle);
    var manager = store.Find("users", Prop(booking, "managerAspnetUserId") ?? Prop(booking, "aspnetUserId"));
    var services = new JsonArray((booking["servicePriceMatrixDetails"] as JsonArray ?? new JsonArray()).Select(s =>
    {
        var row = store.Find("service", Prop(s.AsObject(), "priceMatrixId"))?.DeepClone().AsObject() ?? s.DeepClone().AsObject();
        row["priceMatrixId"] = row["id"]?.DeepClone();
        return (JsonNode)row;
    }).ToArray());
    booking["servicePriceMatrixDetails"] = services;
    booking["services"] = string.Join(", ", services.Select(s => Prop(s.AsObject(), "serviceName")));
    // A client's car is booked for the client's parent company, naming the client as the seed's bookings do.
    var company = store.Find("company", Prop(vehicle, "companyId"));
    var client = company?["parentCompanyId"] != null ? company : null;
    booking["companyId"] = client?["parentCompanyId"]?.DeepClone() ?? vehicle?["companyId"]?.DeepClone();
    booking["clientId"] = client?["id"]?.DeepClone();
    booking["clientName"] = client?["companyName"]?.DeepClone();
    booking["pricingModel"] = Prop(company, "pricingModel");
    booking["licensePlateNumber"] = Prop(vehicle, "licensePlateNumber");
    booking["vin"] = Prop(vehicle, "vin");
    booking["vehichleManufactureName"] = Make(vehicle);
    booking["vehicleModelNnumber"] = Model(vehicle);
    booking["vehicleFuelType"] = Prop(vehicle, "fuelType");
    booking["managerAspnetUserId"] = Prop(manager, "id");
    booking["aspnetUserId"] = Prop(vehicle, "aspnetUserId");
    booking["isManagerOwnedCar"] = vehicle?["isManagerOwnedCar"]?.DeepClone() ?? false;
    booking["employeeName"] = employee == null ? null : $"{Prop(employee, "firstName")} {Prop(employee, "lastName")}".Trim();
    booking["employeePhone"] = Prop(employee, "mobile");
    booking["employeeEmail"] = Prop(employee, "email");
    booking["managerName"] = $"{Prop(manager, "firstName")} {Prop(manager, "lastName")}".Trim();
    booking["managerEmail"] = Prop(manager, "email");
    booking["managerPhone"] = Prop(store.Find("manager", Prop(manager, "id")), "mobile");
    booking["employeeDetail"] = new JsonObject { ["aspnetUserId"] = Prop(vehicle, "aspnetUserId") };
    booking["managerDetail"] = new JsonObject { ["aspnetUserId"] = Prop(manager, "id") };
    booking["companyVehicleDetail"] = new JsonObject { ["isManagerOwnedCar"] = booking["isManagerOwnedCar"]?.DeepClone(), ["licensePlateNumber"] = Prop(vehicle, "licensePlateNumber"),
        ["vehichleManufactureName"] = Prop(booking, "vehichleManufactureName"), ["vehicleModelNnumber"] = Prop(booking, "vehicleModelNnumber"), ["vehicleFuelType"] = Prop(vehicle, "fuelType") };
    booking["isWheelServiceAdded"] = services.Any(s => s?["isTyreChangeService"]?.GetValue<bool>() == true);
    Total(booking);
}

// A booking's totals: its services' prices and its approved additional work (listed, or recommended in its service summary), and the tax on them.
void Total(JsonObject booking)
{
    decimal Sum(IEnumerable<JsonNode> rows, string price) => rows.Sum(r => decimal.TryParse(Prop(r?.AsObject(), price), CultureInfo.InvariantCulture, out var p) ? p : 0);
    var services = Sum(booking["servicePriceMatrixDetails"] as JsonArray ?? new JsonArray(), "price");
    var recommended = store.Find("booking/servicesummary", Prop(booking, "id"))?["companyPendingAdditionalWorkDetails"]?["additionalWorkItemDetails"] as JsonArray ?? new JsonArray();
    var work = Sum(store.Items("bookingadditionalservice").Where(w => Prop(w, "bookingId") == Prop(booking, "id") && Prop(w, "isApproved") == "true"), "labourCost")
        + Sum(recommended.Where(w => Prop(w?.AsObject(), "isApproved") == "true"), "price");
    var total = services + work;
    booking["taxPercentage"] = TaxPercentage;
    booking["totalPrice"] = total;
    booking["taxPercentagePrice"] = Math.Round(total * TaxPercentage / 100, 2);
    booking["totalPriceWithTax"] = total + Math.Round(total * TaxPercentage / 100, 2);
    booking["companyCalculationDetails"] = new JsonObject { ["taxPercentage"] = TaxPercentage, ["totalAmountIncludingTaxAndDiscount"] = booking["totalPriceWithTax"]?.DeepClone(),
        ["serviceAmount"] = services, ["additionalWorkAmount"] = work, ["serviceAndAdditionalWorkAmount"] = total, ["totalTaxAmount"] = booking["taxPercentagePrice"]?.DeepClone() };
}

// Putting a car's services in the cart creates an in-cart booking; without a car it is stored as sent.
app.MapPost("/api/booking", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
    {
        if (body["companyVehicleId"] == null) return Ok(store.Add("booking", body));
        if (body["servicePriceMatrixDetails"] is not JsonArray { Count: > 0 }) return Fail("Choose at least one service.");
        body["managerAspnetUserId"] = body["aspnetUserId"]?.DeepClone();
        PriceBooking(body);
        body["status"] = "InCart";
        body["statusCode"] = "InCart";
        var id = store.Add("booking", body);
        body["bookingNo"] = $"FB-{3000 + int.Parse(Store.Text(id))}";
        return Ok(new JsonObject { ["id"] = id.DeepClone() });
    }
});

// Saving a booking's form: the fields sent are kept on the booking, its services priced again.
app.MapPut("/api/booking/{id}", async (string id, HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
    {
        if (store.Find("booking", id) is not { } booking) return Ok(store.Put("booking", id, body));
        foreach (var (name, value) in body.Where(p => p.Value != null && p.Key != "id").ToList())
            booking[name] = value.DeepClone();
        PriceBooking(booking);
        return Ok(booking["id"]?.DeepClone());
    }
});

// Changing the cart of an in-cart booking.
app.MapPost("/api/booking/update", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
    {
        if (store.Find("booking", Prop(body, "id")) is not { } booking) return Fail("Not found");
        if (body["servicePriceMatrixDetails"] is not JsonArray { Count: > 0 }) return Fail("Choose at least one service.");
        foreach (var name in new[] { "servicePriceMatrixDetails", "mileageSelectedForBooking", "postCode", "remarks", "withOutConcierge" })
            booking[name] = body[name]?.DeepClone();
        PriceBooking(booking);
        return Ok(booking["id"]?.DeepClone());
    }
});

// Cancelling a booking: it leaves the car's open bookings.
app.MapPost("/api/booking/cancel", async (HttpRequest request) =>
{
    var id = Store.Text((await ReadBody(request))?["id"]);
    lock (store.Gate)
    {
        if (store.Find("booking", id) is not { } booking) return Fail("Not found");
        booking["status"] = "Cancelled";
        return Ok(booking["id"]?.DeepClone());
    }
});

// The steps of a booking, those it has reached marked.
app.MapGet("/api/booking/status/{id}", (string id) =>
{
    lock (store.Gate)
    {
        var steps = store.Items("bookingstatus").OrderBy(s => Prop(s, "id")).ToList();
        var reached = steps.FindIndex(s => Prop(s, "status") == Prop(store.Find("booking", id), "status"));
        return Page(steps.Select((s, i) => { var row = s.DeepClone().AsObject(); row["isSelected"] = i <= reached; return row; }), new QueryCollection());
    }
});

// The next working days from a date, as the slots' dates.
IEnumerable<DateTime> WorkingDays(DateTime from) =>
    Enumerable.Range(0, 14).Select(i => from.AddDays(i)).Where(d => d.DayOfWeek is not DayOfWeek.Saturday and not DayOfWeek.Sunday);

// Garages near a postcode (all of them for a demo company's search, which names none), nearest first, each with its free slots on the next working days and the booking's price.
app.MapGet("/api/garage/search", (HttpRequest r) =>
{
    lock (store.Gate)
    {
        var booking = store.Find("booking", Query(r.Query, "bookingId"));
        int.TryParse(Query(r.Query, "postCode"), out var postCode);
        var from = Day(JsonValue.Create(Query(r.Query, "appointmentDate"))) ?? DateTime.Today;
        var garages = store.Items("garage").Select(g =>
        {
            var row = g.DeepClone().AsObject();
            row["garageAspNetId"] = g["id"]?.DeepClone();
            row["distance"] = Math.Abs(postCode - (int.TryParse(Prop(g, "postalCode"), out var p) ? p : 0)) / 10.0;
            row["timeSlot"] = new JsonArray(WorkingDays(from).Take(3).Select(d => (JsonNode)new JsonObject { ["date"] = d.ToString("yyyy-MM-dd"), ["slot"] = g["slots"]?.DeepClone() }).ToArray());
            row["garageServices"] = booking?["servicePriceMatrixDetails"]?.DeepClone();
            row["totalPrice"] = booking?["totalPrice"]?.DeepClone();
            return row;
        }).Where(g => (double)g["distance"] <= 50 || string.IsNullOrEmpty(Query(r.Query, "postCode"))).ToList();
        return garages.Count == 0 ? Fail("No garage is near this postcode.") : Page(garages, new QueryCollection());
    }
});

app.MapGet("/api/garage/email/{email}", (string email) =>
{
    lock (store.Gate)
        return store.Items("garage").FirstOrDefault(g => SameText(g["email"], JsonValue.Create(email))) is { } garage
            ? Ok(new JsonObject { ["garageName"] = garage["companyName"]?.DeepClone(), ["mobile"] = garage["mobile"]?.DeepClone() }) : Fail("No garage has this e-mail.");
});

// The garage chosen for a booking.
app.MapPost("/api/garagebooking", async (HttpRequest request) =>
{
    var body = await ReadBody(request) as JsonObject;
    lock (store.Gate)
    {
        if (store.Find("booking", Prop(body, "bookingId")) is not { } booking || store.Find("garage", Prop(body, "aspnetUserId")) is not { } garage) return Fail("Not found");
        booking["garageDetail"] = new JsonObject { ["aspnetUserId"] = garage["id"]?.DeepClone(), ["garageName"] = garage["companyName"]?.DeepClone(),
            ["street"] = garage["address"]?.DeepClone(), ["pincode"] = garage["postalCode"]?.DeepClone(), ["city"] = garage["city"]?.DeepClone() };
        return Ok(booking["id"]?.DeepClone());
    }
});

// A driver's pick-up slots on a working day; the drop-off dates and slots after a pick-up.
app.MapPost("/api/concierge/pickup", async (HttpRequest request) =>
{
    var day = Day((await ReadBody(request))?["appointmentDate"]);
    lock (store.Gate)
        return Ok(new JsonObject { ["pickUpTimeSlots"] = day is { DayOfWeek: not DayOfWeek.Saturday and not DayOfWeek.Sunday }
            ? new JsonArray(store.Items("conciergetimeslot").Select(s => s.DeepClone()).ToArray()) : null });
});

JsonArray DropOffDays(DateTime pickUp, string pickUpSlot)
{
    int.TryParse(pickUpSlot, out var slot);
    lock (store.Gate)
        return new JsonArray(WorkingDays(pickUp).Take(2).Select(d => (JsonNode)new JsonObject
        {
            ["dropOffDate"] = d.ToString("yyyy-MM-ddT00:00:00"),
            ["dropOffTimeSlots"] = new JsonArray(store.Items("conciergetimeslot").Where(s => d > pickUp || int.Parse(Prop(s, "id")) > slot).Select(s => s.DeepClone()).ToArray()),
        }).ToArray());
}

app.MapPost("/api/concierge/dropoff", async (HttpRequest request) =>
{
    var body = await ReadBody(request);
    return Ok(DropOffDays(Day(body?["pickUpDate"]) ?? DateTime.Today, Store.Text(body?["pickUpTimeSlotId"])));
});

// The concierge booking's slots: pick-up dates are the next working days from tomorrow, each with the seed's slots.
app.MapGet("/api/collectiondeliverytimeslot/pickupdate", () =>
    Ok(new JsonArray(WorkingDays(DateTime.Today.AddDays(1)).Select(d => (JsonNode)d.ToString("yyyy-MM-ddT00:00:00")).ToArray())));

app.MapPost("/api/collectiondeliverytimeslot/pickuptime", async (HttpRequest request) =>
{
    var day = Day((await ReadBody(request))?["pickUpDate"]);
    lock (store.Gate)
        return Ok(new JsonObject { ["availableTimeSlots"] = new JsonArray(store.Items("conciergetimeslot")
            .Where(_ => day > DateTime.Today && day?.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday)).Select(s => s.DeepClone()).ToArray()) });
});

app.MapGet("/api/collectiondeliverytimeslot/dropoff", (HttpRequest r) =>
    Ok(DropOffDays(Day(JsonValue.Create(Query(r.Query, "pickUpDate"))) ?? DateTime.Today, Query(r.Query, "pickUpTimeSlotId"))));

// The address a booking names: its driver's, its manager's or one kept for the booking.
JsonObject BookingAddress(JsonObject booking, string id) =>
    store.Items("employeeaddress").FirstOrDefault(a => Prop(a, "id") == id && Prop(a, "aspnetUserId") == Prop(booking, "aspnetUserId"))
    ?? store.Items("manageraddress").FirstOrDefault(a => Prop(a, "id") == id && Prop(a, "aspnetUserId") == Prop(booking, "managerAspnetUserId"))
    ?? store.Items("bookingaddress").FirstOrDefault(a => Prop(a, "id") == id && Prop(a, "bookingId") == Prop(booking, "id"));

// Ordering a reviewed booking: it leaves the cart, open to the manager's changes.
app.MapPost("/api/order", async (HttpRequest request) =>
{
    var body = await ReadBody(request);
    lock (store.Gate)
    {
        if (store.Find("booking", Store.Text(body?["bookingId"])) is not { } booking) return Fail("Not found");
        if (booking["garageDetail"] == null && booking["pickupAddressId"] == null) return Fail("Choose a garage or the addresses first.");
        booking["status"] = "Confirmed";
        booking["statusCode"] = "BookingConfirmed";
        booking["order"] = body.DeepClone();
        booking["bookingDate"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        booking["isChangeAllowedForManager"] = true;
        return Ok(new JsonObject { ["bookingNo"] = booking["bookingNo"]?.DeepClone() });
    }
});

// A driver or manager as a booking's authorized user.
app.MapGet("/api/{kind:regex(^(employee|manager)$)}/user/{id}", (string kind, string id) =>
{
    lock (store.Gate)
    {
        var person = kind == "employee" ? Employee(id) : store.Find("manager", id);
        return person == null ? Fail("Not found") : Ok(new JsonObject { ["userName"] = $"{Prop(person, "firstName")} {Prop(person, "lastName")}".Trim(),
            ["email"] = Prop(person, "email"), ["mobile"] = Prop(person, "mobile"), ["userType"] = kind.ToUpperInvariant() });
    }
});

// A booking's diagnosis text and pictures.
app.MapGet("/api/booking/diagnosisservice/{bookingId}", (string bookingId) =>
{
    lock (store.Gate)
        return store.Items("booking/diagnosisservice").LastOrDefault(d => Prop(d, "bookingId") == bookingId) is { } row ? Ok(row.DeepClone()) : Fail("Not found");
});

app.MapPost("/api/booking/media", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    body["bookingId"] = Prop(body, "folderName")?.Split('/').Last();
    body["mediaUrl"] = body["filePath"]?.DeepClone();
    lock (store.Gate) return Ok(new JsonObject { ["id"] = store.Add("booking/media", body).DeepClone() });
});

app.MapGet("/api/booking/media", (HttpRequest r) =>
{
    lock (store.Gate)
        return Page(store.Items("booking/media").Where(m => Prop(m, "bookingId") == Query(r.Query, "bookingId")
            && Prop(m, "mediaUserType") == Query(r.Query, "mediaTakenAtLocation")).Select(m => m.DeepClone().AsObject()), r.Query);
});

// ---- New booking: its tracker, a booking found by number, its collection and delivery force-completed ----

app.MapGet("/api/bookingcallflowtimelinemaster/tracker", (HttpRequest r) =>
{
    lock (store.Gate)
    {
        var steps = store.Items("bookingcallflowtimelinemaster").ToList();
        var reached = steps.FindIndex(s => Prop(s, "statusCode") == Prop(store.Find("booking", Query(r.Query, "bookingId")), "statusCode"));
        return Page(steps.Select((s, i) => { var row = s.DeepClone().AsObject(); row["isSelected"] = i <= reached; return row; }), r.Query);
    }
});

app.MapGet("/api/booking/number/{number}", (string number) =>
{
    lock (store.Gate)
    {
        if (store.Items("booking").FirstOrDefault(b => Prop(b, "bookingNo") == number)?.DeepClone().AsObject() is not { } row) return Fail("Booking not found");
        row["carModel"] = $"{Prop(row, "vehichleManufactureName")} {Prop(row, "vehicleModelNnumber")}".Trim();
        row["servicesBooked"] = Prop(row, "services") ?? string.Join(", ", (row["servicePriceMatrixDetails"] as JsonArray ?? new JsonArray()).Select(d => Prop(d as JsonObject, "serviceName")));
        return Ok(row);
    }
});

foreach (var (step, from, to) in new[] { ("completecollection", new[] { "BookingConfirmed" }, "AtWorkshop"), ("completedelivery", new[] { "AtWorkshop", "AdditionalWork" }, "BookingCompleted") })
    app.MapPost("/api/booking/" + step, async (HttpRequest r) =>
    {
        var number = Store.Text((await ReadBody(r))?["bookingNo"]);
        lock (store.Gate)
        {
            if (store.Items("booking").FirstOrDefault(b => Prop(b, "bookingNo") == number) is not { } booking) return Fail("Booking not found");
            if (!from.Contains(Prop(booking, "statusCode"))) return Fail("The booking is not at this step.");
            booking["statusCode"] = to;
            booking["status"] = to == "BookingCompleted" ? "Completed" : "In Progress";
            return Ok(true);
        }
    });

// ---- Generic store -------------------------------------------------------------------------------

app.MapMethods("/api/{**path}", new[] { "GET", "POST", "PUT", "PATCH", "DELETE" }, async (string path, HttpRequest request) =>
{
    var segments = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
    if (segments.Length == 0) return Results.NotFound();
    var whole = string.Join('/', segments).ToLowerInvariant();
    var collection = string.Join('/', segments[..^1]).ToLowerInvariant();
    var key = segments[^1];
    var method = request.Method.ToUpperInvariant();
    var body = method is "POST" or "PUT" or "PATCH" ? await ReadBody(request) : null;

    lock (store.Gate)
    {
        switch (method)
        {
            case "POST":
                if (body is JsonObject one) return Ok(store.Add(whole, Unmarked(whole, one)));
                if (body is JsonArray many && many.All(i => i is JsonObject))
                    return Ok(new JsonArray(many.Select(i => store.Add(whole, i.DeepClone().AsObject())).ToArray()));
                return Fail("A JSON object or array of objects is expected.", 400);

            case "GET":
                var isKey = segments.Length > 1 && (store.Find(collection, key) != null
                    || long.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
                if (isKey)
                    return store.Find(collection, key) is { } item ? Ok(item.DeepClone()) : Fail("Not found");
                // GET collection/{key}/{property}: one property of one item.
                if (segments.Length > 2 && store.Find(string.Join('/', segments[..^2]).ToLowerInvariant(), segments[^2]) is { } owner)
                    return owner.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)) is { Key: not null } property
                        ? Ok(property.Value?.DeepClone()) : Fail("Not found");
                return List(whole, request.Query);

            case "PUT":
                if (segments.Length < 2) return Fail("A key is expected.", 400);
                if (body is not JsonObject replacement) return Fail("A JSON object is expected.", 400);
                // What the row holds beyond the model sent stays.
                foreach (var (name, value) in store.Find(collection, key) ?? new JsonObject())
                    if (Store.Key(replacement, name) == null) replacement[name] = value?.DeepClone();
                return Ok(store.Put(collection, key, Unmarked(collection, replacement)));

            case "PATCH":
                if (body is not JsonArray patch) return Fail("A JSON Patch document (array) is expected.", 400);
                if (store.Find(collection, key) is not { } target) return Fail("Not found");
                var patched = target.DeepClone().AsObject();
                try { Store.ApplyPatch(patched, patch); }
                catch (InvalidOperationException e) { return Fail(e.Message, 400); }
                return Ok(store.Put(collection, key, patched));

            default: // DELETE
                if (store.Find(collection, key) is not { } gone) return Fail("Not found");
                store.Items(collection).Remove(gone);
                return Ok(gone["id"]?.DeepClone());
        }
    }
});

// An address saved with the collection or delivery mark takes that mark off the other addresses the booking lists (its driver's, its manager's or its own).
JsonObject Unmarked(string collection, JsonObject address)
{
    var owner = collection == "bookingaddress" ? "bookingId" : "aspnetUserId";
    if (collection is "employeeaddress" or "manageraddress" or "bookingaddress")
        foreach (var mark in new[] { "isPickUpDefault", "isDeliveryDefault" }.Where(m => Prop(address, m) == "true"))
            foreach (var other in store.Items(collection).Where(a => Prop(a, owner) == Prop(address, owner)))
                other[mark] = false;
    return address;
}

IResult List(string collection, IQueryCollection query, IEnumerable<JsonObject> rows = null)
{
    IEnumerable<JsonObject> items = rows ?? store.Items(collection);
    foreach (var (name, values) in query)
    {
        var wanted = values.ToString();
        // A parameter that no row has (paging, the page's name, a value the route does not keep) filters nothing.
        if (string.IsNullOrEmpty(wanted) || !(rows ?? store.Items(collection)).Any(i => Store.Key(i, name) != null)) continue;
        items = items.Where(i => Store.Key(i, name) is { } key
            && string.Equals(Store.Text(i[key]), wanted, StringComparison.OrdinalIgnoreCase));
    }
    return Page(items, query);
}

static string Query(IQueryCollection query, string name) =>
    query.FirstOrDefault(q => q.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value.ToString();

app.Run();

public partial class Program { }
