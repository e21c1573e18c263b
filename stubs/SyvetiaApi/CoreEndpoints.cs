// Stand-in for the Syvetia web API: the sign-in (token endpoint) and the calls of the shared library's CommonApiClient.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace SyvetiaApi
{
    public class ProjectListRequest : ListRequest
    {
        public bool? IncludeArchived { get; set; }
    }

    public class TrackRequest
    {
        public string ActionName { get; set; }
        public JsonElement? Properties { get; set; }
    }

    public static class CoreEndpoints
    {
        public const string ClientId = "api";

        public static void Map(WebApplication app, ApiStore store)
        {
            app.MapPost("identity/connect/token", async (HttpRequest request) =>
            {
                var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
                var clientId = (string)form?["client_id"];
                var basic = request.Headers.Authorization.ToString();
                if (basic.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(basic.Substring(6).Trim()));
                    clientId = Uri.UnescapeDataString(pair.Split(':')[0]);
                }

                if (clientId != ClientId)
                {
                    return Results.Json(new { error = "invalid_client" }, statusCode: StatusCodes.Status400BadRequest);
                }

                if ((string)form?["grant_type"] != "password")
                {
                    return Results.Json(new { error = "unsupported_grant_type" }, statusCode: StatusCodes.Status400BadRequest);
                }

                var user = store.FindUser(form["username"], form["password"]);
                if (user == null)
                {
                    return Results.Json(new { error = "invalid_grant", error_description = "invalid_username_or_password" }, statusCode: StatusCodes.Status400BadRequest);
                }

                return Results.Json(new { access_token = store.IssueToken(user), token_type = "Bearer", expires_in = 3600, scope = (string)form["scope"] });
            });

            app.MapGet("auth/userdetails", (HttpRequest request) => Api.Call(request, store, caller => Api.Ok(new
            {
                caller.User.Id,
                caller.User.Name,
                caller.User.Email,
                IdentityHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(caller.User.Email.ToLowerInvariant()))).ToLowerInvariant(),
                caller.User.IsSuperUser,
                HasAccessToMultipleLicences = store.LicencesFor(caller.User).Count > 1
            })));

            app.MapGet("licences", (HttpRequest request) => Api.Call(request, store, caller => Api.Ok(
                store.LicencesFor(caller.User).Select(l => new { l.Id, l.Name, IsPrimary = l.Id == caller.User.PrimaryLicenceId }).ToList())));

            app.MapGet("companies/licence-company", (HttpRequest request) => Api.Call(request, store, caller =>
            {
                var company = store.CompanyOf(caller.Licence);
                return company == null ? Api.NotFound($"Licence {caller.Licence.Id} has no company") : Api.Ok(new { company.Id, company.Name });
            }));

            app.MapPost("projects/list", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var list = await Api.ReadBody<ProjectListRequest>(request);
                var projects = store.ProjectsOf(caller.Licence, list?.IncludeArchived == true).Select(p => new { p.Id, p.Name });
                return Api.Ok(Api.Page(projects, list));
            }));

            app.MapPost("tracking/identify", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var properties = await Api.ReadBody<JsonElement?>(request);
                Record(store, caller, "identify", null, properties);
                return Api.Ok();
            }));

            app.MapPost("tracking/track", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var track = await Api.ReadBody<TrackRequest>(request);
                if (string.IsNullOrWhiteSpace(track?.ActionName))
                {
                    return Api.Invalid("ActionName is required");
                }

                Record(store, caller, "track", track.ActionName, track.Properties);
                return Api.Ok();
            }));
        }

        private static void Record(ApiStore store, ApiCaller caller, string call, string actionName, JsonElement? properties)
        {
            var tracking = store.Tracking;
            lock (store.Sync)
            {
                tracking.Add(new TrackingRecord { UserId = caller.User.Id, Call = call, ActionName = actionName, Properties = properties, Received = DateTime.UtcNow });
            }
        }
    }
}
