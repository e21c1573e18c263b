/*
 * The Get methods return plain Tasks with no data. The Register methods take callbacks for project
 * lists and licence data. VersionNumber is settable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.Office.Common.API;

namespace Syvetia.Office.Common.Data
{
    public interface IBaseSyvetiaDataManager
    {
        void RegisterForProjectDataChange(Action<List<BasicReferenceModel<int>>> eventHandler);
        void RegisterForLicenceDataChange(Action<LicenceData> eventHandler);

        Task GetAvailableProjects(bool? includeArchived);

        Task GetLicenceCompany(int? licenceId);

        string VersionNumber { get; set; }
    }
}
