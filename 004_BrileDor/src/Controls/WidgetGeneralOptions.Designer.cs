namespace BrileDor.Controls
{
  partial class WidgetGeneralOptions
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
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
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
      this.customConfigurationPanel = new System.Windows.Forms.TableLayoutPanel();
      this.dashboardSummaryOptionsPanel = new System.Windows.Forms.TableLayoutPanel();
      this.dashbardSummaryLabel = new System.Windows.Forms.Label();
      this.dashboardSummaryComboBox = new System.Windows.Forms.ComboBox();
      this.dashboardSummaryOptionsPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // customConfigurationPanel
      // 
      this.customConfigurationPanel.AutoSize = true;
      this.customConfigurationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.customConfigurationPanel.ColumnCount = 1;
      this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.customConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.customConfigurationPanel.Location = new System.Drawing.Point(0, 44);
      this.customConfigurationPanel.Margin = new System.Windows.Forms.Padding(0);
      this.customConfigurationPanel.Name = "customConfigurationPanel";
      this.customConfigurationPanel.RowCount = 2;
      this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.customConfigurationPanel.Size = new System.Drawing.Size(300, 0);
      this.customConfigurationPanel.TabIndex = 0;
      // 
      // dashboardSummaryOptionsPanel
      // 
      this.dashboardSummaryOptionsPanel.AutoSize = true;
      this.dashboardSummaryOptionsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dashboardSummaryOptionsPanel.ColumnCount = 1;
      this.dashboardSummaryOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.dashboardSummaryOptionsPanel.Controls.Add(this.dashbardSummaryLabel, 0, 0);
      this.dashboardSummaryOptionsPanel.Controls.Add(this.dashboardSummaryComboBox, 0, 1);
      this.dashboardSummaryOptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.dashboardSummaryOptionsPanel.Location = new System.Drawing.Point(0, 0);
      this.dashboardSummaryOptionsPanel.Margin = new System.Windows.Forms.Padding(0);
      this.dashboardSummaryOptionsPanel.Name = "dashboardSummaryOptionsPanel";
      this.dashboardSummaryOptionsPanel.RowCount = 2;
      this.dashboardSummaryOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.dashboardSummaryOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.dashboardSummaryOptionsPanel.Size = new System.Drawing.Size(300, 44);
      this.dashboardSummaryOptionsPanel.TabIndex = 0;
      // 
      // dashbardSummaryLabel
      // 
      this.dashbardSummaryLabel.AutoSize = true;
      this.dashbardSummaryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dashbardSummaryLabel.Location = new System.Drawing.Point(0, 10);
      this.dashbardSummaryLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
      this.dashbardSummaryLabel.Name = "dashbardSummaryLabel";
      this.dashbardSummaryLabel.Size = new System.Drawing.Size(300, 13);
      this.dashbardSummaryLabel.TabIndex = 0;
      this.dashbardSummaryLabel.Text = "Choose the Dashboard Summary to display:";
      // 
      // dashboardSummaryComboBox
      // 
      this.dashboardSummaryComboBox.DisplayMember = "DisplayName";
      this.dashboardSummaryComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dashboardSummaryComboBox.FormattingEnabled = true;
      this.dashboardSummaryComboBox.Location = new System.Drawing.Point(0, 23);
      this.dashboardSummaryComboBox.Margin = new System.Windows.Forms.Padding(0);
      this.dashboardSummaryComboBox.Name = "dashboardSummaryComboBox";
      this.dashboardSummaryComboBox.Size = new System.Drawing.Size(300, 21);
      this.dashboardSummaryComboBox.TabIndex = 1;
      this.dashboardSummaryComboBox.ValueMember = "WidgetId";
      this.dashboardSummaryComboBox.SelectedIndexChanged += new System.EventHandler(this.dashboardSummaryComboBox_SelectedIndexChanged);
      // 
      // WidgetGeneralOptions
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.customConfigurationPanel);
      this.Controls.Add(this.dashboardSummaryOptionsPanel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.MinimumSize = new System.Drawing.Size(300, 0);
      this.Name = "WidgetGeneralOptions";
      this.Size = new System.Drawing.Size(300, 44);
      this.dashboardSummaryOptionsPanel.ResumeLayout(false);
      this.dashboardSummaryOptionsPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel customConfigurationPanel;
    private System.Windows.Forms.TableLayoutPanel dashboardSummaryOptionsPanel;
    private System.Windows.Forms.Label dashbardSummaryLabel;
    private System.Windows.Forms.ComboBox dashboardSummaryComboBox;
  }
}
