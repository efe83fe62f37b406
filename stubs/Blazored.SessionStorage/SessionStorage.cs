// Stand-in for Blazored.SessionStorage, which no registry we reach serves: the members the project
// calls, over the browser's sessionStorage through IJSRuntime, values kept as JSON.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace Blazored.SessionStorage
{
    public interface ISessionStorageService
    {
        ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default);
        ValueTask<T> GetItemAsync<T>(string key, CancellationToken cancellationToken = default);
        ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default);
        ValueTask ClearAsync(CancellationToken cancellationToken = default);
    }

    public class SessionStorageService : ISessionStorageService
    {
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);
        private readonly IJSRuntime _jsRuntime;

        public SessionStorageService(IJSRuntime jsRuntime) => _jsRuntime = jsRuntime;

        public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default)
            => _jsRuntime.InvokeVoidAsync("sessionStorage.setItem", cancellationToken, key, JsonSerializer.Serialize(data, Options));

        public async ValueTask<T> GetItemAsync<T>(string key, CancellationToken cancellationToken = default)
        {
            var json = await _jsRuntime.InvokeAsync<string>("sessionStorage.getItem", cancellationToken, key);
            if (string.IsNullOrEmpty(json))
                return default;
            try
            {
                return JsonSerializer.Deserialize<T>(json, Options);
            }
            catch (JsonException) when (typeof(T) == typeof(string))
            {
                return (T)(object)json;
            }
        }

        public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default)
            => _jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", cancellationToken, key);

        public ValueTask ClearAsync(CancellationToken cancellationToken = default)
            => _jsRuntime.InvokeVoidAsync("sessionStorage.clear", cancellationToken);
    }

    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// This stub registers the service as a singleton, whereas Blazored.SessionStorage
        /// registers it as scoped; in WebAssembly both give one instance for the app.
        /// </summary>
        public static IServiceCollection AddBlazoredSessionStorage(this IServiceCollection services)
            => services.AddSingleton<ISessionStorageService, SessionStorageService>();
    }
}
