using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of a cost widget; the names match GetCostWidgetRequest.
    /// </summary>
    public class CostWidgetData : StandardWidgetData
    {
        public int? ProgramType { get; set; }
    }
}
