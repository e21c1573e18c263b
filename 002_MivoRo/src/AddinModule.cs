/*
 * Hosts the add-in's Excel ribbon and task panes: at initialisation it builds a Unity container,
 * registers an AutoMapper instance, injects the [Dependency] services into this module and
 * subscribes to the authentication manager. Connection and user-data events store their results
 * and call SendMessage, and OnSendMessage later refreshes the ribbon from what was stored, with
 * _tempData carrying the licence list between those two steps. Excel sheet and workbook events do
 * their work only while connected; they forward the selection to visible task panes and compare
 * column counts against a remembered baseline to warn about Risks & Opportunities configuration.
 * Ribbon buttons toggle the two task panes, and the licence drop-down sets a licence override and
 * reloads licence data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Syvetia.MSExcel;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.MSExcel.API;
using Syvetia.MSExcel.Data;
using AutoMapper;
using Unity;
using Syvetia.Office.Common.API;
using System.Collections;
using MivoRo.Properties;
using Syvetia.Office.Common;
using Syvetia.MSExcel.Monitoring;
using Syvetia.MSExcel.Risks;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Exceptions;
using Syvetia.Office.Common.API.Models;
using Syvetia.Office.Common.API.Models.Licences;
using MivoRo.Infrastructure;
using Unity.RegistrationByConvention;

namespace MivoRo
{
    [ProgId("MivoRo.AddinModule")]
    [Guid("F940D8B5-BEE1-4B9A-B77A-0BC699B811F1")]
    // ReSharper disable once InconsistentNaming
    public class AddinModule : ADXAddinModule
    {
        #region Private members

        /// <summary>
        /// Message ids passed to SendMessage and dispatched in AddinModule_OnSendMessage, so ribbon
        /// updates run from the add-in's message handler instead of inside the authentication
        /// callbacks that trigger them.
        /// </summary>
        private const int UpdateUserDataMessage = 1924;
        private const int UpdateLicencesMessage = 1925;
        /// <summary>
        /// Posted to both task panes with the chosen licence id as the second argument when the
        /// licence drop-down changes; this module never handles it itself.
        /// </summary>
        private const int UpdateSelectedLicenceIdMessage = 1926;

        /// <summary>
        /// Column count of the active sheet's used range, used as the baseline for
        /// NumColumnsHasChanged. It is a single value for the whole add-in, reset on sheet
        /// activation, workbook activation and connect, and becomes 0 when no worksheet is active.
        /// </summary>
        private int _columnCount;

        /// <summary>
        /// Written by UserDataChanged under the keys "SuperUser" and "Licences" and read by
        /// ProcessNewUserData once the queued message arrives; a missing key is treated as false or
        /// as no licences.
        /// </summary>
        private readonly Dictionary<string, object> _tempData = new Dictionary<string, object>();

        #endregion Private members

        #region Public members

        /// <summary>
        /// Visual styles are enabled before InitializeComponent so the Windows Forms controls
        /// created later are drawn with the current theme.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();

            InitializeComponent();
        }

        /// <summary>
        /// Creates the component container on first request, so callers asking before
        /// InitializeComponent still get a usable container.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        #region COM Registration

        /// <summary>
        /// Called when the assembly is registered for COM; Add-in Express writes the add-in's
        /// registration for the type.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Called when the assembly is unregistered for COM, removing what AddinRegister wrote.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        #endregion COM Registration

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        /// <summary>
        /// Hides the base property with a typed version; it is null when the running instance is
        /// not an AddinModule.
        /// </summary>
        public static new AddinModule CurrentInstance => ADXAddinModule.CurrentInstance as AddinModule;

        #endregion Public members

        #region Excel Services

        /// <summary>
        /// Null whenever the host is not Excel, so every member that dereferences it assumes an
        /// Excel host.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp => HostApplication as Microsoft.Office.Interop.Excel._Application;

        /// <summary>
        /// Returns null when the active sheet is a chart sheet or nothing is active, because the
        /// as-cast fails; callers check for null before reading UsedRange.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet GetActiveSheet()
        {
            return ExcelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
        }

        #endregion Excel Services

        #region Addin Express Event Handlers

        /// <summary>
        /// AddinInitialize is raised when the add-in instance is initialized, which happens when the host application loads the add-in.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            //Set up DI container w/ Unity :
            UnityContainer = UnityConfiguration.ConfigureContainer(ExcelApp);

            //Configure auto mapper and make it available in the container
            var config = new MapperConfiguration(c =>
            {
                // Scans every loaded assembly for concrete subclasses of Profile, leaving out the
                // base Profile type itself, and adds each to the mapper configuration; profiles in
                // assemblies not yet loaded at this point are not picked up.
                foreach (var type in AllClasses.FromAssemblies(AppDomain.CurrentDomain.GetAssemblies())
                    .Where(type => type != typeof(Profile) && typeof(Profile).IsAssignableFrom(type)))
                    c.AddProfile(type);
            });
            // The mapper is registered before BuildUp so that anything built up or resolved
            // afterwards can receive IMapper.
            var mapper = config.CreateMapper();

            UnityContainer.RegisterInstance<IMapper>(mapper);

            // The Excel application is registered with the factory before BuildUp fills this
            // module's properties.
            var applicationFactory = UnityContainer.Resolve<IApplicationFactory>();
            applicationFactory.RegisterApplication(ExcelApp);

            //Cleanup and apply any DI where previously new'ed
            UnityContainer.BuildUp(this);

            //Trigger this add-in when the authentication status changes :
            AuthenticationManager.ConnectionStatusChanged += ConnectionStatusChanged;

            //Trigger this add-in when the user's details change :
            AuthenticationManager.UserDataChanged += UserDataChanged;

            //Update the version label on the "Connect to Syvetia" ribbon group :
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var formattedVersionString = $"{version.Major}.{version.Minor}.{version.Build}";
            versionLabel.Caption = versionLabel.Caption.Replace("[version]", formattedVersionString);

            //Initialise error reporting :
            ErrorReporter.Initialise("MS Excel", formattedVersionString);

            //Initialise api headers:
            SyvetiaApiClient.Initialise("MS Excel", formattedVersionString);
            // Both API clients and the error reporter get the same host name and version, so
            // requests and reports from this add-in are labelled alike.
            CommonApiClient.Initialise("MS Excel", formattedVersionString);

            DebugLog.Log("Add-in initialised");
        }

        /// <summary>
        /// The OnError event is triggered if any unhandled exception occurs in the add-in.
        /// </summary>
        private void AddinModule_OnError(AddinExpress.MSO.ADXErrorEventArgs e)
        {
            // For an ADXExternalException the wrapped exception is reported when there is one, so
            // the report shows the underlying error; otherwise the wrapper itself is sent. The
            // null-conditional skips reporting if initialisation failed before BuildUp set
            // ErrorReporter.
            if (e.ADXError is ADXExternalException)
            {
                ErrorReporter?.ReportException(e.ADXError.InnerException ?? e.ADXError, null, null, true);
                return;
            }
            ErrorReporter?.ReportException(e.ADXError, null, null, true);
        }

        private void AddinModule_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            try
            {
                // Runs on the add-in's message handler after ConnectionStatusChanged or
                // UserDataChanged called SendMessage; unknown message ids are ignored.
                switch (e.Message)
                {
                    case UpdateUserDataMessage:
                        UpdateConnectionStatus();
                        break;

                    case UpdateLicencesMessage:
                        ProcessNewUserData();
                        break;
                }
            }
            catch (Exception exception)
            {
                // Any failure while refreshing the ribbon is passed to the exception manager,
                // which shows it through ShowErrorMessage.
                ExceptionManager.ProcessException(exception, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        #endregion Addin Express Event Handlers

        #region Event Handlers

        /// <summary>
        /// The status argument is not used; UpdateConnectionStatus reads
        /// AuthenticationManager.Status again when the queued message is handled.
        /// </summary>
        private void ConnectionStatusChanged(object sender, ConnectionStatus status)
        {
            //Update the ribbon with the new connection status
            SendMessage(UpdateUserDataMessage);
        }

        /// <summary>
        /// Rebuilds the licence drop-down from the list stored by UserDataChanged and shows or
        /// hides it together with the Admin group.
        /// </summary>
        private void ProcessNewUserData()
        {
            var isSuperUser = _tempData.ContainsKey("SuperUser") && (bool)_tempData["SuperUser"];

            // UserDataChanged stores null when the user has neither super-user rights nor multiple
            // licences, and on disconnect. That becomes an empty list, which hides the dropdown, so
            // an earlier user's licences are not offered.
            var licences = _tempData.ContainsKey("Licences") && _tempData["Licences"] != null
                ? (IEnumerable<LicenceReferenceModel>)_tempData["Licences"]
                : new List<LicenceReferenceModel>();

            // The saved override decides which licence is selected ahead of the primary flag.
            var userData = UserDataManager.GetUserData();

            if (licences.Any())
            {
                // Items are cleared before refilling so a second call does not append duplicates
                // of the same licences.
                licenceDropDown.Items.Clear();

                foreach (var license in licences)
                {
                    licenceDropDown.Items.Add(new ADXRibbonItem { Id = license.Id.ToString(), Caption = license.Name });
                }

                // Selection order is the saved override, then the licence marked primary, then the
                // first item. Example: licences id 3 and id 7 (primary) with no override select
                // "7"; with override 3 they select "3".
                if (userData.LicenceIdOverride.HasValue)
                {
                    licenceDropDown.SelectedItemId = userData.LicenceIdOverride.ToString();
                }
                else
                {
                    var licence = licences.FirstOrDefault(x => x.IsPrimary);
                    if (licence != null)
                    {
                        licenceDropDown.SelectedItemId = licence.Id.ToString();
                    }
                }

                // When the override or primary id matches no item, or no licence is primary,
                // nothing is selected, so the first licence is picked.
                if (licenceDropDown.SelectedItemIndex < 0)
                {
                    licenceDropDown.SelectedItemIndex = 0;
                }

                // The drop-down must be made visible before ShowAdminRibbonGroup, which copies its
                // visibility to the Admin group.
                licenceDropDown.Visible = true;
                ShowAdminRibbonGroup();
            }
            else
            {
                licenceDropDown.Visible = false;
                HideAdminRibbonGroup();
            }
        }

        /// <summary>
        /// async void so it can be attached to the event; an exception escaping it could not be
        /// caught by the raiser, so everything is handled inside.
        /// </summary>
        private async void UserDataChanged(object sender, UserDetailsChangedEventModel userDetails)
        {
            try
            {
                _tempData["SuperUser"] = userDetails.IsSuperUser;
                // Licences are fetched only when the user can choose between them; in every other
                // case null is stored so the drop-down is hidden.
                if (userDetails.IsSuperUser || userDetails.HasAccessToMultipleLicences)
                {
                    var licences = await CommonApiClient.GetLicences();
                    _tempData["Licences"] = licences;
                }
                else
                {
                    _tempData["Licences"] = null;
                }

                // The stored values are read by ProcessNewUserData once this message is handled,
                // so _tempData must be written before sending.
                SendMessage(UpdateLicencesMessage);
            }
            catch (Exception exception)
            {
                ExceptionManager.ProcessException(exception, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        #endregion

        #region Request handlers

        /// <summary>
        /// Falls back to a generic text when the exception has no message, then shows the message
        /// box used for all errors in this module.
        /// </summary>
        public void ShowErrorMessage(Exception ex)
        {
            var message = ex.Message ?? "Sorry, but something has gone wrong with the Syvetia Add-In. Please try again or contact support.";
            ShowErrorMessage(message);
        }

        public void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, "Syvetia Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Used when Excel reports no active workbook, which the message attributes to a workbook
        /// in protected mode.
        /// </summary>
        public void ShowProtectedModeError()
        {
            ShowErrorMessage("The Syvetia Add-In encountered an error - the current workbook may be in protected mode. Please enable editing to continue.");
        }

        /// <summary>
        /// Update the labels on the ribbon
        /// </summary>
        private void UpdateConnectionStatus()
        {
            //Update the connection status label on the "Connect to Syvetia" ribbon group
            var currentStatus = AuthenticationManager.Status;
            // The label shows the enum member's name, e.g. "Connected".
            connectionStatus.Caption = currentStatus.ToString();

            switch (currentStatus)
            {
                // Disconnecting hides the sync group, the Admin group and both task panes, so no
                // licensed feature stays open after sign-out.
                case ConnectionStatus.Disconnected:
                    DisconnectFromSyvetiaButton.Visible = false;
                    ConnectToSyvetiaButton.Visible = true;
                    ConnectToSyvetiaButton.Enabled = true;
                    ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
                    // Not logged in - hide buttons as there is no license information yet.
                    HideSyncOptionsRibbonGroup();
                    HideTaskPanesThatRequireLogin();
                    HideAdminRibbonGroup();
                    break;

                // The connect button stays visible but disabled with the caption "Connecting"
                // until the status moves on, so it cannot start another connect meanwhile.
                case ConnectionStatus.Connecting:
                    DisconnectFromSyvetiaButton.Visible = false;
                    ConnectToSyvetiaButton.Visible = true;
                    ConnectToSyvetiaButton.Enabled = false;
                    ConnectToSyvetiaButton.Caption = "Connecting";
                    break;

                // The Admin group appears here only if the licence drop-down is already visible
                // from an earlier ProcessNewUserData call.
                case ConnectionStatus.Connected:
                    // Logged in - update buttons / task pane visibility based on current user's license & configuration.
                    DisconnectFromSyvetiaButton.Visible = true;
                    ConnectToSyvetiaButton.Visible = false;
                    ShowSyncOptionsRibbonGroup();
                    ShowAdminRibbonGroup();
                    // Sets the column-count baseline of the sheet active at connect, which no sheet
                    // event has set while disconnected.
                    ActiveWorksheetChangeHandler();
                    break;
            }
        }

        /// <summary>
        /// TaskPaneInstance may be null when a pane has never been created, hence the
        /// null-conditional calls.
        /// </summary>
        private void HideTaskPanesThatRequireLogin()
        {
            // A user is required to use the Sync Other Tables task pane
            syncOtherTablesTaskPane.TaskPaneInstance?.Hide();

            // A user is required to use the Sync Risks And Opportunities task pane
            syncRisksAndOpportunitiesTaskPane.TaskPaneInstance?.Hide();
        }

        private void ShowSyncOptionsRibbonGroup()
        {
            syncOptionsRibbonGroup.Visible = true;
        }

        private void HideSyncOptionsRibbonGroup()
        {
            syncOptionsRibbonGroup.Visible = false;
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

        #endregion Request handlers

        #region Ribbon Buttons Event Handlers

        private async void ConnectToSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                await AuthenticationManager.Connect();
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        /// <summary>
        /// Disconnect is called without awaiting; the ribbon changes when the resulting status
        /// change queues UpdateUserDataMessage.
        /// </summary>
        private void DisconnectFromSyvetiaButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                AuthenticationManager.Disconnect();
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        #endregion Ribbon Buttons Event Handlers

        #region Ribbon Controls Event Handlers

        /// <summary>
        /// async void event handler: all errors are handled inside because the ribbon cannot
        /// observe them.
        /// </summary>
        private async void licenceDropDown_OnAction(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
        {
            try
            {
                int selectedLicenceId;
                // A non-numeric id becomes 0, and 0 clears the override. Example: "12" sets
                // override 12; "" or "abc" sets null.
                if (!int.TryParse(selectedId, out selectedLicenceId))
                {
                    selectedLicenceId = 0;
                }

                AuthenticationManager.SetLicenceOverride(selectedLicenceId == 0 ? null : (int?)selectedLicenceId);

                // Both panes are told about the new licence id by posted message; the id travels
                // as the second IntPtr argument.
                syncOtherTablesTaskPane.TaskPaneInstance.ADXPostMessage(new IntPtr(UpdateSelectedLicenceIdMessage), new IntPtr(selectedLicenceId));
                syncRisksAndOpportunitiesTaskPane.TaskPaneInstance.ADXPostMessage(new IntPtr(UpdateSelectedLicenceIdMessage), new IntPtr(selectedLicenceId));

                // The three data loads for the new licence run concurrently, and the handler waits
                // for all of them; any failure reaches the catch below.
                await Task.WhenAll(SyvetiaDataManager.GetConfigurationDataForLicence(true),
                                   SyvetiaDataManager.GetAvailableProjects(false),
                                   SyvetiaDataManager.GetLicenceCompany(selectedLicenceId)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        #endregion Ribbon Controls Event Handlers

        #region Task Panes Event Handlers

        /// <summary>
        /// Mirrors AddinModule_OnError for task-pane errors: an ADXExternalException is unwrapped
        /// to its inner exception when present.
        /// </summary>
        private void syvetiaTaskPanesManager_ADXError(object sender, AddinExpress.XL.ADXErrorEventArgs e)
        {
            if (e.Exception is ADXExternalException)
            {
                ErrorReporter?.ReportException(e.Exception.InnerException ?? e.Exception, null, null, true);
                return;
            }
            ErrorReporter?.ReportException(e.Exception, null, null, true);
        }

        #endregion Task Panes Event Handlers

        #region Excel App Events

        /// <summary>
        /// Only acts while connected: resets the column baseline for the newly active sheet and
        /// sends the current selection to visible panes.
        /// </summary>
        private void excelEvents_SheetActivate(object sender, object hostObj)
        {
            Microsoft.Office.Interop.Excel.Range selectedRange = null;

            try
            {
                // Short circuit if the user is not logged in
                if (AuthenticationManager.Status != ConnectionStatus.Connected) return;

                ActiveWorksheetChangeHandler();

                // Selection is not a Range when, for example, a shape or chart is selected; the
                // panes then receive null.
                selectedRange = ExcelApp?.Selection as Microsoft.Office.Interop.Excel.Range;
                PostCurrentSelectionToActiveTaskPane(selectedRange);
            }
            finally
            {
                // The selection reference is released in finally so the COM object is freed even
                // if a pane update throws.
                if (null != selectedRange && Marshal.IsComObject(selectedRange))
                {
                    Marshal.ReleaseComObject(selectedRange);
                }
            }
        }

        /// <summary>
        /// The connection check comes before the try, so nothing is allocated or released when
        /// disconnected.
        /// </summary>
        private void excelEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            // Short circuit if the user is not logged in
            if (AuthenticationManager.Status != ConnectionStatus.Connected) return;

            Microsoft.Office.Interop.Excel.Range selectedRange = null;

            try
            {
                selectedRange = range as Microsoft.Office.Interop.Excel.Range;
                // Logs the new selection's A1-style address; a null range logs an empty address.
                DebugLog.Log($">> Selection changed: {selectedRange?.Address[ReferenceStyle: Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1]}");
                PostCurrentSelectionToActiveTaskPane(selectedRange);
            }
            finally
            {
                if (null != selectedRange && Marshal.IsComObject(selectedRange))
                {
                    Marshal.ReleaseComObject(selectedRange);
                }
            }
        }

        /// <summary>
        /// Each visible pane gets the same range; hidden or never-created panes are skipped. The
        /// range is released by the caller, so panes must not keep it.
        /// </summary>
        private void PostCurrentSelectionToActiveTaskPane(Microsoft.Office.Interop.Excel.Range selectedRange)
        {
            var syncOtherTables = syncOtherTablesTaskPane.TaskPaneInstance as SyncOtherTablesTaskPane;
            if (syncOtherTables != null && syncOtherTables.Visible)
            {
                syncOtherTables.UpdateCurrentSelection(selectedRange);
            }

            var syncRisksAndOpportunities = syncRisksAndOpportunitiesTaskPane.TaskPaneInstance as SyncRisksAndOpportunitiesTaskPane;
            if (syncRisksAndOpportunities != null && syncRisksAndOpportunities.Visible)
            {
                syncRisksAndOpportunities.UpdateCurrentSelection(selectedRange);
            }
        }

        /// <summary>
        /// Resets _columnCount to the active sheet's used column count, e.g. used range A1:E20
        /// gives 5, and tells a visible Risks &amp; Opportunities pane that the worksheet changed.
        /// </summary>
        private void ActiveWorksheetChangeHandler()
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = null;

            try
            {
                ws = GetActiveSheet();
                // A null sheet, such as a chart sheet, gives 0 as the baseline.
                _columnCount = ws?.UsedRange.Columns.Count ?? 0;

                var syncRisksAndOpportunities = syncRisksAndOpportunitiesTaskPane.TaskPaneInstance as SyncRisksAndOpportunitiesTaskPane;
                if (syncRisksAndOpportunities?.Visible == true)
                {
                    syncRisksAndOpportunities.ActiveWorksheetChangeHandler();
                }
            }
            finally
            {
                if (null != ws && Marshal.IsComObject(ws))
                {
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        /// <summary>
        /// Activating a workbook changes the active sheet without necessarily raising
        /// SheetActivate, so the baseline is refreshed here as well.
        /// </summary>
        private void excelEvents_WorkbookActivate(object sender, object hostObj)
        {
            // Short circuit if the user is not logged in
            if (AuthenticationManager.Status != ConnectionStatus.Connected) return;

            DebugLog.Log(">> excelEvents_WorkbookActivate");
            ActiveWorksheetChangeHandler();
        }

        private void excelEvents_WorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
        }

        private void excelEvents_WorkbookBeforeSave(object sender, ADXHostBeforeSaveEventArgs e)
        {
        }

        #endregion Excel App Events

        #region Other Events

        /// <summary>
        /// Toggles the Sync Other Tables pane; a sender that is not a ribbon button is ignored.
        /// </summary>
        private void syncOtherTablesButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            ADXRibbonButton button = sender as ADXRibbonButton;
            if (null == button) return;

            Microsoft.Office.Interop.Excel.Workbook workbook = null;

            try
            {
                workbook = ExcelApp.ActiveWorkbook;

                // No active workbook means the pane has nothing to work on, so the protected mode
                // message is shown instead.
                if (null == workbook)
                {
                    ShowProtectedModeError();
                    return;
                }

                // Pressed is reset because the open/closed state is tracked by
                // IsSyncOtherTablesTaskPaneActive and the pane's visibility, not by the button.
                button.Pressed = false;

                // Hides only when the flag says open and the pane is actually visible. Example:
                // after the user closes the pane with its close button the flag is still true but
                // Visible is false, so the next click shows it again and the flag stays true.
                if (IsSyncOtherTablesTaskPaneActive && syncOtherTablesTaskPane.TaskPaneInstance.Visible)
                {
                    IsSyncOtherTablesTaskPaneActive = false;
                    syncOtherTablesTaskPane.TaskPaneInstance.Hide();
                }
                else
                {
                    IsSyncOtherTablesTaskPaneActive = true;
                    syncOtherTablesTaskPane.TaskPaneInstance.Show();
                }
            }
            catch (Exception e)
            {
                ExceptionManager.ProcessException(e, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
            finally
            {
                // The workbook reference is released whichever branch ran, including the early
                // return.
                if (null != workbook && Marshal.IsComObject(workbook))
                {
                    Marshal.ReleaseComObject(workbook);
                }
            }
        }

        /// <summary>
        /// Same toggle as syncOtherTablesButton_OnClick, applied to the Risks &amp; Opportunities
        /// pane and its flag.
        /// </summary>
        private void rAndOButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            ADXRibbonButton button = sender as ADXRibbonButton;
            if (null == button) return;

            Microsoft.Office.Interop.Excel.Workbook workbook = null;

            try
            {
                workbook = ExcelApp.ActiveWorkbook;

                if (null == workbook)
                {
                    ShowProtectedModeError();
                    return;
                }

                // Pressed is reset because the open/closed state is tracked by
                // IsSyncRisksAndOpportunitiesTaskPaneActive and the pane's visibility, not by the button.
                button.Pressed = false;

                if (IsSyncRisksAndOpportunitiesTaskPaneActive && syncRisksAndOpportunitiesTaskPane.TaskPaneInstance.Visible)
                {
                    IsSyncRisksAndOpportunitiesTaskPaneActive = false;
                    syncRisksAndOpportunitiesTaskPane.TaskPaneInstance.Hide();
                }
                else
                {
                    IsSyncRisksAndOpportunitiesTaskPaneActive = true;
                    syncRisksAndOpportunitiesTaskPane.TaskPaneInstance.Show();
                }
            }
            catch (Exception e)
            {
                ExceptionManager.ProcessException(e, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
            finally
            {
                if (null != workbook && Marshal.IsComObject(workbook))
                {
                    Marshal.ReleaseComObject(workbook);
                }
            }
        }

        /// <summary>
        /// Saves user data as Excel begins shutting down; a failure is shown to the user rather
        /// than stopping shutdown.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            try
            {
                UserDataManager.PersistUserData();
            }
            catch (Exception ex)
            {
                ExceptionManager.ProcessException(ex, new ExceptionActions { AlwaysAction = ShowErrorMessage });
            }
        }

        /// <summary>
        /// Warns when an edit changes the active sheet's used column count and that sheet has a
        /// Risks &amp; Opportunities configuration.
        /// </summary>
        private void excelEvents_SheetChange(object sender, object sheet, object range)
        {
            // Short circuit if the user is not logged in
            if (AuthenticationManager.Status != ConnectionStatus.Connected) return;
            DebugLog.Log("excelEvents_SheetChange");

            Microsoft.Office.Interop.Excel.Worksheet ws = null;

            try
            {
                ws = GetActiveSheet();

                if (ws == null) return;

                // NumColumnsHasChanged runs first and updates the baseline on every edit, even on
                // sheets without configuration; swapping the operands would leave the baseline
                // stale on those sheets and give a false warning later.
                if (NumColumnsHasChanged(ws) && RiskService.WorksheetHasRiskOrOpportunityConfiguration(ws))
                {
                    InformUserThatConfigMayNeedToBeUpdate();
                }
            }
            finally
            {
                if (null != ws && Marshal.IsComObject(ws))
                {
                    Marshal.ReleaseComObject(ws);
                }
            }
        }

        /// <summary>
        /// Compares with the stored count and stores the new one, so each change is reported once.
        /// Example: baseline 5, a sixth column is filled, returns true and stores 6; the next edit
        /// inside those columns returns false.
        /// </summary>
        private bool NumColumnsHasChanged(Microsoft.Office.Interop.Excel.Worksheet activeSheet)
        {
            var count = activeSheet.UsedRange.Columns.Count;
            var countHasChanged = _columnCount != count;
            DebugLog.Log($"NumColumnsHasChanged {countHasChanged} from {_columnCount} to {count}");
            _columnCount = count;
            return countHasChanged;
        }

        /// <summary>
        /// Shows a Windows tray balloon rather than a modal dialog, so editing is not interrupted.
        /// </summary>
        private void InformUserThatConfigMayNeedToBeUpdate()
        {
            // Each warning creates a new tray icon, disposed once its balloon closes.
            var notifyIcon = new NotifyIcon
            {
                Visible = true,
                BalloonTipTitle = "Syvetia",
                BalloonTipText = "A Risks & Opportunities sync with Syvetia is configured for this worksheet. Update the config with any column changes (via Syvetia tab).",
                BalloonTipIcon = ToolTipIcon.Warning,
                Icon = System.Drawing.SystemIcons.Application
            };

            // The icon is disposed whichever way the balloon ends, closed or clicked, so it is
            // removed from the tray.
            notifyIcon.BalloonTipClosed += (sender, e) => notifyIcon.Dispose();
            notifyIcon.BalloonTipClicked += (sender, e) => notifyIcon.Dispose();
            // 5000 ms is the requested display time for the balloon.
            notifyIcon.ShowBalloonTip(5000);
        }

        #endregion Other Events

        #region Unity

        /// <summary>
        /// Properties marked [Dependency] are null until UnityContainer.BuildUp runs in
        /// AddinModule_AddinInitialize; handlers that run earlier would see null.
        /// </summary>
        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }

        [Dependency]
        public ISyvetiaDataManager SyvetiaDataManager { get; set; }

        [Dependency]
        public IAuthenticationManager AuthenticationManager { get; set; }

        [Dependency]
        public ICommonApiClient CommonApiClient { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        [Dependency]
        public IExceptionManager ExceptionManager { get; set; }

        [Dependency]
        public IRiskService RiskService { get; set; }

        [Dependency]
        public IUserDataManager UserDataManager { get; set; }

        /// <summary>
        /// Set once at initialisation from UnityConfiguration; the container also holds the IMapper
        /// instance.
        /// </summary>
        public IUnityContainer UnityContainer { get; private set; }

        /// <summary>
        /// Changed only by the ribbon toggle handlers and not when the user closes the pane, which
        /// is why those handlers also check Visible.
        /// </summary>
        public bool IsSyncOtherTablesTaskPaneActive { get; private set; }

        public bool IsSyncRisksAndOpportunitiesTaskPaneActive { get; private set; }

        #endregion Unity

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        /// <remarks>
        /// In the System.ComponentModel.Component derived classes this method is used to free managed resources.
        /// The Windows.Forms.UserControl (wich your Main Connect class should implement) that you can use to place your module's UI also uses it to free managed resources.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // The container owns every ribbon control, task-pane item and event component created
            // in InitializeComponent, so disposing it frees them all.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Studio Artifacts
        
        private System.ComponentModel.IContainer components;
        private ADXRibbonTab syvetiaRibbon;
        private ADXRibbonGroup connectionRibbonGroup;
        private ADXRibbonButton ConnectToSyvetiaButton;
        private ADXRibbonSeparator connectionGroupRibbonSeparator;
        private ADXRibbonButton DisconnectFromSyvetiaButton;
        private ADXRibbonLabel connectionStatus;
        private ADXRibbonLabel versionLabel;
        private ADXRibbonGroup AdminRibbonGroup;
        private ADXRibbonDropDown licenceDropDown;
        private ADXExcelTaskPanesManager syvetiaTaskPanesManager;
        private ADXExcelAppEvents excelEvents;
        private ADXRibbonGroup syncOptionsRibbonGroup;
        private ADXRibbonButton syncOtherTablesButton;
        private ADXExcelTaskPanesCollectionItem syncOtherTablesTaskPane;
        
        private ADXRibbonButton rAndOButton;
        private ADXExcelTaskPanesCollectionItem syncRisksAndOpportunitiesTaskPane;

        /// <summary>
        /// Builds the ribbon tab with its Connection, Sync Options and Admin groups, registers the
        /// two task panes and hooks the Excel and add-in events. The sync and Admin groups and the
        /// Disconnect button start hidden and are shown by UpdateConnectionStatus and
        /// ProcessNewUserData.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            syvetiaRibbon = new ADXRibbonTab(components);
            connectionRibbonGroup = new ADXRibbonGroup(components);
            ConnectToSyvetiaButton = new ADXRibbonButton(components);
            DisconnectFromSyvetiaButton = new ADXRibbonButton(components);
            connectionGroupRibbonSeparator = new ADXRibbonSeparator(components);
            connectionStatus = new ADXRibbonLabel(components);
            versionLabel = new ADXRibbonLabel(components);
            syncOptionsRibbonGroup = new ADXRibbonGroup(components);
            rAndOButton = new ADXRibbonButton(components);
            syncOtherTablesButton = new ADXRibbonButton(components);
            AdminRibbonGroup = new ADXRibbonGroup(components);
            licenceDropDown = new ADXRibbonDropDown(components);
            syvetiaTaskPanesManager = new ADXExcelTaskPanesManager(components);
            syncOtherTablesTaskPane = new ADXExcelTaskPanesCollectionItem(components);
            syncRisksAndOpportunitiesTaskPane = new ADXExcelTaskPanesCollectionItem(components);
            excelEvents = new ADXExcelAppEvents(components);

            syvetiaRibbon.Caption = "Syvetia";
            syvetiaRibbon.Controls.Add(connectionRibbonGroup);
            syvetiaRibbon.Controls.Add(syncOptionsRibbonGroup);
            syvetiaRibbon.Controls.Add(AdminRibbonGroup);
            syvetiaRibbon.Id = "adxRibbonTab_d5b8c09c901f42ea85455ecf6f59c8f4";
            syvetiaRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            connectionRibbonGroup.Caption = "Connection";
            connectionRibbonGroup.Controls.Add(ConnectToSyvetiaButton);
            connectionRibbonGroup.Controls.Add(DisconnectFromSyvetiaButton);
            connectionRibbonGroup.Controls.Add(connectionGroupRibbonSeparator);
            connectionRibbonGroup.Controls.Add(connectionStatus);
            connectionRibbonGroup.Controls.Add(versionLabel);
            connectionRibbonGroup.Id = "adxRibbonGroup_d779f6bd9abe4a74ad8075132ab132e0";
            connectionRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            connectionRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            ConnectToSyvetiaButton.Caption = "Connect to Syvetia";
            ConnectToSyvetiaButton.Glyph = (System.Drawing.Image)(MivoRo.Properties.Resources.syvetia_logo_icon_grey_on_transparent);
            ConnectToSyvetiaButton.Id = "adxRibbonButton_45399af629e846e8b1af5a681675aade";
            ConnectToSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            ConnectToSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            ConnectToSyvetiaButton.ScreenTip = "Click to connect with Syvetia";
            ConnectToSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            ConnectToSyvetiaButton.OnClick += ConnectToSyvetiaButton_OnClick;
            DisconnectFromSyvetiaButton.Caption = "Disconnect";
            DisconnectFromSyvetiaButton.Glyph = (System.Drawing.Image)(MivoRo.Properties.Resources.syvetia_logo_icon_on_transparent);
            DisconnectFromSyvetiaButton.Id = "adxRibbonButton_8370bc0498a94d5897b491d4a2b90db0";
            DisconnectFromSyvetiaButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            DisconnectFromSyvetiaButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            DisconnectFromSyvetiaButton.ScreenTip = "Click to disconnect from Syvetia";
            DisconnectFromSyvetiaButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            DisconnectFromSyvetiaButton.Visible = false;
            DisconnectFromSyvetiaButton.OnClick += DisconnectFromSyvetiaButton_OnClick;
            connectionGroupRibbonSeparator.Id = "adxRibbonSeparator_c9aafbdaa5154cd5828935dd5c0e3192";
            connectionGroupRibbonSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            connectionStatus.Caption = "Disconnected";
            connectionStatus.Enabled = false;
            connectionStatus.Id = "adxRibbonLabel_a9b943ba54804721aab7cea5fca3decd";
            connectionStatus.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            connectionStatus.ScreenTip = "Current Syvetia connection status";
            versionLabel.Caption = "Version [version]";
            versionLabel.Enabled = false;
            versionLabel.Id = "adxRibbonLabel_500ed3552892455e9fe429bd86ffac81";
            versionLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            versionLabel.ScreenTip = "Syvetia Addin version";
            syncOptionsRibbonGroup.Caption = "Sync Options";
            syncOptionsRibbonGroup.Controls.Add(rAndOButton);
            syncOptionsRibbonGroup.Controls.Add(syncOtherTablesButton);
            syncOptionsRibbonGroup.Id = "adxRibbonGroup_4b8e9a1f145a4513a2a950ab8157c733";
            syncOptionsRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            syncOptionsRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            syncOptionsRibbonGroup.Visible = false;
            rAndOButton.Caption = "Risks && Opportunities";
            rAndOButton.Glyph = (System.Drawing.Image)(MivoRo.Properties.Resources.icon_exclamation_grey_x64);
            rAndOButton.Id = "rAndOButton";
            rAndOButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            rAndOButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            rAndOButton.ScreenTip = "Sync Risks or Opportunities with Syvetia";
            rAndOButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            rAndOButton.OnClick += rAndOButton_OnClick;
            syncOtherTablesButton.Caption = "Other Tables";
            syncOtherTablesButton.Glyph = (System.Drawing.Image)(MivoRo.Properties.Resources.icon_settings_grey_x64);
            syncOtherTablesButton.Id = "syncOptionsButton";
            syncOtherTablesButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            syncOtherTablesButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            syncOtherTablesButton.ScreenTip = "Configure what data to send to Syvetia and where to send it";
            syncOtherTablesButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            syncOtherTablesButton.OnClick += syncOtherTablesButton_OnClick;
            AdminRibbonGroup.Caption = "Admin";
            AdminRibbonGroup.Controls.Add(licenceDropDown);
            AdminRibbonGroup.Id = "adxRibbonGroup_2c9f1e528faf4b35912fa196c1067dc5";
            AdminRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            AdminRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            AdminRibbonGroup.Visible = false;
            licenceDropDown.Caption = "Licence";
            licenceDropDown.Id = "adxRibbonDropDown_e079da93b87841ed94a3e4e1c4a76abb";
            licenceDropDown.ImageTransparentColor = System.Drawing.Color.Transparent;
            licenceDropDown.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            licenceDropDown.OnAction += licenceDropDown_OnAction;
            syvetiaTaskPanesManager.Items.Add(syncOtherTablesTaskPane);
            syvetiaTaskPanesManager.Items.Add(syncRisksAndOpportunitiesTaskPane);
            syvetiaTaskPanesManager.VisualStyle = AddinExpress.XL.ADXExcelVisualStyle.Default;
            syvetiaTaskPanesManager.ADXError += syvetiaTaskPanesManager_ADXError;
            syvetiaTaskPanesManager.SetOwner(this);
            syncOtherTablesTaskPane.AllowedDropPositions = AddinExpress.XL.ADXExcelAllowedDropPositions.Left | AddinExpress.XL.ADXExcelAllowedDropPositions.Right;
            syncOtherTablesTaskPane.AlwaysShowHeader = true;
            syncOtherTablesTaskPane.CloseButton = true;
            syncOtherTablesTaskPane.Position = AddinExpress.XL.ADXExcelTaskPanePosition.Right;
            syncOtherTablesTaskPane.TaskPaneClassName = "MivoRo.SyncOtherTablesTaskPane";
            syncRisksAndOpportunitiesTaskPane.Position = AddinExpress.XL.ADXExcelTaskPanePosition.Right;
            syncRisksAndOpportunitiesTaskPane.TaskPaneClassName = "MivoRo.SyncRisksAndOpportunitiesTaskPane";
            excelEvents.SheetSelectionChange += excelEvents_SheetSelectionChange;
            excelEvents.SheetActivate += excelEvents_SheetActivate;
            excelEvents.SheetChange += excelEvents_SheetChange;
            excelEvents.WorkbookActivate += excelEvents_WorkbookActivate;
            excelEvents.WorkbookBeforeClose += excelEvents_WorkbookBeforeClose;
            excelEvents.WorkbookBeforeSave += excelEvents_WorkbookBeforeSave;
            AddinName = "MivoRo";
            SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            AddinInitialize += AddinModule_AddinInitialize;
            AddinBeginShutdown += AddinModule_AddinBeginShutdown;
            OnError += AddinModule_OnError;
            OnSendMessage += AddinModule_OnSendMessage;

        }

        #endregion Visual Studio Artifacts
    }
}
