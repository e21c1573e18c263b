/*
 * Builds the request used to fetch a widget's data by combining the widget's own saved settings
 * with document-wide settings. WidgetConfigsChanged caches the widget configurations. BuildRequest
 * maps the widget data into a request and takes its URL from that cache by widget type id. It then
 * fills in dates from the date helper, the include-archived flag and, when asked, the document's
 * project ids. Until configurations are supplied, requests get no URL.
 */
using StackifyLib;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.Data;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.API;
using Syvetia.MSWord.Models;
using AutoMapper;

namespace Syvetia.MSWord.Widgets.Implementation
{
    /// <summary>
    /// This could be a stateful service as the Widget config won't ever really change
    /// </summary>
    public class GetWidgetRequestBuilder : IGetWidgetRequestBuilder
    {
        /// <summary>
        /// Null until WidgetConfigsChanged is first called, and replaced whole on each later call.
        /// </summary>
        private IReadOnlyList<WidgetModel> _widgetConfigs;

        [Dependency]
        public IDocumentDataManager DocumentDataManager { get; set; }
        [Dependency]
        public IMapper Mapper { get; set; }
        [Dependency]
        public IWidgetDateHelper WidgetDateHelper { get; set; }
        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }

        public void WidgetConfigsChanged(IReadOnlyList<WidgetModel> widgetConfigs)
        {
            _widgetConfigs = widgetConfigs;
        }

        public IGetWidgetRequest BuildRequest(IWidgetData widgetData, DocumentData documentData)
        {
            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"GetWidgetRequestBuilder.BuildRequest ({_widgetConfigs?.Count})", new { widgetData });
            }

            IGetWidgetRequest request = CreateWidgetRequestFromWidgetData(widgetData);

            // Set the dates for the request
            var widgetDates = WidgetDateHelper.GetWidgetDates(widgetData, documentData);
            request.StartDate = widgetDates.StartDate;
            // Moves the end to the last tick of the same day, so midnight at the start of a day
            // becomes 23:59:59.9999999 and the whole final day is included.
            request.EndDate = widgetDates.EndDate?.AddDays(1).AddTicks(-1);

            // Set the Include Archived value for the request
            request.IncludeArchived = documentData.IncludeArchived;

            // Set the project ids for the request
            if (widgetData.UseDefaultProject && documentData.ProjectIds.Any())
            {
                // An empty document list leaves the project ids set by the mapping untouched.
                request.ProjectIds = documentData.ProjectIds;
            }

            return request;
        }

        private IGetWidgetRequest CreateWidgetRequestFromWidgetData(IWidgetData widgetData)
        {
            if (widgetData == null)
            {
                return null;
            }

            IGetWidgetRequest request = Mapper.Map<IGetWidgetRequest>(widgetData);
            // Null when no configurations are cached or none matches the widget's type id.
            request.WidgetUrl = _widgetConfigs?.FirstOrDefault(x => x.Id == widgetData.WidgetTypeId)?.UrlPath;

            return request;
        }
    }
}
