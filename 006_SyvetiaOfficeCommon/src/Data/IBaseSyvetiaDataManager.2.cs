using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.Office.Common.API;

namespace Syvetia.Office.Common.Data
{
    /// <summary>
    /// Loads project and licence data and passes it to registered handlers.
    /// </summary>
    public interface IBaseSyvetiaDataManager
    {
        string VersionNumber { get; set; }

        void RegisterForProjectDataChange(Action<List<BasicReferenceModel<int>>> eventHandler);

        void RegisterForLicenceDataChange(Action<LicenceData> eventHandler);

        /// <summary>
        /// Results are delivered through the handler registered for project data changes.
        /// </summary>
        Task GetAvailableProjects(bool? includeArchived);

        /// <summary>
        /// Get the company data - you can retrieve for a specific licence not just for your user's current licence
        /// </summary>
        /// <param name="licenceId"></param>
        /// <returns></returns>
        Task GetLicenceCompany(int? licenceId);
    }
}
