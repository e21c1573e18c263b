/*
 * Provides a Word task pane for report-wide date settings, with a date selector and a refresh
 * button. Before the first show the pane hides itself. Later shows load the active document's data
 * into the selector. Date changes are written back to that data, and then a change event is
 * raised. The pane's visibility sets the ribbon button's icon, and services come lazily from the
 * service locator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.WD;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Widgets;
using Syvetia.Office.Common.DpiScaling;
using Syvetia.Office.Common.Exceptions;
using BrileDor.Controls;
using BrileDor.Infrastructure;

namespace BrileDor
{
    public class ReportSettingsTaskPane : ADXWordTaskPane
    {
        private ADXRibbonButton _reportSettingsRibbonButton;

        /// <summary>
        /// The lookup goes through the add-in module; a null result is not cached, so later
        /// accesses look the button up again.
        /// </summary>
        protected ADXRibbonButton ReportSettingsRibbonButton => _reportSettingsRibbonButton ?? (_reportSettingsRibbonButton = FindAdxRibbonButton("reportSettingsRibbonButton"));

        private ADXRibbonButton FindAdxRibbonButton(string id)
        {
            return (AddinModule as AddinModule)?.FindRibbonControl(id) as ADXRibbonButton;
        }

        /// <summary>
        /// Stays true only until the before-show handler first runs.
        /// </summary>
        private bool _firstLoad = true;

        private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();

        private readonly Lazy<IWidgetManager> WidgetManager = ServiceLocator.ResolveLazily<IWidgetManager>();

        private readonly Lazy<IExceptionManager> ExceptionManager = ServiceLocator.ResolveLazily<IExceptionManager>();


        private readonly Lazy<IScalingHelper> ScalingHelper = ServiceLocator.ResolveLazily<IScalingHelper>();

        public ReportSettingsTaskPane()
        {
            InitializeComponent();
        }


        private void ReportSettingsTaskPane_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            if (_firstLoad) return;

            var data = DocumentDataManager.Value.GetActiveDocumentData();

            dateSelector.Set(data);
        }

        private void ReportSettingsTaskPane_VisibleChanged(object sender, EventArgs e)
        {
            // A blue icon while the pane is visible and a grey one while hidden keep the ribbon
            // button in step with the pane.
            ReportSettingsRibbonButton.Glyph = Visible ? Properties.Resources.icon_calendar_blue_x64 : Properties.Resources.icon_calendar_grey_x64;
        }

        private void ReportSettingsTaskPane_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            // On the very first show request the pane hides itself and clears the flag, so later
            // shows proceed and load data.
            if (_firstLoad)
            {
                Hide();
                _firstLoad = false;
            }
        }


        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // A factor of exactly 1 leaves the helper and the image untouched; with 96 DPI design
            // scaling, a 144 DPI screen gives 1.5, which scales the refresh image.
            if (factor.Width == 1) { return; }

            ScalingHelper.Value.ScaleFactor = factor.Width;
            ScalingHelper.Value.ScaleButtonImage(refreshReportButton);
        }

        private void DateSelector_DatesChanged(object sender, DateSelectionData e)
        {
            var docData = DocumentDataManager.Value.GetActiveDocumentData();

            // The active document's data is updated before the event fires, so it already holds
            // the new range.
            docData.DateSelection = e.Type;
            docData.ReportFromDate = e.From;
            docData.ReportToDate = e.To;

            DocumentDataManager.Value.TriggerSelectedDatesChangeEvent(e.From, e.To);
        }

        private void refreshReportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from the refresh go to the exception manager instead of escaping the
                // click handler.
                WidgetManager.Value.RefreshAllWidgets(this);
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex);
            }
        }

        private void ReportSettingsTaskPane_ADXDPIChanged(object sender, ADXDPIChangedEventArgs e)
        {

        }

        private Label descriptionLabel;
        private Button refreshReportButton;
        private DateSelector dateSelector;
        private TableLayoutPanel tableLayoutPanel;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single-column table holding the description, selector and button in rows 0 to
        /// 2, and wires the show, DPI and visibility handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReportSettingsTaskPane));
            descriptionLabel = new Label();
            refreshReportButton = new Button();
            dateSelector = new DateSelector();
            tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            descriptionLabel.AutoSize = true;
            descriptionLabel.Dock = DockStyle.Fill;
            descriptionLabel.Location = new Point(10, 10);
            descriptionLabel.Margin = new Padding(0);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Padding = new Padding(0, 0, 0, 10);
            descriptionLabel.Size = new Size(330, 36);
            descriptionLabel.TabIndex = 24;
            descriptionLabel.Text = "These settings will apply to the entire report, but you can override the settings for individual widgets if you desire.";

            refreshReportButton.Image = Properties.Resources.icon_refresh_grey_x32;
            refreshReportButton.ImageAlign = ContentAlignment.TopCenter;
            refreshReportButton.Location = new Point(30, 213);
            refreshReportButton.Margin = new Padding(20, 20, 0, 0);
            refreshReportButton.Name = "refreshReportButton";
            refreshReportButton.Size = new Size(92, 52);
            refreshReportButton.TabIndex = 25;
            refreshReportButton.Text = "Refresh Report";
            refreshReportButton.TextAlign = ContentAlignment.BottomCenter;
            refreshReportButton.UseVisualStyleBackColor = true;
            refreshReportButton.Click += refreshReportButton_Click;

            dateSelector.AutoSize = true;
            dateSelector.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            dateSelector.Dock = DockStyle.Fill;
            dateSelector.Location = new Point(10, 46);
            dateSelector.Margin = new Padding(0);
            dateSelector.Name = "dateSelector";
            dateSelector.Size = new Size(330, 147);
            dateSelector.TabIndex = 26;
            dateSelector.DatesChanged += DateSelector_DatesChanged;

            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Controls.Add(descriptionLabel, 0, 0);
            tableLayoutPanel.Controls.Add(dateSelector, 0, 1);
            tableLayoutPanel.Controls.Add(refreshReportButton, 0, 2);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Padding = new Padding(10);
            tableLayoutPanel.RowCount = 4;
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.Size = new Size(350, 538);
            tableLayoutPanel.TabIndex = 27;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(350, 538);
            Controls.Add(tableLayoutPanel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Location = new Point(0, 0);
            Name = "ReportSettingsTaskPane";
            Text = "Select Date Range";
            ADXBeforeTaskPaneShow += ReportSettingsTaskPane_ADXBeforeTaskPaneShow;
            ADXAfterTaskPaneShow += ReportSettingsTaskPane_ADXAfterTaskPaneShow;
            ADXDPIChanged += ReportSettingsTaskPane_ADXDPIChanged;
            VisibleChanged += ReportSettingsTaskPane_VisibleChanged;
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
