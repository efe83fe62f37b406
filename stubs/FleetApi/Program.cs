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
        ["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress"] = Store.Text(user["email"]),
        ["http://schemas.microsoft.com/ws/2008/06/identity/claims/role"] = Store.Text(user["role"]),
        ["CompanyPricingModel"] = Store.Text(company?["pricingModel"]),
        ["CompanyId"] = Store.Text(user["companyId"]),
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

// ---- Vehicles (area A2): look-ups and lists shaped from stored rows -----------------------------

app.MapGet("/api/metadata/name/{names}", (string names) =>
{
    var keys = names.Split(',', StringSplitOptions.TrimEntries);
    lock (store.Gate)
        return Ok(new JsonArray(store.Items("metadata").Where(m => keys.Contains(Store.Text(m["keyName"]), StringComparer.OrdinalIgnoreCase))
            .Select(m => (JsonNode)new JsonObject { ["id"] = m["id"]?.DeepClone(), ["metadataValue"] = m["value"]?.DeepClone(), ["displayValue"] = m["displayText"]?.DeepClone() }).ToArray()));
});

app.MapGet("/api/company/clients/{companyId}", (string companyId) =>
{
    lock (store.Gate)
        return Ok(new JsonArray(store.Items("company").Where(c => Store.Text(c["parentCompanyId"]) == companyId).Select(c => c.DeepClone()).ToArray()));
});

// A person by AspNetUserId: a manager (users) or an employee.
JsonObject Person(JsonNode aspNetUserId) => aspNetUserId == null ? null : store.Find("users", Store.Text(aspNetUserId))
    ?? store.Items("employee").FirstOrDefault(e => SameText(Store.Prop(e, "aspNetUserId") ?? e["id"], aspNetUserId));
string FullName(JsonObject person) => person == null ? null : $"{Store.Text(person["firstName"])} {Store.Text(person["lastName"])}".Trim();
string Name(string collection, JsonNode id, string property) => id == null ? null : Store.Text(store.Find(collection, Store.Text(id))?[property]);

// The vehicles of the manager's company and of its clients, joined with the names the lists show.
List<JsonObject> ManagerVehicles(string aspNetUserId)
{
    var companyId = Store.Text(store.Find("users", aspNetUserId ?? "")?["companyId"]);
    return store.Items("companyvehicle")
        .Where(v => companyId != null && (Store.Text(v["companyId"]) == companyId || Name("company", v["companyId"], "parentCompanyId") == companyId))
        .Select(v =>
        {
            var row = v.DeepClone().AsObject();
            var person = Person(v["aspnetUserId"]);
            row["vehicleManufactureName"] = Name("vehiclemanufacture", v["vehicleManufactureId"], "name");
            row["vehicleModelName"] = Name("vehiclemodel", v["vehicleModelId"], "modelName");
            row["assignVehicleName"] = FullName(person);
            row["employeeName"] = FullName(person);
            row["employeeEmail"] = Store.Text(person?["email"]);
            row["managerName"] = FullName(Person(v["managerAspnetUserId"]));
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
        var size = int.TryParse(Query(q, "pageSize"), out var s) && s > 0 ? s : Math.Max(rows.Count, 1);
        var number = int.TryParse(Query(q, "pageNumber"), out var n) && n > 0 ? n : 1;
        return Answer(new JsonObject
        {
            ["succeeded"] = true, ["messages"] = new JsonArray(), ["currentPage"] = number, ["pageSize"] = size,
            ["data"] = new JsonArray(rows.Skip((number - 1) * size).Take(size).ToArray()),
            ["totalPages"] = (rows.Count + size - 1) / size, ["totalCount"] = rows.Count,
        });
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

// The people a vehicle can be assigned to: managers of a company, employees of a company or of a manager's company.
app.MapGet("/api/vehicleusers/{kind}/{key}", (string kind, string key) =>
{
    lock (store.Gate)
    {
        var companyId = kind == "employeebymanager" ? Store.Text(store.Find("users", key)?["companyId"]) : key;
        var people = kind == "manager" ? store.Items("users") : store.Items("employee");
        return Ok(new JsonArray(people.Where(p => Store.Text(p["companyId"]) == companyId).Select((p, i) => (JsonNode)new JsonObject
        {
            ["id"] = kind == "manager" ? i + 1 : p["id"]?.DeepClone(),
            ["name"] = FullName(p),
            ["aspnetUserId"] = (kind == "manager" ? p["id"] : Store.Prop(p, "aspNetUserId") ?? p["id"])?.DeepClone(),
            ["userType"] = kind == "manager" ? "Manager" : "Employee",
        }).ToArray()));
    }
});

app.MapGet("/api/booking/vehicle/{vehicleId}", (string vehicleId) =>
{
    static bool Past(JsonObject booking) => new[] { "completed", "cancelled", "bookingcancel", "booking rejected" }.Contains(Store.Text(booking["status"])?.ToLowerInvariant());
    lock (store.Gate)
    {
        var rows = store.Items("booking").Where(b => Store.Text(b["vehicleId"]) == vehicleId).Select(b =>
        {
            var row = b.DeepClone().AsObject();
            row["bookingId"] = b["id"].DeepClone();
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
    var token = request.Headers.Authorization.ToString().Split('.');
    var uploadedBy = token.Length == 3 ? Store.Text(JsonNode.Parse(Base64Url.DecodeFromChars(token[1]))?["http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname"]) : null;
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

IResult List(string collection, IQueryCollection query)
{
    IEnumerable<JsonObject> items = store.Items(collection);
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
