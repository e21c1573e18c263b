/*
 * A WinForms control that edits one widget's settings. It stacks a shared default-options panel
 * above one type-specific options panel, chosen from the widget's FilterType or else its
 * WidgetCategory. Show must run first: it either adopts an existing IWidgetData for editing or
 * builds a new one from the WidgetModel, and stores both in fields that validation, the insert
 * click and project-selection changes all read. Project, licence and permission data reach the
 * child panels through the public *Changed methods. The bottom button re-validates the
 * single-project rule and raises RefreshWidget or InsertWidget, depending on
 * IsEditingExistingWidget.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using BrileDor.Infrastructure;
using BrileDor.Models;
using BrileDor.Properties;
using WidgetConfigurationOptionsModel = Syvetia.MSWord.API.Widgets.WidgetConfigurationOptionsModel;

namespace BrileDor.Controls
{
    public class WidgetConfigurationPanel : UserControl
    {
        /// <summary>
        /// Resolved on first use of Value, which happens only in IsSingleProjectSelected when a
        /// widget follows the document's default project.
        /// </summary>
        private readonly Lazy<IDocumentDataManager> _documentDataManager =
            ServiceLocator.ResolveLazily<IDocumentDataManager>();

        /// <summary>
        /// The same object is handed to every options panel in Show and raised with InsertWidget or
        /// RefreshWidget, so edits made by the panels travel with it.
        /// </summary>
        private IWidgetData _currentWidgetData;
        private WidgetModel _currentWidgetModel;
        public event EventHandler BackButton;
        /// <summary>
        /// Relays ErrorEvent from every child options panel through OnErrorEvent, which
        /// InitializeComponent wires up.
        /// </summary>
        public event EventHandler<Exception> ErrorEvent;
        public event EventHandler<IWidgetData> InsertWidget;
        /// <summary>
        /// Set by PrepareCurrentWidgetData. It picks the title panel, the button wording and
        /// whether a click raises RefreshWidget or InsertWidget.
        /// </summary>
        public bool IsEditingExistingWidget;

        /// <summary>
        /// Stays null until WidgetConfigurationOptionsDataChanged runs, and only the time panel
        /// receives it.
        /// </summary>
        private WidgetPermissionsModel _permissions;

        public event EventHandler<IWidgetData> RefreshWidget;

        public WidgetConfigurationPanel()
        {
            InitializeComponent();
        }

        private void OnErrorEvent(object sender, Exception exception)
        {
            ErrorEvent?.Invoke(sender, exception);
        }

        /// <summary>
        /// InitializeComponent wires this to the default panel's ProjectSelectionChanged. It
        /// forwards the selection to the type panels and then re-validates, so the button text
        /// follows the new selection at once.
        /// </summary>
        private void DefaultOptionsPanelOnProjectSelectionChanged(object sender,
            ProjectSelectionData projectSelectionData)
        {
            incidentOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            auditOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            timeOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            rfiOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            defectOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            costOptionsPanel.ProjectSelectionChanged(projectSelectionData);
            generalOptionsPanel.ProjectSelectionChanged(projectSelectionData);

            var validationResult = ValidateWidgetConfiguration();
            UpdateInsertWidgetButtonState(validationResult);
        }

        /// <summary>
        /// Longer titles are cut to 57 characters plus "...", so the shown text never exceeds 60
        /// characters.
        /// </summary>
        private const int MaxTitleLabelLength = 60;

        //Exposed Events and properties
        public void Reset()
        {
            // Clears the widget state and returns the header to insert mode; the next Show call
            // builds everything again.
            _currentWidgetData = null;
            _currentWidgetModel = null;
            IsEditingExistingWidget = false;

            titlePanel.Visible = true;
            editWidgetTitlePanel.Visible = false;

            defaultOptionsPanel.Reset();
            incidentOptionsPanel.Reset();
            defectOptionsPanel.Reset();
            auditOptionsPanel.Reset();
            timeOptionsPanel.Reset();
            rfiOptionsPanel.Reset();
            riskAndOpportunityOptionsPanel.Reset();
            costOptionsPanel.Reset();
            generalOptionsPanel.Reset();
        }

        public void WidgetConfigurationOptionsDataChanged(WidgetConfigurationOptionsModel options)
        {
            // A null Permissions value becomes an empty model, so later calls to the time panel
            // get an object rather than null.
            _permissions = options.Permissions ?? new WidgetPermissionsModel();
        }

        /// <summary>
        ///     Call this method to display the panel and configuration options
        /// </summary>
        /// <param name="widgetModel">The selected widget configuration</param>
        /// <param name="widgetData">Optional widgetdata object - pass this in if you want to edit an existing widget configuration</param>
        public void Show(WidgetModel widgetModel, IWidgetData widgetData = null)
        {
            _currentWidgetModel = widgetModel;
            // prepare the current widget data identifying the WIDGET TYPE.
            PrepareCurrentWidgetData(widgetModel, widgetData);

            // A 60-character name gives a 67-character title, which the check below shows as its
            // first 57 characters followed by "...".
            var title = widgetModel.Name + " Widget";
            if (IsEditingExistingWidget)
            {
                editWidgetTitleLabel.Text = title.Length > MaxTitleLabelLength
                    ? title.Substring(0, MaxTitleLabelLength - 3) + "..."
                    : title;
            }
            else
            {
                titleLabel.Text = title.Length > MaxTitleLabelLength
                    ? title.Substring(0, MaxTitleLabelLength - 3) + "..."
                    : title;
            }

            defaultOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);

            // Audit, Incident and Defect filters take priority. Any other filter, ActivityTracker
            // included, falls through to the category switch.
            switch (widgetModel.FilterType)
            {
                case FilterType.Audit:
                    auditOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                    break;
                case FilterType.Incident:
                    incidentOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                    break;
                case FilterType.Defect:
                    defectOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                    break;
                default:
                    // Time, Rfi and RiskAndOpportunity return before the reset below. Cost,
                    // General, Carbon, QualityAssurance and unlisted categories break and reach
                    // it.
                    switch (widgetModel.WidgetCategory)
                    {
                        case WidgetCategory.Time:
                            timeOptionsPanel.Show(_currentWidgetModel, _currentWidgetData, _permissions);
                            return;
                        case WidgetCategory.Rfi:
                            rfiOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                            return;
                        case WidgetCategory.RiskAndOpportunity:
                            riskAndOpportunityOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                            return;
                        case WidgetCategory.Cost:
                            costOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                            break;
                        case WidgetCategory.General:
                            generalOptionsPanel.Show(_currentWidgetModel, _currentWidgetData);
                            break;
                        case WidgetCategory.Carbon:
                        case WidgetCategory.QualityAssurance:
                            break;
                    }

                    // these lack the specific widget format options for now, so reset the screen to clear out the no configuration options message
                    ResetInsertWidgetButton();
                    break;
            }
        }

        /// <summary>
        ///     Prepare the main CurrentWidgetConfigurationOptions - just basic properties that the widget display page will need to
        ///     generate the example widget correctly.
        /// </summary>
        /// <param name="widgetConfig"></param>
        private void PrepareCurrentWidgetData(WidgetModel widgetConfig, IWidgetData widgetData = null)
        {
            // Existing data is kept exactly as passed; none of its fields are overwritten from the
            // model.
            if (widgetData != null)
            {
                _currentWidgetData = widgetData;
                IsEditingExistingWidget = true;
                titlePanel.Visible = false;
                editWidgetTitlePanel.Visible = true;
            }
            else
            {
                IsEditingExistingWidget = false;
                titlePanel.Visible = true;
                editWidgetTitlePanel.Visible = false;

                // The first match wins and filter types are tested before categories. For example,
                // a model with FilterType Audit and category Time gets AuditWidgetData.
                // StandardWidgetData is the fallback.
                if (widgetConfig.FilterType.Equals(FilterType.Audit))
                    widgetData = new AuditWidgetData();
                else if (widgetConfig.FilterType.Equals(FilterType.Incident))
                    widgetData = new IncidentWidgetData();
                else if (widgetConfig.FilterType.Equals(FilterType.Defect))
                    widgetData = new DefectWidgetData();
                else if (widgetConfig.FilterType.Equals(FilterType.ActivityTracker))
                    widgetData = new ActivityTrackerWidgetData();
                else if (widgetConfig.WidgetCategory.Equals(WidgetCategory.Time))
                    widgetData = new TimeWidgetData();
                else if (widgetConfig.WidgetCategory.Equals(WidgetCategory.Rfi))
                    widgetData = new RfiWidgetData();
                else if (widgetConfig.WidgetCategory.Equals(WidgetCategory.RiskAndOpportunity))
                    widgetData = new RiskAndOpportunityWidgetData();
                else if (widgetConfig.WidgetCategory.Equals(WidgetCategory.Cost))
                    widgetData = new CostWidgetData();
                else if (widgetConfig.WidgetCategory.Equals(WidgetCategory.General))
                    widgetData = new GeneralWidgetData();
                else
                    widgetData = new StandardWidgetData();

                // Copies the identifying fields so the new data object describes the widget type
                // chosen in the list.
                widgetData.WidgetTypeId = widgetConfig.Id;
                widgetData.Name = widgetConfig.Name;
                widgetData.WidgetCategory = widgetConfig.WidgetCategory;
                widgetData.KpiType = widgetConfig.Kpi;
                widgetData.FilterType = widgetConfig.FilterType;
                // PD-1494 default to true, so its less convoluted - from a customer POV its not important to have this setting for the initial creation of the widget - they can set it when its already in the body of the document
                widgetData.UseDefaultProject = true;
                // Like UseDefaultProject, a new widget starts on the document's dates.
                widgetData.UseDefaultDates = true;

                _currentWidgetData = widgetData;
            }
        }

        /// <summary>
        /// Forwards the project list to the default panel and to six type panels; the
        /// risk-and-opportunity and time panels are not given it.
        /// </summary>
        public void ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            defaultOptionsPanel.ProjectDataChanged(projects);
            auditOptionsPanel.ProjectDataChanged(projects);
            defectOptionsPanel.ProjectDataChanged(projects);
            incidentOptionsPanel.ProjectDataChanged(projects);
            rfiOptionsPanel.ProjectDataChanged(projects);
            costOptionsPanel.ProjectDataChanged(projects);
            generalOptionsPanel.ProjectDataChanged(projects);
        }

        /// <summary>
        /// Licence data goes only to the incident, RFI, defect and general panels.
        /// </summary>
        public void LicenceDataChanged(LicenceData licenceData)
        {
            incidentOptionsPanel.LicenceDataChanged(licenceData);
            rfiOptionsPanel.LicenceDataChanged(licenceData);
            defectOptionsPanel.LicenceDataChanged(licenceData);
            generalOptionsPanel.LicenceDataChanged(licenceData);
        }

        /// <summary>
        /// The link label and the arrow panel both raise BackButton with this control as sender.
        /// </summary>
        private void returnToWidgetListLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BackButton?.Invoke(this, e);
        }

        private void returnToWidgetListPanel_Click(object sender, EventArgs e)
        {
            BackButton?.Invoke(this, e);
        }

        private void returnToWidgetListPanel_MouseEnter(object sender, EventArgs e)
        {
            // Swaps the grey arrow for the blue one and shows a hand cursor while hovering;
            // MouseLeave restores both.
            returnToWidgetListPanel.BackgroundImage = Resources.icon_arrow_blue_x24;
            returnToWidgetListPanel.Cursor = Cursors.Hand;
        }

        private void returnToWidgetListPanel_MouseLeave(object sender, EventArgs e)
        {
            returnToWidgetListPanel.BackgroundImage = Resources.icon_arrow_grey_x24;
            returnToWidgetListPanel.Cursor = Cursors.Default;
        }

        private void insertWidgetButton_Click(object sender, EventArgs e)
        {
            // Re-validates at click time, because the project selection may have changed since the
            // button was last updated.
            var validationResult = ValidateWidgetConfiguration();

            if (!validationResult.IsValid)
            {
                UpdateInsertWidgetButtonState(validationResult);
            }
            else
            {
                // Both events carry _currentWidgetData, which the options panels have been
                // editing.
                if (IsEditingExistingWidget)
                    RefreshWidget?.Invoke(this, _currentWidgetData);
                else
                    InsertWidget?.Invoke(this, _currentWidgetData);
            }
        }

        /// <summary>
        ///     Disables the Insert Widget button and sets the provided text on it to provide feedback to the user about why they
        ///     can't insert
        /// </summary>
        /// <param name="buttonText"></param>
        public void DisableInsertWidgetButton(string buttonText)
        {
            insertWidgetButton.Text = buttonText;
            // Enabled here is the panel's own property, so every child control is disabled along
            // with the button.
            Enabled = false;
        }

        public void ResetInsertWidgetButton()
        {
            // Runs the text and Enabled updates through InvokeIfRequired. The wording depends on
            // IsEditingExistingWidget, so Show must set that first.
            this.InvokeIfRequired(() =>
            {
                if (IsEditingExistingWidget)
                    insertWidgetButton.Text = "Click to refresh widget";
                else
                    insertWidgetButton.Text = "Click to insert widget";

                Enabled = true;
            });
        }

        private void UpdateInsertWidgetButtonState(WidgetConfigurationValidationResult validationResult)
        {
            if (!validationResult.IsValid)
            {
                // An invalid result tints the button with a translucent red (alpha 25 of 255) and
                // shows the validation message as its text.
                insertWidgetButton.BackColor = Color.FromArgb(25, Color.Red);
                insertWidgetButton.Text = validationResult.ValidationMessage;
            }
            else
            {
                // default(Color) is Color.Empty, which clears the red tint so the button goes back
                // to its normal colour.
                insertWidgetButton.BackColor = default(Color);

                ResetInsertWidgetButton();
            }
        }

        private WidgetConfigurationValidationResult ValidateWidgetConfiguration()
        {
            var result = new WidgetConfigurationValidationResult();

            // Only single-project widgets are checked; every other widget is valid. Reads
            // _currentWidgetModel and _currentWidgetData, so Show must have run.
            if (_currentWidgetModel.IsSingleProjectWidget)
            {
                if (!IsSingleProjectSelected())
                {
                    result.IsValid = false;
                    // ProjectIds {3, 7} gives "Select a single project"; a null or one-element
                    // list gives "Please select a project".
                    result.ValidationMessage = _currentWidgetData.ProjectIds?.Count > 1
                        ? "Select a single project to continue"
                        : "Please select a project to continue";

                    return result;
                }
            }

            result.IsValid = true;
            return result;
        }

        private bool IsSingleProjectSelected()
        {
            // With UseDefaultProject true, the count comes from the active document's projects
            // rather than the widget's. For example, a document with project IDs {4} passes even
            // if the widget's own list is empty.
            return _currentWidgetData.UseDefaultProject
                ? _documentDataManager.Value.GetActiveDocumentData().ProjectIds.Count == 1
                : _currentWidgetData.ProjectIds.Count == 1;
        }

        private IContainer components = null;

        /// <summary>
        /// Disposes the components container when disposing, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The add order fixes the docking: titlePanel, added last, takes the top,
        /// editWidgetTitlePanel sits under it, the button docks at the bottom, and scrollContainer
        /// fills what remains. The nine options panels sit in rows of a single-column auto-sizing
        /// table inside the scrolling panel. Every panel except the default one starts hidden, and
        /// each panel's ErrorEvent is routed to OnErrorEvent.
        /// </summary>
        private void InitializeComponent()
        {
            this.insertWidgetButton = new Button();
            this.titlePanel = new TableLayoutPanel();
            this.returnToWidgetListLinkLabel = new LinkLabel();
            this.returnToWidgetListPanel = new Panel();
            this.titleLabel = new Label();
            this.editWidgetTitlePanel = new Panel();
            this.editWidgetDescriptionLabel = new Label();
            this.editWidgetTitleLabel = new Label();
            this.optionsPanelContainer = new TableLayoutPanel();
            this.defaultOptionsPanel = new WidgetConfigurationDefaultOptions();
            this.auditOptionsPanel = new WidgetAuditOptions();
            this.timeOptionsPanel = new WidgetTimeOptions();
            this.rfiOptionsPanel = new WidgetRfiOptions();
            this.defectOptionsPanel = new WidgetDefectOptions();
            this.riskAndOpportunityOptionsPanel = new WidgetRiskAndOpportunityOptions();
            this.incidentOptionsPanel = new WidgetIncidentOptions();
            this.costOptionsPanel = new WidgetCostOptions();
            this.generalOptionsPanel = new WidgetGeneralOptions();
            this.scrollContainer = new Panel();
            this.titlePanel.SuspendLayout();
            this.editWidgetTitlePanel.SuspendLayout();
            this.optionsPanelContainer.SuspendLayout();
            this.scrollContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // insertWidgetButton
            // 
            this.insertWidgetButton.Dock = DockStyle.Bottom;
            this.insertWidgetButton.Location = new Point(0, 660);
            this.insertWidgetButton.Name = "insertWidgetButton";
            this.insertWidgetButton.Size = new Size(350, 40);
            this.insertWidgetButton.TabIndex = 2;
            this.insertWidgetButton.Text = "Insert Widget";
            this.insertWidgetButton.UseVisualStyleBackColor = true;
            this.insertWidgetButton.Click += new EventHandler(this.insertWidgetButton_Click);
            // 
            // titlePanel
            // 
            this.titlePanel.ColumnCount = 2;
            this.titlePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.71472F));
            this.titlePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 85.28529F));
            this.titlePanel.Controls.Add(this.returnToWidgetListLinkLabel, 1, 1);
            this.titlePanel.Controls.Add(this.returnToWidgetListPanel, 0, 1);
            this.titlePanel.Controls.Add(this.titleLabel, 0, 0);
            this.titlePanel.Dock = DockStyle.Top;
            this.titlePanel.Location = new Point(0, 0);
            this.titlePanel.Margin = new Padding(0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.RowCount = 2;
            this.titlePanel.RowStyles.Add(new RowStyle());
            this.titlePanel.RowStyles.Add(new RowStyle());
            this.titlePanel.Size = new Size(350, 72);
            this.titlePanel.TabIndex = 18;
            // 
            // returnToWidgetListLinkLabel
            // 
            this.returnToWidgetListLinkLabel.ActiveLinkColor = Color.FromArgb(50, 100, 255);
            this.returnToWidgetListLinkLabel.AutoSize = true;
            this.returnToWidgetListLinkLabel.Dock = DockStyle.Fill;
            this.returnToWidgetListLinkLabel.LinkArea = new LinkArea(58, 94);
            this.returnToWidgetListLinkLabel.LinkColor = Color.FromArgb(50, 100, 255);
            this.returnToWidgetListLinkLabel.Location = new Point(51, 33);
            this.returnToWidgetListLinkLabel.Margin = new Padding(0);
            this.returnToWidgetListLinkLabel.Name = "returnToWidgetListLinkLabel";
            this.returnToWidgetListLinkLabel.Size = new Size(299, 39);
            this.returnToWidgetListLinkLabel.TabIndex = 14;
            this.returnToWidgetListLinkLabel.TabStop = true;
            this.returnToWidgetListLinkLabel.Text = "Choose from the options below to configure this widget or go back to the widget list";
            this.returnToWidgetListLinkLabel.UseCompatibleTextRendering = true;
            this.returnToWidgetListLinkLabel.VisitedLinkColor = Color.Blue;
            this.returnToWidgetListLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.returnToWidgetListLinkLabel_LinkClicked);
            // 
            // returnToWidgetListPanel
            // 
            this.returnToWidgetListPanel.BackgroundImage = Resources.icon_arrow_grey_x24;
            this.returnToWidgetListPanel.BackgroundImageLayout = ImageLayout.Center;
            this.returnToWidgetListPanel.Location = new Point(15, 36);
            this.returnToWidgetListPanel.Margin = new Padding(15, 3, 3, 10);
            this.returnToWidgetListPanel.Name = "returnToWidgetListPanel";
            this.returnToWidgetListPanel.Size = new Size(27, 26);
            this.returnToWidgetListPanel.TabIndex = 15;
            this.returnToWidgetListPanel.Click += new EventHandler(this.returnToWidgetListPanel_Click);
            this.returnToWidgetListPanel.MouseEnter += new EventHandler(this.returnToWidgetListPanel_MouseEnter);
            this.returnToWidgetListPanel.MouseLeave += new EventHandler(this.returnToWidgetListPanel_MouseLeave);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titlePanel.SetColumnSpan(this.titleLabel, 2);
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.titleLabel.Location = new Point(10, 10);
            this.titleLabel.Margin = new Padding(10);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(330, 13);
            this.titleLabel.TabIndex = 13;
            this.titleLabel.Text = "Widget Configuration";
            this.titleLabel.UseMnemonic = false;
            // 
            // editWidgetTitlePanel
            // 
            this.editWidgetTitlePanel.Controls.Add(this.editWidgetDescriptionLabel);
            this.editWidgetTitlePanel.Controls.Add(this.editWidgetTitleLabel);
            this.editWidgetTitlePanel.Dock = DockStyle.Top;
            this.editWidgetTitlePanel.Location = new Point(0, 72);
            this.editWidgetTitlePanel.Name = "editWidgetTitlePanel";
            this.editWidgetTitlePanel.Size = new Size(350, 72);
            this.editWidgetTitlePanel.TabIndex = 27;
            this.editWidgetTitlePanel.Visible = false;
            // 
            // editWidgetDescriptionLabel
            // 
            this.editWidgetDescriptionLabel.Dock = DockStyle.Top;
            this.editWidgetDescriptionLabel.Location = new Point(0, 33);
            this.editWidgetDescriptionLabel.Margin = new Padding(0);
            this.editWidgetDescriptionLabel.Name = "editWidgetDescriptionLabel";
            this.editWidgetDescriptionLabel.Padding = new Padding(10, 0, 10, 0);
            this.editWidgetDescriptionLabel.Size = new Size(350, 39);
            this.editWidgetDescriptionLabel.TabIndex = 0;
            this.editWidgetDescriptionLabel.Text = "Here are the settings for the selected widget. If you make changes you can refresh the widget using the button at the bottom.";
            // 
            // editWidgetTitleLabel
            // 
            this.editWidgetTitleLabel.AutoSize = true;
            this.editWidgetTitleLabel.Dock = DockStyle.Top;
            this.editWidgetTitleLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.editWidgetTitleLabel.Location = new Point(0, 0);
            this.editWidgetTitleLabel.Margin = new Padding(0);
            this.editWidgetTitleLabel.Name = "editWidgetTitleLabel";
            this.editWidgetTitleLabel.Padding = new Padding(10, 10, 3, 10);
            this.editWidgetTitleLabel.Size = new Size(184, 33);
            this.editWidgetTitleLabel.TabIndex = 1;
            this.editWidgetTitleLabel.Text = "Update Widget Configuration";
            // 
            // optionsPanelContainer
            // 
            this.optionsPanelContainer.AutoSize = true;
            this.optionsPanelContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.optionsPanelContainer.ColumnCount = 1;
            this.optionsPanelContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.optionsPanelContainer.Controls.Add(this.defaultOptionsPanel, 0, 0);
            this.optionsPanelContainer.Controls.Add(this.auditOptionsPanel, 0, 1);
            this.optionsPanelContainer.Controls.Add(this.timeOptionsPanel, 0, 2);
            this.optionsPanelContainer.Controls.Add(this.rfiOptionsPanel, 0, 3);
            this.optionsPanelContainer.Controls.Add(this.defectOptionsPanel, 0, 4);
            this.optionsPanelContainer.Controls.Add(this.riskAndOpportunityOptionsPanel, 0, 5);
            this.optionsPanelContainer.Controls.Add(this.incidentOptionsPanel, 0, 6);
            this.optionsPanelContainer.Controls.Add(this.costOptionsPanel, 0, 7);
            this.optionsPanelContainer.Controls.Add(this.generalOptionsPanel, 0, 8);
            this.optionsPanelContainer.Dock = DockStyle.Top;
            this.optionsPanelContainer.Location = new Point(0, 0);
            this.optionsPanelContainer.Margin = new Padding(0);
            this.optionsPanelContainer.Name = "optionsPanelContainer";
            this.optionsPanelContainer.Padding = new Padding(10);
            this.optionsPanelContainer.RowCount = 9;
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.RowStyles.Add(new RowStyle());
            this.optionsPanelContainer.Size = new Size(333, 1671);
            this.optionsPanelContainer.TabIndex = 27;
            // 
            // defaultOptionsPanel
            // 
            this.defaultOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.defaultOptionsPanel.AutoSize = true;
            this.defaultOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.defaultOptionsPanel.Location = new Point(10, 10);
            this.defaultOptionsPanel.Margin = new Padding(0);
            this.defaultOptionsPanel.MinimumSize = new Size(300, 0);
            this.defaultOptionsPanel.Name = "defaultOptionsPanel";
            this.defaultOptionsPanel.Size = new Size(313, 276);
            this.defaultOptionsPanel.TabIndex = 19;
            this.defaultOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            this.defaultOptionsPanel.ProjectSelectionChanged += new EventHandler<ProjectSelectionData>(this.DefaultOptionsPanelOnProjectSelectionChanged);
            // 
            // auditOptionsPanel
            // 
            this.auditOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.auditOptionsPanel.AutoSize = true;
            this.auditOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.auditOptionsPanel.CurrentWidgetData = null;
            this.auditOptionsPanel.CurrentWidgetModel = null;
            this.auditOptionsPanel.Location = new Point(10, 286);
            this.auditOptionsPanel.Margin = new Padding(0);
            this.auditOptionsPanel.MinimumSize = new Size(300, 0);
            this.auditOptionsPanel.Name = "auditOptionsPanel";
            this.auditOptionsPanel.Size = new Size(313, 176);
            this.auditOptionsPanel.TabIndex = 21;
            this.auditOptionsPanel.Visible = false;
            this.auditOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // timeOptionsPanel
            // 
            this.timeOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.timeOptionsPanel.AutoSize = true;
            this.timeOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.timeOptionsPanel.CurrentWidgetData = null;
            this.timeOptionsPanel.CurrentWidgetModel = null;
            this.timeOptionsPanel.Location = new Point(10, 462);
            this.timeOptionsPanel.Margin = new Padding(0);
            this.timeOptionsPanel.MinimumSize = new Size(300, 0);
            this.timeOptionsPanel.Name = "timeOptionsPanel";
            this.timeOptionsPanel.Size = new Size(313, 440);
            this.timeOptionsPanel.TabIndex = 22;
            this.timeOptionsPanel.Visible = false;
            this.timeOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // rfiOptionsPanel
            // 
            this.rfiOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.rfiOptionsPanel.AutoSize = true;
            this.rfiOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.rfiOptionsPanel.CurrentWidgetData = null;
            this.rfiOptionsPanel.CurrentWidgetModel = null;
            this.rfiOptionsPanel.Location = new Point(10, 902);
            this.rfiOptionsPanel.Margin = new Padding(0);
            this.rfiOptionsPanel.MinimumSize = new Size(300, 0);
            this.rfiOptionsPanel.Name = "rfiOptionsPanel";
            this.rfiOptionsPanel.Size = new Size(313, 176);
            this.rfiOptionsPanel.TabIndex = 23;
            this.rfiOptionsPanel.Visible = false;
            this.rfiOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // defectOptionsPanel
            // 
            this.defectOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.defectOptionsPanel.AutoSize = true;
            this.defectOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.defectOptionsPanel.CurrentWidgetData = null;
            this.defectOptionsPanel.CurrentWidgetModel = null;
            this.defectOptionsPanel.Location = new Point(10, 1078);
            this.defectOptionsPanel.Margin = new Padding(0);
            this.defectOptionsPanel.MinimumSize = new Size(300, 0);
            this.defectOptionsPanel.Name = "defectOptionsPanel";
            this.defectOptionsPanel.Size = new Size(313, 132);
            this.defectOptionsPanel.TabIndex = 24;
            this.defectOptionsPanel.Visible = false;
            this.defectOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // riskAndOpportunityOptionsPanel
            // 
            this.riskAndOpportunityOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.riskAndOpportunityOptionsPanel.AutoSize = true;
            this.riskAndOpportunityOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.riskAndOpportunityOptionsPanel.CurrentWidgetData = null;
            this.riskAndOpportunityOptionsPanel.CurrentWidgetModel = null;
            this.riskAndOpportunityOptionsPanel.Location = new Point(10, 1210);
            this.riskAndOpportunityOptionsPanel.Margin = new Padding(0);
            this.riskAndOpportunityOptionsPanel.MinimumSize = new Size(300, 0);
            this.riskAndOpportunityOptionsPanel.Name = "riskAndOpportunityOptionsPanel";
            this.riskAndOpportunityOptionsPanel.Size = new Size(313, 132);
            this.riskAndOpportunityOptionsPanel.TabIndex = 25;
            this.riskAndOpportunityOptionsPanel.Visible = false;
            this.riskAndOpportunityOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // incidentOptionsPanel
            // 
            this.incidentOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.incidentOptionsPanel.AutoSize = true;
            this.incidentOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.incidentOptionsPanel.CurrentWidgetData = null;
            this.incidentOptionsPanel.CurrentWidgetModel = null;
            this.incidentOptionsPanel.Location = new Point(10, 1342);
            this.incidentOptionsPanel.Margin = new Padding(0);
            this.incidentOptionsPanel.MinimumSize = new Size(300, 0);
            this.incidentOptionsPanel.Name = "incidentOptionsPanel";
            this.incidentOptionsPanel.Size = new Size(313, 175);
            this.incidentOptionsPanel.TabIndex = 20;
            this.incidentOptionsPanel.Visible = false;
            this.incidentOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // costOptionsPanel
            // 
            this.costOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.costOptionsPanel.AutoSize = true;
            this.costOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.costOptionsPanel.CurrentWidgetData = null;
            this.costOptionsPanel.CurrentWidgetModel = null;
            this.costOptionsPanel.Location = new Point(10, 1517);
            this.costOptionsPanel.Margin = new Padding(0);
            this.costOptionsPanel.MinimumSize = new Size(300, 0);
            this.costOptionsPanel.Name = "costOptionsPanel";
            this.costOptionsPanel.Size = new Size(313, 100);
            this.costOptionsPanel.TabIndex = 26;
            this.costOptionsPanel.Visible = false;
            this.costOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // generalOptionsPanel
            // 
            this.generalOptionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.generalOptionsPanel.AutoSize = true;
            this.generalOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.generalOptionsPanel.CurrentWidgetData = null;
            this.generalOptionsPanel.CurrentWidgetModel = null;
            this.generalOptionsPanel.Location = new Point(10, 1617);
            this.generalOptionsPanel.Margin = new Padding(0);
            this.generalOptionsPanel.MinimumSize = new Size(300, 0);
            this.generalOptionsPanel.Name = "generalOptionsPanel";
            this.generalOptionsPanel.Size = new Size(313, 44);
            this.generalOptionsPanel.TabIndex = 2;
            this.generalOptionsPanel.Visible = false;
            this.generalOptionsPanel.ErrorEvent += new EventHandler<Exception>(this.OnErrorEvent);
            // 
            // scrollContainer
            // 
            this.scrollContainer.AutoScroll = true;
            this.scrollContainer.Controls.Add(this.optionsPanelContainer);
            this.scrollContainer.Dock = DockStyle.Fill;
            this.scrollContainer.Location = new Point(0, 144);
            this.scrollContainer.Margin = new Padding(0);
            this.scrollContainer.Name = "scrollContainer";
            this.scrollContainer.Size = new Size(350, 516);
            this.scrollContainer.TabIndex = 2;
            // 
            // WidgetConfigurationPanel
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.scrollContainer);
            this.Controls.Add(this.insertWidgetButton);
            this.Controls.Add(this.editWidgetTitlePanel);
            this.Controls.Add(this.titlePanel);
            this.Margin = new Padding(0);
            this.Name = "WidgetConfigurationPanel";
            this.Size = new Size(350, 700);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.editWidgetTitlePanel.ResumeLayout(false);
            this.editWidgetTitlePanel.PerformLayout();
            this.optionsPanelContainer.ResumeLayout(false);
            this.optionsPanelContainer.PerformLayout();
            this.scrollContainer.ResumeLayout(false);
            this.scrollContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Its text doubles as the validation message, and it is the only control that starts
        /// insert or refresh.
        /// </summary>
        private Button insertWidgetButton;
        private TableLayoutPanel titlePanel;
        private LinkLabel returnToWidgetListLinkLabel;
        private Panel returnToWidgetListPanel;
        private Label titleLabel;
        /// <summary>
        /// The default panel is always shown. Show displays at most one of the type-specific panels
        /// declared after it.
        /// </summary>
        private WidgetConfigurationDefaultOptions defaultOptionsPanel;
        private WidgetIncidentOptions incidentOptionsPanel;
        private WidgetAuditOptions auditOptionsPanel;
        private WidgetTimeOptions timeOptionsPanel;
        private WidgetRfiOptions rfiOptionsPanel;
        private WidgetDefectOptions defectOptionsPanel;
        private WidgetRiskAndOpportunityOptions riskAndOpportunityOptionsPanel;
        private WidgetCostOptions costOptionsPanel;
        /// <summary>
        /// Shown instead of titlePanel while an existing widget is being edited.
        /// </summary>
        private Panel editWidgetTitlePanel;
        private Label editWidgetDescriptionLabel;
        private Label editWidgetTitleLabel;
        private TableLayoutPanel optionsPanelContainer;
        /// <summary>
        /// Auto-scrolls so the tall options table can be reached inside the fixed-height control.
        /// </summary>
        private Panel scrollContainer;
        private WidgetGeneralOptions generalOptionsPanel;
    }
}
