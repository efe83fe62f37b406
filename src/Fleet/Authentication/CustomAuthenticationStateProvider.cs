/*
 * Turns the token kept under "authToken" in browser local storage into Blazor's authentication
 * state. The payload of a three-part token is decoded locally, and an absent, malformed or expired
 * token yields the anonymous state. The two Mark methods broadcast a change to Blazor's
 * authorization components. Logging out only broadcasts the anonymous state and does not read
 * storage.
 */
using System.Security.Claims;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;

namespace Fleet.Authentication
{
    /// <summary>
    /// The signed-in user: the claims of the token that AuthService.Login stores, while it has not expired.
    /// </summary>
    public class CustomAuthenticationStateProvider : AuthenticationStateProvider
    {
        /// <summary>
        /// An identity with no authentication type reports IsAuthenticated as false, which makes
        /// this shared state anonymous.
        /// </summary>
        private static readonly AuthenticationState Anonymous = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
        private readonly ILocalStorageService _localStorage;

        public CustomAuthenticationStateProvider(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var token = await _localStorage.GetItemAsync<string>("authToken");
            var claims = ParseClaims(token);
            if (claims == null)
                return Anonymous;
            // Naming the type "jwt" is what makes IsAuthenticated true.
            return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(claims, "jwt")));
        }

        /// <summary>
        /// Rebuilds the state from storage before broadcasting it, so the token must already be
        /// stored when this is called.
        /// </summary>
        public async Task MarkUserAsAuthenticatedAsync(string email)
            => NotifyAuthenticationStateChanged(Task.FromResult(await GetAuthenticationStateAsync()));

        public Task MarkUserAsLoggedOutAsync()
        {
            NotifyAuthenticationStateChanged(Task.FromResult(Anonymous));
            return Task.CompletedTask;
        }

        private static List<Claim> ParseClaims(string token)
        {
            // A null token, or one that does not split into exactly three dot-separated parts,
            // yields null and so the anonymous state.
            var parts = token?.Split('.');
            if (parts == null || parts.Length != 3)
                return null;
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of four: a 22-character payload gets (4 - 22 % 4) % 4 = 2 '='
            // signs, and a 24-character one gets 0.
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            // A payload that is not valid base64 or JSON throws here rather than returning null.
            var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Convert.FromBase64String(payload));
            // exp is in Unix seconds UTC; an exp now or in the past counts as expired, and a token
            // without exp is never treated as expired here.
            if (values.TryGetValue("exp", out var exp) && DateTimeOffset.FromUnixTimeSeconds(exp.GetInt64()) <= DateTimeOffset.UtcNow)
                return null;
            // exp is left out of the claims. An array value such as ["a","b"] gives one claim per
            // item. Any other value gives one claim with its text, which for a JSON string is its
            // content without quotes.
            return values.Where(value => value.Key != "exp")
                .SelectMany(value => value.Value.ValueKind == JsonValueKind.Array
                    ? value.Value.EnumerateArray().Select(item => new Claim(value.Key, item.ToString()))
                    : new[] { new Claim(value.Key, value.Value.ToString()) })
                .ToList();
        }
    }
}
