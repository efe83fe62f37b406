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
            ["totalVehicles"] = store.Items("companyvehicle").Count(v => SameText(v["companyId"], companyId)),
            ["monthlySpndings"] = 0,
        });
    }
});

app.MapPost("/api/blob/upload", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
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
        if (DateTime.TryParse(Query(q, "bookingDate"), CultureInfo.InvariantCulture, out var day))
            rows = rows.Where(b => DateTime.TryParse(Store.Text(b["bookingDate"]), CultureInfo.InvariantCulture, out var d) && d.Date == day.Date);
        var all = rows.ToList();
        var size = int.TryParse(Query(q, "pageSize"), out var s) && s > 0 ? s : Math.Max(all.Count, 1);
        var number = int.TryParse(Query(q, "pageNumber"), out var n) && n > 0 ? n : 1;
        return Answer(new JsonObject
        {
            ["succeeded"] = true, ["messages"] = new JsonArray(), ["currentPage"] = number, ["totalCount"] = all.Count, ["pageSize"] = size,
            ["totalPages"] = (all.Count + size - 1) / size,
            ["data"] = new JsonArray(all.Skip((number - 1) * size).Take(size).Select(b => (JsonNode)b.DeepClone()).ToArray()),
        });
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

// Approving by package: each additional work named keeps its approval or rejection and the reason.
app.MapPost("/api/booking/approvebypackage", async (HttpRequest request) =>
{
    if (await ReadBody(request) is not JsonObject body) return Fail("A JSON object is expected.", 400);
    lock (store.Gate)
        foreach (var item in body["additionalServiceApprovalRejection"] as JsonArray ?? new JsonArray())
            if (store.Find("bookingadditionalservice", Store.Text(item?["id"])) is { } work)
            {
                work["isApproved"] = item["isApproved"]?.DeepClone();
                work["approveRejectComment"] = item["approveRejectComment"]?.DeepClone();
            }
    return Ok(true);
});

// Shared booking links of a company, shared within the date window when one is given.
app.MapGet("/api/sharedbookinglink/bydate", (HttpRequest request) =>
{
    var q = request.Query;
    DateTime? Day(string name) => DateTime.TryParse(Query(q, name), CultureInfo.InvariantCulture, out var d) ? d.Date : null;
    var (from, to) = (Day("fromDate"), Day("toDate"));
    lock (store.Gate)
    {
        var rows = store.Items("sharedbookinglink").Where(l => SameText(l["companyId"], JsonValue.Create(Query(q, "companyId"))) && (from == null || to == null
            || DateTime.TryParse(Store.Text(l["linkSharedDate"]), CultureInfo.InvariantCulture, out var d) && d.Date >= from && d.Date <= to)).ToList();
        return Answer(new JsonObject { ["succeeded"] = true, ["messages"] = new JsonArray(), ["totalCount"] = rows.Count,
            ["data"] = new JsonArray(rows.Select(l => (JsonNode)l.DeepClone()).ToArray()) });
    }
});

// ---- Dashboard reports: rows selected from the stored vehicles and employees of the manager's company ----

const int ReportDays = 90; // the window ahead in which a contract end, a service or a licence check counts as upcoming

DateTime? Day(JsonNode node) =>
    DateTime.TryParse(Store.Text(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.Date : null;

string Prop(JsonObject o, string name) => o == null ? null : Store.Text(Store.Prop(o, name));

bool Matches(string text, IQueryCollection q, string name) =>
    string.IsNullOrWhiteSpace(Query(q, name)) || (text ?? "").Contains(Query(q, name).Trim(), StringComparison.OrdinalIgnoreCase);

// The asked company (CompanyId), else the manager's; a client (ClientId) narrows it.
IEnumerable<JsonObject> OfCompany(string collection, IQueryCollection q)
{
    var company = Query(q, "companyId") is { Length: > 0 } c && c != "0" ? c : Prop(store.Find("users", Query(q, "managerAspNetUserId")), "companyId");
    return store.Items(collection).Where(i => Prop(i, "companyId") == company
        && (string.IsNullOrEmpty(Query(q, "clientId")) || Prop(i, "clientId") == Query(q, "clientId")));
}

// A report row: the vehicle and its driver (or the employee and the vehicle assigned), plus the report's own columns.
JsonObject Row(JsonObject vehicle, JsonObject employee, JsonObject row)
{
    var id = (vehicle ?? employee)["id"]?.DeepClone();
    employee ??= store.Items("employee").FirstOrDefault(e => Prop(vehicle, "aspnetUserId") is { } user && (Prop(e, "aspnetUserId") ?? Prop(e, "id")) == user);
    vehicle ??= store.Items("companyvehicle").FirstOrDefault(v => employee != null && Prop(v, "aspnetUserId") == (Prop(employee, "aspnetUserId") ?? Prop(employee, "id")));
    var client = Prop(vehicle ?? employee, "clientId");
    row["id"] = id;
    row["vehicleId"] = vehicle?["id"]?.DeepClone();
    row["aspnetUserId"] = employee == null ? Prop(vehicle, "aspnetUserId") : Prop(employee, "aspnetUserId") ?? Prop(employee, "id");
    row["name"] = employee == null ? null : $"{Prop(employee, "firstName")} {Prop(employee, "lastName")}".Trim();
    row["licensePlateNumber"] = Prop(vehicle, "licensePlateNumber");
    row["model"] = Prop(vehicle, "model");
    row["variant"] = Prop(vehicle, "variant");
    row["clientName"] = client == null ? null : Prop(store.Find("company", client), "companyName");
    return row;
}

IResult Page(IEnumerable<JsonObject> rows, IQueryCollection query)
{
    var all = rows.ToList();
    var number = int.TryParse(Query(query, "pageNumber"), out var n) && n > 0 ? n : 1;
    var size = int.TryParse(Query(query, "pageSize"), out var s) && s > 0 ? s : Math.Max(all.Count, 1);
    return Answer(new JsonObject
    {
        ["succeeded"] = true,
        ["messages"] = new JsonArray(),
        ["data"] = new JsonArray(all.Skip((number - 1) * size).Take(size).ToArray<JsonNode>()),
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
                if (body is JsonObject one) return Ok(store.Add(whole, one));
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
                return Ok(store.Put(collection, key, replacement));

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

IResult List(string collection, IQueryCollection query, IEnumerable<JsonObject> rows = null)
{
    IEnumerable<JsonObject> items = rows ?? store.Items(collection);
    foreach (var (name, values) in query)
    {
        var wanted = values.ToString();
        if (string.IsNullOrEmpty(wanted) || name.Equals("pageNumber", StringComparison.OrdinalIgnoreCase)
            || name.Equals("pageSize", StringComparison.OrdinalIgnoreCase)) continue;
        items = items.Where(i => Store.Key(i, name) is not { } key
            || string.Equals(Store.Text(i[key]), wanted, StringComparison.OrdinalIgnoreCase));
    }
    var all = items.ToList();
    var number = int.TryParse(Query(query, "pageNumber"), out var n) && n > 0 ? n : 1;
    var size = int.TryParse(Query(query, "pageSize"), out var s) && s > 0 ? s : Math.Max(all.Count, 1);
    var page = all.Skip((number - 1) * size).Take(size).Select(i => (JsonNode)i.DeepClone()).ToArray();
    return Answer(new JsonObject
    {
        ["succeeded"] = true,
        ["messages"] = new JsonArray(),
        ["data"] = new JsonArray(page),
        ["currentPage"] = number,
        ["totalPages"] = (all.Count + size - 1) / size,
        ["totalCount"] = all.Count,
        ["pageSize"] = size,
    });
}

static string Query(IQueryCollection query, string name) =>
    query.FirstOrDefault(q => q.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value.ToString();

app.Run();

public partial class Program { }
