using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Syvetia.Office.Common.API.Models.Auth;
using Syvetia.Office.Common.API.Models.Licences;

namespace Syvetia.Office.Common.API
{
    /// <summary>
    /// Contract for the shared API calls made by each add-in.
    /// </summary>
    public interface ICommonApiClient
    {
        /// <summary>
        /// This should be called before making any API calls so that we can put the relevant data into the headers
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="version"></param>
        void Initialise(string appName, string version);

        /// <summary>
        /// Find out details of the user for the supplied access token or logged in user
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        Task<UserDetailsModel> GetUserDetails(string accessToken = null);

        /// <summary>
        /// Client credentials login to our API to get a user
        /// </summary>
        /// <returns></returns>
        Task<bool> LogIn(string emailAddress, string password, CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieves a reference model for the company associated with the relevant licence
        /// </summary>
        /// <returns></returns>
        Task<BasicReferenceModel<int>> GetLicenceCompany();

        /// <summary>
        /// Provides a list of projects for reference
        /// </summary>
        /// <param name="includeArchived"></param>
        /// <returns></returns>
        Task<IEnumerable<BasicReferenceModel<int>>> GetProjects(bool? includeArchived);

        /// <summary>
        /// Get a list of the user's licences that they haven chosen to be synced to Syvetia Sync
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<LicenceReferenceModel>> GetLicences();

        /// <summary>
        /// Adds user properties to analytics. A null dictionary sends no extra data.
        /// </summary>
        Task IdentifyUser(Dictionary<string, object> properties = null);

        /// <summary>
        /// Records a named action, with optional properties, for analytics.
        /// </summary>
        Task Track(string action, Dictionary<string, object> properties = null);
    }
}
