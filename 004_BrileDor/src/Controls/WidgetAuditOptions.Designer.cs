namespace BrileDor.Controls
{
    partial class WidgetAuditOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            statusLabel = new System.Windows.Forms.Label();
            auditStatusComboBox = new System.Windows.Forms.ComboBox();
            templateLabel = new System.Windows.Forms.Label();
            auditTemplateComboBox = new System.Windows.Forms.ComboBox();
            includeProjectsWithoutAuditsCheckBox = new System.Windows.Forms.CheckBox();
            createdByCompanyLabel = new System.Windows.Forms.Label();
            auditsCreatedByPersonComboBox = new System.Windows.Forms.ComboBox();
            auditsCreatedByCompanyComboBox = new System.Windows.Forms.ComboBox();
            createdByPersonLabel = new System.Windows.Forms.Label();
            customConfigurationPanel = new System.Windows.Forms.TableLayoutPanel();
            tableLayout = new System.Windows.Forms.TableLayoutPanel();
            tableLayout.SuspendLayout();
            SuspendLayout();
            // 
            // statusLabel
            // 
            statusLabel.AutoSize = true;
            statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            statusLabel.Location = new System.Drawing.Point(0, 10);
            statusLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new System.Drawing.Size(300, 13);
            statusLabel.TabIndex = 3;
            statusLabel.Text = "Choose to filter by Audit Status";
            // 
            // auditStatusComboBox
            // 
            auditStatusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            auditStatusComboBox.FormattingEnabled = true;
            auditStatusComboBox.Location = new System.Drawing.Point(0, 23);
            auditStatusComboBox.Margin = new System.Windows.Forms.Padding(0);
            auditStatusComboBox.Name = "auditStatusComboBox";
            auditStatusComboBox.Size = new System.Drawing.Size(300, 21);
            auditStatusComboBox.TabIndex = 4;
            auditStatusComboBox.Text = "Select status";
            auditStatusComboBox.SelectedIndexChanged += widgetConfigurationAuditStatusComboBox_SelectedIndexChanged;
            // 
            // templateLabel
            // 
            templateLabel.AutoSize = true;
            templateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            templateLabel.Location = new System.Drawing.Point(0, 54);
            templateLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            templateLabel.Name = "templateLabel";
            templateLabel.Size = new System.Drawing.Size(300, 13);
            templateLabel.TabIndex = 3;
            templateLabel.Text = "Choose to filter by Audit Type";
            // 
            // auditTemplateComboBox
            // 
            auditTemplateComboBox.DisplayMember = "Name";
            auditTemplateComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            auditTemplateComboBox.FormattingEnabled = true;
            auditTemplateComboBox.Location = new System.Drawing.Point(0, 67);
            auditTemplateComboBox.Margin = new System.Windows.Forms.Padding(0);
            auditTemplateComboBox.Name = "auditTemplateComboBox";
            auditTemplateComboBox.Size = new System.Drawing.Size(300, 21);
            auditTemplateComboBox.TabIndex = 2;
            auditTemplateComboBox.Text = "Select audit";
            auditTemplateComboBox.ValueMember = "Id";
            auditTemplateComboBox.SelectedIndexChanged += widgetConfigurationAuditTemplateComboBox_SelectedIndexChanged;
            // 
            // includeProjectsWithoutAuditsCheckBox
            // 
            includeProjectsWithoutAuditsCheckBox.AutoSize = true;
            includeProjectsWithoutAuditsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            includeProjectsWithoutAuditsCheckBox.Location = new System.Drawing.Point(0, 98);
            includeProjectsWithoutAuditsCheckBox.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            includeProjectsWithoutAuditsCheckBox.Name = "includeProjectsWithoutAuditsCheckBox";
            includeProjectsWithoutAuditsCheckBox.Size = new System.Drawing.Size(300, 17);
            includeProjectsWithoutAuditsCheckBox.TabIndex = 0;
            includeProjectsWithoutAuditsCheckBox.Text = "Include projects with no audits completed";
            includeProjectsWithoutAuditsCheckBox.UseVisualStyleBackColor = true;
            includeProjectsWithoutAuditsCheckBox.Visible = false;
            includeProjectsWithoutAuditsCheckBox.CheckedChanged += includeProjectsWithoutAuditsCheckBox_CheckedChanged;
            // 
            // createdByCompanyLabel
            // 
            createdByCompanyLabel.AutoSize = true;
            createdByCompanyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            createdByCompanyLabel.Location = new System.Drawing.Point(0, 125);
            createdByCompanyLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            createdByCompanyLabel.Name = "createdByCompanyLabel";
            createdByCompanyLabel.Size = new System.Drawing.Size(300, 13);
            createdByCompanyLabel.TabIndex = 3;
            createdByCompanyLabel.Text = "Choose to filter audits created by Company";
            // 
            // auditsCreatedByPersonComboBox
            // 
            auditsCreatedByPersonComboBox.DisplayMember = "Name";
            auditsCreatedByPersonComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            auditsCreatedByPersonComboBox.Enabled = false;
            auditsCreatedByPersonComboBox.FormattingEnabled = true;
            auditsCreatedByPersonComboBox.Location = new System.Drawing.Point(0, 182);
            auditsCreatedByPersonComboBox.Margin = new System.Windows.Forms.Padding(0);
            auditsCreatedByPersonComboBox.Name = "auditsCreatedByPersonComboBox";
            auditsCreatedByPersonComboBox.Size = new System.Drawing.Size(300, 21);
            auditsCreatedByPersonComboBox.TabIndex = 4;
            auditsCreatedByPersonComboBox.Text = "Select a company to view people";
            auditsCreatedByPersonComboBox.ValueMember = "Id";
            auditsCreatedByPersonComboBox.SelectedIndexChanged += widgetConfigurationAuditsCreatedByPersonComboBox_SelectedIndexChanged;
            // 
            // auditsCreatedByCompanyComboBox
            // 
            auditsCreatedByCompanyComboBox.DisplayMember = "Name";
            auditsCreatedByCompanyComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            auditsCreatedByCompanyComboBox.FormattingEnabled = true;
            auditsCreatedByCompanyComboBox.Location = new System.Drawing.Point(0, 138);
            auditsCreatedByCompanyComboBox.Margin = new System.Windows.Forms.Padding(0);
            auditsCreatedByCompanyComboBox.MaxDropDownItems = 6;
            auditsCreatedByCompanyComboBox.Name = "auditsCreatedByCompanyComboBox";
            auditsCreatedByCompanyComboBox.Size = new System.Drawing.Size(300, 21);
            auditsCreatedByCompanyComboBox.TabIndex = 2;
            auditsCreatedByCompanyComboBox.Text = "Select company";
            auditsCreatedByCompanyComboBox.ValueMember = "Id";
            auditsCreatedByCompanyComboBox.SelectedIndexChanged += widgetConfigurationAuditsCreatedByCompanyComboBox_SelectedIndexChanged;
            // 
            // createdByPersonLabel
            // 
            createdByPersonLabel.AutoSize = true;
            createdByPersonLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            createdByPersonLabel.Location = new System.Drawing.Point(0, 169);
            createdByPersonLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            createdByPersonLabel.Name = "createdByPersonLabel";
            createdByPersonLabel.Size = new System.Drawing.Size(300, 13);
            createdByPersonLabel.TabIndex = 3;
            createdByPersonLabel.Text = "Choose to filter audits created by Person";
            // 
            // customConfigurationPanel
            // 
            customConfigurationPanel.AutoSize = true;
            customConfigurationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            customConfigurationPanel.ColumnCount = 1;
            customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            customConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            customConfigurationPanel.Location = new System.Drawing.Point(0, 203);
            customConfigurationPanel.Margin = new System.Windows.Forms.Padding(0);
            customConfigurationPanel.Name = "customConfigurationPanel";
            customConfigurationPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            customConfigurationPanel.RowCount = 2;
            customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            customConfigurationPanel.Size = new System.Drawing.Size(300, 10);
            customConfigurationPanel.TabIndex = 9;
            customConfigurationPanel.Visible = false;
            // 
            // tableLayout
            // 
            tableLayout.AutoSize = true;
            tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayout.ColumnCount = 1;
            tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayout.Controls.Add(statusLabel, 0, 0);
            tableLayout.Controls.Add(auditStatusComboBox, 0, 1);
            tableLayout.Controls.Add(templateLabel, 0, 2);
            tableLayout.Controls.Add(auditTemplateComboBox, 0, 3);
            tableLayout.Controls.Add(includeProjectsWithoutAuditsCheckBox, 0, 4);
            tableLayout.Controls.Add(createdByCompanyLabel, 0, 5);
            tableLayout.Controls.Add(auditsCreatedByCompanyComboBox, 0, 6);
            tableLayout.Controls.Add(createdByPersonLabel, 0, 7);
            tableLayout.Controls.Add(auditsCreatedByPersonComboBox, 0, 8);
            tableLayout.Dock = System.Windows.Forms.DockStyle.Top;
            tableLayout.Location = new System.Drawing.Point(0, 0);
            tableLayout.Margin = new System.Windows.Forms.Padding(0);
            tableLayout.Name = "tableLayout";
            tableLayout.RowCount = 9;
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayout.Size = new System.Drawing.Size(300, 203);
            tableLayout.TabIndex = 0;
            // 
            // WidgetAuditOptions
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            Controls.Add(customConfigurationPanel);
            Controls.Add(tableLayout);
            Margin = new System.Windows.Forms.Padding(0);
            MinimumSize = new System.Drawing.Size(300, 0);
            Name = "WidgetAuditOptions";
            Size = new System.Drawing.Size(300, 213);
            tableLayout.ResumeLayout(false);
            tableLayout.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ComboBox auditStatusComboBox;
        private System.Windows.Forms.Label templateLabel;
        private System.Windows.Forms.ComboBox auditTemplateComboBox;
        private System.Windows.Forms.Label createdByCompanyLabel;
        private System.Windows.Forms.ComboBox auditsCreatedByPersonComboBox;
        private System.Windows.Forms.ComboBox auditsCreatedByCompanyComboBox;
        private System.Windows.Forms.Label createdByPersonLabel;
        private System.Windows.Forms.TableLayoutPanel customConfigurationPanel;
        private System.Windows.Forms.CheckBox includeProjectsWithoutAuditsCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayout;
    }
}
