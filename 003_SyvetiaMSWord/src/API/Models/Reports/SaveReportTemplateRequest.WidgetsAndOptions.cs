/*
 * Payload for saving a report template: identity, date mode, widgets and page options. The client
 * serialises it to JSON and gzips it before posting.
 */
using System.Collections.Generic;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.API.Models.Reports
{
    public partial class SaveReportTemplateRequest
    {
        /// <summary>
        /// Starts with an empty widget list and default options, so callers can add widgets without
        /// null checks.
        /// </summary>
        public SaveReportTemplateRequest()
        {
            Widgets = new List<IWidgetData>();
            Options = new SaveReportTemplateOptions();
        }
        
        public string Id { get; set; }
        public string TemplateName { get; set; }
        public DateSelectionMode DateMode { get; set; }
        public List<IWidgetData> Widgets { get; set; }
        public SaveReportTemplateOptions Options { get; set; }
    }

    public class SaveReportTemplateOptions
    {
        /// <summary>
        /// Defaults to A4 portrait with the title shown; FooterText stays null until set.
        /// </summary>
        public SaveReportTemplateOptions()
        {
            PaperSize = PaperSize.A4;
            Orientation = PageOrientation.Portrait;
            ShowTitle = true;
        }
        
        public PaperSize PaperSize { get; set; }
        public PageOrientation Orientation { get; set; }
        public string FooterText { get; set; }
        public bool ShowTitle { get; set; }
    }
}
