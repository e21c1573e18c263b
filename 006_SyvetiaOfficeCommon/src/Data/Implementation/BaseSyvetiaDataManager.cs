using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syvetia.Office.Common.API;
using Unity;

namespace Syvetia.Office.Common.Data.Implementation
{
    public abstract class BaseSyvetiaDataManager : IBaseSyvetiaDataManager
    {
        // version of this application.
        public string VersionNumber { get; set; } = "1.0.0";
        #region API Client
        /// <summary>
        /// Injected by Unity as a property. It stays null until the container builds this object,
        /// and the fetch methods need it.
        /// </summary>
        [Dependency]
        public ICommonApiClient CommonApiClient { get; set; }
        #endregion
        
        #region Projects (Cached)
        public List<BasicReferenceModel<int>> Projects { get; set; }
        // subscribers to project data events.
        protected event Action<List<BasicReferenceModel<int>>> ProjectDataChanged;
        #endregion

        #region Current Licence Data
        /// <summary>
        /// Current licence-based data, including company details.
        /// </summary>
        protected LicenceData LicenceData { get; set; }
        // subscribers to licence-based data events.
        protected event Action<LicenceData> LicenceDataChanged;
        #endregion

        /// <summary>
        /// Registers for project data change.
        /// Calls <paramref name="eventHandler" /> if projects are available already.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        public void RegisterForProjectDataChange(Action<List<BasicReferenceModel<int>>> eventHandler)
        {
            ProjectDataChanged += eventHandler;

            // Read once so the null check and the handler call see the same list.
            var projects = Projects;

            if (projects != null)
            {
                // Only the new handler is called immediately. It stays subscribed, so it also
                // receives later refreshes.
                eventHandler(projects);
            }
        }
        /// <summary>
        /// Refreshes the available projects list.
        /// </summary>
        public async Task GetAvailableProjects(bool? includeArchived)
        {
            var projects = await CommonApiClient.GetProjects(includeArchived);
            // Sorted by Name before caching. Subscribers receive this same list instance, not a
            // copy.
            Projects = projects.OrderBy(x => x.Name).ToList();

            // There is no ConfigureAwait here, so handlers run on the context that called this
            // method.
            ProjectDataChanged?.Invoke(Projects);
        }
        /// <summary>
        /// Registers for event calls related to licence-specific data.
        /// Event is fired when new data is received.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        public void RegisterForLicenceDataChange(Action<LicenceData> eventHandler)
        {
            LicenceDataChanged += eventHandler;

            if (LicenceData != null)
            {
                // fire the event right away, to the new event handler only.
                eventHandler(LicenceData);
            }
        }
        /// <summary>
        /// Retrieves the data for a user's licence's company by the licence ID.
        /// </summary>
        /// <param name="licenceId">The licence</param>
        public async Task GetLicenceCompany(int? licenceId)
        {
            // The existing object is reused, so subscribers holding it see the new LicenceId
            // before the company data arrives.
            LicenceData = LicenceData ?? new LicenceData();
            // Because of ConfigureAwait(false) below, LicenceDataChanged may fire on a thread-pool
            // thread, so UI handlers must marshal back themselves.
            LicenceData.LicenceId = licenceId;

            // get the data from the API without resuming on the calling context.
            LicenceData.LicenceCompany = await CommonApiClient.GetLicenceCompany().ConfigureAwait(false);

            // notify subscribers of the new data.
            LicenceDataChanged?.Invoke(LicenceData);
        }
    }
}
