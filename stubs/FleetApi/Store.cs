// A stand-in for the car-service booking platform's back end, which cannot be had.
// Store: collections of JSON objects kept in memory (one per resource path), plus uploaded files.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace FleetApi;

public class Store
{
    private readonly Dictionary<string, List<JsonObject>> collections = new(StringComparer.OrdinalIgnoreCase);

    // The highest integer id given in each collection, so that an id once given is not given again.
    private readonly Dictionary<List<JsonObject>, long> lastIds = new();

    public Dictionary<Guid, byte[]> Files { get; } = new();

    // Every request works under this lock: the store is small and the stand-in has few callers.
    public object Gate { get; } = new();

    public void LoadSeed(string file)
    {
        if (!File.Exists(file)) return;
        var seed = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
        foreach (var (name, items) in seed ?? new JsonObject())
            foreach (var item in (items as JsonArray) ?? new JsonArray())
                if (item is JsonObject o) Items(name).Add((JsonObject)Normalise(o));
    }

    public List<JsonObject> Items(string collection)
    {
        collection = collection.Trim('/').ToLowerInvariant();
        if (!collections.TryGetValue(collection, out var list)) collections[collection] = list = new List<JsonObject>();
        return list;
    }

    // An item by its id, else (users: employees, managers) by its AspNetUser id.
    public JsonObject Find(string collection, string key) =>
        Items(collection).FirstOrDefault(i => string.Equals(Text(i["id"]), key, StringComparison.OrdinalIgnoreCase))
        ?? Items(collection).FirstOrDefault(i => key != null && string.Equals(Text(Prop(i, "aspnetUserId")), key, StringComparison.OrdinalIgnoreCase));

    // Adds an item, giving it a new integer id (never one given before) unless it carries a string id of its own.
    public JsonNode Add(string collection, JsonObject item)
    {
        var list = Items(collection);
        var id = Text(item["id"]);
        if (item["id"] is JsonValue v && v.GetValueKind() == JsonValueKind.String && id != "" && id != "0")
        {
            if (Guid.TryParse(id, out var g) && g == Guid.Empty) item["id"] = Guid.NewGuid().ToString();
        }
        else
        {
            var max = lastIds.GetValueOrDefault(list);
            foreach (var i in list)
                if (long.TryParse(Text(i["id"]), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) && n > max) max = n;
            item["id"] = lastIds[list] = max + 1;
        }
        list.Add(item);
        return item["id"].DeepClone();
    }

    // Replaces the item with this key, keeping its id; adds it under the key when absent.
    public JsonNode Put(string collection, string key, JsonObject item)
    {
        var list = Items(collection);
        var old = Find(collection, key);
        item["id"] = old != null ? old["id"].DeepClone() : IdNode(key);
        if (old != null) list[list.IndexOf(old)] = item;
        else list.Add(item);
        return item["id"].DeepClone();
    }

    public static JsonNode IdNode(string key) =>
        long.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? JsonValue.Create(n) : JsonValue.Create(key);

    // A value as text for comparisons: strings as they are, true/false/numbers by their JSON text.
    public static string Text(JsonNode node) =>
        node == null ? null
        : node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>()
        : node.ToJsonString();

    public static string Camel(string name) => JsonNamingPolicy.CamelCase.ConvertName(name);

    // A copy of the node with every property name in camelCase (the last of duplicates wins).
    public static JsonNode Normalise(JsonNode node)
    {
        switch (node)
        {
            case JsonObject o:
                var copy = new JsonObject();
                foreach (var (name, value) in o) copy[Camel(name)] = Normalise(value);
                return copy;
            case JsonArray a:
                return new JsonArray(a.Select(Normalise).ToArray());
            default:
                return node?.DeepClone();
        }
    }

    // The stored name of the property of this name (compared case-insensitively), or null.
    public static string Key(JsonObject o, string name) =>
        o.Select(p => p.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));

    public static JsonNode Prop(JsonObject o, string name) => Key(o, name) is { } key ? o[key] : null;

    // Applies a JSON Patch document (add, replace, remove: what the client sends) to the item.
    public static void ApplyPatch(JsonObject target, JsonArray patch)
    {
        foreach (var operation in patch)
        {
            if (operation is not JsonObject op) throw new InvalidOperationException("A patch operation must be an object.");
            var kind = Text(Prop(op, "op"))?.ToLowerInvariant();
            var path = Text(Prop(op, "path")) ?? "";
            var value = Normalise(Prop(op, "value"));
            switch (kind)
            {
                case "add": Set(target, path, value, insert: true); break;
                case "replace": Set(target, path, value, insert: false); break;
                case "remove": Remove(target, path); break;
                default: throw new InvalidOperationException($"Unsupported patch operation '{kind}'.");
            }
        }
    }

    private static string[] Segments(string path)
    {
        var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Replace("~1", "/").Replace("~0", "~")).ToArray();
        return segments.Length > 0 ? segments : throw new InvalidOperationException("A patch path must name a property.");
    }

    // The container that holds the last segment of the path.
    private static JsonNode Parent(JsonObject root, string[] segments)
    {
        JsonNode node = root;
        foreach (var s in segments[..^1])
        {
            node = node switch
            {
                JsonObject o => Prop(o, s),
                JsonArray a when int.TryParse(s, out var i) && i >= 0 && i < a.Count => a[i],
                _ => null,
            };
            if (node == null) throw new InvalidOperationException($"Path segment '{s}' not found.");
        }
        return node;
    }

    private static void Set(JsonObject root, string path, JsonNode value, bool insert)
    {
        var segments = Segments(path);
        var last = segments[^1];
        switch (Parent(root, segments))
        {
            case JsonObject o:
                o[Key(o, last) ?? Camel(last)] = value;
                break;
            case JsonArray a when last == "-":
                a.Add(value);
                break;
            case JsonArray a when int.TryParse(last, out var i) && i >= 0 && i <= a.Count:
                if (insert) a.Insert(i, value);
                else if (i < a.Count) a[i] = value;
                else throw new InvalidOperationException($"Index {i} out of range.");
                break;
            default: throw new InvalidOperationException($"Path '{path}' not found.");
        }
    }

    private static void Remove(JsonObject root, string path)
    {
        var segments = Segments(path);
        var last = segments[^1];
        switch (Parent(root, segments))
        {
            case JsonObject o when Key(o, last) is { } name:
                o.Remove(name);
                break;
            case JsonArray a when int.TryParse(last, out var i) && i >= 0 && i < a.Count:
                a.RemoveAt(i);
                break;
            default: throw new InvalidOperationException($"Path '{path}' not found.");
        }
    }
}
