using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using AddinExpress.MSO;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Models.Licences;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Monitoring;
using Syvetia.MsProject.API;
using Syvetia.MsProject.Data;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Syvetia.MsProject.Sync;
using SeltaLin.Helpers;
using SeltaLin.Infrastructure;
using SeltaLin.Models;
using SeltaLin.Properties;
using Syvetia.MsProject;
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Extensions;
using Microsoft.Office.Interop.MSProject;
using Unity;
using _MSProject = Microsoft.Office.Interop.MSProject._MSProject;
using Application = System.Windows.Forms.Application;
using Assembly = System.Reflection.Assembly;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using ProjectClass = Microsoft.Office.Interop.MSProject.ProjectClass;
using Task = System.Threading.Tasks.Task;
using UnityConfiguration = SeltaLin.Infrastructure.UnityConfiguration;

/* M I C R O S O F T   P R O J E C T   C O N N E C T   A D D I N */

namespace SeltaLin
{
	[Guid("B6808613-DFED-4D07-87A3-C14C460D5032"), ProgId("SeltaLin.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
		/// <summary>
		/// Message ids posted through SendMessage and read back in AddinModule_OnSendMessage; each
		/// value must be unique among them.
		/// </summary>
		private static class wMsg
		{
			public const int WM_UPDATE_CONNECTION_STATUS = 1924;
			public const int WM_UPDATE_LICENCES = 1925;
			public const int WM_UPDATE_PROJECTS = 1927;
		}

		private PjCustomField _planTypeCustomFieldId;
		private PjCustomField _delayCustomFieldId;
		private PjCustomField _statusTrackerTypeCustomFieldId;

		[Dependency]
		public IAuthenticationManager AuthenticationManager { get; set; }

		[Dependency]
		public IUserDataManager UserDataManager { get; set; }

		[Dependency]
		public ICommonApiClient CommonApiClient { get; set; }

		[Dependency]
		public ISyvetiaDataManager SyvetiaDataManager { get; set; }

		[Dependency]
		public IDocumentDataManager DocumentDataManager { get; set; }

		[Dependency]
		public IApplicationFactory ApplicationFactory { get; set; }

		[Dependency]
		public Syvetia.Office.Common.Exceptions.IExceptionManager ExceptionManager { get; set; }

		[Dependency]
		public IErrorReporter ErrorReporter { get; set; }

		[Dependency]
		public ISyncManager SyncManager { get; set; }

		[Dependency]
		public ISyvetiaApiClient SyvetiaApiClient { get; set; }

		[Dependency]
		public IApplicationSettings ApplicationSettings { get; set; }

		private Unity.IUnityContainer UnityContainer { get; set; }

		private readonly Dictionary<string, object> _tempData = new Dictionary<string, object>();
		private readonly HashSet<TaskItem> _deletedTasks = new HashSet<TaskItem>();
		private SupportingDataModel _supportingData;

		private LoggingHelper _currentEventErrorLog;
		private string _activeFilePath;
		private ConnectionStatus _connectionStatus;
		private bool _applicationIsClosing;

		private System.ComponentModel.IContainer components;
		private AddinExpress.MSO.ADXProjectAppEvents adxProjectEvents;
		private AddinExpress.MSO.ADXRibbonTab adxProjectRibbonTab;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
		private System.Windows.Forms.ImageList uxImageList;
		private AddinExpress.MSO.ADXRibbonCheckBox uxSyvetiaSync;
		private System.Windows.Forms.ImageList uxIconList;
		private AddinExpress.MSO.ADXRibbonButton uxViewLog;
		private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator3;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup2;
		private AddinExpress.MSO.ADXRibbonButton ConnectToSyvetiaButton;
		private AddinExpress.MSO.ADXRibbonButton DisconnectFromSyvetiaButton;
		private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator4;
		private AddinExpress.MSO.ADXRibbonLabel connectionStatus;
		private AddinExpress.MSO.ADXRibbonLabel versionLabel;
		private AddinExpress.MSO.ADXRibbonGroup advancedRibbonGroup;
		private AddinExpress.MSO.ADXRibbonDropDown licenceDropDown;
		private AddinExpress.MSO.ADXRibbonDropDown projectSelector;
		private AddinExpress.MSO.ADXRibbonDropDown programTypeSelector;
		private AddinExpress.MSO.ADXRibbonItem contractItem;
		private AddinExpress.MSO.ADXRibbonItem targetItem;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup3;
		private AddinExpress.MSO.ADXRibbonLabel statusLabel;
		private AddinExpress.MSO.ADXRibbonLabel apiLabel;

		public AddinModule()
		{
			Application.EnableVisualStyles();

			InitializeComponent();
		}

		private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
			// Enable modern security protocols for all web requests
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			// Configure dependency injection
			UnityContainer = UnityConfiguration.ConfigureContainer(MSProjectApp);
			// Fills the [Dependency] properties; everything after this relies on them being set.
			UnityContainer.BuildUp(this);

			// Setup application factory
			ApplicationFactory.RegisterApplication(MSProjectApp);

			// Create event log
			_currentEventErrorLog = new LoggingHelper();
			_currentEventErrorLog.Log("AddinInitialise", "AddinModule", "Add In Started", string.Empty);

			// Show a generic error message for unhandled errors
			ExceptionManager.DefaultActions = new ExceptionActions
			{
				AlwaysAction = ShowGenericErrorMessage
			};

			AuthenticationManager.ConnectionStatusChanged += ConnectionStatusChanged;
			AuthenticationManager.UserDataChanged += UserDataChanged;

			SyvetiaDataManager.RegisterForProjectDataChange(ProjectListChanged);

			// Determine add-in version
			var versionNumber = Assembly.GetExecutingAssembly().GetName().Version;
			var versionNumberString = $"{versionNumber.Major}.{versionNumber.Minor}.{versionNumber.Build}";

			// Replaces the "[version]" placeholder in the label caption with major.minor.build,
			// for example "2.3.17".
			versionLabel.Caption = versionLabel.Caption.Replace("[version]", versionNumberString);
			SyvetiaDataManager.VersionNumber = versionNumberString;

			// Warn of non live API
			var apiUri = ApplicationSettings.ApiBaseUri;

			// A base URI ending in "localhost" or containing "api-test" shows a visible label on
			// the ribbon.
			if (apiUri.EndsWith("localhost"))
			{
				apiLabel.Caption = "API: Local";
				apiLabel.Visible = true;
			}
			else if (apiUri.Contains("api-test"))
			{
				apiLabel.Caption = "API: Test";
				apiLabel.Visible = true;
			}

			// Set up data source information
			ErrorReporter.Initialise("MS Project", versionNumberString);
			SyvetiaApiClient.Initialise("MS Project", versionNumberString);
			CommonApiClient.Initialise("MS Project", versionNumberString);
		}

		private void ProjectListChanged(List<BasicReferenceModel<int>> projects)
		{
			projectSelector.Items.Clear();

			projects.ForEach(x =>
			{
				var newItem = new ADXRibbonItem()
				{
					Id = x.Id.ToString(),
					Caption = x.Name
				};

				projectSelector.Items.Add(newItem);
			});

			// Rebuilding the list clears the selection, so the document's project is selected
			// again, and a warning is shown if it is gone.
			UpdateProjectForDocumentData(true);
		}

		private void ShowGenericErrorMessage(Exception ex)
		{
			_currentEventErrorLog.Log("Error", "", "", ex.Message);
			MessageBox.Show($"Sorry, but something has gone wrong with the Syvetia Add-In. Please try again or contact support.", "Syvetia Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void UpdateProjectForDocumentData(bool showMessages)
		{
			var documentData = DocumentDataManager.GetActiveDocumentData();

			// Check we are being called at a reasonable time, exit if not
			if (documentData == null)
			{
				return;
			}

			// The project link is checked only while connected; otherwise the project list may be
			// empty and a valid link would be dropped.
			if (documentData.ProjectId.HasValue && AuthenticationManager.Status == ConnectionStatus.Connected)
			{
				// Make sure we've got a valid entry in the list
				var projectFound = false;
				foreach (ADXRibbonItem item in projectSelector.Items)
				{
					if (item.Id == documentData.ProjectId.ToString())
					{
						projectFound = true;
						break;
					}
				}

				// A linked project missing from the list is unlinked in memory, though not saved
				// here.
				if (!projectFound)
				{
					// Clear selection and data
					projectSelector.SelectedItemIndex = -1;
					documentData.ProjectId = null;

					if (showMessages)
					{
						MessageBox.Show("This program has been linked to a project which you do not have access to (" + documentData.ProjectName + "). " + Environment.NewLine + "You will be unable to sync this file unless you chose a new project.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					UpdateSyncStatusLabel();
				}
				else
				{
					projectSelector.SelectedItemId = documentData.ProjectId.ToString();
				}
			}

			// Program type
			programTypeSelector.SelectedItemId = ((int) documentData.ProgramType).ToString();

			// Auto sync
			uxSyvetiaSync.Pressed = documentData.AutoSyncOnSave;
		}

		public override IContainer GetContainer()
		{
			if (components == null)
			{
				components = new Container();
			}

			return components;
		}

		[ComRegisterFunction()]
		public static void AddinRegister(System.Type t)
		{
			ADXRegister(t);
		}

		[ComUnregisterFunction()]
		public static void AddinUnregister(System.Type t)
		{
			ADXUnregister(t);
		}

		public override void UninstallControls()
		{
			base.UninstallControls();
		}

		public _MSProject MSProjectApp => HostApplication as _MSProject;

		private void ConnectionStatusChanged(object sender, ConnectionStatus status)
		{
			// The status change event can arrive off the UI thread, so it is handed over as a
			// window message and the ribbon is updated in the OnSendMessage handler.
			SendMessage(wMsg.WM_UPDATE_CONNECTION_STATUS);
		}

		private async Task UpdateConnectionStatus()
		{
			var newStatus = AuthenticationManager.Status;

			// Returns early when the status has not changed, so repeated events do not run column
			// setup again.
			if (newStatus == _connectionStatus)
			{
				return;
			}

			_connectionStatus = newStatus;
			connectionStatus.Caption = newStatus.ToString();

			switch (newStatus)
			{
				case ConnectionStatus.Disconnected:
					DisconnectFromSyvetiaButton.Visible = false;
					ConnectToSyvetiaButton.Visible = true;
					ConnectToSyvetiaButton.Enabled = true;
					ConnectToSyvetiaButton.Caption = "Connect to Syvetia";

					projectSelector.Enabled = false;
					programTypeSelector.Enabled = false;
					uxSyvetiaSync.Enabled = false;

					UpdateSyncStatusLabel();
					break;
				case ConnectionStatus.Connecting:
					DisconnectFromSyvetiaButton.Visible = false;
					ConnectToSyvetiaButton.Visible = true;
					ConnectToSyvetiaButton.Enabled = false;
					ConnectToSyvetiaButton.Caption = "Connecting";
					break;
				case ConnectionStatus.Connected:
					DisconnectFromSyvetiaButton.Visible = true;
					ConnectToSyvetiaButton.Visible = false;

					projectSelector.Enabled = true;
					programTypeSelector.Enabled = true;
					uxSyvetiaSync.Enabled = true;

					var docData = DocumentDataManager.GetActiveDocumentData();
					await SetupSyvetiaColumns(docData.ProjectId);
					UpdateSyncStatusLabel();
					break;
			}
		}

		private async void UserDataChanged(object sender, UserDetailsChangedEventModel userDetails)
		{
			try
			{
				_tempData["SuperUser"] = userDetails.IsSuperUser;

				if (userDetails.IsSuperUser || userDetails.HasAccessToMultipleLicences)
				{
					var result = await CommonApiClient.GetLicences();

					_tempData["Licences"] = result;
				}
				else
				{
					_tempData["Licences"] = null;
				}

				// The licences are stashed in _tempData and handled in OnSendMessage, so ribbon
				// controls are only changed from the message handler.
				SendMessage(wMsg.WM_UPDATE_LICENCES);
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private void ProcessNewUserData()
		{
			// Customise menu
			var superUser = _tempData.ContainsKey("SuperUser") ? (bool)_tempData["SuperUser"] : false; // Assume not if no data found

			// No stored entry or a null entry both give an empty list, which hides the Advanced
			// group.
			var licences = !_tempData.ContainsKey("Licences") || _tempData["Licences"] == null ? new List<LicenceReferenceModel>() : (IEnumerable<LicenceReferenceModel>)_tempData["Licences"];

			var userData = UserDataManager.GetUserData();

			if (licences.Any())
			{
				licenceDropDown.Items.Clear();

				foreach (var licence in licences)
				{
					licenceDropDown.Items.Add(new ADXRibbonItem {Id = licence.Id.ToString(), Caption = licence.Name});
				}

				if (userData.LicenceIdOverride.HasValue)
				{
					licenceDropDown.SelectedItemId = userData.LicenceIdOverride.ToString();
				}
				else
				{
					var item = licences.FirstOrDefault(x => x.IsPrimary);

					if (item != null)
					{
						licenceDropDown.SelectedItemId = item.Id.ToString();
					}
				}

				// When neither the override nor a primary licence matched an item, the first
				// licence is selected.
				if (licenceDropDown.SelectedItemIndex < 0)
				{
					licenceDropDown.SelectedItemIndex = 0;
				}

				advancedRibbonGroup.Visible = true;
			}
			else
			{
				advancedRibbonGroup.Visible = false;
			}
		}

		private async void licenceDropDown_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
		{
			try
			{
				// An id that cannot be parsed is read as 0, and 0 clears the licence override
				// rather than setting it.
				if (!int.TryParse(selectedId, out var licenceId))
				{
					licenceId = 0;
				}

				AuthenticationManager.SetLicenceOverride(licenceId == 0 ? (int?)null : licenceId);

				await Task.WhenAll(
					SyvetiaDataManager.GetAvailableProjects(false),
					SyvetiaDataManager.GetLicenceCompany(licenceId == 0 ? (int?)null : licenceId));
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
		{
			try
			{
				switch (e.Message)
				{
					case wMsg.WM_UPDATE_CONNECTION_STATUS:
						await UpdateConnectionStatus();
						break;
					case wMsg.WM_UPDATE_LICENCES:
						ProcessNewUserData();
						break;
					case wMsg.WM_UPDATE_PROJECTS:
						// Sent only after a sync finishes, so the last sync time is stamped and
						// saved only for syncs that completed.
						DocumentDataManager.GetActiveDocumentData().LastSyncDate = DateTime.Now;
						DocumentDataManager.SaveData();
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private void adxProjectEvents_ProjectBeforeSave(object sender, ADXHostBeforeSaveEventArgs e)
		{
			try
			{
				var docData = DocumentDataManager.GetActiveDocumentData();

				// Document data is written before the save only when the document can sync, so it
				// goes into the file being saved.
				if (docData.IsValidForSync())
				{
					DocumentDataManager.SaveData(null, true);
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async void adxProjectEvents_ProjectAfterSave(object sender, EventArgs e)
		{
			var documentData = DocumentDataManager.GetActiveDocumentData();

			// No sync happens while the application is closing, even if auto sync is on.
			if (!documentData.IsValidForSync() || _applicationIsClosing)
			{
				return;
			}

			if (documentData.AutoSyncOnSave)
			{
				await UpdateTasks();
			}
			else
			{
				var modifiedTasks = GetNumberOfTasksToUpdate();
				if (modifiedTasks == 0)
				{
					return;
				}
				var syncResult = MessageBox.Show($"Would you like to update " + modifiedTasks + " task items on Syvetia? " + $"{Environment.NewLine}{Environment.NewLine}" + "Note: Any Tasks with an Syvetia Plan Type Set will be syncronised.", "Syvetia Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if (syncResult == DialogResult.Yes)
				{
					await UpdateTasks();
				}
			}
		}

		public int GetNumberOfTasksToUpdate()
		{
			var activeProject = MSProjectApp.ActiveProject;
			var myCount = 0;

			foreach (Microsoft.Office.Interop.MSProject.Task item in activeProject.Tasks)
			{
				// Counts leaf tasks, those with no outline children, whose plan type is anything
				// other than "[not imported]".
				if (item != null && !(item.GetSyvetiaPlanType() == "[not imported]") && item.OutlineChildren.Count == 0)
				{
					myCount++;
				}
			}

			return myCount;
		}

		private void adxProjectEvents_ApplicationBeforeClose(object sender, object info)
		{
			_applicationIsClosing = true;

			try
			{
				UserDataManager.PersistUserData();
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async Task UpdateTasks()
		{
			var project = MSProjectApp.ActiveProject;

			try
			{
				var documentData = DocumentDataManager.GetActiveDocumentData();
				var permissionResult = CheckPermissions(_supportingData, documentData, false);

				if (!permissionResult)
				{
					_currentEventErrorLog.Log("Sync", null, "Sync denied due to lack of permissions", null);
					return;
				}

				// Deleted tasks gathered from ProjectBeforeTaskDelete since start-up are handed to
				// the sync; this class never clears the set.
				await SyncManager.Sync(project, _deletedTasks, _supportingData);
				SendMessage(wMsg.WM_UPDATE_PROJECTS);
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
			finally
			{
				if (project != null)
				{
					// The ActiveProject reference taken at the start is released here whether the
					// sync ran, was denied or threw.
					Marshal.ReleaseComObject(project);
				}
			}
		}

		/// <summary>
		/// A field is usable when it already carries the wanted name (reported through
		/// fieldAlreadyExists) or its name is blank. Any other name means the field belongs to
		/// someone else and is skipped.
		/// </summary>
		private static bool FieldCanBeUsed(_IProjectDoc project, PjCustomField field, string syvetiaFieldName,
			out bool fieldAlreadyExists)
		{
			fieldAlreadyExists = false;
			var actualFieldName = project.Application.CustomFieldGetName(field);

			if (actualFieldName == syvetiaFieldName)
			{
				fieldAlreadyExists = true;
				return true;
			}

			if (string.IsNullOrWhiteSpace(actualFieldName))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns null only when every task text field from Text1 to Text30 is named something
		/// else.
		/// </summary>
		private static PjCustomField? FindFieldToUse(_IProjectDoc project, string fieldName, out bool fieldAlreadyExists)
		{
			fieldAlreadyExists = false;
			// Try to find a field in the upper text range
			for (int i = (int) PjCustomField.pjCustomTaskText30; i >= (int) PjCustomField.pjCustomTaskText11; i--)
			{
				if (FieldCanBeUsed(project, (PjCustomField) i, fieldName, out fieldAlreadyExists))
				{
					return (PjCustomField) i;
				}
			}

			// Fall back to the lower text fields
			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText10, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText10;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText9, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText9;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText8, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText8;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText7, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText7;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText6, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText6;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText5, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText5;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText4, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText4;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText3, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText3;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText2, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText2;
			}

			if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText1, fieldName, out fieldAlreadyExists))
			{
				return PjCustomField.pjCustomTaskText1;
			}

			// Nothing to be found?
			return null;
		}

		/// <summary>
		/// Fetches supporting data, then on the project warns about permissions and about a sync
		/// from another file, and finally claims or reuses the three custom columns. Any failure is
		/// only written to the event log, never shown.
		/// </summary>
		private async Task SetupSyvetiaColumns(int? selectedProjectId)
		{

			DocumentData documentData;

			try
			{
				// Get docment data
				documentData = DocumentDataManager.GetActiveDocumentData();

				// Grab the supporting data
				_supportingData = await GetSupportingData(selectedProjectId, documentData.ProgramType);

				// Setup working project
				MsProjectExtension.DoStuff(MSProjectApp, currentProject =>
				{
					CheckPermissions(_supportingData, documentData, true);

					CheckLastSyncDetails(_supportingData, documentData, currentProject);

					// Columns are set up in order plan type, delay type, status tracker; as soon
					// as one finds no free field the rest are skipped, and the error box has
					// already been shown.
					var success = SetupSyvetiaPlanTypeColumn(currentProject);

					if (success)
					{
						success = SetupSyvetiaDelayTypeColumn(currentProject);
					}

					if (success)
					{
						SetupSyvetiaStatusTrackerTypeColumn(currentProject);
					}
				});
			}
			catch (Exception ex)
			{
				var errorMessage = ex.Message;

				const string comment = "Error trying to set Syvetia Custom Columns. ";
				_currentEventErrorLog.Log(nameof(SetupSyvetiaColumns), "AddInModule", comment, errorMessage);
			}
		}

		/// <summary>
		/// Returns false when the user can reach neither program type, or not the one chosen for
		/// this document. Either way the status label is refreshed, and the message box appears
		/// only when showMessages is set.
		/// </summary>
		private bool CheckPermissions(SupportingDataModel supportingData, DocumentData documentData, bool showMessages)
		{
			// Check permissions for syncing
			if (!supportingData.CanAccessContractProgram && !supportingData.CanAccessTargetProgram)
			{
				if (showMessages)
				{
					MessageBox.Show($"You currently do not have permission to sync Time data with Syvetia. " + Environment.NewLine + "Syncing is disabled as a result.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				UpdateSyncStatusLabel();
				return false;
			}

			// The message text speaks of the Contract program, but this branch is also reached for
			// Target.
			if ((!supportingData.CanAccessContractProgram && documentData.ProgramType == ProgramType.Contract) || (!supportingData.CanAccessTargetProgram && documentData.ProgramType == ProgramType.Target))
			{
				if (showMessages)
				{
					MessageBox.Show($"This program has been configured to sync the Contract program with Syvetia, but you do not have permission to change this program type. " + Environment.NewLine + "You will be unable to sync unless you change the program type.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				UpdateSyncStatusLabel();
				return false;
			}

			return true;
		}

		private void CheckLastSyncDetails(SupportingDataModel supportingData, DocumentData documentData, Project project)
		{
			// Check to see if this has been synced previously from a different file, prompt for confirmation if required
			if (supportingData.LastSyncDate.HasValue && !string.IsNullOrWhiteSpace(supportingData.LastSyncFilePath) && !project.FullName.Equals(supportingData.LastSyncFilePath, StringComparison.InvariantCultureIgnoreCase))
			{
				var messageBox = new StringBuilder("Warning: This program was last synced to Syvetia from a different file. If you sync this file, it may overwrite changes that someone else has made to the program. " + Environment.NewLine + $"Last Sync Date: {supportingData.LastSyncDate.Value:f}{Environment.NewLine}" + "Program Path: " + supportingData.LastSyncFilePath + Environment.NewLine);

				if (!string.IsNullOrWhiteSpace(supportingData.LastSyncedBy))
				{
					messageBox.Append("The last sync was initiated by " + supportingData.LastSyncedBy + Environment.NewLine);
				}

				MessageBox.Show(messageBox.ToString(), "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// Turn off auto sync
				if (documentData.AutoSyncOnSave)
				{
					uxSyvetiaSync.Pressed = false;
					uxSyvetiaSync_OnClick(null, null, false);
				}
			}
		}

		private bool SetupSyvetiaDelayTypeColumn(Project currentProject)
		{
			// Find place to save Syvetia info
			var delayColumnLocation = FindFieldToUse(currentProject, "Syvetia Delay Type", out var delayColumnAlreadyExists);

			if (!delayColumnLocation.HasValue)
			{
				MessageBox.Show("A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", "Syvetia Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			_delayCustomFieldId = delayColumnLocation.Value;

			// Update name if it doesn't already have required name
			if (!delayColumnAlreadyExists)
			{
				currentProject.Application.CustomFieldRename(_delayCustomFieldId, "Syvetia Delay Type");
				currentProject.Application.CustomFieldPropertiesEx(_delayCustomFieldId, PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
			}

			// Set up lookup table
			if (_supportingData != null)
			{
				BuildDelayTypesList(currentProject, _supportingData);
			}

			return true;
		}

		private bool SetupSyvetiaPlanTypeColumn(Project currentProject)
		{
			// Find place to save Syvetia info
			var planTypeColumnLocation = FindFieldToUse(currentProject, "Syvetia Plan Type", out var planColumnAlreadyExists);

			if (!planTypeColumnLocation.HasValue)
			{
				MessageBox.Show("A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", "Syvetia Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			_planTypeCustomFieldId = planTypeColumnLocation.Value;

			// Update name if it doesn't already have required name
			if (!planColumnAlreadyExists)
			{
				currentProject.Application.CustomFieldRename(_planTypeCustomFieldId, "Syvetia Plan Type");
				currentProject.Application.CustomFieldPropertiesEx(_planTypeCustomFieldId, PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
			}

			// Set up lookup table
			if (_supportingData != null)
			{
				BuildPlanTypesList(currentProject, _supportingData);
			}

			return true;
		}

		private bool SetupSyvetiaStatusTrackerTypeColumn(Project currentProject)
		{
			// Find place to save Syvetia info
			var planTypeColumnLocation = FindFieldToUse(currentProject, "Syvetia Status Tracker", out var planColumnAlreadyExists);

			if (!planTypeColumnLocation.HasValue)
			{
				MessageBox.Show("A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", "Syvetia Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			_statusTrackerTypeCustomFieldId = planTypeColumnLocation.Value;

			// Update name if it doesn't already have required name
			if (!planColumnAlreadyExists)
			{
				currentProject.Application.CustomFieldRename(_statusTrackerTypeCustomFieldId, "Syvetia Status Tracker");
				currentProject.Application.CustomFieldPropertiesEx(_statusTrackerTypeCustomFieldId, PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
			}

			// Set up lookup table
			if (_supportingData != null)
			{
				BuildStatusTrackerTypeList(currentProject, _supportingData);
			}

			return true;
		}

		private void BuildStatusTrackerTypeList(Project currentProject, SupportingDataModel supportingData)
		{
			// Cache existing values
			var existingNames = new List<string>();

			try
			{
				var index = (short)1;

				// Only value-list positions 1 to 29 are examined; entries beyond that are neither
				// pruned nor recorded as existing, so a matching name there would be added a
				// second time.
				while (index < 30)
				{
					var text = currentProject.Application.CustomFieldValueListGetItem(_statusTrackerTypeCustomFieldId, PjValueListItem.pjValueListValue, index);
					if (supportingData.StatusTrackerTypes.All(x => string.Compare(x.Name, text, StringComparison.OrdinalIgnoreCase) != 0))
					{
						// Deleting shifts the next entry into this same index, so the index is not
						// advanced; it only moves on past kept values. The loop ends either at
						// index 30 or when reading past the last entry throws, which the empty
						// catch swallows.
						currentProject.Application.CustomFieldValueListDelete(_statusTrackerTypeCustomFieldId, index);
					}
					else
					{
						existingNames.Add(text.Trim());
						index++;
					}
				}
			}
			catch
			{
			}

			// Add new values
			var newValues = supportingData.StatusTrackerTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0));

			foreach (var val in newValues)
			{
				var name = val.Name;
				currentProject.Application.CustomFieldValueListAdd(_statusTrackerTypeCustomFieldId,
					name.Trim());
			}

			_currentEventErrorLog.Log(nameof(SetupSyvetiaColumns), "AddInModule", "Updated Status Tracker Types from Syvetia");
		}

		private void BuildPlanTypesList(Project currentProject, SupportingDataModel supportingData)
		{
			// Add not imported option if doesn't exist
			supportingData.PlanTypes.Insert(0, new BasicReferenceModel<int> {Id = 0, Name = "[not imported]"});

			// Cache existing values
			var existingNames = new List<string>();

			try
			{
				var index = (short) 1;

				// Same prune-then-add pass as the status tracker list: deleting keeps the index
				// still, keeping advances it, and the end of the list is detected by the exception
				// caught below.
				while (index < 30)
				{
					var text = currentProject.Application.CustomFieldValueListGetItem(_planTypeCustomFieldId, PjValueListItem.pjValueListValue, index);

					if (supportingData.PlanTypes.All(x => string.Compare(x.Name, text, StringComparison.OrdinalIgnoreCase) != 0))
					{ 
						currentProject.Application.CustomFieldValueListDelete(_planTypeCustomFieldId, index);
					}
					else
					{
						existingNames.Add(text.Trim());
						index++;
					}
				}
			}
			catch
			{
			}

			// Add new values
			var newValues = supportingData.PlanTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0));

			foreach (var val in newValues)
			{
				var name = val.Name;
				currentProject.Application.CustomFieldValueListAdd(_planTypeCustomFieldId, name.Trim());
			}

			_currentEventErrorLog.Log(nameof(SetupSyvetiaColumns), "AddInModule", "Updated Plan Types from Syvetia");
		}

		private void BuildDelayTypesList(Project currentProject, SupportingDataModel supportingData)
		{
			// Cache existing values
			var existingNames = new List<string>();

			// Try to cache existing values
			try
			{
				var index = (short) 1;

				// Same prune-then-add pass as the other lists; the catch is how the loop normally
				// leaves once the value list runs out before position 30.
				while (index < 30)
				{
					var text = currentProject.Application.CustomFieldValueListGetItem(_delayCustomFieldId, PjValueListItem.pjValueListValue, index);

					if (supportingData.DelayTypes.All(x => string.Compare(x.Name, text, StringComparison.OrdinalIgnoreCase) != 0))
					{
						currentProject.Application.CustomFieldValueListDelete(_delayCustomFieldId, index);
					}
					else
					{
						existingNames.Add(text.Trim());
						index++;
					}
				}
			}
			catch
			{
			}

			// Add new values
			var newValues = supportingData.DelayTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0));

			foreach (var val in newValues)
			{
				var name = val.Name;
				currentProject.Application.CustomFieldValueListAdd(_delayCustomFieldId, name.Trim());
			}

			_currentEventErrorLog.Log(nameof(SetupSyvetiaColumns), "AddInModule", "Updated Delay Types from Syvetia");
		}

		private void uxSyvetiaSync_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			DocumentDataManager.GetActiveDocumentData().AutoSyncOnSave = pressed;
			DocumentDataManager.SaveData();
		}

		public async Task<SupportingDataModel> GetSupportingData(int? selectedProjectId, ProgramType programType = ProgramType.Target)
		{
			try
			{
				return await SyvetiaApiClient.GetSupportingData(selectedProjectId, programType);
			}
			catch (Exception ex)
			{
				var errorMessage = ex.Message;

				const string comment = "Error getting Supporting Data from Syvetia";
				_currentEventErrorLog.Log(nameof(GetSupportingData), "AddInModule", comment, errorMessage);

				return null;
			}
		}

		private void uxViewLog_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			var output = new StringBuilder();

			foreach (var item in _currentEventErrorLog.ErrorEventList)
			{
				// EventTime is formatted with hh, which is the hours of a TimeSpan.
				output.AppendFormat("{0:dd-MM-yy} : {1:hh\\:mm\\:ss}. {2}", item.EventDate, item.EventTime,
					item.Comment);
				output.AppendLine(item.ErrorMessage);
			}

			MessageBox.Show(output.ToString(), @"Syvetia Log");
		}

		private void adxProjectEvents_PaneActivate(object sender)
		{
		}

		private void adxProjectEvents_WindowActivate(object sender, object hostObj)
		{
			var activeProject = MSProjectApp.ActiveProject;

			try
			{
				if (activeProject != null)
				{
					// Reload the file data if we are switching working file
					if (_activeFilePath != null && activeProject.FullName != _activeFilePath)
					{
						SwitchActiveProject(activeProject);
					}

					_activeFilePath = activeProject.FullName;
				}
			}
			finally
			{
				if (activeProject != null)
				{
					Marshal.ReleaseComObject(activeProject);
				}
			}
		}

		private void SwitchActiveProject(Project project)
		{
			try
			{
				DocumentDataManager.LoadData(project);
				UpdateProjectForDocumentData(false);
				DocumentDataManager.CheckForLegacySyncKey(project);
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private void adxProjectEvents_ProjectBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
		{
		}

		private void adxProjectEvents_ProjectBeforeTaskDelete(object sender, ADXHostBeforeActionEventArgs e)
		{
			var deletedTask = e.HostObject as Microsoft.Office.Interop.MSProject.Task;
			// Task Guid strings are parsed with Guid.Parse, so one that is not in a GUID format
			// throws here.
			_deletedTasks.Add(new TaskItem { UniqueId = Guid.Parse(deletedTask.Guid), TaskName = deletedTask.Name });
		}

		private async void ConnectToSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			try
			{
				await AuthenticationManager.Connect();
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private void DisconnectFromSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			try
			{
				AuthenticationManager.Disconnect();
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async void projectSelector_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
		{
			_currentEventErrorLog.Log("", "", "Selected project changed: " + selectedId);
			try
			{
				var documentData = DocumentDataManager.GetActiveDocumentData();
				// int.Parse throws on an id that is not a number; the catch below routes it to the
				// exception manager.
				var newProjectId = int.Parse(selectedId);

				// Check to see if this is actually a change
				if (documentData.ProjectId == newProjectId)
				{
					return;
				}

				documentData.ProjectId = newProjectId;
				// The caption is stored so the warning for a project the user can no longer reach
				// can still name it.
				documentData.ProjectName = ((ADXRibbonItem)(object)projectSelector.Items[selectedIndex]).Caption;

				DocumentDataManager.SaveData();

				await SetupSyvetiaColumns(documentData.ProjectId);

				UpdateSyncStatusLabel();
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async void programTypeSelector_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
		{
			try
			{
				var data = DocumentDataManager.GetActiveDocumentData();

				// Update drop down selection
				var newProgramType = (ProgramType)Enum.Parse(typeof(ProgramType), selectedId);
				data.ProgramType = newProgramType;

				DocumentDataManager.SaveData();

				UpdateSyncStatusLabel();

				// Get the supporting data as it may have changed
				_supportingData = await GetSupportingData(data.ProjectId, data.ProgramType);

				// Check to see if this has been synced previously from a different file, prompt for confirmation if required
				var project = MSProjectApp.ActiveProject;

				try
				{
					CheckLastSyncDetails(_supportingData, data, project);
				}
				finally
				{
					if (project != null)
					{
						Marshal.ReleaseComObject(project);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private async void	adxProjectEvents_NewProject(object sender, object hostObj)
		{
			try
			{
				// Only a ProjectClass host object is handled; any other object is ignored.
				if (hostObj is ProjectClass project)
				{
					DocumentDataManager.LoadData(project);
					UpdateProjectForDocumentData(true);
					DocumentDataManager.CheckForLegacySyncKey(project);


					var docData = DocumentDataManager.GetActiveDocumentData();

					// Columns are only set up for a file already linked to a project, and only
					// when the connection check succeeds.
					if (docData != null && docData.ProjectId.HasValue && await AuthenticationManager.CheckConnectionStatus())
					{
						await SetupSyvetiaColumns(docData.ProjectId);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ProcessException(ex);
			}
		}

		private void UpdateSyncStatusLabel()
		{
			if (_connectionStatus != ConnectionStatus.Connected)
			{
				statusLabel.Caption = "Please connect to Syvetia";
				return;
			}

			var docData = DocumentDataManager.GetActiveDocumentData();

			if (!docData.ProjectId.HasValue)
			{
				statusLabel.Caption = "Please select a project";
				return;
			}

			// Reads _supportingData, which is set only by SetupSyvetiaColumns or by a program
			// type change.
			if ((!_supportingData.CanAccessContractProgram && docData.ProgramType == ProgramType.Contract) || (!_supportingData.CanAccessTargetProgram && docData.ProgramType == ProgramType.Target))
			{
				statusLabel.Caption = "You do not have permission to sync this program type";
				return;
			}

			statusLabel.Caption = "Ready to sync";
		}

		private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
		{
			ErrorReporter?.Shutdown();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
			this.adxProjectEvents = new AddinExpress.MSO.ADXProjectAppEvents(this.components);
			this.adxProjectRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
			this.adxRibbonGroup2 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.ConnectToSyvetiaButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.DisconnectFromSyvetiaButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.adxRibbonSeparator4 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
			this.connectionStatus = new AddinExpress.MSO.ADXRibbonLabel(this.components);
			this.versionLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
			this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.projectSelector = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
			this.programTypeSelector = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
			this.targetItem = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.contractItem = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.uxSyvetiaSync = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
			this.adxRibbonSeparator3 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
			this.statusLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
			this.advancedRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.licenceDropDown = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
			this.adxRibbonGroup3 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.uxViewLog = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.uxIconList = new System.Windows.Forms.ImageList(this.components);
			this.uxImageList = new System.Windows.Forms.ImageList(this.components);
			this.apiLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
			// 
			// adxProjectEvents
			// 
			this.adxProjectEvents.NewProject += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxProjectEvents_NewProject);
			this.adxProjectEvents.ProjectBeforeTaskDelete += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxProjectEvents_ProjectBeforeTaskDelete);
			this.adxProjectEvents.ProjectBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxProjectEvents_ProjectBeforeClose);
			this.adxProjectEvents.ProjectBeforeSave += new AddinExpress.MSO.ADXHostBeforeSave_EventHandler(this.adxProjectEvents_ProjectBeforeSave);
			this.adxProjectEvents.WindowActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxProjectEvents_WindowActivate);
			this.adxProjectEvents.ProjectAfterSave += new System.EventHandler(this.adxProjectEvents_ProjectAfterSave);
			this.adxProjectEvents.ApplicationBeforeClose += new AddinExpress.MSO.ADXProjectBeforeClose_EventHandler(this.adxProjectEvents_ApplicationBeforeClose);
			this.adxProjectEvents.PaneActivate += new AddinExpress.MSO.ADXProjectPaneActivate_EventHandler(this.adxProjectEvents_PaneActivate);
			// 
			// adxProjectRibbonTab
			// 
			this.adxProjectRibbonTab.Caption = "Syvetia";
			this.adxProjectRibbonTab.Controls.Add(this.adxRibbonGroup2);
			this.adxProjectRibbonTab.Controls.Add(this.adxRibbonGroup1);
			this.adxProjectRibbonTab.Controls.Add(this.advancedRibbonGroup);
			this.adxProjectRibbonTab.Controls.Add(this.adxRibbonGroup3);
			this.adxProjectRibbonTab.Id = "adxRibbonTab_423ee3760f2f428d927ceb5fa11126d7";
			this.adxProjectRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// adxRibbonGroup2
			// 
			this.adxRibbonGroup2.Caption = "Connection";
			this.adxRibbonGroup2.Controls.Add(this.ConnectToSyvetiaButton);
			this.adxRibbonGroup2.Controls.Add(this.DisconnectFromSyvetiaButton);
			this.adxRibbonGroup2.Controls.Add(this.adxRibbonSeparator4);
			this.adxRibbonGroup2.Controls.Add(this.connectionStatus);
			this.adxRibbonGroup2.Controls.Add(this.versionLabel);
			this.adxRibbonGroup2.Controls.Add(this.apiLabel);
			this.adxRibbonGroup2.Id = "adxRibbonGroup_954b64b164c54e7891309a74ba224488";
			this.adxRibbonGroup2.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGroup2.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// ConnectToSyvetiaButton
			// 
			this.ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
			this.ConnectToSyvetiaButton.Glyph = global::SeltaLin.Properties.Resources.syvetia_logo_icon_grey_on_transparent;
			this.ConnectToSyvetiaButton.Id = "adxRibbonButton_7f348d4f5f9b4bef94d42493990c0bb1";
			this.ConnectToSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ConnectToSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.ConnectToSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
			this.ConnectToSyvetiaButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ConnectToSyvetiaButton_OnClick);
			// 
			// DisconnectFromSyvetiaButton
			// 
			this.DisconnectFromSyvetiaButton.Caption = "Disconnect";
			this.DisconnectFromSyvetiaButton.Glyph = global::SeltaLin.Properties.Resources.syvetia_logo_icon_on_transparent;
			this.DisconnectFromSyvetiaButton.Id = "adxRibbonButton_9293351beb054c9d992bb012392fc738";
			this.DisconnectFromSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.DisconnectFromSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.DisconnectFromSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
			this.DisconnectFromSyvetiaButton.Visible = false;
			this.DisconnectFromSyvetiaButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DisconnectFromSyvetiaButton_OnClick);
			// 
			// adxRibbonSeparator4
			// 
			this.adxRibbonSeparator4.Id = "adxRibbonSeparator_ceec9b4fcb9d48fc83ea18eebef28832";
			this.adxRibbonSeparator4.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// connectionStatus
			// 
			this.connectionStatus.Caption = "Disconnected";
			this.connectionStatus.Enabled = false;
			this.connectionStatus.Id = "adxRibbonLabel_77831663c52e489d8e4039515025506b";
			this.connectionStatus.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.connectionStatus.ScreenTip = "Current Syvetia connection status";
			// 
			// versionLabel
			// 
			this.versionLabel.Caption = "Version [version]";
			this.versionLabel.Enabled = false;
			this.versionLabel.Id = "adxRibbonLabel_e5bd1e49f7f64ce49cfb4dbc1d06deb3";
			this.versionLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.versionLabel.ScreenTip = "Syvetia Addin version";
			// 
			// adxRibbonGroup1
			// 
			this.adxRibbonGroup1.Caption = "Syvetia Sync";
			this.adxRibbonGroup1.CenterVertically = true;
			this.adxRibbonGroup1.Controls.Add(this.projectSelector);
			this.adxRibbonGroup1.Controls.Add(this.programTypeSelector);
			this.adxRibbonGroup1.Controls.Add(this.uxSyvetiaSync);
			this.adxRibbonGroup1.Controls.Add(this.adxRibbonSeparator3);
			this.adxRibbonGroup1.Controls.Add(this.statusLabel);
			this.adxRibbonGroup1.Id = "adxRibbonGroup_0ef2f8647bf9439cbf3361fb3472fa32";
			this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// projectSelector
			// 
			this.projectSelector.Caption = "Project";
			this.projectSelector.Enabled = false;
			this.projectSelector.Id = "adxRibbonDropDown_6df2bd2775324b5e9eb6f2c51ad52c58";
			this.projectSelector.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.projectSelector.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.projectSelector.SelectedItemId = "-1";
			this.projectSelector.SizeString = "wwwwwwwwwwwwwwwwwwwwwwww";
			this.projectSelector.SuperTip = "Select which Syvetia Project you wish to sync with";
			this.projectSelector.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.projectSelector_OnAction);
			// 
			// programTypeSelector
			// 
			this.programTypeSelector.Caption = "Program";
			this.programTypeSelector.Enabled = false;
			this.programTypeSelector.Id = "adxRibbonDropDown_3398a1f96b0f4f5a8cd093e923f0937e";
			this.programTypeSelector.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.programTypeSelector.Items.Add(this.targetItem);
			this.programTypeSelector.Items.Add(this.contractItem);
			this.programTypeSelector.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.programTypeSelector.SelectedItemId = "1";
			this.programTypeSelector.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.programTypeSelector_OnAction);
			// 
			// targetItem
			// 
			this.targetItem.Caption = "Target";
			this.targetItem.Id = "0";
			this.targetItem.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// contractItem
			// 
			this.contractItem.Caption = "Contract";
			this.contractItem.Id = "1";
			this.contractItem.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// uxSyvetiaSync
			// 
			this.uxSyvetiaSync.Caption = "Always Sync On Save";
			this.uxSyvetiaSync.Enabled = false;
			this.uxSyvetiaSync.Id = "adxRibbonCheckBox_2db1e712c6b54675be6bc120addb440b";
			this.uxSyvetiaSync.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.uxSyvetiaSync.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.uxSyvetiaSync_OnClick);
			// 
			// adxRibbonSeparator3
			// 
			this.adxRibbonSeparator3.Id = "adxRibbonSeparator_c9ce31d0b66a450dba6c8aabe139075d";
			this.adxRibbonSeparator3.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// statusLabel
			// 
			this.statusLabel.Caption = "Please connect to Syvetia";
			this.statusLabel.Enabled = false;
			this.statusLabel.Id = "adxRibbonLabel_eb55ab0e29854b8ab586b15da3a8a4c9";
			this.statusLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// advancedRibbonGroup
			// 
			this.advancedRibbonGroup.Caption = "Advanced";
			this.advancedRibbonGroup.Controls.Add(this.licenceDropDown);
			this.advancedRibbonGroup.Id = "adxRibbonGroup_992cb60863294bc1b6510349259da1ec";
			this.advancedRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.advancedRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.advancedRibbonGroup.Visible = false;
			// 
			// licenceDropDown
			// 
			this.licenceDropDown.Caption = "Licence";
			this.licenceDropDown.Id = "adxRibbonDropDown_ed36b50233ba461db2b3f53624934615";
			this.licenceDropDown.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.licenceDropDown.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.licenceDropDown.SelectedItemId = "-1";
			this.licenceDropDown.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.licenceDropDown_OnAction);
			// 
			// adxRibbonGroup3
			// 
			this.adxRibbonGroup3.Caption = "Info";
			this.adxRibbonGroup3.Controls.Add(this.uxViewLog);
			this.adxRibbonGroup3.Id = "adxRibbonGroup_6c46d9f112434602ba0256bbdce6b80c";
			this.adxRibbonGroup3.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGroup3.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			// 
			// uxViewLog
			// 
			this.uxViewLog.Caption = "View Log";
			this.uxViewLog.Description = "View log";
			this.uxViewLog.Id = "adxRibbonButton_03aa01e81ce8478295d5b393eb3500b3";
			this.uxViewLog.Image = 6;
			this.uxViewLog.ImageList = this.uxIconList;
			this.uxViewLog.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.uxViewLog.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.uxViewLog.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
			this.uxViewLog.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.uxViewLog_OnClick);
			// 
			// uxIconList
			// 
			this.uxIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("uxIconList.ImageStream")));
			this.uxIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.uxIconList.Images.SetKeyName(0, "Task");
			this.uxIconList.Images.SetKeyName(1, "Contact");
			this.uxIconList.Images.SetKeyName(2, "TaskOL");
			this.uxIconList.Images.SetKeyName(3, "UserOL");
			this.uxIconList.Images.SetKeyName(4, "favicon.ico");
			this.uxIconList.Images.SetKeyName(5, "favicon-v1.ico");
			this.uxIconList.Images.SetKeyName(6, "info.ico");
			// 
			// uxImageList
			// 
			this.uxImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.uxImageList.ImageSize = new System.Drawing.Size(32, 32);
			this.uxImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// apiLabel
			// 
			this.apiLabel.Enabled = false;
			this.apiLabel.Id = "adxRibbonLabel_2e33ebd6574a4ba8ad9de3758da682b0";
			this.apiLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
			this.apiLabel.Visible = false;
			// 
			// AddinModule
			// 
			this.AddinName = "Syvetia MSProject AddIn";
			this.Description = "Syvetia - Construction Intelligence";
			this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaProject;
			this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
			this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
			this.OnSendMessage += new AddinExpress.MSO.ADXSendMessage_EventHandler(this.AddinModule_OnSendMessage);

		}
	}
}
