/*
 * Hooks into the shared authentication lifecycle. When a connection is made, it registers the
 * user's email with the error reporter and then loads widget options, projects and the licence
 * company. On connection loss or disconnect, it deregisters the user. The three dependencies are
 * filled by Unity property injection.
 */
using System.Threading.Tasks;
using Syvetia.MSWord.Data;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Monitoring;
using Unity;

namespace Syvetia.MSWord.Authentication
{
	public class AuthenticationManager : BaseAuthenticationManager, IAuthenticationManager
	{
		[Dependency]
		public IErrorReporter ErrorReporter { get; set; }

		[Dependency]
		public ISyvetiaDataManager SyvetiaDataManager { get; set; }

		[Dependency]
		public IDocumentDataManager DocumentDataManager { get; set; }

		/// <summary>
		/// The three loads run at the same time. WhenAll finishes when all three are done and
		/// rethrows if any of them fails. The archived setting comes from the active document's
		/// data.
		/// </summary>
		protected override async Task OnConnectionEstablished(UserData userData)
		{
			ErrorReporter.RegisterUser(userData.EmailAddress);

			var documentData = this.DocumentDataManager.GetActiveDocumentData();

			await Task.WhenAll(this.SyvetiaDataManager.GetWidgetConfigurationOptions(),
				this.SyvetiaDataManager.GetAvailableProjects(documentData.IncludeArchived),
				this.SyvetiaDataManager.GetLicenceCompany(userData.LicenceIdOverride));
		}

		/// <summary>
		/// Deregistration is synchronous, so an already completed task is returned.
		/// </summary>
		protected override Task OnConnectionLost()
		{
			ErrorReporter.DeregisterUser();

			return Task.FromResult(true);
		}

		/// <summary>
		/// The user is deregistered before the base disconnect runs.
		/// </summary>
		public override void Disconnect()
		{
			ErrorReporter.DeregisterUser();

			base.Disconnect();
		}
	}
}
