using Syvetia.MSWord.Extensions;
using BrileDor.Properties;
using AddinExpress.WD;

namespace BrileDor
{
    partial class ProjectSelectorTaskPane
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSelectorTaskPane));
            this.refreshReportButton = new System.Windows.Forms.Button();
            this.titleLabel = new System.Windows.Forms.Label();
            this.projectSelectorPanel = new System.Windows.Forms.Panel();
            this.projectSelectionLabel = new System.Windows.Forms.Label();
            this.projectList = new System.Windows.Forms.ListBox();
            this.projectSelectorTitleLabel = new System.Windows.Forms.Label();
            this.allProjectsButton = new System.Windows.Forms.Button();
            this.refreshReportPanel = new System.Windows.Forms.Panel();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.loadingSpinner = new System.Windows.Forms.PictureBox();
            this.loadingLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.projectSelectorPanel.SuspendLayout();
            this.refreshReportPanel.SuspendLayout();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingSpinner)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshReportButton
            // 
            this.refreshReportButton.Image = global::BrileDor.Properties.Resources.icon_refresh_grey_x32;
            this.refreshReportButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.refreshReportButton.Location = new System.Drawing.Point(13, 13);
            this.refreshReportButton.Name = "refreshReportButton";
            this.refreshReportButton.Size = new System.Drawing.Size(92, 52);
            this.refreshReportButton.TabIndex = 26;
            this.refreshReportButton.Text = "Refresh Report";
            this.refreshReportButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.refreshReportButton.UseVisualStyleBackColor = true;
            this.refreshReportButton.Click += new System.EventHandler(this.refreshReportButton_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleLabel.Location = new System.Drawing.Point(10, 75);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(330, 13);
            this.titleLabel.TabIndex = 27;
            this.titleLabel.Text = "Choose your project";
            // 
            // projectSelectorPanel
            // 
            this.projectSelectorPanel.AutoSize = true;
            this.projectSelectorPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.projectSelectorPanel.Controls.Add(this.projectSelectionLabel);
            this.projectSelectorPanel.Controls.Add(this.projectList);
            this.projectSelectorPanel.Controls.Add(this.projectSelectorTitleLabel);
            this.projectSelectorPanel.Controls.Add(this.allProjectsButton);
            this.projectSelectorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelectorPanel.Location = new System.Drawing.Point(10, 88);
            this.projectSelectorPanel.Margin = new System.Windows.Forms.Padding(0);
            this.projectSelectorPanel.Name = "projectSelectorPanel";
            this.projectSelectorPanel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.projectSelectorPanel.Size = new System.Drawing.Size(330, 148);
            this.projectSelectorPanel.TabIndex = 28;
            // 
            // projectSelectionLabel
            // 
            this.projectSelectionLabel.AutoSize = true;
            this.projectSelectionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSelectionLabel.Location = new System.Drawing.Point(0, 125);
            this.projectSelectionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.projectSelectionLabel.Name = "projectSelectionLabel";
            this.projectSelectionLabel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.projectSelectionLabel.Size = new System.Drawing.Size(233, 23);
            this.projectSelectionLabel.TabIndex = 5;
            this.projectSelectionLabel.Text = "Selected: No Default Project (Show All Projects)"; ;
            // 
            // projectList
            // 
            this.projectList.DisplayMember = "Name";
            this.projectList.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectList.FormattingEnabled = true;
            this.projectList.Location = new System.Drawing.Point(0, 56);
            this.projectList.Margin = new System.Windows.Forms.Padding(0);
            this.projectList.Name = "projectList";
            this.projectList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.projectList.Size = new System.Drawing.Size(330, 69);
            this.projectList.TabIndex = 3;
            this.projectList.ValueMember = "Id";
            this.projectList.SelectedIndexChanged += new System.EventHandler(this.projectList_SelectedIndexChanged);
            // 
            // projectSelectorTitleLabel
            // 
            this.projectSelectorTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectSelectorTitleLabel.Location = new System.Drawing.Point(0, 33);
            this.projectSelectorTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.projectSelectorTitleLabel.Name = "projectSelectorTitleLabel";
            this.projectSelectorTitleLabel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.projectSelectorTitleLabel.Size = new System.Drawing.Size(330, 23);
            this.projectSelectorTitleLabel.TabIndex = 1;
            this.projectSelectorTitleLabel.Text = "Or select one or more projects:";
            // 
            // allProjectsButton
            // 
            this.allProjectsButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.allProjectsButton.Location = new System.Drawing.Point(0, 10);
            this.allProjectsButton.Margin = new System.Windows.Forms.Padding(0);
            this.allProjectsButton.Name = "allProjectsButton";
            this.allProjectsButton.Size = new System.Drawing.Size(330, 23);
            this.allProjectsButton.TabIndex = 4;
            this.allProjectsButton.Text = "No Default Project (Show All Projects)";
            this.allProjectsButton.UseVisualStyleBackColor = true;
            this.allProjectsButton.Click += new System.EventHandler(this.allProjectsButton_Click);
            // 
            // refreshReportPanel
            // 
            this.refreshReportPanel.Controls.Add(this.refreshReportButton);
            this.refreshReportPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refreshReportPanel.Location = new System.Drawing.Point(10, 236);
            this.refreshReportPanel.Margin = new System.Windows.Forms.Padding(0);
            this.refreshReportPanel.Name = "refreshReportPanel";
            this.refreshReportPanel.Size = new System.Drawing.Size(330, 83);
            this.refreshReportPanel.TabIndex = 29;
            // 
            // panelLoading
            // 
            this.panelLoading.Controls.Add(this.loadingSpinner);
            this.panelLoading.Controls.Add(this.loadingLabel);
            this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoading.Location = new System.Drawing.Point(10, 10);
            this.panelLoading.Margin = new System.Windows.Forms.Padding(0);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(330, 65);
            this.panelLoading.TabIndex = 31;
            // 
            // loadingSpinner
            // 
            this.loadingSpinner.Image = ((System.Drawing.Image)(resources.GetObject("loadingSpinner.Image")));
            this.loadingSpinner.Location = new System.Drawing.Point(153, 33);
            this.loadingSpinner.Name = "loadingSpinner";
            this.loadingSpinner.Size = new System.Drawing.Size(20, 20);
            this.loadingSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.loadingSpinner.TabIndex = 1;
            this.loadingSpinner.TabStop = false;
            // 
            // loadingLabel
            // 
            this.loadingLabel.AutoSize = true;
            this.loadingLabel.Location = new System.Drawing.Point(93, 17);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Size = new System.Drawing.Size(150, 13);
            this.loadingLabel.TabIndex = 0;
            this.loadingLabel.Text = "Please wait, loading projects...";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panelLoading, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.projectSelectorPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.refreshReportPanel, 0, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(350, 329);
            this.tableLayoutPanel.TabIndex = 32;
            // 
            // ProjectSelectorTaskPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(350, 538);
            this.Controls.Add(this.tableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ProjectSelectorTaskPane";
            this.Text = "Select Projects";
            this.ADXBeforeTaskPaneShow += new AddinExpress.WD.ADXBeforeTaskPaneShowEventHandler(this.ProjectSelectorTaskPane_ADXBeforeTaskPaneShow);
            this.ADXDPIChanged += new AddinExpress.WD.ADXDPIChangedEventHandler(this.ProjectSelectorTaskPane_ADXDPIChanged);
            this.VisibleChanged += new System.EventHandler(this.ProjectSelectorTaskPane_VisibleChanged);
            this.projectSelectorPanel.ResumeLayout(false);
            this.projectSelectorPanel.PerformLayout();
            this.refreshReportPanel.ResumeLayout(false);
            this.panelLoading.ResumeLayout(false);
            this.panelLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingSpinner)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button refreshReportButton;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel projectSelectorPanel;
        private System.Windows.Forms.Panel refreshReportPanel;
        private System.Windows.Forms.Label projectSelectorTitleLabel;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.PictureBox loadingSpinner;
        private System.Windows.Forms.Label loadingLabel;
        private System.Windows.Forms.ListBox projectList;
        private System.Windows.Forms.Label projectSelectionLabel;
        private System.Windows.Forms.Button allProjectsButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }
}
