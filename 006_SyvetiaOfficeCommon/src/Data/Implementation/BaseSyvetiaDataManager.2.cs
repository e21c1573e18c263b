using Syvetia.Office.Common.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace Syvetia.Office.Common.Data.Implementation
{
    public abstract class BaseSyvetiaDataManager : IBaseSyvetiaDataManager
    {
        [Dependency]
        public ICommonApiClient CommonApiClient { get; set; }
        #region Attributes

        protected event Action<List<BasicReferenceModel<int>>> ProjectDataChanged;
        protected event Action<LicenceData> LicenceDataChanged;
        public List<BasicReferenceModel<int>> Projects { get; set; }
        public string VersionNumber { get; set; } = "1.0.0";

        protected LicenceData LicenceData { get; set; }

        #endregion Attributes

        #region Constructors

        protected BaseSyvetiaDataManager()
        {
        }

        #endregion Constructors

        #region Methods

        public void RegisterForProjectDataChange(Action<List<BasicReferenceModel<int>>> eventHandler)
        {
            // Handlers are only ever added here, never removed.
            ProjectDataChanged += eventHandler;

            // A late subscriber gets the projects already loaded right away, instead of waiting
            // for the next load.
            if (Projects != null)
            {
                eventHandler.Invoke(Projects);
            }
        }

        public async Task GetAvailableProjects(bool? includeArchived)
        {
            var projects = (await CommonApiClient.GetProjects(includeArchived));
            // A null result from GetProjects throws here. All handlers receive this same list
            // instance.
            Projects = projects
                .OrderBy(x => x.Name)
                .ToList();

            ProjectDataChanged?.Invoke(Projects);
        }

        public void RegisterForLicenceDataChange(Action<LicenceData> eventHandler)
        {
            LicenceDataChanged += eventHandler;

            if (LicenceData != null)
            {
                eventHandler.Invoke(LicenceData);
            }
        }

        public async Task GetLicenceCompany(int? licenceId)
        {
            if (LicenceData == null)
            {
                // The existing object is updated in place, so handlers holding it from earlier see
                // the new values.
                LicenceData = new LicenceData();
            }

            // The id is set before the call below. If that call fails, the object keeps the new id
            // with the previous company.
            LicenceData.LicenceId = licenceId;
            // Because of ConfigureAwait(false), the handlers on the next line may run off the UI
            // thread.
            LicenceData.LicenceCompany = await CommonApiClient.GetLicenceCompany().ConfigureAwait(false);
            LicenceDataChanged?.Invoke(LicenceData);
        }
        #endregion Methods
    }
}
