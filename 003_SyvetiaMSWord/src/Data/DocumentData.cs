using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.Data
{
    /// <summary>
    /// The report settings of one document: its projects, its date range and the widgets placed in
    /// it. Stored with XmlSerializer in the document's custom XML part.
    /// </summary>
    public class DocumentData
    {
        public List<int> ProjectIds { get; set; } = new List<int>();
        public string ProjectName { get; set; }
        public bool? IncludeArchived { get; set; }
        public DateSelectionType? DateSelection { get; set; }
        public DateTime? ReportFromDate { get; set; }
        public DateTime? ReportToDate { get; set; }

        [XmlIgnore]
        public List<IWidgetData> Widgets { get; set; } = new List<IWidgetData>();

        /// <summary>
        /// The XML form of <see cref="Widgets"/>: XmlSerializer cannot write a list of an interface,
        /// so each widget is written as its concrete class.
        /// </summary>
        [JsonIgnore]
        [XmlArray("Widgets")]
        [XmlArrayItem(typeof(StandardWidgetData))]
        [XmlArrayItem(typeof(AuditWidgetData))]
        [XmlArrayItem(typeof(IncidentWidgetData))]
        [XmlArrayItem(typeof(DefectWidgetData))]
        [XmlArrayItem(typeof(TimeWidgetData))]
        [XmlArrayItem(typeof(ActivityTrackerWidgetData))]
        [XmlArrayItem(typeof(RfiWidgetData))]
        [XmlArrayItem(typeof(RiskAndOpportunityWidgetData))]
        [XmlArrayItem(typeof(CostWidgetData))]
        [XmlArrayItem(typeof(GeneralWidgetData))]
        public StandardWidgetData[] WidgetsXml
        {
            get => Widgets.Cast<StandardWidgetData>().ToArray();
            set => Widgets = value?.Cast<IWidgetData>().ToList() ?? new List<IWidgetData>();
        }

        public string GetDataAsString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
        }
    }
}
