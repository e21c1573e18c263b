/*
 * Resolves a widget's start and end dates from widget and report data.
 */
using System;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.Widgets
{
    public interface IWidgetDateHelper
    {
        (DateTime? StartDate, DateTime? EndDate) GetWidgetDates(IWidgetData widgetData, DocumentData reportData);
    }
}
