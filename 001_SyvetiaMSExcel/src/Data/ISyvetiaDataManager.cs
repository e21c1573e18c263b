/*
 * Extends the shared data manager with a call that fetches the licence's worksheet configurations;
 * the forceRefresh flag defaults to false.
 */
using Syvetia.MSExcel.Models;
using Syvetia.Office.Common.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Syvetia.MSExcel.Data
{
    public interface ISyvetiaDataManager : IBaseSyvetiaDataManager
    {
        Task<List<ExcelWorksheetConfiguration>> GetConfigurationDataForLicence(bool forceRefresh = false);
    }
}
