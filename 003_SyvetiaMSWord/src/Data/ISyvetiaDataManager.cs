/*
 * Adds widget configuration handling to the base data manager: a callback registration and an
 * async fetch of the options.
 */
using System;
using System.Threading.Tasks;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.Data;

namespace Syvetia.MSWord.Data
{
    public interface ISyvetiaDataManager : IBaseSyvetiaDataManager
    {
        void RegisterForWidgetConfigurationOptionsDataChange(Action<WidgetConfigurationOptionsModel> eventHandler);
        Task GetWidgetConfigurationOptions();
    }
}
