/*
 * Runs a Word add-in that builds its own ribbon tab and three task panes, and keeps them in step
 * with the connection status, the signed-in user's licences and the active document.
 * AddinModule_AddinInitialize configures a Unity container and an AutoMapper mapper, injects the
 * dependency properties with BuildUp, and only then subscribes to authentication and document-data
 * events. Connection and user-data events do not touch the ribbon directly: they store what they
 * need, then call SendMessage, and AddinModule_OnSendMessage applies the change. Word events load
 * or persist the active report's document data and react to selection changes. Whenever one of the
 * three task panes is shown through its Show method, the other two are hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrileDor.Infrastructure;
using BrileDor.Properties;
using Syvetia.MSWord;
using Syvetia.MSWord.API;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Templates;
using Syvetia.MSWord.Widgets;
using Syvetia.Office.Common;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Models.Licences;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Monitoring;
using AddinExpress.Extensions;
using AddinExpress.MSO;
using AddinExpress.WD;
using AutoMapper;
using StackifyLib;
using Unity;
using Unity.RegistrationByConvention;
using Word = Microsoft.Office.Interop.Word;
using ADXWordTaskPanePosition = AddinExpress.WD.ADXWordTaskPanePosition;

namespace BrileDor
{

    /// <summary>
    /// COM-visible add-in class; the ProgId and Guid attributes identify it when AddinRegister and
    /// AddinUnregister run during COM registration and unregistration.
    /// </summary>
    [ProgId("BrileDor.AddinModule")]
    [Guid("D332411C-10CA-43A8-9AA7-5387EE389570")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Owns every ribbon control, event component and task pane item created in
        /// InitializeComponent. GetContainer creates it lazily if it is still null, and Dispose
        /// releases it.
        /// </summary>
        private IContainer components;
        #region Dependencies

        /// <summary>
        /// The properties marked Dependency are null until UnityContainer.BuildUp(this) runs in
        /// AddinModule_AddinInitialize. This is why the error handlers use ?. on
        /// ApplicationSettings and ErrorReporter: they can fire before that point.
        /// </summary>
        [Dependency] public IWidgetManager WidgetManager { get; set; }
        [Dependency] public ICommonApiClient CommonApiClient { get; set; }
        [Dependency] public ISyvetiaApiClient SyvetiaApiClient { get; set; }
        [Dependency] public IUserDataManager UserDataManager { get; set; }
        [Dependency] public IDocumentDataManager DocumentDataManager { get; set; }
        /// <summary>
        /// Marked OptionalDependency, so BuildUp leaves this property null instead of failing when
        /// no registration exists.
        /// </summary>
        [OptionalDependency] public IReportTemplateManager ReportTemplateManager { get; set; }
        [Dependency] public IErrorReporter ErrorReporter { get; set; }
        [Dependency] public IAuthenticationManager AuthenticationManager { get; set; }
        [Dependency] public IExceptionManager ExceptionManager { get; set; }
        [Dependency] public ISyvetiaDataManager SyvetiaDataManager { get; set; }
        [Dependency] public IApplicationSettings ApplicationSettings { get; set; }

        #endregion
        /// <summary>
        /// Assigned once in AddinModule_AddinInitialize and exposed read-only to other code.
        /// </summary>
        public IUnityContainer UnityContainer { get; private set; }
        /// <summary>
        /// Carries values from UserDataChanged to ProcessNewUserData, which runs later through
        /// SendMessage. The two methods share the string keys "SuperUser" and "Licences". A
        /// "Licences" entry of null means that no licence choice should be offered.
        /// </summary>
        private readonly Dictionary<string, object> _tempData = new Dictionary<string, object>();
        /// <summary>
        /// Set when a selection opens a widget's configuration and cleared when the selection
        /// becomes empty. This makes the pane reset run once per widget selection instead of on
        /// every caret move.
        /// </summary>
        private bool _widgetCurrentlySelected = false;

        #region Syvetia Ribbon buttons

        /// <summary>
        /// Created and configured in InitializeComponent; the Show/Hide helpers toggle their
        /// visibility at run time.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab syvetiaRibbon;
        private AddinExpress.MSO.ADXRibbonButton refreshReportButton;
        private AddinExpress.MSO.ADXWordAppEvents wordEvents;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup3;
        private AddinExpress.MSO.ADXRibbonButton ConnectToSyvetiaButton;
        private AddinExpress.MSO.ADXRibbonLabel connectionStatus;
        private AddinExpress.MSO.ADXRibbonButton DisconnectFromSyvetiaButton;
        /// <summary>
        /// Holds the three task pane items. An item's CurrentTaskPaneInstance can be null when no
        /// instance exists, which is why every access below uses ?. or a null check.
        /// </summary>
        private AddinExpress.WD.ADXWordTaskPanesManager syvetiaTaskPanesManager;
        private AddinExpress.WD.ADXWordTaskPanesCollectionItem syvetiaWidgetsTaskPane;
        private AddinExpress.MSO.ADXRibbonGroup syvetiaReportsRibbonGroup;
        private AddinExpress.MSO.ADXRibbonButton syvetiaRibbonReportWidgetsButton;
        private AddinExpress.MSO.ADXRibbonDropDown licenceDropDown;
        private AddinExpress.MSO.ADXRibbonLabel versionLabel;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator2;
        private AddinExpress.WD.ADXWordTaskPanesCollectionItem reportSettingsTaskPane;
        private AddinExpress.MSO.ADXRibbonButton reportSettingsRibbonButton;
        private AddinExpress.MSO.ADXRibbonButton showXmlDataButton;
        private AddinExpress.MSO.ADXRibbonButton showDocumentDataButton;
        private AddinExpress.MSO.ADXRibbonButton selectProjectButton;
        private AddinExpress.WD.ADXWordTaskPanesCollectionItem projectSelectorTaskPane;
        private AddinExpress.MSO.ADXRibbonGroup SettingsRibbonGroup;
        private AddinExpress.MSO.ADXRibbonButton includeArchivedProjectsButton;
        private AddinExpress.MSO.ADXRibbonGroup AdminRibbonGroup;
        private AddinExpress.MSO.ADXRibbonLabel selectedProjectLabel;
        private AddinExpress.MSO.ADXRibbonLabel selectedDatesLabel;
        private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator1;
        private AddinExpress.MSO.ADXRibbonLabel apiLabel;

        #endregion

        /// <summary>
        /// EnableVisualStyles is called before InitializeComponent so that the WinForms controls
        /// created from then on pick up visual styles.
        /// </summary>
        public AddinModule()
        {
            Application.EnableVisualStyles();
            InitializeComponent();
        }

        /// <summary>
        /// The order matters here. The container is configured and the mapper and Word application
        /// are registered first, so that BuildUp can resolve services that depend on them. Events
        /// are wired only after BuildUp, because every handler uses the injected managers.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // initialise using TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The container is built around the running Word application object.
            UnityContainer = UnityConfiguration.ConfigureContainer(WordApp);

            // configure auto mapper
            var profileTypes = AllClasses.FromAssemblies(AppDomain.CurrentDomain.GetAssemblies()).Where(type => type != typeof(Profile) && typeof(Profile).IsAssignableFrom(type));
            // Adds every loaded class that derives from AutoMapper's Profile, excluding Profile
            // itself. Only assemblies already loaded into the AppDomain at this moment are
            // scanned.
            var config = new MapperConfiguration(cfg => { foreach (var type in profileTypes) cfg.AddProfile(type); });
            var mapper = config.CreateMapper();
            // Registered under IMapper, the declared type of CreateMapper's result, so that
            // injected services can receive the mapper.
            UnityContainer.RegisterInstance(mapper);

            var applicationFactory = UnityContainer.Resolve<IApplicationFactory>();
            // Registers the host application with the application factory before BuildUp runs.
            applicationFactory.RegisterApplication(WordApp);

            // get a resolved instance of each dependency
            UnityContainer.BuildUp(this);

            // log instance start
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "New instance started");

            // sign up for events
            AuthenticationManager.ConnectionStatusChanged += ConnectionStatusChanged;
            // UserDataChanged fetches licences and then posts a message; the ribbon change itself
            // happens in ProcessNewUserData.
            AuthenticationManager.UserDataChanged += UserDataChanged;
            // The project and dates callbacks update the ribbon labels directly with the values
            // passed in.
            DocumentDataManager.RegisterForSelectedProjectChanged(SelectedProjectChanged);
            DocumentDataManager.RegisterForSelectedDatesChanged(SelectedDatesChanged);

            // get version number from assembly info
            var currentAssembly = Assembly.GetExecutingAssembly();
            var version = currentAssembly.GetName().Version;
            var formattedVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            versionLabel.Caption = versionLabel.Caption.Replace("[version]",formattedVersion);
            SyvetiaDataManager.VersionNumber = formattedVersion;

            var apiBaseUri = ApplicationSettings.ApiBaseUri;
            // A base URI ending in "localhost" shows "API: Local", and one containing "api-test"
            // shows "API: Test". Any other value leaves apiLabel hidden, as InitializeComponent
            // set it. Both checks are case-sensitive.
            if (apiBaseUri.EndsWith("localhost"))
            {
                apiLabel.Caption = "API: Local";
                apiLabel.Visible = true;
            }
            else if (apiBaseUri.Contains("api-test"))
            {
                apiLabel.Caption = "API: Test";
                apiLabel.Visible = true;
            }

            // All three clients are initialised with the same host name and version string.
            ErrorReporter.Initialise("MS Word", formattedVersion);
            SyvetiaApiClient.Initialise("MS Word", formattedVersion);
            CommonApiClient.Initialise("MS Word", formattedVersion);

        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
        }

        private void WordEventsOnNewDocument(object sender, object hostObj)
        {
        }

        private void WordEventsOnDocumentOpen(object sender, object hostObj)
        {
        }

        /// <summary>
        /// Returns early when no document is open, for example after the last one closes. Otherwise
        /// it reloads the active document's data before refreshing the ribbon glyphs, which read
        /// that data.
        /// </summary>
        private void WordEventsOnDocumentChange(object sender, EventArgs e)
        {
            if (WordApp.Documents.Count <= 0 ) return;
            
            try
            {
                DocumentDataManager.LoadActiveDocumentData();
                UpdateRibbonButtonsActiveState();
            }
            catch (System.Exception exception)
            {
                // As in every handler here, the exception goes to ExceptionManager with
                // ShowErrorMessage as the AlwaysAction.
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// For each pane, the glyph turns blue when the pane's instance is visible and grey when it
        /// is hidden. A pane with no instance keeps its current glyph. The refresh glyph is always
        /// reset to grey. The archive button is then synced with the active document, which can
        /// trigger a project reload.
        /// </summary>
        private void UpdateRibbonButtonsActiveState()
        {
            if (projectSelectorTaskPane?.CurrentTaskPaneInstance != null)
            {
                selectProjectButton.Glyph = projectSelectorTaskPane.CurrentTaskPaneInstance.Visible ? Resources.icon_project_blue_x64 : Resources.icon_project_grey_x64;
            }
            
            if (reportSettingsTaskPane?.CurrentTaskPaneInstance != null)
            {
                reportSettingsRibbonButton.Glyph = reportSettingsTaskPane.CurrentTaskPaneInstance.Visible ? Resources.icon_settings_blue_x64 : Resources.icon_settings_grey_x64;
            }

            if (syvetiaWidgetsTaskPane?.CurrentTaskPaneInstance != null)
            {
                syvetiaRibbonReportWidgetsButton.Glyph = syvetiaWidgetsTaskPane.CurrentTaskPaneInstance.Visible ? Resources.icon_chart_blue_x64 : Resources.icon_chart_grey_x64;
            }
            
            refreshReportButton.Glyph = Resources.icon_refresh_grey_x64;
            
            ToggleIncludeArchivedProjectsButton(DocumentDataManager.GetActiveDocumentData());
        }

        private void wordEvents_ProtectedViewWindowOpen(object sender, object protectedViewWindow)
        {
        }

        /// <summary>
        /// Documents that DocumentDataManager does not recognise as reports are ignored, including
        /// a HostObject that is not a Word.Document.
        /// </summary>
        private void WordEvents_DocumentBeforeSave(object sender, AddinExpress.MSO.ADXHostBeforeSaveEventArgs e)
        {
            var doc = e.HostObject as Word.Document;
            if (!DocumentDataManager.DocumentIsSyvetiaReport(doc)) return;
            
            try
            {
                // check if this is an autosave
                var wordBasic = WordApp.WordBasic;
                // WordBasic is late-bound, so IsAutosaveEvent is read through reflection. The
                // result is parsed from its string form: 1 skips persisting, and any other value,
                // such as 0, falls through and saves the document data.
                var result = wordBasic.GetType().InvokeMember("IsAutosaveEvent", BindingFlags.GetProperty, null, wordBasic, null);
                if (int.Parse(result.ToString()) == 1) return;

                // Document data is keyed by the document's Name.
                DocumentDataManager.PersistDocumentData(doc.Name);
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        private void WordEventsOnDocumentBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs adxHostBeforeActionEventArgs)
        {
            
        }

        /// <summary>
        /// User data is persisted before the closing log entry is written. A failure here shows a
        /// message but still lets the log entry be written.
        /// </summary>
        private void WordEventsOnQuit(object sender, EventArgs e)
        {
            // save any user data
            try { 
                UserDataManager.PersistUserData();
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }

            // log instance closing
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Closing instance");
        }

        #region Ribbon Buttons

        /// <summary>
        /// An ApiException's own message is shown to the user; any other exception type shows a
        /// generic apology.
        /// </summary>
        private static void ShowErrorMessage(System.Exception ex)
        {
            var message = ex is ApiException apiException ? apiException.Message : "Sorry, but something has gone wrong with the Syvetia Add-In. Please try again or contact support.";
            MessageBox.Show(message, "Syvetia Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Creates the container on first use if InitializeComponent has not already done so.
        /// </summary>
        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        [ComRegisterFunction()]
        public static void AddinRegister(Type t) { ADXRegister(t); }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t) { ADXUnregister(t); }

        public override void UninstallControls() {base.UninstallControls(); }

        /// <summary>
        /// Hides the base CurrentInstance. The as-cast gives null if the current instance is not an
        /// AddinModule.
        /// </summary>
        public static new AddinModule CurrentInstance => ADXAddinModule.CurrentInstance as AddinModule;

        /// <summary>
        /// Null if the host is not a Word application object; SupportedApps restricts the add-in to
        /// Word.
        /// </summary>
        public Word._Application WordApp => HostApplication as Word._Application;

        /// <summary>
        /// This is an async void handler, so any exception is caught inside it. The widgets pane is
        /// shown first so that CurrentTaskPaneInstance exists for the active window before it is
        /// passed to RefreshAllWidgets.
        /// </summary>
        private async void refreshReportButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                ShowWidgetsTaskPane();
                await WidgetManager.RefreshAllWidgets(syvetiaWidgetsTaskPane.CurrentTaskPaneInstance);
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// Starts the connection. Status changes arrive through ConnectionStatusChanged and are
        /// applied to the ribbon by UpdateConnectionStatus.
        /// </summary>
        private async void ConnectToSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                await AuthenticationManager.Connect();
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// Disconnecting likewise reaches the ribbon through the ConnectionStatusChanged event.
        /// </summary>
        private void DisconnectFromSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                AuthenticationManager.Disconnect();
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        private void IncludeArchivedProjectsButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                var documentData = DocumentDataManager.GetActiveDocumentData();
                // The unary ! binds before ??, so on a bool? the value maps as follows: true
                // becomes false, false becomes true, and null (never set) becomes true.
                documentData.IncludeArchived = !documentData.IncludeArchived ?? true;
                // Updates the glyph and, if it changed while connected, reloads the available
                // projects.
                ToggleIncludeArchivedProjectsButton(documentData);
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// Receives the messages posted by ConnectionStatusChanged and UserDataChanged, so ribbon
        /// updates run from this handler rather than inside the raising event. Unknown messages are
        /// ignored.
        /// </summary>
        private void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            try
            {
                switch (e.Message)
                {
                    case Messages.ConnectionStatusChangedMessage:
                        UpdateConnectionStatus();
                        break;
                    case Messages.UserDataChangedMessage:
                        ProcessNewUserData();
                        break;
                }
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// Licences are fetched only for super users or users with several licences; anyone else
        /// gets a null entry, which ProcessNewUserData treats as "hide the drop-down". If
        /// GetLicences throws, no message is sent and the ribbon keeps its previous state.
        /// </summary>
        private async void UserDataChanged(object sender, UserDetailsChangedEventModel userDetails)
        {
            try
            {
                _tempData["SuperUser"] = userDetails.IsSuperUser;

                if (userDetails.IsSuperUser || userDetails.HasAccessToMultipleLicences)
                {
                    var licences = await CommonApiClient.GetLicences();
                    _tempData["Licences"] = licences;
                }
                else
                {
                    _tempData["Licences"] = null;
                }
                
                SendMessage(Messages.UserDataChangedMessage);
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// The project ids are not needed here; only the name is shown on the label.
        /// </summary>
        private void SelectedProjectChanged(string projectName, List<int> projectIds)
        {
            UpdateReportProjectLabel(projectName);
        }

        private void SelectedDatesChanged(DateTime? fromDate, DateTime? toDate)
        {
            UpdateReportDatesLabel(fromDate, toDate);
        }

        /// <summary>
        /// The status argument is ignored; UpdateConnectionStatus re-reads
        /// AuthenticationManager.Status when the message arrives.
        /// </summary>
        private void ConnectionStatusChanged(object sender, ConnectionStatus status)
        {
            SendMessage(Messages.ConnectionStatusChangedMessage);
        }

        /// <summary>
        /// The caption is the enum name. Disconnected hides every login-only group and pane.
        /// Connecting only disables and renames the connect button, leaving groups as they were.
        /// Connected shows the groups, and the admin group appears only if the licence drop-down is
        /// already visible. A status outside these three changes only the caption.
        /// </summary>
        private void UpdateConnectionStatus()
        {
            var status = AuthenticationManager.Status;

            connectionStatus.Caption = status.ToString();

            switch (status)
            {
                case ConnectionStatus.Disconnected:
                    DisconnectFromSyvetiaButton.Visible = false;
                    ConnectToSyvetiaButton.Visible = true;
                    ConnectToSyvetiaButton.Enabled = true;
                    ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
                    HideReportsRibbonGroup();
                    HideSettingsRibbonGroup();
                    HideTaskPanesThatRequireLogin();
                    HideAdminRibbonGroup();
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
                    ShowReportsRibbonGroup();
                    ShowSettingsRibbonGroup();
                    ShowAdminRibbonGroup();
                    break;
            }
        }

        private void ProcessNewUserData()
        {
            // A missing key and a null value both become an empty list, so the drop-down is only
            // repopulated when at least one licence came back, and is otherwise hidden so that an
            // earlier user's licences are not offered.
            var licences = _tempData.ContainsKey("Licences") && _tempData["Licences"] != null ? (IEnumerable<LicenceReferenceModel>)_tempData["Licences"] : new List<LicenceReferenceModel>();

            // Supplies any licence override saved earlier for this user.
            var userData = UserDataManager.GetUserData();

            if (licences.Any())
            {
                if (ApplicationSettings.EnableDetailedLogging)
                    Logger.Queue("DEBUG", $"User has access to multiple licences ({licences.Count()})");

                // populate licence drop down
                licenceDropDown.Items.Clear();

                // Each item's Id is the licence id as text, which licenceDropDown_OnAction parses
                // back into an integer.
                foreach (var item in licences)
                {
                    licenceDropDown.Items.Add(new ADXRibbonItem
                        { Id = item.Id.ToString(), Caption = item.Name });
                }

                // display previously selected licence
                if (userData.LicenceIdOverride.HasValue)
                {
                    // A saved override wins over the primary licence.
                    licenceDropDown.SelectedItemId = userData.LicenceIdOverride.ToString();
                }
                else
                {
                    // or display primary licence as default
                    var primaryLicence = licences.FirstOrDefault(_ => _.IsPrimary);
                    if (primaryLicence != null)
                    {
                        licenceDropDown.SelectedItemId = primaryLicence.Id.ToString();
                    }
                }

                // If neither the override nor a primary licence selected an item, the negative
                // index falls back to the first licence.
                if (licenceDropDown.SelectedItemIndex < 0)
                {
                    licenceDropDown.SelectedItemIndex = 0;
                }

                // and show
                licenceDropDown.Visible = true;
                // This must come after the drop-down is made visible, because ShowAdminRibbonGroup
                // copies the drop-down's visibility.
                ShowAdminRibbonGroup();
            }
            else
            {
                licenceDropDown.Visible = false;
                HideAdminRibbonGroup();
            }
        }

        /// <summary>
        /// A non-numeric id becomes 0, which clears the override (null); for example, "42" sets the
        /// override to 42. The widgets pane, if it exists, is told the new id. Widget options,
        /// projects and the licence company are then reloaded in parallel; if any of them fails,
        /// WhenAll throws and the error is shown.
        /// </summary>
        private async void licenceDropDown_OnAction(object sender, IRibbonControl control, string selectedId, int selectedIndex)
        {
            try
            {
                if (!int.TryParse(selectedId, out var licenceId))
                {
                    licenceId = 0;
                }

                // set licence override and get applicable data
                AuthenticationManager.SetLicenceOverride(licenceId == 0 ? (int?)null : licenceId);
                syvetiaWidgetsTaskPane.CurrentTaskPaneInstance?.ADXPostMessage((IntPtr) Messages.LicenceChangedMessage, (IntPtr) licenceId);
                var documentData = DocumentDataManager.GetActiveDocumentData();
                await Task.WhenAll(
                    SyvetiaDataManager.GetWidgetConfigurationOptions(),
                    SyvetiaDataManager.GetAvailableProjects(documentData.IncludeArchived),
                    SyvetiaDataManager.GetLicenceCompany(licenceId)
                    );
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }
        
        private void syvetiaRibbonReportWidgetsButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Pressed is cleared so the toggle button does not stay latched; its visible/hidden
            // state is shown through the glyph and the pane instead.
            if (!(sender is ADXRibbonButton button)) return;
            try
            {
                button.Pressed = false;
                // A pane with no instance counts as hidden, so the first click shows it.
                var isVisible = syvetiaWidgetsTaskPane.CurrentTaskPaneInstance?.Visible ?? false;
                if (isVisible)
                {
                    HideWidgetsTaskPane();
                    return;
                }
                ShowWidgetsTaskPane();
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        private void reportSettingsRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!(sender is ADXRibbonButton button)) return;
            try
            {
                button.Pressed = false;
                var isVisible = reportSettingsTaskPane.CurrentTaskPaneInstance?.Visible ?? false;
                if (isVisible)
                {
                    HideReportSettingsTaskPane();
                    return;
                }

                // The docking position is set only before the first instance exists, so a position
                // the user chose later is kept.
                if (reportSettingsTaskPane.CurrentTaskPaneInstance == null)
                {
                    reportSettingsTaskPane.Position = ADXWordTaskPanePosition.Right;
                }
                
                ShowReportSettingsTaskPane();
                HideWidgetsTaskPane();
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        /// <summary>
        /// Shows this pane, then hides the other two so that only one pane stays open.
        /// </summary>
        private void ShowReportSettingsTaskPane()
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Showing Report Settings Task Pane");

            reportSettingsTaskPane.ShowTaskPane();
            
            HideOtherTaskPanes(reportSettingsTaskPane);
        }

        private void HideReportSettingsTaskPane()
        {
            reportSettingsTaskPane.CurrentTaskPaneInstance?.Hide();
        }

        /// <summary>
        /// A failure to show this pane is only logged (when detailed logging is on), and the other
        /// panes are hidden regardless.
        /// </summary>
        private void ShowProjectSelectorTaskPane()
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Showing Project Selector Task Pane");

            try
            {
                projectSelectorTaskPane.ShowTaskPane();
            }
            catch (System.Exception exception)
            {
                if (ApplicationSettings.EnableDetailedLogging)
                    Logger.QueueException(exception);
            }

            HideOtherTaskPanes(projectSelectorTaskPane);
        }

        private void HideProjectSelectorTaskPane()
        {
            projectSelectorTaskPane.CurrentTaskPaneInstance?.Hide();
        }

        /// <summary>
        /// Hides every pane that is not activeTaskPane; passing null hides all three.
        /// </summary>
        private void HideOtherTaskPanes(AddinExpress.WD.ADXWordTaskPanesCollectionItem activeTaskPane)
        {
            if (reportSettingsTaskPane != activeTaskPane)
                reportSettingsTaskPane.CurrentTaskPaneInstance?.Hide();

            if (projectSelectorTaskPane != activeTaskPane)
                projectSelectorTaskPane.CurrentTaskPaneInstance?.Hide();

            if (syvetiaWidgetsTaskPane != activeTaskPane)
                syvetiaWidgetsTaskPane.CurrentTaskPaneInstance?.Hide();
        }

        private void HideAllTaskPanes()
        {
            HideOtherTaskPanes(null);
        }
        
        private void HideTaskPanesThatRequireLogin()
        {
            reportSettingsTaskPane.CurrentTaskPaneInstance?.Hide();
            projectSelectorTaskPane.CurrentTaskPaneInstance?.Hide();
            syvetiaWidgetsTaskPane.CurrentTaskPaneInstance?.Hide();
        }

        /// <summary>
        /// Drag-and-drop and the right-hand position are set only before the first instance is
        /// created.
        /// </summary>
        private void ShowWidgetsTaskPane(string widgetId = null)
        {
            if (syvetiaWidgetsTaskPane.CurrentTaskPaneInstance == null)
            {
                syvetiaWidgetsTaskPane.IsDragDropAllowed = true;
                syvetiaWidgetsTaskPane.Position = ADXWordTaskPanePosition.Right;
            }
            
            syvetiaWidgetsTaskPane.ShowTaskPane();

            HideOtherTaskPanes(syvetiaWidgetsTaskPane);

            // The cast relies on TaskPaneClassName being BrileDor.SyvetiaWidgetsTaskPane. A widget
            // id opens that widget's configuration after the pane is shown.
            if (widgetId != null)
            {
                ((SyvetiaWidgetsTaskPane) syvetiaWidgetsTaskPane.CurrentTaskPaneInstance).ShowWidgetConfiguration(widgetId);
            }
        }

        /// <summary>
        /// Assumes a widgets pane instance exists, which holds once a widget selection has shown
        /// the pane.
        /// </summary>
        private void ResetWidgetsTaskPaneAfterWidgetSelection()
        {
            ((SyvetiaWidgetsTaskPane) syvetiaWidgetsTaskPane.CurrentTaskPaneInstance).ResetWidgetConfigurationAfterWidgetSelection();
        }

        private void HideWidgetsTaskPane()
        {
            syvetiaWidgetsTaskPane.CurrentTaskPaneInstance?.Hide();
        }

        private void ShowReportsRibbonGroup()
        {
            this.syvetiaReportsRibbonGroup.Visible = true;
        }

        private void HideReportsRibbonGroup()
        {
            this.syvetiaReportsRibbonGroup.Visible = false;
        }

        private void ShowSettingsRibbonGroup()
        {
            SettingsRibbonGroup.Visible = true;
            UpdateReportProjectLabel();
            UpdateReportDatesLabel();
        }

        private void HideSettingsRibbonGroup()
        {
            SettingsRibbonGroup.Visible = false;
        }

        private void HideAdminRibbonGroup()
        {
            AdminRibbonGroup.Visible = false;
        }

        private void ShowAdminRibbonGroup()
        {
            // The group holds only the licence drop-down, so it shows only while the drop-down
            // offers licences.
            AdminRibbonGroup.Visible = licenceDropDown.Visible;
        }

        /// <summary>
        /// A null name is read from the active document, and a blank name shows "All Projects".
        /// Names longer than 40 characters are cut to 37 characters plus "...", so a 50-character
        /// name is shown as 40.
        /// </summary>
        private void UpdateReportProjectLabel(string projectName = null)
        {
            if (projectName == null)
            {
                var documentData = DocumentDataManager.GetActiveDocumentData();
                projectName = documentData?.ProjectName;
            }

            if (string.IsNullOrWhiteSpace(projectName))
            {
                selectedProjectLabel.Caption = "All Projects";
            }
            else
            {
                if (projectName.Length > 40)
                {
                    projectName = projectName.Substring(0, 37) + "...";
                }
                
                selectedProjectLabel.Caption = "Project:" + Environment.NewLine + projectName;
            }
        }

        private void UpdateReportDatesLabel(DateTime? fromDate = null, DateTime? toDate = null)
        {
            // If either date is missing, both are reloaded from the active document, replacing the
            // one that was passed in. With no active document data both stay null ("Not Set").
            if (fromDate == null || toDate == null)
            {
                var documentData = DocumentDataManager.GetActiveDocumentData();
                fromDate = documentData?.ReportFromDate;
                toDate = documentData?.ReportToDate;
            }
            // A missing date is shown as "Project Start" or "Today", and a present date uses the
            // "ddd, dd MMM yyyy" pattern in the current culture. The caption is "Dates: Not Set"
            // only when both dates are null.
            if (fromDate != null || toDate != null)
            {
                var fromDateString = fromDate?.ToString("ddd, dd MMM yyyy") ?? "Project Start";
                var toDateString = toDate?.ToString("ddd, dd MMM yyyy") ?? "Today"; 
                selectedDatesLabel.Caption = "Dates: " + Environment.NewLine + fromDateString + " to " + toDateString;
            }
            else
            {
                selectedDatesLabel.Caption = "Dates: Not Set";
            }
        }

        #endregion

        /// <summary>
        /// Acts only when the user is connected and the document is a report. An empty selection
        /// resets the widgets pane once after a widget was selected. A selection that WidgetManager
        /// identifies as a widget opens that widget's configuration. Any other selection leaves the
        /// flag unchanged.
        /// </summary>
        private void wordEvents_WindowSelectionChange(object sender, object target)
        {
            var selection = target as Word.Selection;
            if (selection == null) return;

            // The document is a COM object obtained from the selection. The finally block releases
            // it even when one of the early returns below runs.
            var wordDoc = selection.Document;
            try
            {
                if (AuthenticationManager.Status != ConnectionStatus.Connected) return; // user is not signed in
                if (!DocumentDataManager.DocumentIsSyvetiaReport(wordDoc)) return; // don't care if this document isn't an Syvetia document

                if (selection.InlineShapes.Count == 0 && selection.Tables.Count == 0 && !selection.HasChildShapeRange)
                {
                    // nothing is selected so refresh widgets if necessary
                    if (_widgetCurrentlySelected)
                    {
                        ResetWidgetsTaskPaneAfterWidgetSelection();
                        _widgetCurrentlySelected = false;
                    }
                    return;
                }

                // if a widget is selected show the widget config
                var widgetId = WidgetManager.GetSelectedWidgetId();
                if (widgetId != null)
                {
                    ShowWidgetsTaskPane(widgetId);
                    _widgetCurrentlySelected = true;
                }
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
            finally
            {
                if (wordDoc != null && Marshal.IsComObject(wordDoc))
                    Marshal.ReleaseComObject(wordDoc);
            }
        }

        /// <summary>
        /// Both services are read with ?. because this can fire before BuildUp. For an
        /// ADXExternalException the inner exception is reported, falling back to the wrapper when
        /// there is none.
        /// </summary>
        private void AddinModule_OnError(AddinExpress.MSO.ADXErrorEventArgs e)
        {
            if (ApplicationSettings?.EnableDetailedLogging == true)
            {
                Logger.Queue("DEBUG", e.ADXError?.Message ?? "Unknown error");
                Logger.QueueException(e.ADXError);
            }
            
            if (e.ADXError is AddinExpress.MSO.ADXExternalException)
                ErrorReporter?.ReportException(e.ADXError.InnerException ?? e.ADXError);
            else
                ErrorReporter?.ReportException(e.ADXError);
        }

        /// <summary>
        /// Task pane errors follow the same logging and unwrapping rules as AddinModule_OnError.
        /// </summary>
        private void syvetiaTaskPanesManager_ADXError(object sender, AddinExpress.WD.ADXErrorEventArgs e)
        {
            if (ApplicationSettings?.EnableDetailedLogging == true)
            {
                Logger.Queue("DEBUG", e.Exception?.Message ?? "Unknown error");
                Logger.QueueException(e.Exception);
            }
            
            if (e.Exception is AddinExpress.MSO.ADXExternalException)
                ErrorReporter?.ReportException(e.Exception.InnerException ?? e.Exception);
            else
                ErrorReporter?.ReportException(e.Exception);
        }

        /// <summary>
        /// Lets the error reporter finish its work while the add-in is shutting down.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            ErrorReporter?.Shutdown();
        }

        /// <summary>
        /// Raises a fixed exception and passes it to ReportExceptionInBackground, which exercises
        /// the reporting path without showing a message box.
        /// </summary>
        private void testButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                throw new ApplicationException("Just testing!");
            }
            catch (System.Exception e)
            {
                ErrorReporter.ReportExceptionInBackground(e);
            }
        }

        private void showXmlDataButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Shows the document's raw custom XML parts.
            var xml = DocumentDataManager.GetAllCustomXml();
            ExtendedMessageBox.Show(xml, "Debug: XML Data");
        }
        
        private void showDocumentDataButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Shows the parsed document data as text.
            var doc = DocumentDataManager.GetActiveDocumentData();
            var data = doc.GetDataAsString();
            ExtendedMessageBox.Show(data, "Debug: Document Data");
        }
        
        /// <summary>
        /// Toggles the project selector; showing it also hides the widgets pane.
        /// </summary>
        private void selectProjectButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "selectProjectButton_OnClick");

            if (!(sender is ADXRibbonButton button)) return;
            try
            {
                button.Pressed = false;
                var isVisible = projectSelectorTaskPane.CurrentTaskPaneInstance?.Visible ?? false;

                if (isVisible)
                {
                    if (ApplicationSettings.EnableDetailedLogging)
                        Logger.Queue("DEBUG", "hiding projects panel");
                    HideProjectSelectorTaskPane();
                }
                else
                {
                    ShowProjectSelectorTaskPane();
                    HideWidgetsTaskPane();
                }
            }
            catch (System.Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }
        
        private void wordEvents_WindowSize(object sender, object hostObj, object window)
        {
        }

        private void WordEventsOnWindowDeactivate(object sender, object hostObj, object window)
        {
            // Persists report data whenever a report window loses focus, using the same Name key
            // as the save path.
            var doc = hostObj as Word.Document;
            if (!DocumentDataManager.DocumentIsSyvetiaReport(doc)) return;
            
            try
            {
                DocumentDataManager.PersistDocumentData(doc.Name);
            }
            catch (System.Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = ShowErrorMessage
                });
            }
        }

        private void ToggleIncludeArchivedProjectsButton(DocumentData documentData)
        {
            // The glyphs are compared by reference, since != on Bitmap is reference equality.
            var currentBitmap = includeArchivedProjectsButton.Glyph as Bitmap;
            // A null document, or a null IncludeArchived, counts as false and gives the grey icon.
            var updatedBitmap = (documentData?.IncludeArchived).GetValueOrDefault() ? Resources.icon_archive_blue_x64 : Resources.icon_archive_grey_x64;
            var doAsyncRefresh = currentBitmap != updatedBitmap;
            
            includeArchivedProjectsButton.Glyph = updatedBitmap;

            // Projects are reloaded only while connected and only when the glyph object actually
            // changed.
            if (AuthenticationManager.Status != ConnectionStatus.Connected || !doAsyncRefresh) return;
            
            SyvetiaDataManager.GetAvailableProjects(documentData?.IncludeArchived);
        }

        /// <summary>
        /// Disposes the ribbon and event components before the base module.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Every control is created inside components. The reports, settings and admin groups, the
        /// licence drop-down, the disconnect button and apiLabel start hidden, and
        /// UpdateConnectionStatus and ProcessNewUserData reveal them later.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.syvetiaRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup3 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ConnectToSyvetiaButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.DisconnectFromSyvetiaButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator2 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.connectionStatus = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.versionLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.syvetiaReportsRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.selectProjectButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.reportSettingsRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.syvetiaRibbonReportWidgetsButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.refreshReportButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator1 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
            this.includeArchivedProjectsButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.AdminRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.licenceDropDown = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
            this.SettingsRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.selectedProjectLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.selectedDatesLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.showDocumentDataButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.showXmlDataButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.wordEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
            this.syvetiaTaskPanesManager = new AddinExpress.WD.ADXWordTaskPanesManager(this.components);
            this.syvetiaWidgetsTaskPane = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.reportSettingsTaskPane = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.projectSelectorTaskPane = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.apiLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            // 
            // syvetiaRibbon
            // 
            this.syvetiaRibbon.Caption = "Syvetia";
            this.syvetiaRibbon.Controls.Add(this.adxRibbonGroup3);
            this.syvetiaRibbon.Controls.Add(this.syvetiaReportsRibbonGroup);
            this.syvetiaRibbon.Controls.Add(this.AdminRibbonGroup);
            this.syvetiaRibbon.Controls.Add(this.SettingsRibbonGroup);
            this.syvetiaRibbon.Id = "adxRibbonTab_749574381c004bb89402bbec943f7c7f";
            this.syvetiaRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // adxRibbonGroup3
            // 
            this.adxRibbonGroup3.Caption = "Connection";
            this.adxRibbonGroup3.Controls.Add(this.ConnectToSyvetiaButton);
            this.adxRibbonGroup3.Controls.Add(this.DisconnectFromSyvetiaButton);
            this.adxRibbonGroup3.Controls.Add(this.adxRibbonSeparator2);
            this.adxRibbonGroup3.Controls.Add(this.connectionStatus);
            this.adxRibbonGroup3.Controls.Add(this.versionLabel);
            this.adxRibbonGroup3.Controls.Add(this.apiLabel);
            this.adxRibbonGroup3.Id = "adxRibbonGroup_795fca989bfb486cba33436e202353eb";
            this.adxRibbonGroup3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup3.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // ConnectToSyvetiaButton
            // 
            this.ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
            this.ConnectToSyvetiaButton.Glyph = Resources.syvetia_logo_icon_grey_on_transparent;
            this.ConnectToSyvetiaButton.Id = "adxRibbonButton_0c8a15aa8e3a4d10b98b6533f278d183";
            this.ConnectToSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ConnectToSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.ConnectToSyvetiaButton.ScreenTip = "Click to connect with Syvetia";
            this.ConnectToSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ConnectToSyvetiaButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ConnectToSyvetiaButton_OnClick);
            // 
            // DisconnectFromSyvetiaButton
            // 
            this.DisconnectFromSyvetiaButton.Caption = "Disconnect";
            this.DisconnectFromSyvetiaButton.Glyph = Resources.syvetia_logo_icon_on_transparent;
            this.DisconnectFromSyvetiaButton.Id = "adxRibbonButton_94d87170160142c78c79d492a69e04f5";
            this.DisconnectFromSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DisconnectFromSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.DisconnectFromSyvetiaButton.ScreenTip = "Click to disconnect from Syvetia";
            this.DisconnectFromSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.DisconnectFromSyvetiaButton.Visible = false;
            this.DisconnectFromSyvetiaButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DisconnectFromSyvetiaButton_OnClick);
            // 
            // adxRibbonSeparator2
            // 
            this.adxRibbonSeparator2.Id = "adxRibbonSeparator_079e9cc7deb94776ae171c670d720f45";
            this.adxRibbonSeparator2.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // connectionStatus
            // 
            this.connectionStatus.Caption = "Disconnected";
            this.connectionStatus.Enabled = false;
            this.connectionStatus.Id = "adxRibbonLabel_7a4570fdcee54996af69198504937fbc";
            this.connectionStatus.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.connectionStatus.ScreenTip = "Current Syvetia connection status";
            // 
            // versionLabel
            // 
            this.versionLabel.Caption = "Version [version]";
            this.versionLabel.Enabled = false;
            this.versionLabel.Id = "adxRibbonLabel_20a963dd5a1e4c6686847a42d217d4f9";
            this.versionLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.versionLabel.ScreenTip = "Syvetia Addin version";
            // 
            // syvetiaReportsRibbonGroup
            // 
            this.syvetiaReportsRibbonGroup.Caption = "Report";
            this.syvetiaReportsRibbonGroup.Controls.Add(this.selectProjectButton);
            this.syvetiaReportsRibbonGroup.Controls.Add(this.reportSettingsRibbonButton);
            this.syvetiaReportsRibbonGroup.Controls.Add(this.syvetiaRibbonReportWidgetsButton);
            this.syvetiaReportsRibbonGroup.Controls.Add(this.refreshReportButton);
            this.syvetiaReportsRibbonGroup.Controls.Add(this.adxRibbonSeparator1);
            this.syvetiaReportsRibbonGroup.Controls.Add(this.includeArchivedProjectsButton);
            this.syvetiaReportsRibbonGroup.Id = "adxRibbonGroup_4711b3a92c324830890cc3f9e03772f5";
            this.syvetiaReportsRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.syvetiaReportsRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.syvetiaReportsRibbonGroup.Visible = false;
            // 
            // selectProjectButton
            // 
            this.selectProjectButton.Caption = "Select Project";
            this.selectProjectButton.Glyph = Resources.icon_project_grey_x64;
            this.selectProjectButton.Id = "adxRibbonButton_selectProject";
            this.selectProjectButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.selectProjectButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.selectProjectButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.selectProjectButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.selectProjectButton_OnClick);
            // 
            // reportSettingsRibbonButton
            // 
            this.reportSettingsRibbonButton.Caption = "Date Range";
            this.reportSettingsRibbonButton.Glyph = Resources.icon_calendar_grey_x64;
            this.reportSettingsRibbonButton.Id = "reportSettingsRibbonButton";
            this.reportSettingsRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.reportSettingsRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.reportSettingsRibbonButton.ScreenTip = "Configure report's date range ";
            this.reportSettingsRibbonButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.reportSettingsRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.reportSettingsRibbonButton_OnClick);
            // 
            // syvetiaRibbonReportWidgetsButton
            // 
            this.syvetiaRibbonReportWidgetsButton.Caption = "Widgets";
            this.syvetiaRibbonReportWidgetsButton.Glyph = Resources.icon_chart_grey_x64;
            this.syvetiaRibbonReportWidgetsButton.Id = "syvetiaRibbonReportWidgetsButton";
            this.syvetiaRibbonReportWidgetsButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.syvetiaRibbonReportWidgetsButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.syvetiaRibbonReportWidgetsButton.ScreenTip = "Configure and add Syvetia widgets to the report";
            this.syvetiaRibbonReportWidgetsButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.syvetiaRibbonReportWidgetsButton.ToggleButton = true;
            this.syvetiaRibbonReportWidgetsButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.syvetiaRibbonReportWidgetsButton_OnClick);
            // 
            // refreshReportButton
            // 
            this.refreshReportButton.Caption = "Refresh Report";
            this.refreshReportButton.Glyph = Resources.icon_refresh_grey_x64;
            this.refreshReportButton.Id = "adxRibbonButton_c7ccf6bcde8f4686beeed0d3bd9abe5e";
            this.refreshReportButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.refreshReportButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.refreshReportButton.ScreenTip = "Reload all widgets in the document with the latest data";
            this.refreshReportButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.refreshReportButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.refreshReportButton_OnClick);
            // 
            // adxRibbonSeparator1
            // 
            this.adxRibbonSeparator1.Id = "adxRibbonSeparator_486ea3b2bd3744e9af7e970bf6566cee";
            this.adxRibbonSeparator1.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // includeArchivedProjectsButton
            // 
            this.includeArchivedProjectsButton.Caption = "Include Archived Projects";
            this.includeArchivedProjectsButton.Glyph = Resources.icon_archive_grey_x64;
            this.includeArchivedProjectsButton.Id = "includeArchivedProjectsButton";
            this.includeArchivedProjectsButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.includeArchivedProjectsButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.includeArchivedProjectsButton.ScreenTip = "Include archived projects in results";
            this.includeArchivedProjectsButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.includeArchivedProjectsButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.IncludeArchivedProjectsButton_OnClick);
            // 
            // AdminRibbonGroup
            // 
            this.AdminRibbonGroup.Caption = "Admin";
            this.AdminRibbonGroup.Controls.Add(this.licenceDropDown);
            this.AdminRibbonGroup.Id = "adxRibbonGroup_a251631a20774b399f9d1560181e4367";
            this.AdminRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AdminRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.AdminRibbonGroup.Visible = false;
            // 
            // licenceDropDown
            // 
            this.licenceDropDown.Caption = "Licence";
            this.licenceDropDown.Id = "adxRibbonDropDown_b28f4d3b90244c3393bcbc0c9c5b2729";
            this.licenceDropDown.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.licenceDropDown.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.licenceDropDown.SelectedItemId = "-1";
            this.licenceDropDown.SizeString = "WWWWWWWWWWWWWWW";
            this.licenceDropDown.Visible = false;
            this.licenceDropDown.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.licenceDropDown_OnAction);
            // 
            // SettingsRibbonGroup
            // 
            this.SettingsRibbonGroup.Caption = "Report Settings";
            this.SettingsRibbonGroup.Controls.Add(this.selectedProjectLabel);
            this.SettingsRibbonGroup.Controls.Add(this.selectedDatesLabel);
            this.SettingsRibbonGroup.Id = "SettingsRibbonGroup";
            this.SettingsRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SettingsRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.SettingsRibbonGroup.Visible = false;
            // 
            // selectedProjectLabel
            // 
            this.selectedProjectLabel.Caption = "Report Project: All Projects";
            this.selectedProjectLabel.Id = "adxRibbonLabel_e4cd16e9fda24efe97dcf2b60f806be6";
            this.selectedProjectLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // selectedDatesLabel
            // 
            this.selectedDatesLabel.Caption = "Report Dates: Not Set";
            this.selectedDatesLabel.Id = "adxRibbonLabel_3ed138754bf14bd681e2f3d3e1206a69";
            this.selectedDatesLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            // 
            // showDocumentDataButton
            // 
            this.showDocumentDataButton.Caption = "Document Data";
            this.showDocumentDataButton.Id = "adxRibbonButton_b715e3911fd3400b91d6462464622f79";
            this.showDocumentDataButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.showDocumentDataButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.showDocumentDataButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.showDocumentDataButton_OnClick);
            // 
            // showXmlDataButton
            // 
            this.showXmlDataButton.Caption = "Xml Data";
            this.showXmlDataButton.Id = "adxRibbonButton_747978a9db7c464bb465424aadfe36c7";
            this.showXmlDataButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.showXmlDataButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.showXmlDataButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.showXmlDataButton_OnClick);
            // 
            // wordEvents
            // 
            this.wordEvents.DocumentBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.WordEventsOnDocumentBeforeClose);
            this.wordEvents.DocumentBeforeSave += new AddinExpress.MSO.ADXHostBeforeSave_EventHandler(this.WordEvents_DocumentBeforeSave);
            this.wordEvents.DocumentChange += new System.EventHandler(this.WordEventsOnDocumentChange);
            this.wordEvents.DocumentOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.WordEventsOnDocumentOpen);
            this.wordEvents.NewDocument += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.WordEventsOnNewDocument);
            this.wordEvents.Quit += new System.EventHandler(this.WordEventsOnQuit);
            this.wordEvents.WindowDeactivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.WordEventsOnWindowDeactivate);
            this.wordEvents.WindowSelectionChange += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.wordEvents_WindowSelectionChange);
            this.wordEvents.WindowSize += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.wordEvents_WindowSize);
            this.wordEvents.ProtectedViewWindowOpen += new AddinExpress.MSO.ADXWordProtectedViewWindowOpen_EventHandler(this.wordEvents_ProtectedViewWindowOpen);
            // 
            // syvetiaTaskPanesManager
            // 
            this.syvetiaTaskPanesManager.Items.Add(this.syvetiaWidgetsTaskPane);
            this.syvetiaTaskPanesManager.Items.Add(this.reportSettingsTaskPane);
            this.syvetiaTaskPanesManager.Items.Add(this.projectSelectorTaskPane);
            this.syvetiaTaskPanesManager.VisualStyle = default(AddinExpress.WD.ADXWordVisualStyle);
            this.syvetiaTaskPanesManager.ADXError += new AddinExpress.WD.ADXErrorEventHandler(this.syvetiaTaskPanesManager_ADXError);
            this.syvetiaTaskPanesManager.SetOwner(this);
            // 
            // syvetiaWidgetsTaskPane
            // 
            this.syvetiaWidgetsTaskPane.AllowedDropPositions = AddinExpress.WD.ADXWordAllowedDropPositions.Right | AddinExpress.WD.ADXWordAllowedDropPositions.Bottom;
            this.syvetiaWidgetsTaskPane.AlwaysShowHeader = true;
            this.syvetiaWidgetsTaskPane.CloseButton = true;
            this.syvetiaWidgetsTaskPane.Position = ADXWordTaskPanePosition.Right;
            this.syvetiaWidgetsTaskPane.TaskPaneClassName = "BrileDor.SyvetiaWidgetsTaskPane";
            // 
            // reportSettingsTaskPane
            // 
            this.reportSettingsTaskPane.AlwaysShowHeader = true;
            this.reportSettingsTaskPane.CloseButton = true;
            this.reportSettingsTaskPane.Position = ADXWordTaskPanePosition.Right;
            this.reportSettingsTaskPane.TaskPaneClassName = "BrileDor.ReportSettingsTaskPane";
            // 
            // projectSelectorTaskPane
            // 
            this.projectSelectorTaskPane.AlwaysShowHeader = true;
            this.projectSelectorTaskPane.CloseButton = true;
            this.projectSelectorTaskPane.Position = ADXWordTaskPanePosition.Right;
            this.projectSelectorTaskPane.TaskPaneClassName = "BrileDor.ProjectSelectorTaskPane";
            // 
            // apiLabel
            // 
            this.apiLabel.Enabled = false;
            this.apiLabel.Id = "adxRibbonLabel_645c6433a3124d3696188a6183d4a730";
            this.apiLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrWordDocument;
            this.apiLabel.Visible = false;
            // 
            // AddinModule
            // 
            this.AddinName = "BrileDor";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OnError += new AddinExpress.MSO.ADXError_EventHandler(this.AddinModule_OnError);
            this.OnSendMessage += new AddinExpress.MSO.ADXSendMessage_EventHandler(this.AddinModule_OnSendMessage);
        }

        #endregion
    }
}
