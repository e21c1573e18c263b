// Stand-in for the Syvetia web API: the wire format the clients expect (PascalCase JSON, the ApiResponse envelope, paged
// ListModel answers, gzip request bodies) and the caller's authorisation (bearer token, licence in force).
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SyvetiaApi
{
    public enum ApiResult
    {
        Success = 0,
        ErrorGeneral = 1,
        ErrorAuthorisation = 2,
        ErrorValidation = 3
    }

    public class ApiResponse<T>
    {
        public ApiResult Result { get; set; }
        public bool Success { get; set; }
        public IEnumerable<string> ErrorMessages { get; set; }
        public T Data { get; set; }
    }

    public class ListModel<T>
    {
        public IEnumerable<T> Items { get; set; }
        public int NumberOfItems { get; set; }
        public int CurrentPage { get; set; }
        public int NumberOfPages { get; set; }
    }

    public class PagingParameters
    {
        public int PageNumber { get; set; } = 1;
    }

    /// <summary>Base of paged list requests: { "Paging": { "PageNumber": n }, ... }.</summary>
    public class ListRequest
    {
        public PagingParameters Paging { get; set; } = new PagingParameters();
    }

    /// <summary>The authorised caller: the token's user and the licence the call works in.</summary>
    public class ApiCaller
    {
        public SeedUser User { get; set; }
        public SeedLicence Licence { get; set; }
    }

    public static class Api
    {
        public const int PageSize = 10;

        /// <summary>PascalCase both ways, enums written as camelCase strings and read as names or numbers.</summary>
        public static readonly JsonSerializerOptions Json = CreateJsonOptions();

        private static JsonSerializerOptions CreateJsonOptions()
        {
            var options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = null,
                DictionaryKeyPolicy = null,
                PropertyNameCaseInsensitive = true,
                NumberHandling = JsonNumberHandling.AllowReadingFromString
            };
            options.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true));
            return options;
        }

        public static IResult Ok<T>(T data)
        {
            return Results.Json(new ApiResponse<T> { Result = ApiResult.Success, Success = true, Data = data }, Json);
        }

        /// <summary>An empty success: { Result: success, Success: true, Data: null }.</summary>
        public static IResult Ok()
        {
            return Ok<object>(null);
        }

        public static IResult Fail(int statusCode, ApiResult result, params string[] errorMessages)
        {
            return Results.Json(new ApiResponse<object> { Result = result, Success = false, ErrorMessages = errorMessages }, Json, statusCode: statusCode);
        }

        public static IResult NotFound(string message)
        {
            return Fail(StatusCodes.Status404NotFound, ApiResult.ErrorGeneral, message);
        }

        public static IResult Invalid(string message)
        {
            return Fail(StatusCodes.Status400BadRequest, ApiResult.ErrorValidation, message);
        }

        /// <summary>
        /// Resolves the caller from "Authorization: bearer &lt;token&gt;" and the licence from X-SyvetiaLicence (one the user
        /// holds, any for a super user), else the user's primary licence. Returns null and sets failure (401/403) when refused.
        /// </summary>
        public static ApiCaller Authorise(HttpRequest request, ApiStore store, out IResult failure)
        {
            failure = null;
            var header = request.Headers.Authorization.ToString();
            const string scheme = "bearer ";
            var token = header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase) ? header.Substring(scheme.Length).Trim() : null;
            var user = store.UserForToken(token);
            if (user == null)
            {
                failure = Fail(StatusCodes.Status401Unauthorized, ApiResult.ErrorAuthorisation, "Access token is missing or not recognised");
                return null;
            }

            var licences = store.LicencesFor(user);
            var licenceHeader = request.Headers["X-SyvetiaLicence"].ToString();
            SeedLicence licence;
            if (string.IsNullOrWhiteSpace(licenceHeader))
            {
                licence = licences.FirstOrDefault(l => l.Id == user.PrimaryLicenceId) ?? licences.FirstOrDefault();
            }
            else
            {
                licence = int.TryParse(licenceHeader, out var licenceId) ? licences.FirstOrDefault(l => l.Id == licenceId) : null;
            }

            if (licence == null)
            {
                failure = Fail(StatusCodes.Status403Forbidden, ApiResult.ErrorAuthorisation, $"No access to licence '{licenceHeader}'");
                return null;
            }

            return new ApiCaller { User = user, Licence = licence };
        }

        /// <summary>
        /// Runs the handler for an authorised caller, else answers the failure. Endpoints take HttpRequest (not HttpContext):
        /// a lambda of HttpContext alone that returns a Task binds as a RequestDelegate and its IResult is dropped.
        /// </summary>
        public static IResult Call(HttpRequest request, ApiStore store, Func<ApiCaller, IResult> handler)
        {
            var caller = Authorise(request, store, out var failure);
            return caller == null ? failure : handler(caller);
        }

        public static async Task<IResult> CallAsync(HttpRequest request, ApiStore store, Func<ApiCaller, Task<IResult>> handler)
        {
            var caller = Authorise(request, store, out var failure);
            return caller == null ? failure : await handler(caller);
        }

        /// <summary>The request body as text, un-gzipped when Content-Encoding is gzip; "" when there is none.</summary>
        public static async Task<string> ReadBodyText(HttpRequest request)
        {
            Stream body = request.Body;
            if (request.Headers.ContentEncoding.ToString().Contains("gzip", StringComparison.OrdinalIgnoreCase))
            {
                body = new GZipStream(body, CompressionMode.Decompress);
            }

            using var reader = new StreamReader(body);
            return await reader.ReadToEndAsync();
        }

        /// <summary>The request body as T (gzip handled); default(T) when the body is empty.</summary>
        public static async Task<T> ReadBody<T>(HttpRequest request)
        {
            var text = await ReadBodyText(request);
            return string.IsNullOrWhiteSpace(text) ? default : JsonSerializer.Deserialize<T>(text, Json);
        }

        /// <summary>One page (numbered from 1, PageSize items) of the whole list, with the totals.</summary>
        public static ListModel<T> Page<T>(IEnumerable<T> all, int pageNumber)
        {
            var list = all.ToList();
            var pages = Math.Max(1, (list.Count + PageSize - 1) / PageSize);
            var page = Math.Max(1, pageNumber);
            return new ListModel<T>
            {
                Items = list.Skip((page - 1) * PageSize).Take(PageSize).ToList(),
                NumberOfItems = list.Count,
                CurrentPage = page,
                NumberOfPages = pages
            };
        }

        public static ListModel<T> Page<T>(IEnumerable<T> all, ListRequest request)
        {
            return Page(all, request?.Paging?.PageNumber ?? 1);
        }
    }
}
