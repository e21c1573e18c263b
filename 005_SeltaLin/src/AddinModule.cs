/*
 * Hosts a Microsoft Project ribbon add-in that links the open plan to a remote project and pushes
 * its tasks through an injected sync manager. Startup builds a Unity container, injects the
 * service properties and subscribes to connection, user-data and project-list events. Those events
 * post numbered messages that AddinModule_OnSendMessage handles to update the ribbon. Per-document
 * link data comes from DocumentDataManager, while server permissions, last-sync details and pick
 * lists are cached in _supportingData and used to set up three custom text columns with value
 * lists. Saving the plan starts a sync automatically, after a prompt, or as a checked original
 * snapshot, and tasks collected from delete events are sent with it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.MSProject;
using MSProject = Microsoft.Office.Interop.MSProject;
using System.Collections.Generic;
using SeltaLin.Models;
using Syvetia.Office.Common.Authentication;
using Syvetia.MsProject;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Monitoring;
using Model = Syvetia.MsProject.Models;
using System.Linq;
using SeltaLin.Helpers;
using System.Runtime.InteropServices;
using System.Reflection;
using Unity;
using Unity.Resolution;
using Syvetia.Office.Common.Exceptions;
using Syvetia.MsProject.Sync;
using SeltaLin.Infrastructure;
using Syvetia.MsProject.Models.API;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Models.Licences;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.MsProject.API;
using Syvetia.MsProject.Data;
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Extensions;

namespace SeltaLin
{
    /// <summary>
    /// Add-in Express Add-in Module
    /// </summary>
    [GuidAttribute("B6808613-DFED-4D07-87A3-C14C460D5032"), ProgId("SeltaLin.AddinModule")]
    public class AddinModule : ADXAddinModule
    {
        #region Variables
        /// <summary>
        /// Message ids posted with SendMessage and dispatched by value in
        /// AddinModule_OnSendMessage.
        /// </summary>
        private const int SendMessage_ConnectionStatusChange = 1924;
        private const int SendMessage_NewUserData = 1925;
        private const int SendMessage_SyncComplete = 1927;

        /// <summary>
        /// Custom text fields chosen by the Setup*Column methods. The matching Build*List method
        /// writes its value list into whichever field is stored here, so setup must run before the
        /// list is built.
        /// </summary>
        private PjCustomField _planTypeCustomFieldId;
        private PjCustomField _delayCustomFieldId;
        private PjCustomField _statusTrackerTypeCustomFieldId;
        /// <summary>
        /// Passes data from UserDataChanged to ProcessNewUserData across a posted message. It holds
        /// the "SuperUser" flag and the "Licences" list, which is null when no list was fetched.
        /// </summary>
        private readonly Dictionary<string, object> _tempData = new Dictionary<string, object>();
        /// <summary>
        /// Tasks recorded by ProjectBeforeTaskDelete and handed to SyncManager.Sync with each sync.
        /// </summary>
        private readonly HashSet<Model.TaskItem> _deletedTasks = new HashSet<Model.TaskItem>();
        /// <summary>
        /// The last supporting data fetched for the linked project and program type. It is null
        /// before any fetch and after a failed one, and CheckPermissions treats null as no access.
        /// </summary>
        private SupportingDataModel _supportingData;
        private LoggingHelper _currentEventErrorLog;
        /// <summary>
        /// FullName of the project last seen by WindowActivate; null until the first activation.
        /// </summary>
        private string _activeFilePath;
        /// <summary>
        /// The status last applied to the ribbon. UpdateConnectionStatus compares against it to
        /// skip repeats, and UpdateSyncStatusLabel reads it instead of asking
        /// AuthenticationManager.
        /// </summary>
        private ConnectionStatus _connectionStatus;
        /// <summary>
        /// Set when the application starts closing, so that a save made during close does not start
        /// a sync.
        /// </summary>
        private bool _applicationIsClosing;

        /// <summary>
        /// The public [Dependency] properties are filled by UnityContainer.BuildUp in
        /// AddinModule_AddinInitialize and are null before that, so no code that uses them may run
        /// earlier.
        /// </summary>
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
        public IExceptionManager ExceptionManager { get; set; }
        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }
        [Dependency]
        public ISyncManager SyncManager { get; set; }
        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }
        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }
        /// <summary>
        /// Built once at startup from the host application and kept for the life of the add-in.
        /// </summary>
        private IUnityContainer UnityContainer { get; set; }
        #endregion Variables

        #region Construction
        /// <summary>
        /// EnableVisualStyles only affects controls created after it, so it runs before
        /// InitializeComponent creates the designer components.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }

        #region Component Designer generated code

        /// Required by designer
        private IContainer components;

        /// <summary>
        /// Startup order matters. The container is built and BuildUp injects the services before
        /// any of them is used. The default exception action is set before events are subscribed.
        /// The version string is computed before the three Initialise calls that receive it.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // Assignment replaces the protocol set rather than adding to it, so only TLS 1.2 is
            // offered.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            UnityContainer = UnityConfiguration.ConfigureContainer(MSProjectApp);
            UnityContainer.BuildUp(this);

            ApplicationFactory.RegisterApplication(MSProjectApp);

            _currentEventErrorLog = new LoggingHelper();
            _currentEventErrorLog.Log("AddinInitialise", "AddinModule", "Add In Started", string.Empty);

            ExceptionManager.DefaultActions = new ExceptionActions { AlwaysAction = ShowGenericErrorMessage };

            // Both handlers only store data and post a message; the ribbon updates happen when
            // AddinModule_OnSendMessage handles that message.
            AuthenticationManager.ConnectionStatusChanged += ConnectionStatusChanged;
            AuthenticationManager.UserDataChanged += UserDataChanged;

            // ProjectListChanged receives the list of projects the user can pick each time the
            // data manager reports a change.
            SyvetiaDataManager.RegisterForProjectDataChange(ProjectListChanged);

            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
            var version = $"{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build}";
            versionLabel.Caption = versionLabel.Caption.Replace("[version]", version);

            SyvetiaDataManager.VersionNumber = version;

            // The API label stays hidden, as set in the designer, unless the base URI contains
            // "localhost" or "api-test". "localhost" is checked first, so a URI containing both
            // shows "API: Local".
            var apiUrl = ApplicationSettings.ApiBaseUri;
            if (apiUrl.Contains("localhost"))
            {
                apiLabel.Caption = "API: Local";
                apiLabel.Visible = true;
            }
            else if (apiUrl.Contains("api-test"))
            {
                apiLabel.Caption = "API: Test";
                apiLabel.Visible = true;
            }

            ErrorReporter.Initialise("MS Project", version);
            SyvetiaApiClient.Initialise("MS Project", version);
            CommonApiClient.Initialise("MS Project", version);
        }

        /// <summary>
        /// Rebuilds the project dropdown from the supplied list, using each project id as text for
        /// the item id, then reselects the active document's linked project. Clearing the items
        /// drops the previous selection, so the reselect step is needed to show it again.
        /// </summary>
        private void ProjectListChanged(List<Syvetia.Office.Common.API.BasicReferenceModel<int>> projects)
        {
            projectSelector.Items.Clear();

            projects.ForEach(x =>
            {
                var item = new ADXRibbonItem() { Id = x.Id.ToString(), Caption = x.Name };
                projectSelector.Items.Add(item);
            });

            UpdateProjectForDocumentData();
        }

        /// <summary>
        /// Installed as the exception manager's default AlwaysAction at startup. It logs only the
        /// exception's message text and shows one fixed message box whatever went wrong.
        /// </summary>
        private void ShowGenericErrorMessage(Exception ex)
        {           
            _currentEventErrorLog.Log("Error", "", "", ex.Message);
            MessageBox.Show("Sorry, but something has gone wrong with the Syvetia Add-In. Please try again or contact support.", "Syvetia Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Pushes the active document's stored link into the ribbon and does nothing when no
        /// document data is loaded. The linked project is checked against the dropdown only while
        /// connected. If its id is missing from the list, the selection and the in-memory link are
        /// cleared (the change is not saved here) and the user is optionally warned. Program type
        /// and auto-sync are applied whether connected or not.
        /// </summary>
        private void UpdateProjectForDocumentData(bool showMessages = true)
        {
            var data = DocumentDataManager.GetActiveDocumentData();

            if (data == null)
                return;

            if (data.ProjectId.HasValue && AuthenticationManager.Status == ConnectionStatus.Connected)
            {
                // Ids are compared as text, so a linked ProjectId of 42 matches the item whose Id
                // is "42".
                var itemFound = false;

                foreach (ADXRibbonItem item in projectSelector.Items)
                {
                    if (item.Id == data.ProjectId.ToString())
                    {
                        itemFound = true;
                        break;
                    }
                }

                if (!itemFound)
                {
                    projectSelector.SelectedItemIndex = -1;
                    data.ProjectId = null;

                    if(showMessages)
                        MessageBox.Show("This program has been linked to a project which you do not have access to (" + data.ProjectName + "). " + Environment.NewLine + "You will be unable to sync this file unless you chose a new project.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    UpdateSyncStatusLabel();
                }
                else
                    projectSelector.SelectedItemId = data.ProjectId.ToString();

            }

            // The stored ProgramType is written as its number in text form; the dropdown's item
            // ids are those numbers, so the selection follows the stored type.
            programTypeSelector.SelectedItemId = ((int)data.ProgramType).ToString();
            uxSyvetiaSync.Pressed = data.AutoSyncOnSave;
        }

        /// <summary>
        /// Creates the designer container on demand if it is requested before InitializeComponent
        /// has set it.
        /// </summary>
        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        /// <summary>
        /// COM registration hook; registration and unregistration are both delegated to Add-in
        /// Express.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);

        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion

        /// <summary>
        /// Null when the host is not Project's application object, because the cast uses "as".
        /// </summary>
        public MSProject._MSProject MSProjectApp => HostApplication as MSProject._MSProject;

        #region Member methods

        /// <summary>
        /// The status argument is ignored; UpdateConnectionStatus reads
        /// AuthenticationManager.Status again when the posted message is handled.
        /// </summary>
        private void ConnectionStatusChanged(object sender, ConnectionStatus status)
        {
            SendMessage(SendMessage_ConnectionStatusChange);
        }

        /// <summary>
        /// Applies a connection status to the ribbon only when it differs from _connectionStatus.
        /// The field is updated first so that UpdateSyncStatusLabel sees the new value.
        /// Disconnected disables the project, program type, auto-sync and snapshot controls and
        /// unticks the snapshot box. Connected enables those controls and reloads supporting data
        /// and columns for the active document's project.
        /// </summary>
        private async Task UpdateConnectionStatus()
        {
            var status = AuthenticationManager.Status;

            if (status == _connectionStatus)
                return;

            _connectionStatus = status;
            connectionStatus.Caption = status.ToString();

            switch (status)
            {
                case ConnectionStatus.Disconnected:
                    DisconnectFromSyvetiaButton.Visible = false;
                    ConnectToSyvetiaButton.Visible = true;
                    ConnectToSyvetiaButton.Enabled = true;
                    ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
                    projectSelector.Enabled = false;
                    programTypeSelector.Enabled = false;
                    uxSyvetiaSync.Enabled = false;
                    uxOriginalProgramSnapshot.Enabled = false;
                    uxOriginalProgramSnapshot.Pressed = false;
                    UpdateSyncStatusLabel();
                    break;
                // Connecting only locks the connect button and changes its caption; the sync
                // controls keep whatever state they had.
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
                    uxOriginalProgramSnapshot.Enabled = true;

                    var doc = DocumentDataManager.GetActiveDocumentData();
                    // Awaited so that _supportingData is refreshed before UpdateSyncStatusLabel
                    // checks permissions.
                    await SetupSyvetiaColumns(doc.ProjectId);
                    UpdateSyncStatusLabel();
                    break;
            }
        }

        /// <summary>
        /// Records whether the user is a super user. Super users and users with several licences
        /// have the licence list fetched; every other user gets null. The ribbon is then updated by
        /// ProcessNewUserData through the posted message. A failed fetch goes to ExceptionManager
        /// and posts no message.
        /// </summary>
        private async void UserDataChanged(object sender, UserDetailsChangedEventModel userDetails)
        {
            try
            {
                _tempData["SuperUser"] = userDetails.IsSuperUser;

                if(userDetails.IsSuperUser || userDetails.HasAccessToMultipleLicences)
                {
                    var licences = await CommonApiClient.GetLicences();
                    _tempData["Licences"] = licences;
                }
                else
                    _tempData["Licences"] = null;

                SendMessage(SendMessage_NewUserData);               
            }
            catch (Exception e)
            {
                ExceptionManager.ProcessException(e, null);
            }
        }

        /// <summary>
        /// Fills the licence dropdown from the stored data; missing keys default to "not a super
        /// user" and an empty list. The selection uses the user's licence override first, then the
        /// licence marked primary, then the first item if neither selected one. An empty list hides
        /// the Advanced group, so users without fetched licences never see it. Example: licences 7
        /// and 9, with 9 primary and no override, selects 9.
        /// </summary>
        private void ProcessNewUserData()
        {
            var isSuperUser = _tempData.ContainsKey("SuperUser") ? (bool)_tempData["SuperUser"] : false;

            var licences = _tempData.ContainsKey("Licences") && _tempData["Licences"] != null ? (IEnumerable<LicenceReferenceModel>)_tempData["Licences"] : new List<Syvetia.Office.Common.API.Models.Licences.LicenceReferenceModel>();
           
            var userData = UserDataManager.GetUserData();

            if (licences.Any())
            {
                licenceDropDown.Items.Clear();

                foreach (var licence in licences)
                {
                    licenceDropDown.Items.Add(new ADXRibbonItem() { Id = licence.Id.ToString(), Caption = licence.Name });
                }

                if (userData.LicenceIdOverride.HasValue)
                    licenceDropDown.SelectedItemId = userData.LicenceIdOverride.ToString();
                else
                {
                    var primary = licences.FirstOrDefault(x => x.IsPrimary);

                    if (primary != null)
                        licenceDropDown.SelectedItemId = primary.Id.ToString();
                }

                if (licenceDropDown.SelectedItemIndex < 0)
                    licenceDropDown.SelectedItemIndex = 0;

                advancedRibbonGroup.Visible = true;
            }
            else
                advancedRibbonGroup.Visible = false;
           
        }

        /// <summary>
        /// A non-numeric id or "0" clears the licence override by passing null instead of setting
        /// licence 0. The project list and licence company are then reloaded at the same time for
        /// the new licence, and a failure in either goes to ExceptionManager.
        /// </summary>
        private async void licenceDropDown_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
        {
            try
            {
                if (!int.TryParse(selectedId, out var licenceId))
                    licenceId = 0;

                AuthenticationManager.SetLicenceOverride(licenceId == 0 ? (int?)null : licenceId);

                await Task.WhenAll(SyvetiaDataManager.GetAvailableProjects(false), SyvetiaDataManager.GetLicenceCompany(licenceId == 0 ? (int?)null : licenceId));
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// All posted messages are handled here, so service events only post an id and the ribbon
        /// and document work happens in this method. A completed sync stamps LastSyncDate with
        /// local time and saves the document data.
        /// </summary>
        private async void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            try
            {
                switch (e.Message)
                {
                    case SendMessage_ConnectionStatusChange:
                        await UpdateConnectionStatus();
                        break;
                    case SendMessage_NewUserData:
                        ProcessNewUserData();
                        break;
                    case SendMessage_SyncComplete:
                        DocumentDataManager.GetActiveDocumentData().LastSyncDate = DateTime.Now;
                        DocumentDataManager.SaveData(null);
                        break;
                }
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
            }
        }
        #endregion

        /// <summary>
        /// Document data is written before Project saves the file, but only for documents valid for
        /// sync. Errors are reported and do not cancel the save.
        /// </summary>
        private void adxProjectEvents_ProjectBeforeSave(object sender, ADXHostBeforeSaveEventArgs e)
        {
            try
            {
                var data = DocumentDataManager.GetActiveDocumentData();

                if (data.IsValidForSync())
                    DocumentDataManager.SaveData(null, true);
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// Decides after a save whether and how to sync; nothing happens for documents not valid
        /// for sync or while the application is closing. With the snapshot box ticked, the checks
        /// and confirmation run first, and the box is cleared only when the sync reports success.
        /// Otherwise auto-sync syncs at once; without auto-sync the user is asked only when at
        /// least one leaf task would be updated. Example: 12 eligible leaf tasks prompt "update 12
        /// task items", and 0 skips the prompt.
        /// </summary>
        private async void adxProjectEvents_ProjectAfterSave(object sender, EventArgs e)
        {
            var data = DocumentDataManager.GetActiveDocumentData();

            if (!data.IsValidForSync() || _applicationIsClosing)
                return;

            if (uxOriginalProgramSnapshot.Pressed)
            {
                if (!ConfirmOriginalProgramSnapshot(data))
                    return;

                if (await UpdateTasks())
                    uxOriginalProgramSnapshot.Pressed = false;

                // Snapshot mode returns here whether or not the sync succeeded, so a snapshot save
                // never also goes through the auto-sync path.
                return;
            }

            if (data.AutoSyncOnSave)
            {
                await UpdateTasks();
                return;
            }

            var count = GetNumberOfTasksToUpdate();

            if (count > 0 &&
                MessageBox.Show(@"Would you like to update " + count + @" task items on Syvetia? " + Environment.NewLine + Environment.NewLine +
                                @"Note: Any Tasks with an Syvetia Plan Type Set will be syncronised.", @"Syvetia Update",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                await UpdateTasks();
        }

        /// <summary>
        /// Checks an original snapshot before it is synced. Contract documents are called
        /// "Contract" in the messages and any other type "Target". Both checks run and their
        /// problems are joined into one refusal message. Only when there are no problems is the
        /// user asked, with No as the default button, and the method returns true only on Yes. The
        /// project reference taken here is released in finally whatever the outcome.
        /// </summary>
        private bool ConfirmOriginalProgramSnapshot(Syvetia.MsProject.Data.DocumentData data)
        {
            var programName = data.ProgramType == ProgramType.Contract ? "Contract" : "Target";
            var project = MSProjectApp.ActiveProject;

            try
            {
                if (project == null)
                {
                    MessageBox.Show("This original " + programName + " snapshot was not synced." + Environment.NewLine + Environment.NewLine + "The project could not be read.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                var problems = new List<string>();

                // Only tasks that WillBeSynced accepts are checked for Baseline 1, while the
                // percent check below counts every non-null task. Example: 3 tasks without
                // Baseline 1 and 1 started task produce "3 tasks that will be synced have no
                // Baseline 1..." and "1 task is not 0% complete."
                var missingBaselineCount = CountTasksMissingBaseline1Dates(project);

                if (missingBaselineCount > 0)
                {
                    var taskWord = missingBaselineCount == 1 ? "task" : "tasks";
                    var haveWord = missingBaselineCount == 1 ? "has" : "have";
                    problems.Add(missingBaselineCount + " " + taskWord + " that will be synced " + haveWord + " no Baseline 1 start or finish. Use Project, Set Baseline, choose Baseline 1, and set it for the entire project.");
                }

                var startedCount = CountTasksNotZeroPercentComplete(project);

                if (startedCount > 0)
                {
                    var taskPhrase = startedCount == 1 ? "task is" : "tasks are";
                    problems.Add(startedCount + " " + taskPhrase + " not 0% complete.");
                }

                if (problems.Count > 0)
                {
                    MessageBox.Show("This original " + programName + " snapshot was not synced." + Environment.NewLine + Environment.NewLine + "Syvetia will read Baseline 1." + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine, problems), "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                return MessageBox.Show("You are about to sync an original " + programName + " snapshot." + Environment.NewLine + Environment.NewLine + "Syvetia will read Baseline 1." + Environment.NewLine + Environment.NewLine + "The monthly " + programName + " program will not be changed.", "Syvetia", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            }
            finally
            {
                if (project != null)
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
            }
        }

        /// <summary>
        /// Counts tasks whose percent complete is not zero, including summary tasks; null entries
        /// in the Tasks collection are skipped and a null collection counts as zero.
        /// </summary>
        private static int CountTasksNotZeroPercentComplete(MSProject.Project project)
        {
            if (project.Tasks == null)
                return 0;

            var count = 0;

            foreach (MSProject.Task task in project.Tasks)
            {
                if (task != null && !IsZeroPercentComplete(task))
                    count++;
            }

            return count;
        }

        /// <summary>
        /// PercentComplete is read as an object, converted to text and parsed as an integer. "0"
        /// gives true and "50" gives false. Text that does not parse, or a read that throws, also
        /// gives false, so such a task counts as started.
        /// </summary>
        private static bool IsZeroPercentComplete(MSProject.Task task)
        {
            try
            {
                return int.TryParse(Convert.ToString(task.PercentComplete), out var percentComplete) && percentComplete == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts tasks that will be synced but lack a Baseline 1 start or finish; a null Tasks
        /// collection gives zero.
        /// </summary>
        private static int CountTasksMissingBaseline1Dates(MSProject.Project project)
        {
            if (project.Tasks == null)
                return 0;

            var count = 0;

            foreach (MSProject.Task task in project.Tasks)
            {
                if (WillBeSynced(task) && !HasBaseline1StartAndFinish(task))
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Rejects null tasks, tasks with a blank name and tasks whose UniqueID is 0. Of the rest,
        /// only tasks whose plan type, read with GetSyvetiaPlanTypeRecursively, equals NotImported
        /// are excluded. If reading the plan type throws, the task counts as synced, so it still
        /// goes through the baseline check.
        /// </summary>
        private static bool WillBeSynced(MSProject.Task task)
        {
            if (task == null || string.IsNullOrWhiteSpace(task.Name) || task.UniqueID == 0)
                return false;

            string planType;

            try
            {
                planType = task.GetSyvetiaPlanTypeRecursively();
            }
            catch (Exception)
            {
                return true;
            }

            return planType != SyvetiaConstants.NotImported;
        }

        /// <summary>
        /// The two field ids are looked up by name at run time. If either name is missing from
        /// PjField, or a read throws, the task is treated as having no baseline.
        /// </summary>
        private static bool HasBaseline1StartAndFinish(MSProject.Task task)
        {
            try
            {
                var startField = (PjField)Enum.Parse(typeof(PjField), "pjTaskBaseline1Start");
                var finishField = (PjField)Enum.Parse(typeof(PjField), "pjTaskBaseline1Finish");

                return HasBaselineDate(task.GetField(startField)) && HasBaselineDate(task.GetField(finishField));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A value counts as a date only if it is not blank, is not "NA", parses with the current
        /// culture and is later than DateTime.MinValue.
        /// </summary>
        private static bool HasBaselineDate(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && value != "NA" && DateTime.TryParse(value, out var date) && date > DateTime.MinValue;
        }

        /// <summary>
        /// Counts the tasks the post-save prompt reports: non-null tasks whose own plan type is not
        /// NotImported and that have no outline children, so summary tasks are not counted. Unlike
        /// WillBeSynced, it reads the task's own plan type, not the recursive one. Example: a
        /// summary task with three imported children and one NotImported child gives 3.
        /// </summary>
        public int GetNumberOfTasksToUpdate()
        {
            return MSProjectApp.DoStuff(currentProject =>
            {
                int updateCounter = 0;

                foreach (MSProject.Task task in currentProject.Tasks)
                {
                    if (task == null)
                        continue;

                    if (task.GetSyvetiaPlanType() == SyvetiaConstants.NotImported)
                        continue;

                    if (task.OutlineChildren.Count != 0)
                        continue;

                    updateCounter++;
                }

                return updateCounter;
            });
        }

        /// <summary>
        /// The flag is set before persisting, so it still holds if persisting throws; errors are
        /// reported and closing continues.
        /// </summary>
        private void adxProjectEvents_ApplicationBeforeClose(object sender, object info)
        {
            _applicationIsClosing = true;

            try
            {
                UserDataManager.PersistUserData();
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// Runs one sync of the active project. CheckPermissions is called without messages, so a
        /// denial is only logged and refreshes the status label; null supporting data also denies.
        /// Once Sync returns, the completion message is posted whether the result is true or false,
        /// and that message stamps LastSyncDate. An exception skips the message and returns false.
        /// The project reference is released in finally.
        /// </summary>
        private async Task<bool> UpdateTasks()
        {
            var project = MSProjectApp.ActiveProject;

            try
            {
                var doc = DocumentDataManager.GetActiveDocumentData();

                if (!CheckPermissions(_supportingData, doc, false))
                {
                    _currentEventErrorLog.Log("Sync", null, "Sync denied due to lack of permissions");
                    return false;
                }

                // The snapshot box is read at the moment of the call, so the sync runs in snapshot
                // mode exactly when the box is ticked.
                var synced = await SyncManager.Sync(project, _deletedTasks, _supportingData, uxOriginalProgramSnapshot.Pressed);

                SendMessage(SendMessage_SyncComplete);

                return synced;
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
                return false;
            }
            finally
            {
                if (project != null)
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
            }
        }

        /// <summary>
        /// A field is usable when its current name equals the wanted name, which also sets
        /// fieldAlreadyExists, or when it has no name. Any other name means the field is already
        /// used for something else.
        /// </summary>
        private static bool FieldCanBeUsed(_IProjectDoc project, PjCustomField field, string syvetiaFieldName, out bool fieldAlreadyExists)
        {
            fieldAlreadyExists = false;

            var currentFieldName = project.Application.CustomFieldGetName(field);

            if (currentFieldName == syvetiaFieldName)
            {
                fieldAlreadyExists = true;
                return true;
            }

            if ((string.IsNullOrWhiteSpace(currentFieldName)))
                return true;

            return false;
        }

        /// <summary>
        /// Searches the task text fields from Text30 down to Text1 and returns the first usable
        /// one, or null when all thirty have other names. Text30 to Text11 are walked by casting
        /// the loop counter, which depends on those members having consecutive values; Text10 to
        /// Text1 are tried one by one. Each call resets fieldAlreadyExists, so it describes the
        /// field returned. Example: Text30 named for something else and Text29 unnamed returns
        /// Text29 with fieldAlreadyExists false.
        /// </summary>
        private static PjCustomField? FindFieldToUse(_IProjectDoc project, string fieldName, out bool fieldAlreadyExists)
        {
            fieldAlreadyExists = false;

            for (var fieldId = (int)PjCustomField.pjCustomTaskText30; fieldId >= (int)PjCustomField.pjCustomTaskText11; fieldId--)
            {
                if (FieldCanBeUsed(project, (PjCustomField)fieldId, fieldName, out fieldAlreadyExists))
                    return (PjCustomField)fieldId;
            }

            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText10, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText10;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText9, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText9;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText8, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText8;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText7, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText7;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText6, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText6;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText5, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText5;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText4, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText4;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText3, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText3;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText2, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText2;
            if (FieldCanBeUsed(project, PjCustomField.pjCustomTaskText1, fieldName, out fieldAlreadyExists))
                return PjCustomField.pjCustomTaskText1;
            return null;
        }

        /// <summary>
        /// Reloads supporting data for the given project and the document's program type. Then,
        /// inside one project callback, it runs the permission check with messages, the last-sync
        /// check and the column setups. The columns form a chain: delay is set up only when plan
        /// type succeeded, and status tracker only when delay did. Any exception, including one
        /// from loading the document data, is only logged, so the user sees no error from here. The
        /// permission result does not stop the setup.
        /// </summary>
        private async Task SetupSyvetiaColumns(int? selectedProjectId)
        {
            Syvetia.MsProject.Data.DocumentData currentDocumentData;
            try
            {
                currentDocumentData = DocumentDataManager.GetActiveDocumentData();
                _supportingData = await GetSupportingData(selectedProjectId, currentDocumentData.ProgramType);

                MSProjectApp.DoStuff(currentProject =>
                {
                    CheckPermissions(_supportingData, currentDocumentData, true);
                    CheckLastSyncDetails(_supportingData, currentDocumentData, currentProject);

                    if (SetupSyvetiaPlanTypeColumn(currentProject))
                    {
                        if (SetupSyvetiaDelayTypeColumn(currentProject))
                            SetupSyvetiaStatusTrackerTypeColumn(currentProject);
                    }       
                });
            }
            catch (Exception ex)
            {
                var innerError = "Error trying to set Syvetia Custom Columns. ";

                _currentEventErrorLog.Log("SetupSyvetiaColumns", "AddInModule", innerError, ex.Message);
            }
        }

        private bool CheckPermissions(SupportingDataModel supportingData, Syvetia.MsProject.Data.DocumentData documentData, bool showMessages)
        {
            // No supporting data (not loaded yet, or its fetch failed) denies silently. First check:
            // no access to either program type. Second check: no access to the type this document
            // is set to.
            if (supportingData == null)
                return false;

            if (!supportingData.CanAccessContractProgram && !supportingData.CanAccessTargetProgram)
            {
                if (showMessages)
                    MessageBox.Show("You currently do not have permission to sync Time data with Syvetia. " + Environment.NewLine + "Syncing is disabled as a result.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                // Each denial refreshes the status label so it shows the reason, whether or not a
                // message box was shown.
                UpdateSyncStatusLabel();

                return false;
            }
            else if ((!supportingData.CanAccessContractProgram && documentData.ProgramType == ProgramType.Contract) ||
                     (!supportingData.CanAccessTargetProgram && documentData.ProgramType == ProgramType.Target))
            {
                if (showMessages)
                    MessageBox.Show("This program has been configured to sync the Contract program with Syvetia, but you do not have permission to change this program type. " + Environment.NewLine + "You will be unable to sync unless you change the program type.", "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                UpdateSyncStatusLabel();

                return false;
            }

            return true;
        }

        private void CheckLastSyncDetails(SupportingDataModel supportingData, Syvetia.MsProject.Data.DocumentData documentData, MSProject.Project project)
        {
            // No supporting data (not loaded yet, or its fetch failed): nothing to warn about.
            if (supportingData == null)
                return;

            // Snapshot mode compares against the last original-snapshot details and normal mode
            // against the last sync. A warning appears only when that date exists and the stored
            // path is non-blank and differs from this file's full name, ignoring case. Example: a
            // stored path "C:\Plans\A.mpp" and a file "c:\plans\a.mpp" give no warning.
            var isOriginalSnapshot = uxOriginalProgramSnapshot.Pressed;
            var lastSyncDate = isOriginalSnapshot ? supportingData.LastOriginalSnapshotDate : supportingData.LastSyncDate;
            var lastSyncedBy = isOriginalSnapshot ? supportingData.LastOriginalSnapshotBy : supportingData.LastSyncedBy;
            var lastSyncFilePath = isOriginalSnapshot ? supportingData.LastOriginalSnapshotFilePath : supportingData.LastSyncFilePath;

            if (!lastSyncDate.HasValue)
                return;

            if (!string.IsNullOrWhiteSpace(lastSyncFilePath) && !project.FullName.Equals(lastSyncFilePath, StringComparison.InvariantCultureIgnoreCase))
            {
                var warning = isOriginalSnapshot
                    ? "Warning: The original snapshot was last set from a different file. Syncing this file will replace the original snapshot only. The monthly program will not be changed. "
                    : "Warning: This program was last synced to Syvetia from a different file. If you sync this file, it may overwrite changes that someone else has made to the program. ";

                // "{0:f}" writes the date in long form with a short time, using the current
                // culture.
                var message = new System.Text.StringBuilder(warning + Environment.NewLine + string.Format("Last Sync Date: {0:f}{1}", lastSyncDate.Value, Environment.NewLine) + "Program Path: " + lastSyncFilePath + Environment.NewLine);

                if (!string.IsNullOrWhiteSpace(lastSyncedBy))
                    message.Append("The last sync was initiated by " + lastSyncedBy + Environment.NewLine);

                MessageBox.Show(message.ToString(), "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // After a warning in normal mode, auto-sync is switched off in the ribbon and in
                // the saved document data, so the next save prompts instead of syncing straight
                // away.
                if (documentData.AutoSyncOnSave && !isOriginalSnapshot)
                {
                    uxSyvetiaSync.Pressed = false;
                    uxSyvetiaSync_OnClick(null, null, false);
                }
            }
        }

        /// <summary>
        /// Finds or claims the delay field and stores it in _delayCustomFieldId. A blank field that
        /// is claimed is renamed and made a value-list field with no summary calculation; a field
        /// that already has the name keeps its settings. The value list is rebuilt only when
        /// supporting data exists. If no text field is free, it shows a message and returns false,
        /// which stops the status tracker setup.
        /// </summary>
        private bool SetupSyvetiaDelayTypeColumn(Microsoft.Office.Interop.MSProject.Project currentProject)
        {
            var foundCustomField = FindFieldToUse(currentProject, SyvetiaConstants.SyvetiaDelayFieldName, out var fieldAlreadyExists);

            if (foundCustomField == null)
            {
                MessageBox.Show(@"A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", @"Syvetia Sync", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            _delayCustomFieldId = foundCustomField.Value;

            if (!fieldAlreadyExists)
            {
                currentProject.Application.CustomFieldRename(_delayCustomFieldId, SyvetiaConstants.SyvetiaDelayFieldName);
                currentProject.Application.CustomFieldPropertiesEx(_delayCustomFieldId,
                    PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
            }

            if (_supportingData != null)
                BuildDelayTypesList(currentProject, _supportingData);

            return true;
        }

        /// <summary>
        /// Follows the same steps as the delay column, for the plan type field; a false result here
        /// stops both later column setups.
        /// </summary>
        private bool SetupSyvetiaPlanTypeColumn(Microsoft.Office.Interop.MSProject.Project currentProject)
        {
            var foundCustomField = FindFieldToUse(currentProject, SyvetiaConstants.SyvetiaPlanTypeFieldName, out var fieldAlreadyExists);

            if (foundCustomField == null)
            {
                MessageBox.Show(@"A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", @"Syvetia Sync", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            _planTypeCustomFieldId = foundCustomField.Value;

            if (!fieldAlreadyExists)
            {
                currentProject.Application.CustomFieldRename(_planTypeCustomFieldId, SyvetiaConstants.SyvetiaPlanTypeFieldName);
                currentProject.Application.CustomFieldPropertiesEx(_planTypeCustomFieldId, PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
            }

            if (_supportingData != null)
                BuildPlanTypesList(currentProject, _supportingData);

            return true;
        }

        /// <summary>
        /// Follows the same steps for the status tracker field; it is last in the chain, so its
        /// result is not used.
        /// </summary>
        private bool SetupSyvetiaStatusTrackerTypeColumn(Microsoft.Office.Interop.MSProject.Project currentProject)
        {
            var foundCustomField = FindFieldToUse(currentProject, SyvetiaConstants.SyvetiaStatusTrackerTypeFieldName, out var fieldAlreadyExists);

            if (foundCustomField == null)
            {
                System.Windows.Forms.MessageBox.Show(@"A problem occurred trying to set up Syvetia custom field types - we could not find a free field to use. Please contact Syvetia support. ", @"Syvetia Sync", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            _statusTrackerTypeCustomFieldId = foundCustomField.Value;

            if (!fieldAlreadyExists)
            {
                currentProject.Application.CustomFieldRename(_statusTrackerTypeCustomFieldId, SyvetiaConstants.SyvetiaStatusTrackerTypeFieldName);
                currentProject.Application.CustomFieldPropertiesEx(_statusTrackerTypeCustomFieldId, PjCustomFieldAttribute.pjFieldAttributeValueList, PjSummaryCalc.pjCalcNone, false, false, false);
            }

            if (_supportingData != null)
                BuildStatusTrackerTypeList(currentProject, _supportingData);

            return true;
        }

        /// <summary>
        /// Makes the field's value list match the server's status tracker types, comparing names
        /// without regard to case. After a delete the index stays the same so that slot is read
        /// again, and it advances only past kept items. The scan ends at index 30 or when a read
        /// throws; the exception is swallowed so the add step still runs. Missing types are then
        /// appended, trimmed. Example: a list of A, X, B against types A, B, C keeps A, deletes X,
        /// keeps B and then adds C.
        /// </summary>
        private void BuildStatusTrackerTypeList(Microsoft.Office.Interop.MSProject.Project currentProject, SupportingDataModel supportingData)
        {
            var existingNames = new List<string>();
            try
            {
                for (short valueIndex = 1; valueIndex < 30;)
                {
                    var itemValue = currentProject.Application.CustomFieldValueListGetItem(_statusTrackerTypeCustomFieldId, PjValueListItem.pjValueListValue, valueIndex);
                    if (supportingData.StatusTrackerTypes.All(x => string.Compare(x.Name, itemValue, StringComparison.OrdinalIgnoreCase) != 0))
                        currentProject.Application.CustomFieldValueListDelete(_statusTrackerTypeCustomFieldId, valueIndex);
                    else
                    {
                        existingNames.Add(itemValue.Trim());
                        valueIndex++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Trimmed names are compared without regard to case, so a server name " Done " matches
            // "done" already in the list and is not added again.
            foreach (var item in supportingData.StatusTrackerTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0)))
            {
                currentProject.Application.CustomFieldValueListAdd(_statusTrackerTypeCustomFieldId, item.Name.Trim());
            }
            
            _currentEventErrorLog.Log("SetupSyvetiaColumns", "AddInModule", "Updated Status Tracker Types from Syvetia");
        }

        /// <summary>
        /// Reconciles plan types the same way as the status tracker list. The NotImported entry
        /// with id 0 is put first so the value list keeps or gains the value that
        /// GetNumberOfTasksToUpdate and WillBeSynced compare against. The insert changes the
        /// PlanTypes list of the model passed in.
        /// </summary>
        private void BuildPlanTypesList(Microsoft.Office.Interop.MSProject.Project currentProject, SupportingDataModel supportingData)
        {         
            //
            // We need to add a value for [not imported] - 0 to the plan types list...            
            //
            supportingData.PlanTypes.Insert(0, new Syvetia.Office.Common.API.BasicReferenceModel<int>() { Id = 0, Name = SyvetiaConstants.NotImported });

            var existingNames = new List<string>();

            try
            {
                for (short valueIndex = 1; valueIndex < 30;)
                {
                    var itemValue = currentProject.Application.CustomFieldValueListGetItem(_planTypeCustomFieldId, PjValueListItem.pjValueListValue, valueIndex);
                    if (supportingData.PlanTypes.All(x => string.Compare(x.Name, itemValue, StringComparison.OrdinalIgnoreCase) != 0))
                        currentProject.Application.CustomFieldValueListDelete(_planTypeCustomFieldId, valueIndex);
                    else
                    {
                        existingNames.Add(itemValue.Trim());
                        valueIndex++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            foreach (var item in supportingData.PlanTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0)))
            {
                currentProject.Application.CustomFieldValueListAdd(_planTypeCustomFieldId, item.Name.Trim());
            }
            
            _currentEventErrorLog.Log("SetupSyvetiaColumns", "AddInModule", "Updated Plan Types from Syvetia");
        }

        /// <summary>
        /// Reconciles the delay value list with the server's delay types, using the same
        /// scan-then-add steps as the status tracker list.
        /// </summary>
        private void BuildDelayTypesList(Microsoft.Office.Interop.MSProject.Project currentProject, SupportingDataModel supportingData)
        {
            var existingNames = new List<string>();
            try
            {
                for (short valueIndex = 1; valueIndex < 30;)
                {
                    var itemValue = currentProject.Application.CustomFieldValueListGetItem(_delayCustomFieldId, PjValueListItem.pjValueListValue, valueIndex);
                    if (supportingData.DelayTypes.All(x => string.Compare(x.Name, itemValue, StringComparison.OrdinalIgnoreCase) != 0))
                        currentProject.Application.CustomFieldValueListDelete(_delayCustomFieldId, valueIndex);
                    else
                    {
                        existingNames.Add(itemValue.Trim());
                        valueIndex++;
                    }
                }
            }



            catch
            {
                // ignored
            }

            foreach (var item in supportingData.DelayTypes.Where(x => existingNames.All(s => string.Compare(s, x.Name.Trim(), StringComparison.OrdinalIgnoreCase) != 0)))
            {
                currentProject.Application.CustomFieldValueListAdd(_delayCustomFieldId, item.Name.Trim());
            }

            _currentEventErrorLog.Log("SetupSyvetiaColumns", "AddInModule", "Updated Delay Types from Syvetia");
        }

        /// <summary>
        /// Stores the tick state as the document's auto-sync setting and saves it at once.
        /// CheckLastSyncDetails also calls this with a null sender and control to switch auto-sync
        /// off.
        /// </summary>
        private void uxSyvetiaSync_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            DocumentDataManager.GetActiveDocumentData().AutoSyncOnSave = pressed;
            DocumentDataManager.SaveData(null);
        }

        /// <summary>
        /// Acts only when the box is ticked and supporting data is loaded: it warns if the last
        /// original snapshot came from a different file. Unticking does nothing here.
        /// </summary>
        private void uxOriginalProgramSnapshot_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!pressed || _supportingData == null)
                return;

            MSProjectApp.DoStuff(project =>
            {
                if (project == null)
                    return;

                var data = DocumentDataManager.GetActiveDocumentData();
                CheckLastSyncDetails(_supportingData, data, project);
            });
        }

        #region API

        /// <summary>
        /// Returns null instead of throwing when the API call fails, after logging the message;
        /// callers treat null as no supporting data. The program type defaults to Target.
        /// </summary>
        public async Task<SupportingDataModel> GetSupportingData(int? selectedProjectId, ProgramType programType = ProgramType.Target)
        {
            try
            {
                return await SyvetiaApiClient.GetSupportingData(selectedProjectId, programType);
            }
            catch (Exception ex)
            {
                _currentEventErrorLog.Log("GetSupportingData", "AddInModule", "Error getting Supporting Data from Syvetia", ex.Message);
                return null;
            }
        }

        #endregion API

        #region Debug

        /// <summary>
        /// Shows each logged event as "day-month-year : hours:minutes:seconds. comment", followed
        /// by its error message on the same line and then a line break.
        /// </summary>
        private void uxViewLog_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            var message = new System.Text.StringBuilder();

            foreach (var ev in _currentEventErrorLog.ErrorEventList)
            {
                message.AppendFormat("{0:dd-MM-yy} : {1:hh\\:mm\\:ss}. {2}", ev.EventDate, ev.EventTime, ev.Comment);
                message.AppendLine(ev.ErrorMessage);
            }

            MessageBox.Show(message.ToString(), @"Syvetia Log");
        }
        #endregion

        private void adxProjectEvents_PaneActivate(object sender)
        {
        }

        /// <summary>
        /// Tracks which file is active. The first activation only records the path. A later
        /// activation whose project has a different full name reloads document data through
        /// SwitchActiveProject. Example: activating A and then B switches to B, and activating A
        /// again switches back. The reference taken from ActiveProject is released in finally.
        /// </summary>
        private void adxProjectEvents_WindowActivate(object sender, object hostObj)
        {
            var project = MSProjectApp.ActiveProject;

            try
            {
                if (project != null)
                {
                    if (_activeFilePath != null && project.FullName != _activeFilePath)
                        SwitchActiveProject(project);

                    _activeFilePath = project.FullName;
                }
            }
            finally
            {
                if (project != null)
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
            }
        }

        /// <summary>
        /// Loads the document data stored in the project and shows it in the ribbon without
        /// warnings, then runs the legacy sync-key check. Errors are reported instead of being
        /// thrown into Project's event.
        /// </summary>
        private void SwitchActiveProject(MSProject.Project project)
        {
            try
            {
                DocumentDataManager.LoadData(project); 

                UpdateProjectForDocumentData(false);

                DocumentDataManager.CheckForLegacySyncKey(project);
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        private void adxProjectEvents_ProjectBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
        }

        /// <summary>
        /// Records the GUID and name of a task before Project removes it, so the next sync can send
        /// the deletion. The host object is cast to a task, and its Guid text is parsed into a
        /// Guid.
        /// </summary>
        private void adxProjectEvents_ProjectBeforeTaskDelete(object sender, ADXHostBeforeActionEventArgs e)
        {
            var task = e.HostObject as MSProject.Task;

            _deletedTasks.Add(new Model.TaskItem()
            {
                UniqueId = Guid.Parse(task.Guid),
                TaskName = task.Name,
            });
        }

        #region Button Click Handlers
        /// <summary>
        /// Connection progress reaches the ribbon through ConnectionStatusChanged, not through this
        /// handler.
        /// </summary>
        private async void ConnectToSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                await AuthenticationManager.Connect();
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, null);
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
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// Links the document to the chosen project. A non-numeric id makes int.Parse throw, and
        /// the error is reported; choosing the project that is already linked does nothing. The
        /// project name comes from the chosen item's caption. The link is saved before the columns
        /// and supporting data are reloaded, and the label is refreshed after that load.
        /// </summary>
        private async void projectSelector_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
        {
            _currentEventErrorLog.Log("", "", "Selected project changed: " + selectedId);

            try
            {
                var doc = DocumentDataManager.GetActiveDocumentData();

                var selectedProjectId = int.Parse(selectedId);

                if (doc.ProjectId == selectedProjectId)
                    return;

                doc.ProjectId = selectedProjectId;
                doc.ProjectName = ((ADXRibbonItem)projectSelector.Items[selectedIndex]).Caption;

                DocumentDataManager.SaveData(null);               
                await SetupSyvetiaColumns(doc.ProjectId);
                UpdateSyncStatusLabel();
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// Stores the chosen program type, whose item id is the enum's number as text, saves it and
        /// refreshes the label. It then fetches supporting data for that type again and warns if
        /// the last sync for that type came from another file.
        /// </summary>
        private async void programTypeSelector_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
        {
            try
            {
                var data = DocumentDataManager.GetActiveDocumentData();
                data.ProgramType = (ProgramType)Enum.Parse(typeof(ProgramType), selectedId);

                DocumentDataManager.SaveData(null);
                UpdateSyncStatusLabel();

                _supportingData = await this.GetSupportingData(data.ProjectId, data.ProgramType);

                var project = MSProjectApp.ActiveProject;

                try
                {
                    CheckLastSyncDetails(_supportingData, data, project);
                }
                finally
                {
                    if (project != null)
                        if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
            catch (Exception ex) {
                ExceptionManager.ProcessException(ex, null);
            }
        }
        #endregion

        /// <summary>
        /// Handles a newly opened or created project, but only when the host object is a
        /// ProjectClass. Document data is loaded and shown with warnings. Columns and supporting
        /// data are set up only when the document is linked to a project and the connection check
        /// returns true.
        /// </summary>
        private async void adxProjectEvents_NewProject(object sender, object hostObj)
        {
            try
            {

                if (hostObj is MSProject.ProjectClass projectClass)
                {
                    DocumentDataManager.LoadData(projectClass);
                        
                    UpdateProjectForDocumentData();
                    DocumentDataManager.CheckForLegacySyncKey(projectClass);


                    var doc = DocumentDataManager.GetActiveDocumentData();

                    if (doc?.ProjectId == null)
                        return;

                    if (await this.AuthenticationManager.CheckConnectionStatus())
                        await SetupSyvetiaColumns(doc.ProjectId);
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, null);
            }
        }

        /// <summary>
        /// Picks the status text in this order: not connected, no linked project, no permission for
        /// the document's program type, ready. Missing supporting data counts as no permission,
        /// because a null "?." result is not true. Example: connected, project 12 linked, Contract
        /// type and _supportingData null shows the permission message.
        /// </summary>
        private void UpdateSyncStatusLabel()
        {
            if (_connectionStatus != ConnectionStatus.Connected)
                statusLabel.Caption = @"Please connect to Syvetia";
            else
            {
                var doc = DocumentDataManager.GetActiveDocumentData();

                if (!doc.ProjectId.HasValue)
                    statusLabel.Caption = @"Please select a project";
                else if ((_supportingData?.CanAccessContractProgram != true && doc.ProgramType == ProgramType.Contract) ||
                     (_supportingData?.CanAccessTargetProgram != true && doc.ProgramType == ProgramType.Target))
                    statusLabel.Caption = @"You do not have permission to sync this program type";
                else
                    statusLabel.Caption = @"Ready to sync";
            }
        }

        /// <summary>
        /// Only the error reporter is shut down; the null-conditional covers a shutdown that
        /// happens before injection ran.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            ErrorReporter?.Shutdown();
        }

        /// <summary>
        /// Disposing the designer container also disposes the ribbon controls and the event
        /// component created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
				if (disposing && (components != null)) 
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}

			#region ADX Designer Generated Code

			/// <summary>
			/// The components below are created in InitializeComponent with the components
			/// container as their owner.
			/// </summary>
			private AddinExpress.MSO.ADXProjectAppEvents adxProjectEvents;
        private ADXRibbonTab adxProjectRibbonTab;
        private ADXRibbonGroup adxRibbonGroup1;
        private System.Windows.Forms.ImageList uxImageList;
        private ADXRibbonCheckBox uxSyvetiaSync;
        private ADXRibbonCheckBox uxOriginalProgramSnapshot;
        private System.Windows.Forms.ImageList uxIconList;
        private ADXRibbonButton uxViewLog;
        private ADXRibbonSeparator adxRibbonSeparator3;
        private ADXRibbonGroup adxRibbonGroup2;
        private ADXRibbonButton ConnectToSyvetiaButton;
        private ADXRibbonButton DisconnectFromSyvetiaButton;
        private ADXRibbonSeparator adxRibbonSeparator4;
        private ADXRibbonLabel connectionStatus;
        private ADXRibbonLabel versionLabel;
        private ADXRibbonGroup advancedRibbonGroup;
        private ADXRibbonDropDown licenceDropDown;
        private ADXRibbonDropDown projectSelector;
        private ADXRibbonDropDown programTypeSelector;
        private ADXRibbonItem contractItem;
        private ADXRibbonItem targetItem;
        private ADXRibbonGroup adxRibbonGroup3;
        private ADXRibbonLabel statusLabel;
        private ADXRibbonLabel apiLabel;

        /// <summary>
        /// Builds the "Syvetia" ribbon tab with four groups (Connection, Syvetia Sync, Advanced and
        /// Info) and wires Project events and ribbon handlers. The sync controls start disabled,
        /// and the Advanced group and disconnect button start hidden until connection and user data
        /// arrive. The program dropdown's items have ids "0" for Target and "1" for Contract, which
        /// programTypeSelector_OnAction parses into ProgramType. The icon list loads seven images
        /// by key, and View Log uses index 6, "info.ico".
        /// </summary>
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
            this.uxOriginalProgramSnapshot = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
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
            this.adxRibbonGroup1.Controls.Add(this.uxOriginalProgramSnapshot);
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
            // uxOriginalProgramSnapshot
            // 
            this.uxOriginalProgramSnapshot.Caption = "Original program snapshot";
            this.uxOriginalProgramSnapshot.Enabled = false;
            this.uxOriginalProgramSnapshot.Id = "adxRibbonCheckBox_a1b2c3d4e5f64789a0b1c2d3e4f50617";
            this.uxOriginalProgramSnapshot.Ribbons = AddinExpress.MSO.ADXRibbons.msrProjectProject;
            this.uxOriginalProgramSnapshot.ScreenTip = "Store this upload as the original Target or Contract snapshot. The monthly program is not changed.";
            this.uxOriginalProgramSnapshot.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.uxOriginalProgramSnapshot_OnClick);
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
            foreach (var key in new[] { "Task", "Contact", "TaskOL", "UserOL", "favicon.ico", "favicon-v1.ico", "info.ico" }) this.uxIconList.Images.Add((System.Drawing.Image)resources.GetObject("uxIconList." + key));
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
			#endregion
    }

    #endregion

}
