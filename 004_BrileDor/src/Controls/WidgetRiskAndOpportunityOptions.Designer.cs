namespace BrileDor.Controls
{
    partial class WidgetRiskAndOpportunityOptions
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
            this.widgetRiskAndOpportunityTypeComboBox = new System.Windows.Forms.ComboBox();
            this.widgetRiskAndOpportunityTypeLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.statusComboBox = new System.Windows.Forms.ComboBox();
            this.limitLabel = new System.Windows.Forms.Label();
            this.limitComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // widgetRiskAndOpportunityTypeComboBox
            // 
            this.widgetRiskAndOpportunityTypeComboBox.DisplayMember = "Name";
            this.widgetRiskAndOpportunityTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetRiskAndOpportunityTypeComboBox.DropDownWidth = 330;
            this.widgetRiskAndOpportunityTypeComboBox.FormattingEnabled = true;
            this.widgetRiskAndOpportunityTypeComboBox.Location = new System.Drawing.Point(0, 23);
            this.widgetRiskAndOpportunityTypeComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.widgetRiskAndOpportunityTypeComboBox.Name = "widgetRiskAndOpportunityTypeComboBox";
            this.widgetRiskAndOpportunityTypeComboBox.Size = new System.Drawing.Size(300, 21);
            this.widgetRiskAndOpportunityTypeComboBox.TabIndex = 0;
            this.widgetRiskAndOpportunityTypeComboBox.Text = "Select type";
            this.widgetRiskAndOpportunityTypeComboBox.ValueMember = "Id";
            this.widgetRiskAndOpportunityTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.widgetRiskAndOpportunityTypeComboBox_SelectedIndexChanged);
            // 
            // widgetRiskAndOpportunityTypeLabel
            // 
            this.widgetRiskAndOpportunityTypeLabel.AutoSize = true;
            this.widgetRiskAndOpportunityTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetRiskAndOpportunityTypeLabel.Location = new System.Drawing.Point(0, 10);
            this.widgetRiskAndOpportunityTypeLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.widgetRiskAndOpportunityTypeLabel.Name = "widgetRiskAndOpportunityTypeLabel";
            this.widgetRiskAndOpportunityTypeLabel.Size = new System.Drawing.Size(300, 13);
            this.widgetRiskAndOpportunityTypeLabel.TabIndex = 1;
            this.widgetRiskAndOpportunityTypeLabel.Text = "Choose to filter by Risk or Opportunity";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLabel.Location = new System.Drawing.Point(0, 54);
            this.statusLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(300, 13);
            this.statusLabel.TabIndex = 5;
            this.statusLabel.Text = "Risk / Opportunity Status";
            // 
            // statusComboBox
            // 
            this.statusComboBox.DisplayMember = "Name";
            this.statusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusComboBox.DropDownWidth = 330;
            this.statusComboBox.FormattingEnabled = true;
            this.statusComboBox.Location = new System.Drawing.Point(0, 67);
            this.statusComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.statusComboBox.Name = "statusComboBox";
            this.statusComboBox.Size = new System.Drawing.Size(300, 21);
            this.statusComboBox.TabIndex = 4;
            this.statusComboBox.Text = "Select status";
            this.statusComboBox.ValueMember = "Id";
            this.statusComboBox.SelectedIndexChanged += new System.EventHandler(this.statusComboBox_SelectedIndexChanged);
            // 
            // limitLabel
            // 
            this.limitLabel.AutoSize = true;
            this.limitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.limitLabel.Location = new System.Drawing.Point(0, 98);
            this.limitLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.limitLabel.Name = "limitLabel";
            this.limitLabel.Size = new System.Drawing.Size(300, 13);
            this.limitLabel.TabIndex = 3;
            this.limitLabel.Text = "Limit Results";
            // 
            // limitComboBox
            // 
            this.limitComboBox.DisplayMember = "Name";
            this.limitComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.limitComboBox.DropDownWidth = 330;
            this.limitComboBox.FormattingEnabled = true;
            this.limitComboBox.Location = new System.Drawing.Point(0, 111);
            this.limitComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.limitComboBox.Name = "limitComboBox";
            this.limitComboBox.Size = new System.Drawing.Size(300, 21);
            this.limitComboBox.TabIndex = 2;
            this.limitComboBox.Text = "Select limit";
            this.limitComboBox.ValueMember = "Id";
            this.limitComboBox.SelectedIndexChanged += new System.EventHandler(this.limitComboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Controls.Add(this.widgetRiskAndOpportunityTypeLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.widgetRiskAndOpportunityTypeComboBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.statusLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.statusComboBox, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.limitLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.limitComboBox, 0, 5);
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
            this.tableLayoutPanel.Size = new System.Drawing.Size(300, 132);
            this.tableLayoutPanel.TabIndex = 6;
            // 
            // WidgetRiskAndOpportunityOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "WidgetRiskAndOpportunityOptions";
            this.Size = new System.Drawing.Size(300, 132);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox widgetRiskAndOpportunityTypeComboBox;
        private System.Windows.Forms.Label widgetRiskAndOpportunityTypeLabel;
        private System.Windows.Forms.Label limitLabel;
        private System.Windows.Forms.ComboBox limitComboBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ComboBox statusComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }
}
