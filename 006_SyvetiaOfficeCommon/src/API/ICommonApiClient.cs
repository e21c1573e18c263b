/*
 * Contract for the shared API client: Initialise, then sign-in, user details, licence company,
 * projects, licences, and user identification and action tracking. In BaseSyvetiaApiClient,
 * Initialise stores the application name and version that PrepareRequest sends as headers, so it
 * should run before any call that needs those headers.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Syvetia.Office.Common.API.Models.Auth;
using Syvetia.Office.Common.API.Models.Licences;

namespace Syvetia.Office.Common.API
{
    /// <summary>
    /// Initialise has the same signature as BaseSyvetiaApiClient.Initialise, which supplies the
    /// application and version headers.
    /// </summary>
    public interface ICommonApiClient
    {
        void Initialise(string appName, string version);

        Task<UserDetailsModel> GetUserDetails(string accessToken = null);

        Task<bool> LogIn(string emailAddress, string password, CancellationToken cancellationToken = default(CancellationToken));

        Task<BasicReferenceModel<int>> GetLicenceCompany();

        Task<IEnumerable<BasicReferenceModel<int>>> GetProjects(bool? includeArchived);

        Task<IEnumerable<LicenceReferenceModel>> GetLicences();

        Task IdentifyUser(Dictionary<string, object> properties = null);

        Task Track(string action, Dictionary<string, object> properties = null);
    }
}
