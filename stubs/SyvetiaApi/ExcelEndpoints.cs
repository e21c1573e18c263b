// Stand-in for the Syvetia web API: the endpoints owned by the Excel-start helper (only that part edits this file).
// The Excel add-in's default worksheet configurations per licence: GET excel/configuration answers the licence's list as a
// JSON string inside Data (blank when it has none); POST excel/configuration stores the list sent (a JSON array) as the
// licence's new default. Seeded from seed/excel.json: { "Configurations": { "<licenceId>": [ ExcelWorksheetConfiguration... ] } }.
using System.Text.Json;

namespace SyvetiaApi
{
    public class ExcelSeed
    {
        public Dictionary<int, JsonElement> Configurations { get; set; } = new Dictionary<int, JsonElement>();
    }

    public static class ExcelEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
            // The configuration JSON text per licence id.
            var configurations = store.State("excel-configuration", () =>
                (store.LoadSeed<ExcelSeed>("excel") ?? new ExcelSeed()).Configurations.ToDictionary(c => c.Key, c => c.Value.GetRawText()));

            app.MapGet("excel/configuration", (HttpRequest request) => Api.Call(request, store, caller =>
            {
                lock (store.Sync)
                {
                    return Api.Ok(configurations.TryGetValue(caller.Licence.Id, out var text) ? text : "");
                }
            }));

            app.MapPost("excel/configuration", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var text = await Api.ReadBodyText(request);
                try
                {
                    if (JsonDocument.Parse(text).RootElement.ValueKind != JsonValueKind.Array)
                    {
                        return Api.Invalid("The configuration must be a list of worksheet configurations");
                    }
                }
                catch (JsonException)
                {
                    return Api.Invalid("The configuration is not valid JSON");
                }

                lock (store.Sync)
                {
                    configurations[caller.Licence.Id] = text;
                }
                return Api.Ok();
            }));
        }
    }
}
