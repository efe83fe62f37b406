/*
 * Sends the program's API requests through one HttpClient with the bearer token from session
 * storage, and reads each answer as a JSON envelope of succeeded, messages and data. The public
 * methods build the url (key or id segments, or a query string) and call Send, which fills a
 * Result<T>; GetPaginatedResult instead reads the whole body as a PaginatedResult<T>. SendForToken
 * is the one place that does HTTP, and it turns network errors and bodies that are not JSON
 * objects into a failed envelope of the same shape.
 */
using System.Net.Http.Headers;
using System.Text;
using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Managers
{
    /// <summary>
    /// Calls the platform's API over HttpClient and turns its answers, and its failures, into IResult.
    /// </summary>
    public class ApiServices : IServices
    {
        private readonly HttpClient _httpClient;
        private readonly ISessionStorageService _sessionStorage;

        public ApiServices(HttpClient httpClient, ISessionStorageService sessionStorage)
        {
            _httpClient = httpClient;
            _sessionStorage = sessionStorage;
        }

        /// <summary>
        /// Joins url and keys with "/" in order, so url "api/company" with keys 5 and "a" gives
        /// "api/company/5/a". No keys leaves the url unchanged, and a null key gives an empty
        /// segment because Convert.ToString(null) is empty.
        /// </summary>
        public Task<IResult<T>> GetResult<T>(string url, string pageName, string actionName, params object[] keys)
            => Send<T>(HttpMethod.Get, string.Join("/", new object[] { url }.Concat(keys ?? Array.Empty<object>()).Select(Convert.ToString)), null);

        public async Task<PaginatedResult<T>> GetPaginatedResult<T>(string url, string pageName, string actionName, object query = null)
        {
            if (query != null)
            {
                // Only scalar properties go into the query string: nulls, nested objects and
                // arrays are dropped. For example, new { Page = 2, Name = "x", Tags = array } adds
                // "?Page=2&Name=x", or "&Page=2&Name=x" when the url already has a query.
                var values = JObject.FromObject(query).Properties()
                    .Where(property => property.Value.Type != JTokenType.Null && property.Value.Type != JTokenType.Object && property.Value.Type != JTokenType.Array)
                    .ToDictionary(property => property.Name, property => property.Value.ToString());
                url = QueryHelpers.AddQueryString(url, values);
            }
            var answer = await SendForToken(HttpMethod.Get, url, null);
            var result = answer.ToObject<PaginatedResult<T>>() ?? new PaginatedResult<T>();
            return result;
        }

        public Task<IResult<T>> Post<T>(string url, object model) => Send<T>(HttpMethod.Post, url, model);

        public Task<IResult<T>> Put<T>(string url, object model, string id) => Send<T>(HttpMethod.Put, $"{url}/{id}", model);

        /// <summary>
        /// A PatchBaseModel is sent as its PatchRequestBody parsed to JSON, so the body is that
        /// document rather than the model. Text that is not JSON throws from JToken.Parse before
        /// any request goes out.
        /// </summary>
        public Task<IResult<T>> Patch<T>(string url, object model, string id, string pageName = null, string actionName = null)
            => Send<T>(HttpMethod.Patch, $"{url}/{id}", model is Application.Models.PatchBaseModel patch ? JToken.Parse(patch.PatchRequestBody) : model);

        public Task<IResult<T>> Delete<T>(string url, string id) => Send<T>(HttpMethod.Delete, $"{url}/{id}", null);

        private async Task<IResult<T>> Send<T>(HttpMethod method, string url, object model)
        {
            var answer = await SendForToken(method, url, model);
            // Keys are matched case-sensitively, so an answer that says "Succeeded" counts as
            // failed and loses its messages. An absent or null succeeded is also false.
            var result = new Result<T>
            {
                Succeeded = answer.Value<bool?>("succeeded") ?? false,
                Messages = answer["messages"]?.ToObject<List<string>>() ?? new List<string>()
            };
            try
            {
                var data = answer["data"];
                if (data != null && data.Type != JTokenType.Null)
                    result.Data = data.ToObject<T>();
            }
            catch (Exception exception) when (exception is JsonException || exception is FormatException || exception is InvalidCastException || exception is ArgumentException)
            {
                // The answer carries data of another shape than the caller asked for: the caller keeps the outcome.
            }
            return result;
        }

        private async Task<JObject> SendForToken(HttpMethod method, string url, object model)
        {
            try
            {
                using var request = new HttpRequestMessage(method, url);
                var token = await _sessionStorage.GetItemAsync<string>("BearerToken");
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                if (model != null)
                    request.Content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                // A relative url resolves against the HttpClient's BaseAddress, and an absolute
                // one, as SchwackeApiServices builds, is used as it is. Timeouts and cancellations
                // are not caught here and reach the caller.
                using var response = await _httpClient.SendAsync(request);
                var body = await response.Content.ReadAsStringAsync();
                // Any body that starts with "{" is taken as the envelope whatever the status, so a
                // 400 with a JSON error body keeps its own messages. An empty body or a JSON
                // array, even on a 200, becomes a failure reading "200 OK".
                if (!string.IsNullOrWhiteSpace(body) && body.TrimStart().StartsWith("{"))
                    return JObject.Parse(body);
                return Failure($"{(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (HttpRequestException exception)
            {
                return Failure(exception.Message);
            }
        }

        private static JObject Failure(string message)
            => new JObject { ["succeeded"] = false, ["messages"] = new JArray(message) };
    }
}
