/*
 * Ties error reporting to the signed-in user. On connection it registers the user's email and
 * loads projects and the licence company together. On connection loss or disconnect it deregisters
 * the user. Unity fills both properties by injection.
 */
using Syvetia.MsProject.Data;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Monitoring;
using System.Threading.Tasks;
using Unity;

namespace Syvetia.MsProject.Authentication
{
    public class AuthenticationManager : BaseAuthenticationManager, IAuthenticationManager
    {
        [Dependency]
        public ISyvetiaDataManager SyvetiaDataManager { get; set; }
        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        protected override async Task OnConnectionEstablished(UserData userData)
        {
            ErrorReporter.RegisterUser(userData.EmailAddress);
            // WhenAll starts both requests together and waits for both. A failure in either one
            // faults this handler. Their results are not used here.
            await Task.WhenAll(SyvetiaDataManager.GetAvailableProjects(false), SyvetiaDataManager.GetLicenceCompany(userData?.LicenceIdOverride));
        }

        protected override Task OnConnectionLost()
        {
            ErrorReporter.DeregisterUser();
            return Task.FromResult(true);
        }

        public override void Disconnect()
        {
            ErrorReporter.DeregisterUser();
            // The reporter is deregistered before the base disconnect runs.
            base.Disconnect();
        }
    }
}
