namespace BrileDor.Controls
{
    partial class WidgetIncidentOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.widgetConfigurationIncidentStatusComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.widgetConfigurationIncidentCompaniesListBox = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.widgetConfigurationIncidentCompaniesTooltipIcon = new System.Windows.Forms.Panel();
            this.widgetConfigurationIncidentCategoriesListBox = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.widgetConfigurationIncidentCategoryTooltipIcon = new System.Windows.Forms.Panel();
            this.optionalPropertiesToggleLinkLabel = new System.Windows.Forms.LinkLabel();
            this.widgetConfigurationOptionalPropertiesLayout = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.optionalPropertiesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.howToSelectMultipleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.customConfigurationPanel = new System.Windows.Forms.TableLayoutPanel();
            this.widgetConfigurationOptionalPropertiesLayout.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // widgetConfigurationIncidentStatusComboBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.widgetConfigurationIncidentStatusComboBox, 2);
            this.widgetConfigurationIncidentStatusComboBox.DisplayMember = "Name";
            this.widgetConfigurationIncidentStatusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetConfigurationIncidentStatusComboBox.FormattingEnabled = true;
            this.widgetConfigurationIncidentStatusComboBox.Location = new System.Drawing.Point(0, 154);
            this.widgetConfigurationIncidentStatusComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.widgetConfigurationIncidentStatusComboBox.Name = "widgetConfigurationIncidentStatusComboBox";
            this.widgetConfigurationIncidentStatusComboBox.Size = new System.Drawing.Size(350, 21);
            this.widgetConfigurationIncidentStatusComboBox.TabIndex = 6;
            this.widgetConfigurationIncidentStatusComboBox.Text = "Select status";
            this.widgetConfigurationIncidentStatusComboBox.ValueMember = "Id";
            this.widgetConfigurationIncidentStatusComboBox.SelectedIndexChanged += new System.EventHandler(this.widgetConfigurationIncidentStatusComboBox_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(0, 141);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(280, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Choose to filter by Event Status";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // widgetConfigurationIncidentCompaniesListBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.widgetConfigurationIncidentCompaniesListBox, 2);
            this.widgetConfigurationIncidentCompaniesListBox.DisplayMember = "Name";
            this.widgetConfigurationIncidentCompaniesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetConfigurationIncidentCompaniesListBox.FormattingEnabled = true;
            this.widgetConfigurationIncidentCompaniesListBox.Items.AddRange(new object[] {
            "Loading companies..."});
            this.widgetConfigurationIncidentCompaniesListBox.Location = new System.Drawing.Point(0, 88);
            this.widgetConfigurationIncidentCompaniesListBox.Margin = new System.Windows.Forms.Padding(0);
            this.widgetConfigurationIncidentCompaniesListBox.Name = "widgetConfigurationIncidentCompaniesListBox";
            this.widgetConfigurationIncidentCompaniesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.widgetConfigurationIncidentCompaniesListBox.Size = new System.Drawing.Size(350, 43);
            this.widgetConfigurationIncidentCompaniesListBox.TabIndex = 10;
            this.widgetConfigurationIncidentCompaniesListBox.ValueMember = "Id";
            this.widgetConfigurationIncidentCompaniesListBox.SelectedIndexChanged += new System.EventHandler(this.widgetConfigurationIncidentCompaniesListBox_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(0, 75);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(280, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Choose to filter by Companies";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // widgetConfigurationIncidentCompaniesTooltipIcon
            // 
            this.widgetConfigurationIncidentCompaniesTooltipIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.widgetConfigurationIncidentCompaniesTooltipIcon.BackgroundImage = global::BrileDor.Properties.Resources.icon_info_circle_grey_x16;
            this.widgetConfigurationIncidentCompaniesTooltipIcon.Location = new System.Drawing.Point(331, 68);
            this.widgetConfigurationIncidentCompaniesTooltipIcon.Name = "widgetConfigurationIncidentCompaniesTooltipIcon";
            this.widgetConfigurationIncidentCompaniesTooltipIcon.Size = new System.Drawing.Size(16, 16);
            this.widgetConfigurationIncidentCompaniesTooltipIcon.TabIndex = 11;
            this.widgetConfigurationIncidentCompaniesTooltipIcon.MouseEnter += new System.EventHandler(this.incidentCompaniesInfoPanel_MouseEnter);
            this.widgetConfigurationIncidentCompaniesTooltipIcon.MouseLeave += new System.EventHandler(this.incidentCompaniesInfoPanel_MouseLeave);
            // 
            // widgetConfigurationIncidentCategoriesListBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.widgetConfigurationIncidentCategoriesListBox, 2);
            this.widgetConfigurationIncidentCategoriesListBox.DisplayMember = "Name";
            this.widgetConfigurationIncidentCategoriesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetConfigurationIncidentCategoriesListBox.FormattingEnabled = true;
            this.widgetConfigurationIncidentCategoriesListBox.Items.AddRange(new object[] {
            "Loading categories..."});
            this.widgetConfigurationIncidentCategoriesListBox.Location = new System.Drawing.Point(0, 22);
            this.widgetConfigurationIncidentCategoriesListBox.Margin = new System.Windows.Forms.Padding(0);
            this.widgetConfigurationIncidentCategoriesListBox.Name = "widgetConfigurationIncidentCategoriesListBox";
            this.widgetConfigurationIncidentCategoriesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.widgetConfigurationIncidentCategoriesListBox.Size = new System.Drawing.Size(350, 43);
            this.widgetConfigurationIncidentCategoriesListBox.TabIndex = 7;
            this.widgetConfigurationIncidentCategoriesListBox.ValueMember = "Id";
            this.widgetConfigurationIncidentCategoriesListBox.SelectedIndexChanged += new System.EventHandler(this.widgetConfigurationIncidentCategoriesListBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(280, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Choose to filter by Event Categories";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // widgetConfigurationIncidentCategoryTooltipIcon
            // 
            this.widgetConfigurationIncidentCategoryTooltipIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.widgetConfigurationIncidentCategoryTooltipIcon.BackgroundImage = global::BrileDor.Properties.Resources.icon_info_circle_grey_x16;
            this.widgetConfigurationIncidentCategoryTooltipIcon.Location = new System.Drawing.Point(331, 3);
            this.widgetConfigurationIncidentCategoryTooltipIcon.Name = "widgetConfigurationIncidentCategoryTooltipIcon";
            this.widgetConfigurationIncidentCategoryTooltipIcon.Size = new System.Drawing.Size(16, 16);
            this.widgetConfigurationIncidentCategoryTooltipIcon.TabIndex = 9;
            this.widgetConfigurationIncidentCategoryTooltipIcon.MouseEnter += new System.EventHandler(this.incidentCategoryInfoPanel_MouseEnter);
            this.widgetConfigurationIncidentCategoryTooltipIcon.MouseLeave += new System.EventHandler(this.incidentCategoryInfoPanel_MouseLeave);
            // 
            // optionalPropertiesToggleLinkLabel
            // 
            this.optionalPropertiesToggleLinkLabel.AutoSize = true;
            this.optionalPropertiesToggleLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(100)))), ((int)(((byte)(255)))));
            this.optionalPropertiesToggleLinkLabel.Location = new System.Drawing.Point(0, 185);
            this.optionalPropertiesToggleLinkLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 3);
            this.optionalPropertiesToggleLinkLabel.Name = "optionalPropertiesToggleLinkLabel";
            this.optionalPropertiesToggleLinkLabel.Size = new System.Drawing.Size(158, 13);
            this.optionalPropertiesToggleLinkLabel.TabIndex = 6;
            this.optionalPropertiesToggleLinkLabel.TabStop = true;
            this.optionalPropertiesToggleLinkLabel.Text = "Click to show advanced options";
            this.optionalPropertiesToggleLinkLabel.Visible = false;
            this.optionalPropertiesToggleLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.optionalPropertiesToggleLinkLabel_LinkClicked);
            // 
            // widgetConfigurationOptionalPropertiesLayout
            // 
            this.widgetConfigurationOptionalPropertiesLayout.AutoSize = true;
            this.widgetConfigurationOptionalPropertiesLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.widgetConfigurationOptionalPropertiesLayout.ColumnCount = 1;
            this.tableLayoutPanel.SetColumnSpan(this.widgetConfigurationOptionalPropertiesLayout, 2);
            this.widgetConfigurationOptionalPropertiesLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.widgetConfigurationOptionalPropertiesLayout.Controls.Add(this.label1, 0, 0);
            this.widgetConfigurationOptionalPropertiesLayout.Controls.Add(this.optionalPropertiesCheckedListBox, 0, 1);
            this.widgetConfigurationOptionalPropertiesLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.widgetConfigurationOptionalPropertiesLayout.Location = new System.Drawing.Point(0, 201);
            this.widgetConfigurationOptionalPropertiesLayout.Margin = new System.Windows.Forms.Padding(0);
            this.widgetConfigurationOptionalPropertiesLayout.Name = "widgetConfigurationOptionalPropertiesLayout";
            this.widgetConfigurationOptionalPropertiesLayout.RowCount = 2;
            this.widgetConfigurationOptionalPropertiesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.widgetConfigurationOptionalPropertiesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.widgetConfigurationOptionalPropertiesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.widgetConfigurationOptionalPropertiesLayout.Size = new System.Drawing.Size(350, 116);
            this.widgetConfigurationOptionalPropertiesLayout.TabIndex = 0;
            this.widgetConfigurationOptionalPropertiesLayout.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "Choose to include Event data";
            // 
            // optionalPropertiesCheckedListBox
            // 
            this.optionalPropertiesCheckedListBox.CheckOnClick = true;
            this.optionalPropertiesCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionalPropertiesCheckedListBox.FormattingEnabled = true;
            this.optionalPropertiesCheckedListBox.Location = new System.Drawing.Point(0, 20);
            this.optionalPropertiesCheckedListBox.Margin = new System.Windows.Forms.Padding(0);
            this.optionalPropertiesCheckedListBox.Name = "optionalPropertiesCheckedListBox";
            this.optionalPropertiesCheckedListBox.Size = new System.Drawing.Size(350, 96);
            this.optionalPropertiesCheckedListBox.TabIndex = 5;
            this.optionalPropertiesCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.optionalPropertiesCheckedListBox_SelectedIndexChanged);
            this.optionalPropertiesCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.optionalPropertiesCheckedListBox_ItemCheck);
            // 
            // howToSelectMultipleToolTip
            // 
            this.howToSelectMultipleToolTip.AutoPopDelay = 15000;
            this.howToSelectMultipleToolTip.InitialDelay = 100;
            this.howToSelectMultipleToolTip.ReshowDelay = 100;
            this.howToSelectMultipleToolTip.Tag = "";
            this.howToSelectMultipleToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.howToSelectMultipleToolTip.ToolTipTitle = "To select multiple items";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationIncidentCategoryTooltipIcon, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationIncidentCategoriesListBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label5, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationIncidentCompaniesTooltipIcon, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationIncidentCompaniesListBox, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label7, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationIncidentStatusComboBox, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.optionalPropertiesToggleLinkLabel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.widgetConfigurationOptionalPropertiesLayout, 0, 7);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(350, 317);
            this.tableLayoutPanel.TabIndex = 10;
            // 
            // customConfigurationPanel
            // 
            this.customConfigurationPanel.AutoSize = true;
            this.customConfigurationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.customConfigurationPanel.ColumnCount = 1;
            this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.customConfigurationPanel.Location = new System.Drawing.Point(0, 317);
            this.customConfigurationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.customConfigurationPanel.Name = "customConfigurationPanel";
            this.customConfigurationPanel.RowCount = 2;
            this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customConfigurationPanel.Size = new System.Drawing.Size(350, 0);
            this.customConfigurationPanel.TabIndex = 0;
            // 
            // WidgetIncidentOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.customConfigurationPanel);
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(350, 0);
            this.Name = "WidgetIncidentOptions";
            this.Size = new System.Drawing.Size(350, 317);
            this.widgetConfigurationOptionalPropertiesLayout.ResumeLayout(false);
            this.widgetConfigurationOptionalPropertiesLayout.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox widgetConfigurationIncidentStatusComboBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox widgetConfigurationIncidentCompaniesListBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel widgetConfigurationIncidentCompaniesTooltipIcon;
        private System.Windows.Forms.ListBox widgetConfigurationIncidentCategoriesListBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel widgetConfigurationIncidentCategoryTooltipIcon;
        private System.Windows.Forms.ToolTip howToSelectMultipleToolTip;
        private System.Windows.Forms.TableLayoutPanel widgetConfigurationOptionalPropertiesLayout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox optionalPropertiesCheckedListBox;
        private System.Windows.Forms.LinkLabel optionalPropertiesToggleLinkLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel customConfigurationPanel;
    }
}
