/*
 * Caches the licence's default worksheet configurations fetched from the API, so repeated calls
 * share one list until a refresh is asked for.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MSExcel.API;
using Syvetia.MSExcel.Models;
using Syvetia.Office.Common.Data.Implementation;
using Unity;

namespace Syvetia.MSExcel.Data.Implementation
{
    public class SyvetiaDataManager : BaseSyvetiaDataManager, ISyvetiaDataManager
    {
        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }

        /// <summary>
        /// The licence's default worksheet configurations, as last loaded.
        /// </summary>
        private List<ExcelWorksheetConfiguration> ConfigurationData { get; set; }

        public async Task<List<ExcelWorksheetConfiguration>> GetConfigurationDataForLicence(bool forceRefresh = false)
        {
            // A missing cache triggers a fetch, so a null answer from the API makes the next call
            // fetch again.
            if (forceRefresh || this.ConfigurationData == null)
            {
                this.ConfigurationData = await this.SyvetiaApiClient.GetDefaultConfiguration();
            }

            // Callers get the cached list itself, so a change one caller makes is seen by later
            // callers.
            return this.ConfigurationData;
        }
    }
}
