// Stand-in for the Syvetia web API: the endpoints owned by the Word-start helper (only that part edits this file).
// GET widgets/configuration-options: the Word widget catalogue (the Risks & Opportunities widgets here; the other
// categories are added to CatalogueWidgets/CatalogueCategories by WordCategoryEndpoints.Map).
// POST widgets/risks-and-opportunities-details-list-table and widgets/risks-and-opportunities-summary: the Risks &
// Opportunities table and chart, computed from seed/word.json. Every widget request body is kept in the
// "word-requests" state (GET /stand-in/state/word-requests).
// Helpers for other Word widgets: WidgetProjects, InPeriod, Table/Cell (TableWidgetResponse), BarChartPng.
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SyvetiaApi
{
    public class WordSeed
    {
        public List<int> CostAccessUserIds { get; set; } = new List<int>();
        public List<SeedRiskOrOpportunity> RisksAndOpportunities { get; set; } = new List<SeedRiskOrOpportunity>();
    }

    public enum RiskOrOpportunityType { Risk = 0, Opportunity = 1 }

    public enum RiskAcceptedStatus { All = 0, Active = 1, ClosedOut = 2 }

    public class SeedRiskOrOpportunity
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Title { get; set; }
        public RiskOrOpportunityType Type { get; set; }
        public RiskAcceptedStatus Status { get; set; }
        public string Owner { get; set; }
        public decimal Value { get; set; }
        public DateTime DateRaised { get; set; }
    }

    /// <summary>The filters every widget request carries (GetWidgetRequest).</summary>
    public class WordWidgetRequest
    {
        public List<int> ProjectIds { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? IncludeArchived { get; set; }
        public int? Limit { get; set; }
    }

    public class RiskAndOpportunityWidgetRequest : WordWidgetRequest
    {
        public RiskOrOpportunityType? Type { get; set; }
        public RiskAcceptedStatus? Status { get; set; }
    }

    public class WordWidgetRequestRecord
    {
        public string Widget { get; set; }
        public JsonElement Body { get; set; }
    }

    public static class WordEndpoints
    {
        public const int RisksAndOpportunitiesCategory = 10;
        public const int WordReportsDestination = 4;

        /// <summary>Catalogue entries (WidgetModel / WidgetCategoryModel shaped, PascalCase); other Word parts add theirs in their Map.</summary>
        public static readonly List<JsonObject> CatalogueWidgets = new List<JsonObject>();
        public static readonly List<JsonObject> CatalogueCategories = new List<JsonObject>();

        public static void Map(WebApplication app, ApiStore store)
        {
            var seed = store.LoadSeed<WordSeed>("word") ?? new WordSeed();

            CatalogueCategories.Add(new JsonObject { ["Name"] = "Risks & Opportunities", ["WidgetCategory"] = RisksAndOpportunitiesCategory, ["Kpi"] = null });
            CatalogueWidgets.Add(Widget(90, "Risks and Opportunities Details List", RisksAndOpportunitiesCategory, 0, "risks-and-opportunities-details-list-table", "img/risks_and_opportunities_details_list.png"));
            CatalogueWidgets.Add(Widget(91, "Risks and Opportunities Summary", RisksAndOpportunitiesCategory, 0, "risks-and-opportunities-summary", "img/risks_and_opportunities_summary.png"));

            app.MapGet("widgets/configuration-options", (HttpRequest request) => Api.Call(request, store, caller => Api.Ok(new
            {
                Categories = CatalogueCategories,
                Widgets = CatalogueWidgets,
                Permissions = new
                {
                    CanAccessContractProgram = ProjectEndpoints.CanAccess(store, caller.User, 1),
                    CanAccessTargetProgram = ProjectEndpoints.CanAccess(store, caller.User, 0),
                    CanAccessCost = seed.CostAccessUserIds.Contains(caller.User.Id)
                }
            })));

            app.MapPost("widgets/risks-and-opportunities-details-list-table", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var body = await ReadWidgetRequest<RiskAndOpportunityWidgetRequest>(request, store, "risks-and-opportunities-details-list-table");
                var projects = WidgetProjects(store, caller, body);
                var items = RisksAndOpportunities(seed, projects, body);
                var rows = items.Select(item => new[]
                {
                    projects[item.ProjectId].Name, item.Title, item.Type.ToString(), item.Status == RiskAcceptedStatus.Active ? "Open" : "Closed Out",
                    item.Owner, item.Value.ToString("N0")
                });
                return Api.Ok(Table("Risks and Opportunities", $"{items.Count} item(s), total value {items.Sum(item => item.Value):N0}",
                    new[] { "Project", "Title", "Type", "Status", "Owner", "Value" }, rows));
            }));

            app.MapPost("widgets/risks-and-opportunities-summary", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var body = await ReadWidgetRequest<RiskAndOpportunityWidgetRequest>(request, store, "risks-and-opportunities-summary");
                var projects = WidgetProjects(store, caller, body);
                var items = RisksAndOpportunities(seed, projects, body);
                // one bar per project and type (risks red, opportunities green), as tall as their total value
                var bars = items.GroupBy(item => (item.ProjectId, item.Type)).OrderBy(group => group.Key.ProjectId).ThenBy(group => group.Key.Type)
                    .Select(group => ((double)group.Sum(item => item.Value), group.Key.Type == RiskOrOpportunityType.Risk ? Red : Green)).ToList();
                return Api.Ok(Convert.ToBase64String(BarChartPng(bars)));
            }));
        }

        /// <summary>A WidgetModel-shaped catalogue entry offered to Word reports.</summary>
        public static JsonObject Widget(int id, string name, int category, int filterType, string urlPath, string thumbnailPath,
            bool isSingleProjectWidget = false, int? kpi = null, JsonArray customConfigurationOptions = null)
        {
            return new JsonObject
            {
                ["Id"] = id,
                ["Name"] = name,
                ["WidgetCategory"] = category,
                ["Kpi"] = kpi,
                ["FilterType"] = filterType,
                ["Destination"] = WordReportsDestination,
                ["Type"] = 3,
                ["UrlPath"] = urlPath,
                ["ThumbnailPath"] = thumbnailPath,
                ["IsSingleProjectWidget"] = isSingleProjectWidget,
                ["CustomConfigurationOptions"] = customConfigurationOptions ?? new JsonArray()
            };
        }

        /// <summary>Reads a widget request body and keeps it (with the widget's path) in the "word-requests" state.</summary>
        public static async Task<T> ReadWidgetRequest<T>(HttpRequest request, ApiStore store, string widget)
        {
            var text = await Api.ReadBodyText(request);
            var records = store.State("word-requests", () => new List<WordWidgetRequestRecord>());
            lock (store.Sync)
            {
                records.Add(new WordWidgetRequestRecord { Widget = widget, Body = JsonDocument.Parse(string.IsNullOrWhiteSpace(text) ? "{}" : text).RootElement.Clone() });
            }
            return JsonSerializer.Deserialize<T>(string.IsNullOrWhiteSpace(text) ? "{}" : text, Api.Json);
        }

        /// <summary>
        /// The projects a widget covers, by id: the requested ones of the caller's licence, or when none are requested every
        /// project of the licence (archived ones only with IncludeArchived).
        /// </summary>
        public static Dictionary<int, SeedProject> WidgetProjects(ApiStore store, ApiCaller caller, WordWidgetRequest request)
        {
            var requested = request.ProjectIds ?? new List<int>();
            var projects = requested.Any()
                ? store.ProjectsOf(caller.Licence, true).Where(project => requested.Contains(project.Id))
                : store.ProjectsOf(caller.Licence, request.IncludeArchived == true);
            return projects.ToDictionary(project => project.Id);
        }

        /// <summary>Whether a date lies in the request's period (both ends inclusive, a missing end open).</summary>
        public static bool InPeriod(DateTime date, WordWidgetRequest request)
        {
            return (request.StartDate == null || date >= request.StartDate) && (request.EndDate == null || date <= request.EndDate);
        }

        private static List<SeedRiskOrOpportunity> RisksAndOpportunities(WordSeed seed, Dictionary<int, SeedProject> projects, RiskAndOpportunityWidgetRequest request)
        {
            var items = seed.RisksAndOpportunities
                .Where(item => projects.ContainsKey(item.ProjectId) && InPeriod(item.DateRaised, request))
                .Where(item => request.Type == null || item.Type == request.Type)
                .Where(item => request.Status == null || request.Status == RiskAcceptedStatus.All || item.Status == request.Status)
                .OrderByDescending(item => item.Value).ThenBy(item => item.Id);
            return (request.Limit > 0 ? items.Take(request.Limit.Value) : items).ToList();
        }

        /// <summary>
        /// A TableWidgetResponse with one bordered table: a bold header row and one row per item. A table of more than 10
        /// columns fits only an A3 page.
        /// </summary>
        public static object Table(string title, string footer, IEnumerable<string> header, IEnumerable<IEnumerable<string>> rows)
        {
            const int allBorders = 63;
            var headerRow = new { IsHeader = true, Borders = allBorders, BorderColour = "999999", Cells = header.Select(text => Cell(text, true)).ToList() };
            return new
            {
                Tables = new[]
                {
                    new
                    {
                        Title = title,
                        Footer = footer,
                        Borders = allBorders,
                        BorderColour = "999999",
                        ForceLandscape = false,
                        ForceA3PageSize = header.Count() > 10,
                        Rows = new[] { headerRow }.Concat(rows.Select(row => new { IsHeader = false, Borders = allBorders, BorderColour = "999999", Cells = row.Select(text => Cell(text, false)).ToList() })).ToList()
                    }
                }
            };
        }

        /// <summary>A TableCellModel holding one text span.</summary>
        public static object Cell(string text, bool bold)
        {
            return new
            {
                Borders = 0,
                Styles = new { Font = new { Bold = bold, Italic = false, Uppercase = false }, NoWrap = false },
                Content = new { Paragraphs = new[] { new { Spans = new[] { new { Text = text } } } } }
            };
        }

        public static readonly (byte R, byte G, byte B) Red = (200, 60, 50);
        public static readonly (byte R, byte G, byte B) Green = (60, 160, 80);
        public static readonly (byte R, byte G, byte B) Blue = (50, 100, 200);

        /// <summary>
        /// A plain bar chart as a PNG: one bar per value (scaled to the largest), 40 pixels apart on a white ground with a
        /// grey base line; 200 pixels high, 20 + 40 pixels a bar wide.
        /// </summary>
        public static byte[] BarChartPng(IList<(double Value, (byte R, byte G, byte B) Colour)> bars)
        {
            const int height = 200, barWidth = 30, step = 40, margin = 10;
            var width = margin * 2 + Math.Max(1, bars.Count) * step;
            var max = bars.Select(bar => bar.Value).DefaultIfEmpty(0).Max();
            var pixels = new byte[height, width, 3];
            for (var y = 0; y < height; y++)
            for (var x = 0; x < width; x++)
            {
                var colour = (R: (byte)255, G: (byte)255, B: (byte)255);
                var bar = (x - margin) / step;
                if (y == height - margin)
                {
                    colour = (150, 150, 150);
                }
                else if (x >= margin && bar < bars.Count && (x - margin) % step < barWidth && max > 0)
                {
                    var top = height - margin - (int)Math.Round(bars[bar].Value / max * (height - 2 * margin));
                    if (y >= top && y < height - margin)
                    {
                        colour = bars[bar].Colour;
                    }
                }
                pixels[y, x, 0] = colour.R; pixels[y, x, 1] = colour.G; pixels[y, x, 2] = colour.B;
            }
            return Png(pixels);
        }

        /// <summary>Encodes RGB pixels [y, x, channel] as a PNG (8-bit truecolour, no filtering).</summary>
        public static byte[] Png(byte[,,] pixels)
        {
            int height = pixels.GetLength(0), width = pixels.GetLength(1);
            var raw = new MemoryStream();
            for (var y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (var x = 0; x < width; x++)
                {
                    raw.WriteByte(pixels[y, x, 0]); raw.WriteByte(pixels[y, x, 1]); raw.WriteByte(pixels[y, x, 2]);
                }
            }
            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(zlib);
            }

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            BigEndian(length, 0, data.Length);
            png.Write(length);
            var typeAndData = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(typeAndData);
            var crc = new byte[4];
            BigEndian(crc, 0, (int)Crc32(typeAndData));
            png.Write(crc);
        }

        private static uint Crc32(byte[] bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void BigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24); buffer[offset + 1] = (byte)(value >> 16); buffer[offset + 2] = (byte)(value >> 8); buffer[offset + 3] = (byte)value;
        }
    }
}
