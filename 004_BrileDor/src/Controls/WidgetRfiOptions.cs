/*
 * A WinForms options panel edits the RFI filters (status, timeliness, direction and sent-to
 * company) of the widget data it is given. Show casts that data to RfiWidgetData, fills the three
 * enum combo boxes with the saved values or defaults, and starts an unawaited fetch of companies
 * with RFIs. Each SelectedIndexChanged handler writes the user's choice straight back onto that
 * same CurrentWidgetData object, so no separate save step exists here. Project changes refetch the
 * company list only while the panel is visible. LicenceDataChanged must run before Show, because
 * the direction labels read the licence company's name.
 */
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models.Rfis;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Utilities;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Models;
using BrileDor.Infrastructure;
using BrileDor.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrileDor.Controls
{
    public class WidgetRfiOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
    {
        public event EventHandler<Exception> ErrorEvent;
        /// <summary>
        /// Used only to read IncludeArchived from the active document when companies are requested.
        /// </summary>
        private readonly Lazy<IDocumentDataManager> _documentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();
        /// <summary>
        /// Stays null until the first ProjectSelectionChanged and is passed as-is as the request's
        /// ProjectIds.
        /// </summary>
        private List<int> _selectedProjectIds;
        /// <summary>
        /// Must be set before Show, because UpdateRfiDirectionComboBox reads its Name and a null
        /// value throws there.
        /// </summary>
        private BasicReferenceModel<int> _licenceCompany;

        private IContainer components = null;
        private TableLayoutPanel widgetConfigurationRfiOptionsLayoutTable;
        private Label label1;
        private ComboBox rfiSentToComboBox;
        private Label label3;
        private ComboBox rfiStatusComboBox;
        private TableLayoutPanel rfiCustomOptionsContainer;
        private Label label5;
        private ComboBox rfiDirectionComboBox;
        private Label label2;
        private ComboBox rfiTimelinessComboBox;

        public WidgetRfiOptions()
        {
            InitializeComponent();
        }

        public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
        {
            CurrentWidgetData = currentWidgetData;
            // The cast throws InvalidCastException if the caller passes widget data of any other
            // type.
            var currentRfiOptionData = (RfiWidgetData)CurrentWidgetData;
            // default gives the enum's zero value, used when no status has been saved.
            var defaultRfiStatusFilter = default(RfiStatusEnum);
            // Only the RfiStatus widget type defaults to Pending when no timeliness is saved; every
            // other type defaults to All.
            var defaultRfiTimelinessFilter = CurrentWidgetData.WidgetTypeId == (int)DashboardWidgetEnum.RfiStatus
                ? RfiTimelinessEnum.Pending
                : RfiTimelinessEnum.All;

            // set the filter combo boxes data
            UpdateRfiStatusComboBox(currentRfiOptionData.Status.GetValueOrDefault(defaultRfiStatusFilter));
            UpdateRfiTimelinessComboBox(currentRfiOptionData.Timeliness.GetValueOrDefault(defaultRfiTimelinessFilter));
            // A missing direction falls back to the enum's zero value.
            UpdateRfiDirectionComboBox(currentRfiOptionData.Direction.GetValueOrDefault());

            this.SetupCustomConfigurationOptions<RfiWidgetData>(rfiCustomOptionsContainer, widgetModel.CustomConfigurationOptions);

            // get and configure the combos box data
            _ = GetCompaniesWithRfis();
            Visible = true;
        }

        /// <summary>
        /// Clears the UI and hides the control
        /// </summary>
        public void Reset()
        {
            Visible = false;
            rfiCustomOptionsContainer.Visible = false;
            rfiStatusComboBox.Items.Clear();
            rfiStatusComboBox.Text = "Select status";
            rfiTimelinessComboBox.Items.Clear();
            rfiTimelinessComboBox.Text = "Select timeliness";
            rfiDirectionComboBox.Items.Clear();
            rfiDirectionComboBox.Text = "Select status";
            rfiSentToComboBox.Items.Clear();
            rfiSentToComboBox.Text = "Select company";
        }

        public async Task ProjectSelectionChanged(ProjectSelectionData selection)
        {
            // The ids are stored even while hidden, so the next Show's fetch uses them.
            _selectedProjectIds = selection.ProjectIds;

            // Skips the network call while the panel is hidden, because Show refetches anyway.
            if (!Visible)
                return;

            await GetCompaniesWithRfis();
        }

        public async Task ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            if (!Visible)
                return;

            // Only visibility matters here; the project list passed in is not read.
            await GetCompaniesWithRfis();
        }

        public void LicenceDataChanged(LicenceData licenceData)
        {
            _licenceCompany = licenceData.LicenceCompany;
        }

        private void UpdateRfiStatusComboBox(RfiStatusEnum rfiStatus)
        {
            rfiStatusComboBox.Items.Clear();

            // Items are ordered by numeric value. If the saved status matches no member, nothing
            // is selected and SelectedIndex stays -1.
            var rfiStatusEnumOptions = Enum.GetValues(typeof(RfiStatusEnum)).Cast<RfiStatusEnum>().OrderBy(x => x);
            
            foreach (var e in rfiStatusEnumOptions)
            {
                var item = new BasicReferenceModel<int>
                {
                    Id = (int)e,
                    Name = EnumUtils.GetDescription(e)
                };
                rfiStatusComboBox.Items.Add(item);

                // Setting SelectedItem raises SelectedIndexChanged, which writes the same value
                // back onto the widget data.
                if (rfiStatus == e)
                    rfiStatusComboBox.SelectedItem = item;
            }
        }

        private void UpdateRfiTimelinessComboBox(RfiTimelinessEnum rfiTimeliness)
        {
            rfiTimelinessComboBox.Items.Clear();

            var rfiTimelinessEnumOptions = Enum.GetValues(typeof(RfiTimelinessEnum)).Cast<RfiTimelinessEnum>().OrderBy(x => x);

            foreach (var e in rfiTimelinessEnumOptions)
            {
                var item = new BasicReferenceModel<int>
                {
                    Id = (int)e,
                    Name = EnumUtils.GetDescription(e)
                };
                rfiTimelinessComboBox.Items.Add(item);

                if (rfiTimeliness == e)
                    rfiTimelinessComboBox.SelectedItem = item;
            }
        }

        private void UpdateRfiDirectionComboBox(RfiDirectionEnum rfiDirection)
        {
            rfiDirectionComboBox.Items.Clear();
            // For All the label becomes "Sent & Received by " plus the licence company name. Every
            // other member gives its own name plus " by " and that company name, e.g. "Sent by …".
            foreach (var direction in Enum.GetValues(typeof(RfiDirectionEnum)).Cast<RfiDirectionEnum>())
            {
                var item = new BasicReferenceModel<int>
                {
                    Id = (int)direction,
                    Name = direction.Equals(RfiDirectionEnum.All) ? $"{RfiDirectionEnum.Sent} & {RfiDirectionEnum.Received} by {_licenceCompany.Name}" : $"{direction} by {_licenceCompany.Name}"
                };
                rfiDirectionComboBox.Items.Add(item);

                if (rfiDirection == direction)
                    rfiDirectionComboBox.SelectedItem = item;
            }
        }

        private async Task GetCompaniesWithRfis()
        {
            // InvokeIfRequired keeps the combo updates on the control's thread, whichever thread
            // runs this method.
            this.InvokeIfRequired(() =>
            {
                rfiSentToComboBox.Items.Clear();
                rfiSentToComboBox.Text = "Loading companies...";
            });
            var documentData = _documentDataManager.Value.GetActiveDocumentData();
            try
            {
                // If no project selection has arrived yet, ProjectIds is sent as null.
                var companiesWithRfis = await SyvetiaApiClient.Value.GetCompaniesWithRfis(new GetCompaniesWithRfisListRequest
                {
                    ProjectIds = _selectedProjectIds,
                    IncludeArchived = documentData.IncludeArchived
                });

                this.InvokeIfRequired(() => UpdateRfiSentToComboBox(companiesWithRfis.ToList()));
            }
            catch (Exception ex)
            {
                // Failures reach listeners through ErrorEvent on the UI thread. The combo keeps
                // its "Loading companies..." text because UpdateRfiSentToComboBox is never called.
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() => ErrorEvent?.Invoke(this, e))
                }, null, null, false);
            }
        }

        private void UpdateRfiSentToComboBox(ICollection<BasicReferenceModel<int>> companies)
        {
            rfiSentToComboBox.Items.Clear();

            // With an empty result the combo gets only a message and no items, and SentToCompanyId
            // is left as saved.
            if (companies.Any())
            {
                var rfiWidgetData = (RfiWidgetData)CurrentWidgetData;
                rfiSentToComboBox.Text = "Select company";
                // This anonymous entry is not a BasicReferenceModel<int>, so choosing it makes
                // rfiSentToComboBox_SelectedIndexChanged store null. DisplayMember "Name" still
                // shows its text.
                rfiSentToComboBox.Items.Add(new { Name = "All companies", Id = (string)null });

                foreach (var company in companies)
                {
                    rfiSentToComboBox.Items.Add(company);
                    // If ids repeat, the last matching company ends up selected.
                    if (rfiWidgetData.SentToCompanyId == company.Id)
                        rfiSentToComboBox.SelectedItem = company;
                }

                // If no company matches, the first entry, "All companies", is selected. For
                // example, a saved id of 42 that is missing from the result is replaced by null
                // through the handler.
                if (rfiSentToComboBox.SelectedIndex < 0)
                    rfiSentToComboBox.SelectedIndex = 0;
            }
            else
            {
                rfiSentToComboBox.Text = "No companies available for report";
            }
        }

        private void rfiStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the event unless the data is RFI data and the selection is one of the enum
            // items built above.
            if (!(CurrentWidgetData is RfiWidgetData rfiWidgetData) || !(sender is ComboBox comboBox) || !(comboBox.SelectedItem is BasicReferenceModel<int> selection))
                return;

            rfiWidgetData.Status = (RfiStatusEnum)selection.Id;
        }
        
        private void rfiTimelinessComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(CurrentWidgetData is RfiWidgetData rfiWidgetData) || !(sender is ComboBox comboBox) || !(comboBox.SelectedItem is BasicReferenceModel<int> selection))
                return;

            rfiWidgetData.Timeliness = (RfiTimelinessEnum)selection.Id;
        }
        
        private void rfiDirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(CurrentWidgetData is RfiWidgetData rfiWidgetData) || !(sender is ComboBox comboBox) || !(comboBox.SelectedItem is BasicReferenceModel<int> selection))
                return;

            rfiWidgetData.Direction = (RfiDirectionEnum)selection.Id;
            // Only Sent enables the company filter. Any other direction resets the combo to "All
            // companies" and clears the saved company.
            if (rfiWidgetData.Direction.Equals(RfiDirectionEnum.Sent))
            {
                rfiSentToComboBox.Enabled = true;
            }
            else
            {
                rfiSentToComboBox.Enabled = false;

                // SelectedIndex 0 is only valid once companies have loaded. The explicit null
                // below also covers an empty or not-yet-filled combo.
                if (rfiSentToComboBox.Items.Count > 0)
                    rfiSentToComboBox.SelectedIndex = 0;

                rfiWidgetData.SentToCompanyId = null;
            }
        }

        private void rfiSentToComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(CurrentWidgetData is RfiWidgetData rfiWidgetData) || !(sender is ComboBox comboBox))
                return;

            // The as-cast gives null both for the "All companies" entry and for no selection,
            // which clears the company filter.
            rfiWidgetData.SentToCompanyId = (comboBox.SelectedItem as BasicReferenceModel<int>)?.Id;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single-column, eight-row table of label and combo pairs docked at the top. The
        /// custom options container docks below it at y=176 and stays hidden until custom
        /// configuration shows it.
        /// </summary>
        private void InitializeComponent()
        {
            widgetConfigurationRfiOptionsLayoutTable = new TableLayoutPanel();
            label3 = new Label();
            rfiStatusComboBox = new ComboBox();
            label2 = new Label();
            rfiTimelinessComboBox = new ComboBox();
            label5 = new Label();
            rfiDirectionComboBox = new ComboBox();
            label1 = new Label();
            rfiSentToComboBox = new ComboBox();
            rfiCustomOptionsContainer = new TableLayoutPanel();
            widgetConfigurationRfiOptionsLayoutTable.SuspendLayout();
            SuspendLayout();

            // widgetConfigurationRfiOptionsLayoutTable
            widgetConfigurationRfiOptionsLayoutTable.AutoSize = true;
            widgetConfigurationRfiOptionsLayoutTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            widgetConfigurationRfiOptionsLayoutTable.ColumnCount = 1;
            widgetConfigurationRfiOptionsLayoutTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(label3, 0, 0);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(rfiStatusComboBox, 0, 1);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(label2, 0, 2);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(rfiTimelinessComboBox, 0, 3);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(label5, 0, 4);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(rfiDirectionComboBox, 0, 5);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(label1, 0, 6);
            widgetConfigurationRfiOptionsLayoutTable.Controls.Add(rfiSentToComboBox, 0, 7);
            widgetConfigurationRfiOptionsLayoutTable.Dock = DockStyle.Top;
            widgetConfigurationRfiOptionsLayoutTable.Location = new Point(0, 0);
            widgetConfigurationRfiOptionsLayoutTable.Margin = new Padding(0);
            widgetConfigurationRfiOptionsLayoutTable.Name = "widgetConfigurationRfiOptionsLayoutTable";
            widgetConfigurationRfiOptionsLayoutTable.RowCount = 8;
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.RowStyles.Add(new RowStyle());
            widgetConfigurationRfiOptionsLayoutTable.Size = new Size(300, 176);
            widgetConfigurationRfiOptionsLayoutTable.TabIndex = 7;

            // label3
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(0, 10);
            label3.Margin = new Padding(0, 10, 0, 0);
            label3.Name = "label3";
            label3.Size = new Size(300, 13);
            label3.TabIndex = 7;
            label3.Text = "Choose to filter by Status";

            // rfiStatusComboBox
            rfiStatusComboBox.DisplayMember = "Name";
            rfiStatusComboBox.Dock = DockStyle.Fill;
            rfiStatusComboBox.FormattingEnabled = true;
            rfiStatusComboBox.Location = new Point(0, 23);
            rfiStatusComboBox.Margin = new Padding(0);
            rfiStatusComboBox.Name = "rfiStatusComboBox";
            rfiStatusComboBox.Size = new Size(300, 21);
            rfiStatusComboBox.TabIndex = 8;
            rfiStatusComboBox.Text = "Select status";
            rfiStatusComboBox.ValueMember = "Id";
            rfiStatusComboBox.SelectedIndexChanged += rfiStatusComboBox_SelectedIndexChanged;

            // label2
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(0, 54);
            label2.Margin = new Padding(0, 10, 0, 0);
            label2.Name = "label2";
            label2.Size = new Size(300, 13);
            label2.TabIndex = 13;
            label2.Text = "Choose to filter by Timeliness";

            // rfiTimelinessComboBox
            rfiTimelinessComboBox.DisplayMember = "Name";
            rfiTimelinessComboBox.Dock = DockStyle.Fill;
            rfiTimelinessComboBox.FormattingEnabled = true;
            rfiTimelinessComboBox.Location = new Point(0, 67);
            rfiTimelinessComboBox.Margin = new Padding(0);
            rfiTimelinessComboBox.Name = "rfiTimelinessComboBox";
            rfiTimelinessComboBox.Size = new Size(300, 21);
            rfiTimelinessComboBox.TabIndex = 14;
            rfiTimelinessComboBox.Text = "Select timeliness";
            rfiTimelinessComboBox.ValueMember = "Id";
            rfiTimelinessComboBox.SelectedIndexChanged += rfiTimelinessComboBox_SelectedIndexChanged;

            // label5
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(0, 98);
            label5.Margin = new Padding(0, 10, 0, 0);
            label5.Name = "label5";
            label5.Size = new Size(300, 13);
            label5.TabIndex = 12;
            label5.Text = "Choose to filter by Sent or Received";

            // rfiDirectionComboBox
            rfiDirectionComboBox.DisplayMember = "Name";
            rfiDirectionComboBox.Dock = DockStyle.Fill;
            rfiDirectionComboBox.FormattingEnabled = true;
            rfiDirectionComboBox.Location = new Point(0, 111);
            rfiDirectionComboBox.Margin = new Padding(0);
            rfiDirectionComboBox.Name = "rfiDirectionComboBox";
            rfiDirectionComboBox.Size = new Size(300, 21);
            rfiDirectionComboBox.TabIndex = 11;
            rfiDirectionComboBox.Text = "Select status";
            rfiDirectionComboBox.ValueMember = "Id";
            rfiDirectionComboBox.SelectedIndexChanged += rfiDirectionComboBox_SelectedIndexChanged;

            // label1
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(0, 142);
            label1.Margin = new Padding(0, 10, 0, 0);
            label1.Name = "label1";
            label1.Size = new Size(300, 13);
            label1.TabIndex = 3;
            label1.Text = "Choose to filter by Sent To company";

            // rfiSentToComboBox
            rfiSentToComboBox.DisplayMember = "Name";
            rfiSentToComboBox.Dock = DockStyle.Fill;
            rfiSentToComboBox.FormattingEnabled = true;
            rfiSentToComboBox.Location = new Point(0, 155);
            rfiSentToComboBox.Margin = new Padding(0);
            rfiSentToComboBox.Name = "rfiSentToComboBox";
            rfiSentToComboBox.Size = new Size(300, 21);
            rfiSentToComboBox.TabIndex = 2;
            rfiSentToComboBox.Text = "Select company";
            rfiSentToComboBox.ValueMember = "Id";
            rfiSentToComboBox.SelectedIndexChanged += rfiSentToComboBox_SelectedIndexChanged;

            // rfiCustomOptionsContainer
            rfiCustomOptionsContainer.AutoSize = true;
            rfiCustomOptionsContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rfiCustomOptionsContainer.ColumnCount = 1;
            rfiCustomOptionsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            rfiCustomOptionsContainer.Dock = DockStyle.Top;
            rfiCustomOptionsContainer.Location = new Point(0, 176);
            rfiCustomOptionsContainer.Margin = new Padding(0);
            rfiCustomOptionsContainer.Name = "rfiCustomOptionsContainer";
            rfiCustomOptionsContainer.RowCount = 2;
            rfiCustomOptionsContainer.RowStyles.Add(new RowStyle());
            rfiCustomOptionsContainer.RowStyles.Add(new RowStyle());
            rfiCustomOptionsContainer.Size = new Size(300, 0);
            rfiCustomOptionsContainer.TabIndex = 8;
            rfiCustomOptionsContainer.Visible = false;

            // WidgetRfiOptions
            AutoScaleMode = AutoScaleMode.Inherit;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(rfiCustomOptionsContainer);
            Controls.Add(widgetConfigurationRfiOptionsLayoutTable);
            Margin = new Padding(0);
            MinimumSize = new Size(300, 0);
            Name = "WidgetRfiOptions";
            Size = new Size(300, 176);
            widgetConfigurationRfiOptionsLayoutTable.ResumeLayout(false);
            widgetConfigurationRfiOptionsLayoutTable.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
