// Stand-in for the Syvetia web API and its sign-in (OAuth2 password grant at /identity/connect/token), for the add-ins and tests.
//
// Start:  dotnet stubs/SyvetiaApi/bin/Debug/SyvetiaApi.dll --urls http://127.0.0.1:5300 [--seed DIR] [--exit-with PID]
//         (DIR defaults to the seed folder beside the dll; seed/*.json is copied to the output. With --exit-with the server
//         stops when that process ends: the test fixture passes its own id so no server outlives a test run.)
//
// Helpers for the endpoint files (each part fills in only its own XxxEndpoints.Map(app, store) and its own seed/<name>.json):
//   Api.Call(request, store, caller => ...) / Api.CallAsync(request, store, async caller => ...)   (request: HttpRequest)
//       authorises the request (bearer token, 401 if unknown; X-SyvetiaLicence else primary licence, 403 if not held)
//       and runs the handler with caller.User (SeedUser) and caller.Licence (SeedLicence).
//   Api.Ok(data) / Api.Ok()                       200 ApiResponse {Result, Success:true, ErrorMessages:null, Data}
//   Api.Fail(status, ApiResult.X, "message"...)   ApiResponse with Success:false and ErrorMessages; Api.NotFound(msg), Api.Invalid(msg)
//   await Api.ReadBody<T>(request)                   the JSON body as T (gzip bodies un-zipped; default(T) when empty);
//                                                 Api.ReadBodyText(request) for the raw text. Api.Json = the serializer options.
//   Api.Page(items, request or pageNumber)       ListModel<T> {Items, NumberOfItems, CurrentPage, NumberOfPages}, Api.PageSize a page;
//                                                 derive paged requests from ListRequest { Paging.PageNumber }.
//   store.LoadSeed<T>("word")                     reads seed/word.json (default(T) when absent).
//   store.State("name", () => new MyState())      a part's own in-memory state, created once; lock (store.Sync) around use.
//                                                 GET /stand-in/state/{name} shows it read-only (stand-in only, for tests).
//   store.Users / Companies / Licences / Projects, store.ProjectsOf(licence, includeArchived), store.FindProject(id),
//   store.CompanyOf(licence), store.LicencesFor(user).
//
// Example:
//   app.MapGet("time/supportingdata", (HttpRequest request, int projectId) => Api.Call(request, store, caller => Api.Ok(...)));
//   app.MapPost("x/y", (HttpRequest request) => Api.CallAsync(request, store, async caller => { var body = await Api.ReadBody<MyRequest>(request); ... }));
//   Take HttpRequest, not HttpContext alone: a lambda (HttpContext) returning a Task binds as a RequestDelegate and drops its IResult.
using System.Text.Json;
using SyvetiaApi;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);

var seedDirectory = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed");
var store = new ApiStore(seedDirectory);

var app = builder.Build();

app.MapGet("stand-in/state/{name}", (string name) =>
{
    lock (store.Sync)
    {
        var state = store.StateOrNull(name);
        return state == null ? Results.NotFound() : Results.Text(JsonSerializer.Serialize(state, Api.Json), "application/json");
    }
});

if (int.TryParse(builder.Configuration["exit-with"], out var parentId))
{
    _ = Task.Run(async () =>
    {
        while (true)
        {
            try
            {
                using var parent = System.Diagnostics.Process.GetProcessById(parentId);
                if (parent.HasExited)
                {
                    break;
                }
            }
            catch (ArgumentException)
            {
                break;
            }

            await Task.Delay(1000);
        }

        await app.StopAsync();
    });
}

CoreEndpoints.Map(app, store);
ExcelEndpoints.Map(app, store);
ExcelSyncEndpoints.Map(app, store);
WordEndpoints.Map(app, store);
WordCategoryEndpoints.Map(app, store);
ProjectEndpoints.Map(app, store);
ProjectSyncEndpoints.Map(app, store);

app.Run();
