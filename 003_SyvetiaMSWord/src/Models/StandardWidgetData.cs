/*
 * Holds the options shared by all report widgets. It is the base of each widget category's data,
 * and document data writes widgets to XML as this type and its subclasses.
 */
using System;
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options every widget has; each category's widget data derives from it.
    /// </summary>
    public class StandardWidgetData : IWidgetData
    {
        /// <summary>
        /// The link between these options and the widget's content in the document, where the same
        /// id is written into a table description or a picture's alternative text.
        /// </summary>
        public string Id { get; set; }
        public int WidgetTypeId { get; set; }
        public string Name { get; set; }
        public WidgetCategory WidgetCategory { get; set; }
        public FilterType FilterType { get; set; }
        public Kpi? KpiType { get; set; }
        /// <summary>
        /// Initialised so a new widget starts with an empty list rather than null.
        /// </summary>
        public List<int> ProjectIds { get; set; } = new List<int>();
        public bool UseDefaultProject { get; set; }
        public DateSelectionType? DateSelectionType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? UseDefaultDates { get; set; }
        public int? Limit { get; set; }
        /// <summary>
        /// WidgetManager rewrites these flags after each table refresh, and they decide how much
        /// content around the tables belongs to the widget.
        /// </summary>
        public TableWidgetSettings TableSettings { get; set; } = new TableWidgetSettings();
    }
}
