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
