/*
 * Turns a widget's stored data plus document data into an API request; WidgetConfigsChanged
 * supplies the widget configurations available when building.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.Widgets
{
    public interface IGetWidgetRequestBuilder
    {
        IGetWidgetRequest BuildRequest(IWidgetData widgetData, DocumentData documentData);
        void WidgetConfigsChanged(IReadOnlyList<WidgetModel> widgetConfigs);
    }
}
