using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of an activity tracker widget; the names match GetActivityTrackerWidgetRequest.
    /// </summary>
    public class ActivityTrackerWidgetData : StandardWidgetData
    {
        public ActivityTrackerStatus Status { get; set; }
        public ActivityTrackerTimeliness Timeliness { get; set; }
        public string Category { get; set; }
        public List<string> References { get; set; }
        public List<string> ConsultantDisciplines { get; set; }
        public List<int> TradeIds { get; set; }
        public List<int> CompanyIds { get; set; }
    }
}
