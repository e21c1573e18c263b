/*
 * Caches the widget configuration options fetched from the API and pushes them to subscribed
 * handlers. Unity fills both dependencies through their [Dependency] property setters when it
 * resolves this class. A handler registered after a fetch gets the cached options at once, and
 * each fetch replaces the cache and notifies every handler.
 */
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Data.Implementation;
using StackifyLib;
using System;
using System.Threading.Tasks;
using Unity;

namespace Syvetia.MSWord.Data.Implementation
{
    public class SyvetiaDataManager : BaseSyvetiaDataManager, ISyvetiaDataManager
    {
        #region ISyvetiaDataManager Implementation

        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }

        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }

        private WidgetConfigurationOptionsModel WidgetConfigurationOptions { get; set; }
        private event Action<WidgetConfigurationOptionsModel> WidgetConfigurationOptionsDataChange;
        public void RegisterForWidgetConfigurationOptionsDataChange(Action<WidgetConfigurationOptionsModel> eventHandler)
        {
            this.WidgetConfigurationOptionsDataChange += eventHandler;
            // Late subscribers get the cached options now; before the first fetch nothing is
            // invoked here.
            if (this.WidgetConfigurationOptions != null)
            {
                eventHandler.Invoke(this.WidgetConfigurationOptions);
            }
        }
        public async Task GetWidgetConfigurationOptions()
        {
            this.WidgetConfigurationOptions = await this.SyvetiaApiClient.GetWidgetConfigurationOptions();
            if (this.ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", "Invoking widget data change handlers...");
            }
            // An exception from one handler skips the remaining ones and faults the returned task.
            this.WidgetConfigurationOptionsDataChange?.Invoke(this.WidgetConfigurationOptions);
            if (this.ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", "...widget data change handlers complete");
            }
        }

        #endregion ISyvetiaDataManager Implementation
    }
}
