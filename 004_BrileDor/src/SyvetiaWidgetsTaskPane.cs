/*
 * Hosts a Word task pane that lists report widgets by category, lets the user configure one, and
 * inserts or refreshes it in the active document. On the first show the pane only hides itself and
 * registers data-change callbacks. Later shows rebuild the category buttons from the lists that
 * WidgetConfigurationOptionsDataChanged stored in _widgetConfigs and _widgetCategories. Checking a
 * category button fills the widget list and the type filter, checking a widget button opens the
 * configuration panel, and that panel's InsertWidget and RefreshWidget events drive the API client
 * and the widget manager. The list, configuration and error panels share one area, and each of the
 * three panel Show methods makes exactly one of them visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;

using Syvetia.MSWord;
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Widgets;

using Syvetia.Office.Common;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.DpiScaling;
using Syvetia.Office.Common.Exceptions;
using Syvetia.Office.Common.Exceptions.Enums;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Extensions;
using BrileDor.Controls;
using BrileDor.Infrastructure;

using AddinExpress.MSO;
using AddinExpress.WD;
using StackifyLib;

namespace BrileDor
{
    public class SyvetiaWidgetsTaskPane : ADXWordTaskPane
    {
        /// <summary>
        /// Extended-window-style index and flag that SuppressFlickering passes to GetWindowLong and
        /// SetWindowLong.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_COMPOSITED = 0x02000000;

        /// <summary>
        /// Largest tooltip side in pixels, also used as the tooltip's left offset; it is not const
        /// because the DPI handler rescales it.
        /// </summary>
        private int MaxPopupSize = 350;
        /// <summary>
        /// Set only by WidgetConfigurationOptionsDataChanged and null until the first options
        /// event; LoadWidgetThumbnailImages checks for that, and ShowWidgetConfiguration relies on
        /// _initialised instead.
        /// </summary>
        private IReadOnlyList<WidgetModel> _widgetConfigs;
        private IReadOnlyList<WidgetCategoryModel> _widgetCategories;
        private WidgetPermissionsModel _widgetPermissions;

        /// <summary>
        /// Each service is resolved on its first Value access, not when the pane is constructed.
        /// </summary>
        private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();
        private readonly Lazy<IWidgetManager> WidgetManager = ServiceLocator.ResolveLazily<IWidgetManager>();
        private readonly Lazy<IGetWidgetRequestBuilder> GetWidgetRequestBuilder = ServiceLocator.ResolveLazily<IGetWidgetRequestBuilder>();
        private readonly Lazy<ISyvetiaApiClient> SyvetiaApiClient = ServiceLocator.ResolveLazily<ISyvetiaApiClient>();
        private readonly Lazy<IExceptionManager> ExceptionManager = ServiceLocator.ResolveLazily<IExceptionManager>();
        private readonly Lazy<ISyvetiaDataManager> SyvetiaDataManager = ServiceLocator.ResolveLazily<ISyvetiaDataManager>();
        private readonly Lazy<IScalingHelper> ScalingHelper = ServiceLocator.ResolveLazily<IScalingHelper>();
        private readonly Lazy<IApplicationSettings> ApplicationSettings = ServiceLocator.ResolveLazily<IApplicationSettings>();

        public const string MultipleSelectTooltipContent = "Press CTRL and click to select or deselect further items from the list. \nAlternatively, pressing SHIFT and clicking (or pressing SHIFT and one of the arrow keys) \nextends the selection from the previously selected item to the current item.";

        /// <summary>
        /// Cache for the SyvetiaRibbonReportWidgetsButton property.
        /// </summary>
        private ADXRibbonButton _syvetiaRibbonReportWidgetsButton;
        private Label _widgetListLoadingLabel;

        /// <summary>
        /// Turns true only once widget options have arrived, so ShowWidgetConfiguration cannot look
        /// up types in a null _widgetConfigs.
        /// </summary>
        private bool _initialised = false;
        /// <summary>
        /// Last absolute DPI factor applied, starting at 1 (100%), so the DPI handler can compute
        /// the relative change.
        /// </summary>
        private float dpiScalingFactor = 1f;
        /// <summary>
        /// Base TabIndex for the category buttons, each of which adds its position in the list.
        /// </summary>
        private readonly int widgetButtonsTabIndexStart;
        /// <summary>
        /// Guards the one-time callback registration in the before-show handler so the callbacks
        /// are not registered twice.
        /// </summary>
        private bool _firstLoad = true;

        private Panel widgetListPanel;
        private Panel widgetErrorPanel;
        private Panel widgetErrorFurtherDetailsPanel;
        private Label widgetErrorFurtherDetailsTitleLabel;
        private Label widgetErrorFurtherDetailsContentLabel;
        private LinkLabel widgetApiErrorMessageLinkLabel;
        private ToolTip howToSelectMultipleToolTip;
        private LinkLabel widgetUiErrorMessageLinkLabel;
        private Label widgetErrorMessageSupportLabel;
        private LinkLabel widgetDefaultErrorMessageLinkLabel;
        private ToolTip widgetTooltip;
        private WidgetConfigurationPanel widgetConfigurationPanel;
        private TableLayoutPanel widgetCategoriesContainer;
        private Panel widgetTypeFilterContainer;
        private Label widgetTypeFilterLabel;
        private ComboBox widgetTypeFilter;
        private TableLayoutPanel widgetListContainer;
        private Panel widgetListScrollContainer;

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// InitializeComponent must run before SuppressFlickering, because SuppressFlickering reads
        /// widgetConfigurationPanel.Handle, which creates the window.
        /// </summary>
        public SyvetiaWidgetsTaskPane()
        {
            InitializeComponent();
            SuppressFlickering(widgetConfigurationPanel);
            widgetButtonsTabIndexStart = 0;
        }

        #region Properties

        protected ADXRibbonButton SyvetiaRibbonReportWidgetsButton
        {
            get
            {
                // A null lookup result is not cached, so the search runs again on each get until a
                // button is found.
                return _syvetiaRibbonReportWidgetsButton ?? (_syvetiaRibbonReportWidgetsButton = FindAdxRibbonButton("syvetiaRibbonReportWidgetsButton"));
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// On the first show, registers the pane's own callbacks and the configuration panel's
        /// callback for project, widget-option and licence data, and builds no list. Every later
        /// show rebuilds the list from the stored configs without fetching them. Being async void,
        /// any exception not caught inside InitWidgetListPanel goes to the synchronization context.
        /// </summary>
        private async void SyvetiaWidgetsTaskPane_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            if (_firstLoad)
            {
                Hide(); // Hide the task pane by default (until a document is opened and we show the widget panel) 

                SyvetiaDataManager.Value.RegisterForProjectDataChange(ProjectDataChanged);
                SyvetiaDataManager.Value.RegisterForWidgetConfigurationOptionsDataChange(WidgetConfigurationOptionsDataChanged);
                SyvetiaDataManager.Value.RegisterForWidgetConfigurationOptionsDataChange(widgetConfigurationPanel.WidgetConfigurationOptionsDataChanged);
                SyvetiaDataManager.Value.RegisterForLicenceDataChange(LicenceDataChanged);
                _firstLoad = false;
            }
            else
            {
                await InitWidgetListPanel(fetchWidgetConfigs: false);//getting the widget configs every time the panel opens is slowing down the panel a lot, so only refresh when it's opened the first time
            }
        }

        /// <summary>
        /// Clears the widget buttons, type filter and category buttons, then shows the list panel
        /// with only the loading label. It optionally awaits a fetch of the options, then attaches
        /// thumbnails and rebuilds the category buttons from _widgetCategories. Any exception goes
        /// to ExceptionManager, whose AlwaysAction switches to the error panel on the control's
        /// thread.
        /// </summary>
        private async Task InitWidgetListPanel(bool fetchWidgetConfigs = false)
        {
            ResetWidgetButtons(suspendLayout: true);
            ResetWidgetListFilters();
            ResetCategoryFilterButtons(suspendLayout: true);

            ShowLoadingWidgetsLabel();
            ShowWidgetListPanel();

            try
            {
                // Only fetch widgets if we need to - this operation is time-consuming and the widget data doesn't change often
                if (fetchWidgetConfigs)
                {
                    await SyvetiaDataManager.Value.GetWidgetConfigurationOptions();
                }

                // InvokeIfRequired runs these steps on the control's thread if the continuation
                // after the await is on another one.
                this.InvokeIfRequired(() =>
                {
                    // Thumbnails are attached to the shared WidgetModel objects here, before any
                    // widget button exists, because AddWidgetButtons wires hover tooltips only for
                    // models that already have an image.
                    LoadWidgetThumbnailImages();

                    HideLoadingWidgetsLabel();

                    AddCategoryFilterButtons(_widgetCategories);
                });
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() => ShowWidgetsTaskPaneErrorPanel(e))
                });
            }
        }

        /// <summary>
        /// Opens the configuration panel for a widget already in the document, looked up by id in
        /// the active document data and then by WidgetTypeId in _widgetConfigs. It returns silently
        /// before initialisation or for an unknown id. A missing type, which includes a Financial
        /// widget when CanAccessCost is false, shows the error panel instead.
        /// </summary>
        public void ShowWidgetConfiguration(string widgetId)
        {
            if (!_initialised)
            {
                return;
            }

            var documentData = DocumentDataManager.Value.GetActiveDocumentData();
            var widgetData = documentData.Widgets.FirstOrDefault(x => x.Id == widgetId);

            if (widgetData == null)
            {
                return;
            }

            var widgetConfig = _widgetConfigs.FirstOrDefault(x => x.Id == widgetData.WidgetTypeId);

            if (widgetConfig == null)
            {
                // This shouldn't really happen, but just in case the widget type no longer exists
                ShowWidgetsTaskPaneErrorPanel(new UiException(UiExceptionType.Information, "No data not found for this widget. This widget will not update or refresh when running a report. Please replace with a new widget."));
                return;
            }

            // Clone the widget data as we will be making changes that we only apply if we click the "Refresh Widget" button
            var newWidgetData = widgetData.Clone();

            ShowWidgetConfigurationPanel(widgetConfig, newWidgetData);
        }

        /// <summary>
        /// Acts only while the configuration panel is showing an existing widget, returning to the
        /// list; configuration of a new widget is left open.
        /// </summary>
        public void ResetWidgetConfigurationAfterWidgetSelection()
        {
            if (!widgetConfigurationPanel.Visible || !widgetConfigurationPanel.IsEditingExistingWidget)
            {
                return;
            }

            this.InvokeIfRequired(ShowWidgetListPanel);
        }

        #endregion

        #region Display Methods

        /// <summary>
        /// Derives a resource key from each ThumbnailPath by taking the file name without its
        /// extension and turning spaces and hyphens into underscores. For example, "charts/Bar
        /// Chart-v2.png" becomes "Bar_Chart_v2". A blank path, a missing resource or a non-Bitmap
        /// resource leaves that model's ThumbnailImage unchanged.
        /// </summary>
        private void LoadWidgetThumbnailImages()
        {
            if (_widgetConfigs == null)
            {
                return;
            }

            var resourceManager = Properties.Resources.ResourceManager;

            foreach (var config in _widgetConfigs)
            {
                if (string.IsNullOrWhiteSpace(config.ThumbnailPath))
                {
                    continue;
                }

                var thumbnailResourceKey = Path.GetFileNameWithoutExtension(config.ThumbnailPath)
                    .Replace(" ", "_")
                    .Replace("-", "_");
                

                if (!(resourceManager.GetObject(thumbnailResourceKey) is Bitmap image))
                {
                    continue;
                }

                config.ThumbnailImage = image;
            }
        }

        /// <summary>
        /// The label, its panel and the pane are suspended together so the visibility change causes
        /// a single layout pass.
        /// </summary>
        private void ShowLoadingWidgetsLabel()
        {
            SuspendLayoutForControls(_widgetListLoadingLabel, widgetListPanel, this);

            _widgetListLoadingLabel.Visible = true;

            ResumeLayoutForControls(_widgetListLoadingLabel, widgetListPanel, this);
        }

        private void HideLoadingWidgetsLabel()
        {
            SuspendLayoutForControls(_widgetListLoadingLabel, widgetListPanel, this);

            _widgetListLoadingLabel.Visible = false;

            ResumeLayoutForControls(_widgetListLoadingLabel, widgetListPanel, this);
        }

        /// <summary>
        /// Besides switching panels, unchecks the checked widget button so that choosing the same
        /// widget again raises CheckedChanged and reopens the configuration.
        /// </summary>
        private void ShowWidgetListPanel()
        {
            SuspendLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);

            widgetListPanel.Visible = true;
            widgetConfigurationPanel.Visible = false;
            widgetErrorPanel.Visible = false;
            // The buttons share one container, so at most one is checked, which is why
            // DeselectRadioButtons stops after the first checked one.
            DeselectRadioButtons(widgetListContainer.Controls);

            ResumeLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);
        }

        /// <summary>
        /// Reset runs before Show so fields from the previously shown widget do not carry over; a
        /// null widgetData means a new widget.
        /// </summary>
        private void ShowWidgetConfigurationPanel(WidgetModel widgetModel, IWidgetData widgetData = null)
        {
            SuspendLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);

            widgetConfigurationPanel.Reset();
            widgetConfigurationPanel.Show(widgetModel, widgetData);

            widgetConfigurationPanel.Visible = true;
            widgetListPanel.Visible = false;
            widgetErrorPanel.Visible = false;

            ResumeLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);
        }

        /// <summary>
        /// Chooses one of three link labels. A 401 ApiException shows the login message, a
        /// UiException shows the generic retry message, and anything else shows the default
        /// message. All three links re-fetch options through InitWidgetListPanel. The details panel
        /// appears only when there is non-blank text to show.
        /// </summary>
        private void ShowWidgetsTaskPaneErrorPanel(Exception ex)
        {
            SuspendLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);

            widgetErrorPanel.Visible = true;
            widgetListPanel.Visible = false;
            widgetConfigurationPanel.Visible = false;

            widgetApiErrorMessageLinkLabel.Visible = ex is ApiException apiEx && apiEx.HttpStatusCode == HttpStatusCode.Unauthorized;
            widgetUiErrorMessageLinkLabel.Visible = ex is UiException;
            widgetDefaultErrorMessageLinkLabel.Visible = !widgetApiErrorMessageLinkLabel.Visible && !widgetUiErrorMessageLinkLabel.Visible;

            // A 404 replaces the exception message with a fixed text; any other exception shows
            // its own message.
            var furtherDetails = ex is ApiException apiEx2 && apiEx2.HttpStatusCode == HttpStatusCode.NotFound
                ? "API endpoint not found"
                : ex.Message;

            var hasFurtherDetails = !string.IsNullOrWhiteSpace(furtherDetails);
            widgetErrorFurtherDetailsContentLabel.Text = hasFurtherDetails ? furtherDetails : string.Empty;
            widgetErrorFurtherDetailsPanel.Visible = hasFurtherDetails;

            ResumeLayoutForControls(widgetListPanel, widgetConfigurationPanel, widgetErrorPanel, this);
        }

        /// <summary>
        /// Lays out one button per category in a three-column grid, filling rows left to right and
        /// adding an auto-size row whenever a row fills. For example, 7 categories go to (0,0),
        /// (1,0), (2,0), (0,1), (1,1), (2,1) and (0,2), and RowCount ends at 3. Each button's Tag
        /// holds its category model, which is read by the check handler, GetSelectedKpi and the
        /// type-filter handler.
        /// </summary>
        private void AddCategoryFilterButtons(IReadOnlyList<WidgetCategoryModel> categories)
        {
            SuspendLayoutForControls(widgetCategoriesContainer, widgetListPanel);

            var columnCount = 3;
            // Integer division, so each of the three columns gets 33 percent.
            var columnWidthPercentage = 100 / columnCount;
            var categoryTabIndex = widgetButtonsTabIndexStart;

            widgetCategoriesContainer.Controls.Clear();
            widgetCategoriesContainer.RowStyles.Clear();
            widgetCategoriesContainer.ColumnStyles.Clear();
            widgetCategoriesContainer.RowCount = 1;

            widgetCategoriesContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            widgetCategoriesContainer.ColumnCount = columnCount;

            for (int i = 0; i < columnCount; i++)
            {
                widgetCategoriesContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, columnWidthPercentage));
            }

            var currentRowIndex = 0;
            var currentColumnIndex = 0;

            for (var i = 0; i < categories.Count; i++)
            {
                var category = categories[i];

                var categoryButton = new RadioButton
                {
                    Appearance = Appearance.Button,
                    Margin = new Padding(0),
                    Name = $"widget-list-filter-category-{category.Name}",
                    Padding = new Padding(2, 10, 2, 10),
                    AutoSize = true,
                    Dock = DockStyle.Fill,
                    TabIndex = categoryTabIndex + i,
                    TabStop = true,
                    Text = category.Name,
                    TextAlign = ContentAlignment.MiddleCenter,
                    UseVisualStyleBackColor = true,
                    Tag = category,
                    UseMnemonic = false
                };

                categoryButton.CheckedChanged += widgetCategoryButton_CheckChanged;

                widgetCategoriesContainer.Controls.Add(categoryButton, currentColumnIndex, currentRowIndex);
                currentColumnIndex++;

                if (currentColumnIndex >= columnCount)
                {
                    currentRowIndex++;
                    currentColumnIndex = 0;
                    widgetCategoriesContainer.RowCount++;
                    widgetCategoriesContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                }
            }

            ResumeLayoutForControls(widgetCategoriesContainer, widgetListPanel);
        }

        /// <summary>
        /// The flag lets a caller that has already suspended these controls skip the extra
        /// suspend/resume pair.
        /// </summary>
        private void ResetCategoryFilterButtons(bool suspendLayout = true)
        {
            if (suspendLayout)
            {
                SuspendLayoutForControls(widgetCategoriesContainer, widgetListPanel);
            }
            
            widgetCategoriesContainer.Controls.Clear();
            widgetCategoriesContainer.RowStyles.Clear();
            widgetCategoriesContainer.ColumnStyles.Clear();

            if (suspendLayout)
            {
                ResumeLayoutForControls(widgetCategoriesContainer, widgetListPanel);
            }
        }

        /// <summary>
        /// Rebuilds the widget list with one auto-size row per model, placing each button in the
        /// row just added. For example, with two widgets, RowCount goes 0→1 with the first button
        /// in row 0, then 1→2 with the second in row 1. The container is made visible again at the
        /// end, because ResetWidgetButtons hides it.
        /// </summary>
        private void AddWidgetButtons(IReadOnlyList<WidgetModel> widgetList, bool visible)
        {
            SuspendLayoutForControls(widgetListPanel, widgetListScrollContainer, widgetListContainer);

            // Passes false because this method has already suspended the same controls.
            ResetWidgetButtons(suspendLayout: false);

            for (var i = 0; i < widgetList.Count; i++)
            {
                widgetListContainer.RowCount += 1;
                widgetListContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                var widget = widgetList[i];

                var widgetButton = new RadioButton
                {
                    Appearance = Appearance.Button,
                    Margin = new Padding(0),
                    Name = string.Format("widget-button-{0}", widget.Id),
                    Padding = new Padding(5, 10, 5, 10),
                    AutoSize = true,
                    Dock = DockStyle.Fill,
                    TabStop = true,
                    Text = widget.Name,
                    TextAlign = ContentAlignment.MiddleLeft,
                    UseVisualStyleBackColor = true,
                    Tag = widget,
                    UseMnemonic = false
                };

                // Only buttons with a thumbnail get the hover tooltip; the owner-drawn Popup and
                // Draw handlers size and paint it from the button's Tag.
                if(widget.ThumbnailImage != null)
                {
                    widgetButton.MouseEnter += (object sender, EventArgs args) =>
                    {
                        // The negative x offset of MaxPopupSize places the tooltip to the left of
                        // the button, about one maximum width away.
                        widgetTooltip.Show(widget.Name, widgetButton, -MaxPopupSize, -20);
                    };

                    widgetButton.MouseLeave += (object sender, EventArgs args) =>
                    {
                        widgetTooltip.Hide(widgetButton);
                    };

                }


                widgetButton.CheckedChanged += widgetButton_CheckChanged;

                widgetListContainer.Controls.Add(widgetButton, 0, widgetListContainer.RowCount - 1);
            }

            widgetListContainer.Visible = true;

            ResumeLayoutForControls(widgetListPanel, widgetListScrollContainer, widgetListContainer);
        }

        /// <summary>
        /// Empties the list, sets RowCount to 0 and hides the container until AddWidgetButtons
        /// fills it again.
        /// </summary>
        private void ResetWidgetButtons(bool suspendLayout = true)
        {
            if (suspendLayout)
            {
                SuspendLayoutForControls(widgetListContainer, widgetListScrollContainer, widgetListPanel);
            }

            widgetListContainer.Controls.Clear();
            widgetListContainer.RowStyles.Clear();
            widgetListContainer.RowCount = 0;
            widgetListContainer.Visible = false;

            if (suspendLayout)
            {
                ResumeLayoutForControls(widgetListContainer, widgetListScrollContainer, widgetListPanel);
            }
        }

        #endregion

        #region Data Change Methods
        
        /// <summary>
        /// Forwards the project list to the configuration panel, logging its count only when
        /// detailed logging is on.
        /// </summary>
        private void ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            if (ApplicationSettings.Value.EnableDetailedLogging)
            {
                Logger.Queue(@"DEBUG", $"ProjectDataChanged ({projects.Count})", null);
            }

            widgetConfigurationPanel.ProjectDataChanged(projects);
        }

        /// <summary>
        /// Builds the pane's filtered lists from a new options object: categories with a Kpi come
        /// first, each group sorted by name, and only widgets whose Destination includes NewReport
        /// are kept, sorted by name. Financial categories and widgets are removed unless the
        /// permissions allow cost access. A null Permissions object is replaced by a new model, so
        /// the check uses that model's default CanAccessCost. The UI is not rebuilt here.
        /// </summary>
        private void WidgetConfigurationOptionsDataChanged(WidgetConfigurationOptionsModel options)
        {
            _widgetPermissions = options.Permissions ?? new WidgetPermissionsModel();
            // Sorting descending on a bool puts true, meaning a Kpi is present, before false.
            var categories = options.Categories
                .OrderByDescending(x => x.Kpi.HasValue)
                .ThenBy(x => x.Name)
                .ToList();

            var widgets = options.Widgets.Where(x => x.Destination.HasFlag(DashboardWidgetDestination.NewReport))
                .OrderBy(x => x.Name)
                .ToList();

            if (!_widgetPermissions.CanAccessCost)
            {
                categories.RemoveAll(x => x.WidgetCategory == WidgetCategory.Financial);
                widgets.RemoveAll(x => x.WidgetCategory == WidgetCategory.Financial);
            }

            if (ApplicationSettings.Value.EnableDetailedLogging)
            {
                Logger.Queue(@"DEBUG", $"WidgetConfigurationOptionsDataChanged ({widgets.Count})", null);
            }

            _widgetCategories = categories;
            _widgetConfigs = widgets;
            // The request builder receives the same filtered list, so it sees the same widgets as
            // the buttons.
            GetWidgetRequestBuilder.Value.WidgetConfigsChanged(_widgetConfigs);
            _initialised = true;
        }

        /// <summary>
        /// The null-conditional lets a null licence still be logged before it is forwarded to the
        /// configuration panel.
        /// </summary>
        private void LicenceDataChanged(LicenceData licenceData)
        {
            if (ApplicationSettings.Value.EnableDetailedLogging)
            {
                var licenceId = licenceData?.LicenceId;
                Logger.Queue(@"DEBUG", $"LicenceDataChanged ({licenceId})", null);
            }
            widgetConfigurationPanel.LicenceDataChanged(licenceData);
        }

        #endregion

        #region Misc.

        /// <summary>
        /// Null entries are skipped, so callers can pass controls that may not exist.
        /// </summary>
        private static void SuspendLayoutForControls(params Control[] controls)
        {
            foreach (var control in controls.Where(x => x != null))
            {
                control.SuspendLayout();
            }
        }
        
        /// <summary>
        /// ResumeLayout(false) followed by PerformLayout gives each control one explicit layout
        /// pass after the batched changes.
        /// </summary>
        private static void ResumeLayoutForControls(params Control[] controls)
        {
            foreach (var control in controls)
            {
                control.ResumeLayout(false);
                control.PerformLayout();
            }
        }

        /// <summary>
        /// Returns the Kpi of the first checked category button, or null when none is checked, its
        /// Tag is not a category, or that category has no Kpi.
        /// </summary>
        private Kpi? GetSelectedKpi()
        {
            foreach (var kpiButton in widgetCategoriesContainer.Controls.OfType<RadioButton>())
            {
                if (!kpiButton.Checked)
                {
                    continue;
                }

                var kpiCategory = kpiButton.Tag as WidgetCategoryModel;
                if (kpiCategory == null)
                {
                    continue;
                }

                return kpiCategory.Kpi;
            }

            return null;
        }

        /// <summary>
        /// Unchecks the first checked button in the collection and stops; a null collection is
        /// ignored.
        /// </summary>
        private void DeselectRadioButtons(Control.ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }

            foreach (RadioButton radioButton in controls)
            {
                if (radioButton == null || !radioButton.Checked)
                {
                    continue;
                }

                radioButton.Checked = false;
                break;
            }
        }

        /// <summary>
        /// Yields null when AddinModule is not an AddinModule or when the found control is not a
        /// ribbon button.
        /// </summary>
        private ADXRibbonButton FindAdxRibbonButton(string id)
        {
            return (AddinModule as AddinModule)?.FindRibbonControl(id) as ADXRibbonButton;
        }
        #endregion

        #region Event handlers - General

        private void SyvetiaWidgetsTaskPane_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the ribbon button's glyph in step with the pane: blue while it is visible, grey
        /// while it is hidden.
        /// </summary>
        private void SyvetiaWidgetsTaskPane_VisibleChanged(object sender, EventArgs e)
        {
            SyvetiaRibbonReportWidgetsButton.Glyph = Visible
                ? Properties.Resources.icon_chart_blue_x64
                : Properties.Resources.icon_chart_grey_x64;
        }

        #endregion

        #region Event handlers - Widget List Panel

        /// <summary>
        /// CheckedChanged fires for the button being unchecked as well as the one being checked, so
        /// the early return makes the list rebuild once per selection.
        /// </summary>
        private void widgetCategoryButton_CheckChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null || !radioButton.Checked)
            {
                return;
            }

            var category = (WidgetCategoryModel)radioButton.Tag;
            // The type filter is rebuilt before the list, and its selection is set with its
            // handler detached, so it does not trigger a second rebuild.
            SetupWidgetTypeFilters(category.WidgetCategory);

            // This initial list matches on WidgetCategory only, while the type-filter handler also
            // matches on Kpi.
            var list = radioButton.Checked
                ? _widgetConfigs.Where(x => x.WidgetCategory == category.WidgetCategory)
                : Enumerable.Empty<WidgetModel>();

            AddWidgetButtons(list.ToList(), true);
        }

        /// <summary>
        /// Collects the distinct FilterType values among the category's widgets and offers "All"
        /// plus one description per value. For example, widgets with types A, A and B give the
        /// items "All", A's description and B's description, with "All" selected.
        /// </summary>
        private void SetupWidgetTypeFilters(WidgetCategory category)
        {
            SuspendLayoutForControls(widgetTypeFilterContainer, widgetTypeFilter);

            ResetWidgetListFilters();

            var filterTypes = _widgetConfigs.Where(x => x.WidgetCategory == category)
                .Select(x => x.FilterType)
                .Distinct()
                .ToList();

            if (filterTypes.Count < 2)
            {
                // If there is only one filter type there is no point having the filter at all
                ResumeLayoutForControls(widgetTypeFilterContainer, widgetTypeFilter);
                return;
            }

            // "All" matches no FilterType description, which is how the filter handler treats it
            // as no type restriction.
            widgetTypeFilter.Items.Add("All");

            var descriptions = new List<string>();

            foreach(var filterType in filterTypes)
            {
                descriptions.Add(filterType.GetEnumDescription());
            }
            widgetTypeFilter.Items.AddRange(descriptions.ToArray());

            // The handler is detached while the initial selection is set, so setting it does not
            // rebuild the list.
            widgetTypeFilter.SelectedIndexChanged -= widgetTypeFilter_SelectedIndexChanged;
            widgetTypeFilter.SelectedIndex = widgetTypeFilter.FindStringExact("All");
            widgetTypeFilter.SelectedIndexChanged += widgetTypeFilter_SelectedIndexChanged;

            widgetTypeFilterContainer.Visible = true;

            ResumeLayoutForControls(widgetTypeFilterContainer, widgetTypeFilter);
        }

        /// <summary>
        /// Hides and empties the type filter without suspending layout; callers suspend around it
        /// where needed.
        /// </summary>
        private void ResetWidgetListFilters()
        {
            widgetTypeFilterContainer.Visible = false;
            widgetTypeFilter.Items.Clear();
        }

        /// <summary>
        /// If the configuration panel fails to open, clears the widget buttons and shows the error
        /// panel instead.
        /// </summary>
        private void ShowWidgetConfigurationPanelForNewWidget(WidgetModel widget)
        {
            try
            {
                ShowWidgetConfigurationPanel(widget);
            }
            catch (Exception ex)
            {
                ResetWidgetButtons(suspendLayout: true);
                ShowWidgetsTaskPaneErrorPanel(ex);
            }
        }

        /// <summary>
        /// Reacts only to the newly checked button; its Tag carries the WidgetModel set by
        /// AddWidgetButtons.
        /// </summary>
        private void widgetButton_CheckChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;

            if (radioButton == null || !radioButton.Checked)
            {
                return;
            }

            var widget = (WidgetModel)radioButton.Tag;

            ShowWidgetConfigurationPanelForNewWidget(widget);
        }

        /// <summary>
        /// Filters by the selected category and its KPI. A selection that matches no FilterType
        /// description keeps only the category filter.
        /// </summary>
        private void widgetTypeFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedKpi = GetSelectedKpi();
            var selectedCategory = widgetCategoriesContainer.Controls.OfType<RadioButton>().FirstOrDefault(x => x.Checked)?.Tag as WidgetCategoryModel;
            // A null selected Kpi matches only widgets whose Kpi is also null, and the category
            // comparison uses the checked category's WidgetCategory.
            var kpiFiltered = _widgetConfigs.Where(x => x.Kpi == selectedKpi && x.WidgetCategory == selectedCategory?.WidgetCategory);
            var value = (sender as ComboBox)?.SelectedItem as string;
            IEnumerable<WidgetModel> filtered = kpiFiltered;

            // The selected text is compared with each FilterType's description in enum order, and
            // the first match narrows the list.
            foreach (FilterType filterType in Enum.GetValues(typeof(FilterType)))
            {
                if (value != filterType.GetEnumDescription())
                { 
                    continue;
                }
                filtered = kpiFiltered.Where(x => x.FilterType == filterType);
                break;
            }
             
            AddWidgetButtons(filtered.ToList(), true);
        }

        #endregion

        #region Event handlers - Widget Configuration Panel

        /// <summary>
        /// Returns to the list and unchecks the widget button, which lets the same widget be
        /// reopened.
        /// </summary>
        private void widgetConfigurationPanel1_BackButton(object sender, EventArgs e)
        {
            ShowWidgetListPanel();
        }

        /// <summary>
        /// All three error link labels share this handler, so recovering from any error re-fetches
        /// options before rebuilding.
        /// </summary>
        private async void widgetErrorMessageLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Fetch the data from the server and re-initialise the widget panel
            await InitWidgetListPanel(fetchWidgetConfigs: true);
        }

        /// <summary>
        /// Hiding the configuration panel by any route discards its unapplied edits.
        /// </summary>
        private void widgetConfigurationPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (!widgetConfigurationPanel.Visible)
            {
                widgetConfigurationPanel.Reset();
            }
        }

        /// <summary>
        /// Sizes the tooltip to the thumbnail, scaled down proportionally so that its larger side
        /// is MaxPopupSize. For example, a 700×350 image with a maximum of 350 gives a factor of
        /// 0.5 and a 350×175 tooltip. Without a thumbnail the tooltip is a MaxPopupSize square, and
        /// the int casts truncate.
        /// </summary>
        private void widgetTooltip_Popup(object sender, PopupEventArgs e)
        {
            var control = e.AssociatedControl;
            var type = control.Tag as WidgetModel;
            var width = type?.ThumbnailImage?.Width ?? MaxPopupSize;
            var height = type?.ThumbnailImage?.Height ?? MaxPopupSize;

            var largestDimension = Math.Max(width, height);
            if (largestDimension > MaxPopupSize)
            {
                var scaleFactor = (float)MaxPopupSize / largestDimension;
                width = (int)(width * scaleFactor);
                height = (int)(height * scaleFactor);
            }
            e.ToolTipSize = new Size(width, height);
        }

        /// <summary>
        /// Stretches the thumbnail over the whole tooltip bounds and falls back to the tooltip
        /// text, the widget name, when there is no thumbnail.
        /// </summary>
        private void widgetTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            var control = e.AssociatedControl;
            var type = control.Tag as WidgetModel;
            if (type?.ThumbnailImage != null)
            {
                
                e.Graphics.DrawImage(type.ThumbnailImage, e.Bounds);
            }
            else
            {
                e.DrawText();
            }
        }

        private void SyvetiaWidgetsTaskPane_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // START_TASK_PANE
            if (e.WParam == new IntPtr(Messages.LicenceChangedMessage))
            {
                // A licence-change message returns the pane to the widget list, which hides any
                // open configuration or error panel.
                ShowWidgetListPanel();
            }
        }
      
        private void widgetConfigurationPanel_ErrorEvent(object sender, Exception e)
        {
            ShowWidgetsTaskPaneErrorPanel(e);
        }

        #endregion

        #region Button click methods

        /// <summary>
        /// Inserts a placeholder at the cursor, fetches either table or chart data for it, fills it
        /// in and records a clone of the widget data in the active document's data. A null
        /// placeholder id ends the handler before the button is disabled. On any exception, the
        /// error panel is shown and the placeholder removed. The finally block re-enables the
        /// Insert button on every path.
        /// </summary>
        private async void widgetConfigurationPanel_InsertWidget(object sender, IWidgetData widgetData)
        {
            var documentData = DocumentDataManager.Value.GetActiveDocumentData();
            var widgetRequest = GetWidgetRequestBuilder.Value.BuildRequest(widgetData, documentData);
            string widgetId = null;

            try
            {
                this.InvokeIfRequired(() =>
                {
                    widgetId = WidgetManager.Value.InsertWidgetPlaceholder(widgetData.Name);
                });

                if (widgetId == null)
                {
                    return;
                }

                // Disable the Insert Widget button until this process is complete
                widgetConfigurationPanel.DisableInsertWidgetButton("Loading widget...");

                if (widgetRequest.IsTableWidget)
                {
                    var response = await SyvetiaApiClient.Value.GetTableWidget(widgetRequest);

                    var tableCount = response.Tables.Count;
                    var rowCount = response.Tables.Sum(t => t.Rows.Count);
                    // For example, 3 tables of 40 rows give 120 rows, which is over 100, so the
                    // user is asked to confirm even though 3 tables is within the limit.
                    var isLargeDataSet = tableCount > 10 || rowCount > 100;
                    
                    // Only the first table's ForceA3PageSize flag is checked, and no tables counts
                    // as false.
                    var isA3 = response.Tables.FirstOrDefault()?.ForceA3PageSize ?? false;

                    var userSaysYes = !isLargeDataSet
                                      || MessageBox.Show($"Based on the filters you have chosen, you are going to insert {tableCount} table(s) with approximately {rowCount} rows of data." +
                                                         " Are you sure this is what you want?",
                                             "Large dataset detected", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;

                    // The A3 prompt is asked only after the large-dataset prompt, if any, was
                    // accepted.
                    if (userSaysYes)
                        userSaysYes = !isA3
                          || MessageBox.Show("The table you are inserting is very large and will only fit on an A3 page. This should not affect the remainder of your document, but you may have trouble printing unless you have support for A3 paper. Are you sure this is what you want?",
                                 "Large table detected", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;

                    // Declining either prompt removes the placeholder from the document and adds no
                    // widget to the document data.
                    if (!userSaysYes)
                    {
                        this.InvokeIfRequired(() => WidgetManager.Value.RemoveWidget(widgetId));
                        this.InvokeIfRequired(ShowWidgetListPanel);
                        return;
                    }
                    else
                    {
                        this.InvokeIfRequired(() => WidgetManager.Value.InsertTable(widgetId, response));

                        // The table flags are derived from the response: more than one table, and
                        // a non-blank title or footer on the first table.
                        widgetData.TableSettings.HasMultipleTables = response.Tables.Count > 1;
                        widgetData.TableSettings.HasTableTitle = !string.IsNullOrWhiteSpace(response.Tables.FirstOrDefault()?.Title);
                        widgetData.TableSettings.HasTableFooter = !string.IsNullOrWhiteSpace(response.Tables.FirstOrDefault()?.Footer);
                    }
                }
                else
                {
                    var widgetImageData = await SyvetiaApiClient.Value.GetChartWidget(widgetRequest);
                    this.InvokeIfRequired(() => WidgetManager.Value.InsertChart(widgetId, widgetImageData));
                }

                // The placeholder id is stored on the panel's object before cloning, so the stored
                // copy carries the id used in the document.
                widgetData.Id = widgetId;
                var data = DocumentDataManager.Value.GetActiveDocumentData();
                // Storing a clone keeps later edits in the configuration panel from changing the
                // recorded document data.
                var widgetDataCopy = widgetData.Clone();
                data.Widgets.Add(widgetDataCopy);

                this.InvokeIfRequired(ShowWidgetListPanel);
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(delegate
                    {
                        ShowWidgetsTaskPaneErrorPanel(e);
                        WidgetManager.Value.RemoveWidget(widgetId);
                    })
                });
            }
            finally
            {
                widgetConfigurationPanel.ResetInsertWidgetButton();
            }
        }

        /// <summary>
        /// Disables the button while WidgetManager refreshes the selected widget, passing this
        /// pane, then returns to the list. Failures go through ExceptionManager to the error panel,
        /// and the button is re-enabled in every case.
        /// </summary>
        private async void WidgetConfigurationPanel_RefreshWidget(object sender, IWidgetData widgetData)
        {
            try
            {
                widgetConfigurationPanel.DisableInsertWidgetButton("Refreshing widget...");

                await WidgetManager.Value.RefreshCurrentlySelectedWidget(widgetData, this);

                this.InvokeIfRequired(ShowWidgetListPanel);
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() => { ShowWidgetsTaskPaneErrorPanel(e); })
                });
            }
            finally
            {
                widgetConfigurationPanel.ResetInsertWidgetButton();
            }
        }

        #endregion

        #region DPI Scaling

        /// <summary>
        /// The event gives the monitor's absolute factor, so only its change since the last event
        /// is applied: moving back to a 100% monitor undoes it. ScaleFactor must be set before
        /// ScaleChildControls uses it. Scale resizes the pane itself, and MaxPopupSize is multiplied
        /// and rounded. For example, a width of 350 at 1.5 becomes 525.
        /// </summary>
        private void SyvetiaWidgetsTaskPane_ADXDPIChanged(object sender, ADXDPIChangedEventArgs e)
        {
            // Moving from 100% to 150% gives a change of 1.5, and moving back gives 1/1.5, about
            // 0.667.
            var change = e.DPIFactor / dpiScalingFactor;
            ScalingHelper.Value.ScaleFactor = change;

            // Setup the size and resize process taking the dpi value of the monitor into account
            dpiScalingFactor = e.DPIFactor;
            
            // Rounding keeps the value stable on a round trip: 350 becomes 525 at 1.5, and 525 ×
            // 0.667 rounds back to 350.
            MaxPopupSize = (int)Math.Round(MaxPopupSize * change);
            Scale(new SizeF(change, change));
            ScalingHelper.Value.ScaleChildControls(this);
        }

        #endregion

        #region Infrastructure

        /// <summary>
        /// Adds WS_EX_COMPOSITED to the panel's existing extended styles, leaving the others in
        /// place, so Windows paints the panel and its children double-buffered and they flicker
        /// less while changing.
        /// </summary>
        private void SuppressFlickering(UserControl userControl)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // no user32 window styles elsewhere (Mono)
            var currentStyle = NativeWinApi.GetWindowLong(userControl.Handle, GWL_EXSTYLE);
            currentStyle |= WS_EX_COMPOSITED;
            NativeWinApi.SetWindowLong(userControl.Handle, GWL_EXSTYLE, currentStyle);
        }

        /// <summary>
        /// The components container owns both ToolTip instances, so disposing it releases them with
        /// the pane.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Builds the pane's controls and wires their events. The list, configuration and error
        /// panels all dock Fill inside the pane and only their Visible flags decide which shows.
        /// Inside widgetListPanel, docking runs from the last-added control, so the loading label
        /// sits at the top, then the category grid, then the type filter, and the scroll container
        /// fills the rest. widgetTooltip is owner-drawn, which is why its Popup and Draw handlers
        /// decide its size and content.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SyvetiaWidgetsTaskPane));
            _widgetListLoadingLabel = new Label();
            widgetListPanel = new Panel();
            widgetListScrollContainer = new Panel();
            widgetListContainer = new TableLayoutPanel();
            widgetTypeFilterContainer = new Panel();
            widgetTypeFilter = new ComboBox();
            widgetTypeFilterLabel = new Label();
            widgetCategoriesContainer = new TableLayoutPanel();
            widgetErrorPanel = new Panel();
            widgetDefaultErrorMessageLinkLabel = new LinkLabel();
            widgetApiErrorMessageLinkLabel = new LinkLabel();
            widgetUiErrorMessageLinkLabel = new LinkLabel();
            widgetErrorMessageSupportLabel = new Label();
            widgetErrorFurtherDetailsPanel = new Panel();
            widgetErrorFurtherDetailsTitleLabel = new Label();
            widgetErrorFurtherDetailsContentLabel = new Label();
            widgetTooltip = new ToolTip(components);
            howToSelectMultipleToolTip = new ToolTip(components);
            widgetConfigurationPanel = new WidgetConfigurationPanel();
            widgetListPanel.SuspendLayout();
            widgetListScrollContainer.SuspendLayout();
            widgetTypeFilterContainer.SuspendLayout();
            widgetErrorPanel.SuspendLayout();
            widgetErrorFurtherDetailsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _widgetListLoadingLabel
            // 
            _widgetListLoadingLabel.Dock = DockStyle.Top;
            _widgetListLoadingLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            _widgetListLoadingLabel.Location = new Point(0, 0);
            _widgetListLoadingLabel.Margin = new Padding(0);
            _widgetListLoadingLabel.Name = "_widgetListLoadingLabel";
            _widgetListLoadingLabel.Padding = new Padding(10);
            _widgetListLoadingLabel.Size = new Size(350, 50);
            _widgetListLoadingLabel.TabIndex = 0;
            _widgetListLoadingLabel.Text = "Loading widgets...";
            // 
            // widgetListPanel
            // 
            widgetListPanel.Controls.Add(widgetListScrollContainer);
            widgetListPanel.Controls.Add(widgetTypeFilterContainer);
            widgetListPanel.Controls.Add(widgetCategoriesContainer);
            widgetListPanel.Controls.Add(_widgetListLoadingLabel);
            widgetListPanel.Dock = DockStyle.Fill;
            widgetListPanel.Location = new Point(0, 0);
            widgetListPanel.Margin = new Padding(0);
            widgetListPanel.Name = "widgetListPanel";
            widgetListPanel.Size = new Size(350, 905);
            widgetListPanel.TabIndex = 1;
            // 
            // widgetListScrollContainer
            // 
            widgetListScrollContainer.AutoScroll = true;
            widgetListScrollContainer.Controls.Add(widgetListContainer);
            widgetListScrollContainer.Dock = DockStyle.Fill;
            widgetListScrollContainer.Location = new Point(0, 104);
            widgetListScrollContainer.Margin = new Padding(0);
            widgetListScrollContainer.Name = "widgetListScrollContainer";
            widgetListScrollContainer.Size = new Size(350, 801);
            widgetListScrollContainer.TabIndex = 4;
            // 
            // widgetListContainer
            // 
            widgetListContainer.AutoSize = true;
            widgetListContainer.ColumnCount = 1;
            widgetListContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            widgetListContainer.Dock = DockStyle.Top;
            widgetListContainer.Location = new Point(0, 0);
            widgetListContainer.Margin = new Padding(0);
            widgetListContainer.Name = "widgetListContainer";
            widgetListContainer.Padding = new Padding(3, 5, 3, 5);
            widgetListContainer.RowCount = 1;
            widgetListContainer.RowStyles.Add(new RowStyle());
            widgetListContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            widgetListContainer.Size = new Size(350, 10);
            widgetListContainer.TabIndex = 3;
            widgetListContainer.Visible = false;
            // 
            // widgetTypeFilterContainer
            // 
            widgetTypeFilterContainer.AutoSize = true;
            widgetTypeFilterContainer.Controls.Add(widgetTypeFilter);
            widgetTypeFilterContainer.Controls.Add(widgetTypeFilterLabel);
            widgetTypeFilterContainer.Dock = DockStyle.Top;
            widgetTypeFilterContainer.Location = new Point(0, 50);
            widgetTypeFilterContainer.Margin = new Padding(0);
            widgetTypeFilterContainer.Name = "widgetTypeFilterContainer";
            widgetTypeFilterContainer.Padding = new Padding(5);
            widgetTypeFilterContainer.Size = new Size(350, 54);
            widgetTypeFilterContainer.TabIndex = 2;
            widgetTypeFilterContainer.Visible = false;
            // 
            // widgetTypeFilter
            // 
            widgetTypeFilter.Dock = DockStyle.Top;
            widgetTypeFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            widgetTypeFilter.FormattingEnabled = true;
            widgetTypeFilter.Location = new Point(5, 28);
            widgetTypeFilter.Margin = new Padding(0);
            widgetTypeFilter.Name = "widgetTypeFilter";
            widgetTypeFilter.Size = new Size(340, 21);
            widgetTypeFilter.TabIndex = 3;
            // 
            // widgetTypeFilterLabel
            // 
            widgetTypeFilterLabel.AutoSize = true;
            widgetTypeFilterLabel.Dock = DockStyle.Top;
            widgetTypeFilterLabel.Location = new Point(5, 5);
            widgetTypeFilterLabel.Margin = new Padding(0);
            widgetTypeFilterLabel.Name = "widgetTypeFilterLabel";
            widgetTypeFilterLabel.Padding = new Padding(0, 5, 0, 5);
            widgetTypeFilterLabel.Size = new Size(153, 23);
            widgetTypeFilterLabel.TabIndex = 3;
            widgetTypeFilterLabel.Text = "Choose to filter widgets by type";
            // 
            // widgetCategoriesContainer
            // 
            widgetCategoriesContainer.AutoSize = true;
            widgetCategoriesContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            widgetCategoriesContainer.ColumnCount = 1;
            widgetCategoriesContainer.ColumnStyles.Add(new ColumnStyle());
            widgetCategoriesContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            widgetCategoriesContainer.Dock = DockStyle.Top;
            widgetCategoriesContainer.Location = new Point(0, 50);
            widgetCategoriesContainer.Name = "widgetCategoriesContainer";
            widgetCategoriesContainer.RowCount = 1;
            widgetCategoriesContainer.RowStyles.Add(new RowStyle());
            widgetCategoriesContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            widgetCategoriesContainer.Size = new Size(350, 0);
            widgetCategoriesContainer.TabIndex = 1;
            // 
            // widgetErrorPanel
            // 
            widgetErrorPanel.Controls.Add(widgetDefaultErrorMessageLinkLabel);
            widgetErrorPanel.Controls.Add(widgetApiErrorMessageLinkLabel);
            widgetErrorPanel.Controls.Add(widgetUiErrorMessageLinkLabel);
            widgetErrorPanel.Controls.Add(widgetErrorMessageSupportLabel);
            widgetErrorPanel.Controls.Add(widgetErrorFurtherDetailsPanel);
            widgetErrorPanel.Dock = DockStyle.Fill;
            widgetErrorPanel.Location = new Point(0, 0);
            widgetErrorPanel.Margin = new Padding(0);
            widgetErrorPanel.MinimumSize = new Size(300, 0);
            widgetErrorPanel.Name = "widgetErrorPanel";
            widgetErrorPanel.Size = new Size(350, 905);
            widgetErrorPanel.TabIndex = 4;
            widgetErrorPanel.Visible = false;
            // 
            // widgetDefaultErrorMessageLinkLabel
            // 
            widgetDefaultErrorMessageLinkLabel.ActiveLinkColor = Color.FromArgb(50, 100, 255);
            widgetDefaultErrorMessageLinkLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetDefaultErrorMessageLinkLabel.LinkArea = new LinkArea(67, 29);
            widgetDefaultErrorMessageLinkLabel.Location = new Point(0, 0);
            widgetDefaultErrorMessageLinkLabel.Margin = new Padding(0);
            widgetDefaultErrorMessageLinkLabel.Name = "widgetDefaultErrorMessageLinkLabel";
            widgetDefaultErrorMessageLinkLabel.Padding = new Padding(10, 10, 20, 5);
            widgetDefaultErrorMessageLinkLabel.Size = new Size(350, 45);
            widgetDefaultErrorMessageLinkLabel.TabIndex = 16;
            widgetDefaultErrorMessageLinkLabel.TabStop = true;
            widgetDefaultErrorMessageLinkLabel.Text = "Word has encountered an error. See below for further details. Then click here to select a widget and try again.";
            widgetDefaultErrorMessageLinkLabel.UseCompatibleTextRendering = true;
            widgetDefaultErrorMessageLinkLabel.Visible = false;
            widgetDefaultErrorMessageLinkLabel.VisitedLinkColor = Color.FromArgb(50, 100, 255);
            widgetDefaultErrorMessageLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(widgetErrorMessageLinkLabel_LinkClicked);
            // 
            // widgetApiErrorMessageLinkLabel
            // 
            widgetApiErrorMessageLinkLabel.ActiveLinkColor = Color.FromArgb(50, 100, 255);
            widgetApiErrorMessageLinkLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetApiErrorMessageLinkLabel.LinkArea = new LinkArea(60, 29);
            widgetApiErrorMessageLinkLabel.Location = new Point(0, 0);
            widgetApiErrorMessageLinkLabel.Margin = new Padding(0);
            widgetApiErrorMessageLinkLabel.Name = "widgetApiErrorMessageLinkLabel";
            widgetApiErrorMessageLinkLabel.Padding = new Padding(10, 10, 20, 5);
            widgetApiErrorMessageLinkLabel.Size = new Size(350, 45);
            widgetApiErrorMessageLinkLabel.TabIndex = 12;
            widgetApiErrorMessageLinkLabel.TabStop = true;
            widgetApiErrorMessageLinkLabel.Text = "Unable to connect with Syvetia. Ensure you are logged in and click here to select a widget.";
            widgetApiErrorMessageLinkLabel.UseCompatibleTextRendering = true;
            widgetApiErrorMessageLinkLabel.VisitedLinkColor = Color.FromArgb(50, 100, 255);
            widgetApiErrorMessageLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(widgetErrorMessageLinkLabel_LinkClicked);
            // 
            // widgetUiErrorMessageLinkLabel
            // 
            widgetUiErrorMessageLinkLabel.ActiveLinkColor = Color.FromArgb(50, 100, 255);
            widgetUiErrorMessageLinkLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetUiErrorMessageLinkLabel.LinkArea = new LinkArea(23, 29);
            widgetUiErrorMessageLinkLabel.Location = new Point(0, 0);
            widgetUiErrorMessageLinkLabel.Margin = new Padding(0);
            widgetUiErrorMessageLinkLabel.Name = "widgetUiErrorMessageLinkLabel";
            widgetUiErrorMessageLinkLabel.Padding = new Padding(10, 10, 20, 5);
            widgetUiErrorMessageLinkLabel.Size = new Size(350, 45);
            widgetUiErrorMessageLinkLabel.TabIndex = 15;
            widgetUiErrorMessageLinkLabel.TabStop = true;
            widgetUiErrorMessageLinkLabel.Text = "An error has occurred. Click here to select a widget and try again.";
            widgetUiErrorMessageLinkLabel.UseCompatibleTextRendering = true;
            widgetUiErrorMessageLinkLabel.Visible = false;
            widgetUiErrorMessageLinkLabel.VisitedLinkColor = Color.FromArgb(50, 100, 255);
            widgetUiErrorMessageLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(widgetErrorMessageLinkLabel_LinkClicked);
            // 
            // widgetErrorMessageSupportLabel
            // 
            widgetErrorMessageSupportLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetErrorMessageSupportLabel.Location = new Point(0, 46);
            widgetErrorMessageSupportLabel.Margin = new Padding(0);
            widgetErrorMessageSupportLabel.Name = "widgetErrorMessageSupportLabel";
            widgetErrorMessageSupportLabel.Padding = new Padding(10, 5, 20, 10);
            widgetErrorMessageSupportLabel.Size = new Size(350, 45);
            widgetErrorMessageSupportLabel.TabIndex = 14;
            widgetErrorMessageSupportLabel.Text = "If the issue continues please let us know at support@widgets.example. Thank you.";
            // 
            // widgetErrorFurtherDetailsPanel
            // 
            widgetErrorFurtherDetailsPanel.Controls.Add(widgetErrorFurtherDetailsTitleLabel);
            widgetErrorFurtherDetailsPanel.Controls.Add(widgetErrorFurtherDetailsContentLabel);
            widgetErrorFurtherDetailsPanel.Location = new Point(0, 94);
            widgetErrorFurtherDetailsPanel.Name = "widgetErrorFurtherDetailsPanel";
            widgetErrorFurtherDetailsPanel.Size = new Size(350, 263);
            widgetErrorFurtherDetailsPanel.TabIndex = 13;
            widgetErrorFurtherDetailsPanel.Visible = false;
            // 
            // widgetErrorFurtherDetailsTitleLabel
            // 
            widgetErrorFurtherDetailsTitleLabel.AutoSize = true;
            widgetErrorFurtherDetailsTitleLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetErrorFurtherDetailsTitleLabel.Location = new Point(0, 0);
            widgetErrorFurtherDetailsTitleLabel.Margin = new Padding(0);
            widgetErrorFurtherDetailsTitleLabel.Name = "widgetErrorFurtherDetailsTitleLabel";
            widgetErrorFurtherDetailsTitleLabel.Padding = new Padding(10, 5, 10, 5);
            widgetErrorFurtherDetailsTitleLabel.Size = new Size(108, 25);
            widgetErrorFurtherDetailsTitleLabel.TabIndex = 4;
            widgetErrorFurtherDetailsTitleLabel.Text = "Further details:";
            // 
            // widgetErrorFurtherDetailsContentLabel
            // 
            widgetErrorFurtherDetailsContentLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            widgetErrorFurtherDetailsContentLabel.Location = new Point(0, 24);
            widgetErrorFurtherDetailsContentLabel.Margin = new Padding(0);
            widgetErrorFurtherDetailsContentLabel.Name = "widgetErrorFurtherDetailsContentLabel";
            widgetErrorFurtherDetailsContentLabel.Padding = new Padding(10, 5, 10, 5);
            widgetErrorFurtherDetailsContentLabel.Size = new Size(350, 240);
            widgetErrorFurtherDetailsContentLabel.TabIndex = 5;
            // 
            // widgetTooltip
            // 
            widgetTooltip.AutoPopDelay = 10000;
            widgetTooltip.InitialDelay = 100;
            widgetTooltip.OwnerDraw = true;
            widgetTooltip.ReshowDelay = 100;
            widgetTooltip.Draw += new DrawToolTipEventHandler(widgetTooltip_Draw);
            widgetTooltip.Popup += new PopupEventHandler(widgetTooltip_Popup);
            // 
            // howToSelectMultipleToolTip
            // 
            howToSelectMultipleToolTip.AutoPopDelay = 15000;
            howToSelectMultipleToolTip.InitialDelay = 100;
            howToSelectMultipleToolTip.ReshowDelay = 100;
            howToSelectMultipleToolTip.Tag = "";
            howToSelectMultipleToolTip.ToolTipIcon = ToolTipIcon.Info;
            howToSelectMultipleToolTip.ToolTipTitle = "To select multiple items";
            // 
            // widgetConfigurationPanel
            // 
            widgetConfigurationPanel.AutoScroll = true;
            widgetConfigurationPanel.AutoSize = true;
            widgetConfigurationPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            widgetConfigurationPanel.Dock = DockStyle.Fill;
            widgetConfigurationPanel.Location = new Point(0, 0);
            widgetConfigurationPanel.Margin = new Padding(0);
            widgetConfigurationPanel.Name = "widgetConfigurationPanel";
            widgetConfigurationPanel.Size = new Size(350, 905);
            widgetConfigurationPanel.TabIndex = 23;
            widgetConfigurationPanel.Visible = false;
            widgetConfigurationPanel.BackButton += new EventHandler(widgetConfigurationPanel1_BackButton);
            widgetConfigurationPanel.ErrorEvent += new EventHandler<Exception>(widgetConfigurationPanel_ErrorEvent);
            widgetConfigurationPanel.InsertWidget += new EventHandler<IWidgetData>(widgetConfigurationPanel_InsertWidget);
            widgetConfigurationPanel.RefreshWidget += new EventHandler<IWidgetData>(WidgetConfigurationPanel_RefreshWidget);
            widgetConfigurationPanel.VisibleChanged += new EventHandler(widgetConfigurationPanel_VisibleChanged);
            // 
            // SyvetiaWidgetsTaskPane
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(350, 905);
            Controls.Add(widgetListPanel);
            Controls.Add(widgetConfigurationPanel);
            Controls.Add(widgetErrorPanel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Location = new Point(0, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(250, 0);
            Name = "SyvetiaWidgetsTaskPane";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Syvetia Widgets";
            ADXBeforeTaskPaneShow += new ADXBeforeTaskPaneShowEventHandler(SyvetiaWidgetsTaskPane_ADXBeforeTaskPaneShow);
            ADXPostMessageReceived += new ADXPostMessageReceivedEventHandler(SyvetiaWidgetsTaskPane_ADXPostMessageReceived);
            ADXDPIChanged += new ADXDPIChangedEventHandler(SyvetiaWidgetsTaskPane_ADXDPIChanged);
            Shown += new EventHandler(SyvetiaWidgetsTaskPane_Shown);
            VisibleChanged += new EventHandler(SyvetiaWidgetsTaskPane_VisibleChanged);
            widgetListPanel.ResumeLayout(false);
            widgetListPanel.PerformLayout();
            widgetListScrollContainer.ResumeLayout(false);
            widgetListScrollContainer.PerformLayout();
            widgetTypeFilterContainer.ResumeLayout(false);
            widgetTypeFilterContainer.PerformLayout();
            widgetErrorPanel.ResumeLayout(false);
            widgetErrorFurtherDetailsPanel.ResumeLayout(false);
            widgetErrorFurtherDetailsPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
