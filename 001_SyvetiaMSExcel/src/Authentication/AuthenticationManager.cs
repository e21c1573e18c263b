using System.Threading.Tasks;
using Syvetia.MSExcel.Data;
using Syvetia.MSExcel.Monitoring;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Unity;

namespace Syvetia.MSExcel.Authentication
{
    public class AuthenticationManager : BaseAuthenticationManager, IAuthenticationManager
    {
        [Dependency]
        public ISyvetiaDataManager SyvetiaDataManager { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        /// <summary>
        /// Registers the user for error reports, then loads what the licence drop-down reloads: the
        /// licence's configuration, the projects and the licence company, in parallel.
        /// </summary>
        protected override async Task OnConnectionEstablished(UserData userData)
        {
            ErrorReporter.RegisterUser(userData.EmailAddress);
            await Task.WhenAll(SyvetiaDataManager.GetConfigurationDataForLicence(true),
                SyvetiaDataManager.GetAvailableProjects(false),
                SyvetiaDataManager.GetLicenceCompany(userData.LicenceIdOverride));
        }

        protected override Task OnConnectionLost()
        {
            ErrorReporter.DeregisterUser();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Deregisters the user before the base disconnect runs.
        /// </summary>
        public override void Disconnect()
        {
            ErrorReporter.DeregisterUser();
            base.Disconnect();
        }
    }
}
