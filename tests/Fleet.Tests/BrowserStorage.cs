/*
 * Fakes the browser's JavaScript interop in memory. Each call name is split at its dots: the first
 * part picks a storage area and the last part picks the operation. Stored values sit in one
 * dictionary under "area:key". An "import" call returns this same object, so module calls such as
 * "isDevice" go through the same switch.
 */
using System.Text.Json;
using Microsoft.JSInterop;

namespace Fleet.Tests
{
    /// <summary>
    /// The browser as the program's code calls it: localStorage, sessionStorage and the JScript.js module.
    /// </summary>
    public class BrowserStorage : IJSRuntime, IJSObjectReference
    {
        /// <summary>
        /// Holds the values of every storage area together, each under its area name and a colon,
        /// such as "sessionStorage:CompanyId".
        /// </summary>
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args) => InvokeAsync<TValue>(identifier, CancellationToken.None, args);

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args)
        {
            // The area is the first dot-separated part, for example "sessionStorage" from
            // "sessionStorage.setItem". A name without a dot is its own area.
            var area = identifier.Split('.')[0];
            object answer = null;
            switch (identifier.Split('.').Last())
            {
                case "setItem": _items[$"{area}:{args[0]}"] = Convert.ToString(args[1]); break;
                case "getItem": answer = _items.GetValueOrDefault($"{area}:{args[0]}"); break;
                case "removeItem": _items.Remove($"{area}:{args[0]}"); break;
                // The matching keys are copied with ToList before any are removed, so the
                // dictionary is not changed while it is being enumerated. Only keys of the calling
                // area are removed.
                case "clear": foreach (var key in _items.Keys.Where(key => key.StartsWith(area + ":")).ToList()) _items.Remove(key); break;
                case "import": answer = this; break;
                case "isDevice": answer = false; break;
            }
            // A missing value gives the type's default. A value already of TValue is returned as
            // it is. Any other value is serialized and deserialized into TValue.
            return ValueTask.FromResult(answer == null ? default : answer is TValue value ? value : JsonSerializer.Deserialize<TValue>(JsonSerializer.Serialize(answer)));
        }

        public ValueTask DisposeAsync() => ValueTask.CompletedTask;
    }
}
