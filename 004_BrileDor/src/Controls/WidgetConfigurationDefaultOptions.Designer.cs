using System.Drawing;

namespace BrileDor.Controls
{
    partial class WidgetConfigurationDefaultOptions
    {
        private System.Windows.Forms.Panel projectListTooltipIcon;
        private System.Windows.Forms.ListBox projectListBox;
        private System.Windows.Forms.RadioButton selectCustomProjectButton;
        private System.Windows.Forms.RadioButton selectDefaultProjectButton;
        private System.Windows.Forms.Label loadingProjectsLabel;
        private System.Windows.Forms.Label projectSelectorLabel;
        private System.Windows.Forms.ToolTip howToSelectMultipleToolTip;
        private DateSelector dateSelector;
        private System.Windows.Forms.TableLayoutPanel tableLayout;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.projectListTooltipIcon = new System.Windows.Forms.Panel();
            this.projectListBox = new System.Windows.Forms.ListBox();
            this.selectCustomProjectButton = new System.Windows.Forms.RadioButton();
            this.selectDefaultProjectButton = new System.Windows.Forms.RadioButton();
            this.loadingProjectsLabel = new System.Windows.Forms.Label();
            this.projectSelectorLabel = new System.Windows.Forms.Label();
            this.dateSelector = new BrileDor.Controls.DateSelector();
            this.howToSelectMultipleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // projectListTooltipIcon
            // 
            this.projectListTooltipIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.projectListTooltipIcon.BackgroundImage = global::BrileDor.Properties.Resources.icon_info_circle_grey_x16;
            this.projectListTooltipIcon.Location = new System.Drawing.Point(281, 78);
            this.projectListTooltipIcon.Name = "projectListTooltipIcon";
            this.projectListTooltipIcon.Size = new System.Drawing.Size(16, 16);
            this.projectListTooltipIcon.TabIndex = 16;
            this.projectListTooltipIcon.MouseEnter += new System.EventHandler(this.projectListTooltipIcon_MouseEnter);
            this.projectListTooltipIcon.MouseLeave += new System.EventHandler(this.projectListTooltipIcon_MouseLeave);
            // 
            // projectListBox
            // 
            this.tableLayout.SetColumnSpan(this.projectListBox, 2);
            this.projectListBox.DisplayMember = "Name";
            this.projectListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectListBox.FormattingEnabled = true;
            this.projectListBox.Location = new System.Drawing.Point(0, 97);
            this.projectListBox.Margin = new System.Windows.Forms.Padding(0);
            this.projectListBox.Name = "projectListBox";
            this.projectListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.projectListBox.Size = new System.Drawing.Size(300, 56);
            this.projectListBox.TabIndex = 15;
            this.projectListBox.ValueMember = "Id";
            this.projectListBox.SelectedIndexChanged += new System.EventHandler(this.projectListBox_SelectedIndexChanged);
            // 
            // selectCustomProjectButton
            // 
            this.selectCustomProjectButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.selectCustomProjectButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectCustomProjectButton.Location = new System.Drawing.Point(228, 49);
            this.selectCustomProjectButton.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.selectCustomProjectButton.Name = "selectCustomProjectButton";
            this.selectCustomProjectButton.Size = new System.Drawing.Size(72, 23);
            this.selectCustomProjectButton.TabIndex = 19;
            this.selectCustomProjectButton.Text = "Customise";
            this.selectCustomProjectButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.selectCustomProjectButton.UseVisualStyleBackColor = true;
            this.selectCustomProjectButton.Click += new System.EventHandler(this.selectCustomProjectButton_Click);
            // 
            // selectDefaultProjectButton
            // 
            this.selectDefaultProjectButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.selectDefaultProjectButton.AutoEllipsis = true;
            this.selectDefaultProjectButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectDefaultProjectButton.Location = new System.Drawing.Point(0, 49);
            this.selectDefaultProjectButton.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.selectDefaultProjectButton.Name = "selectDefaultProjectButton";
            this.selectDefaultProjectButton.Size = new System.Drawing.Size(222, 23);
            this.selectDefaultProjectButton.TabIndex = 18;
            this.selectDefaultProjectButton.Text = "Use Default Project";
            this.selectDefaultProjectButton.UseVisualStyleBackColor = true;
            this.selectDefaultProjectButton.Click += new System.EventHandler(this.selectDefaultProjectButton_Click);
            // 
            // loadingProjectsLabel
            // 
            this.tableLayout.SetColumnSpan(this.loadingProjectsLabel, 2);
            this.loadingProjectsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadingProjectsLabel.Location = new System.Drawing.Point(0, 13);
            this.loadingProjectsLabel.Margin = new System.Windows.Forms.Padding(0);
            this.loadingProjectsLabel.Name = "loadingProjectsLabel";
            this.loadingProjectsLabel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.loadingProjectsLabel.Size = new System.Drawing.Size(300, 33);
            this.loadingProjectsLabel.TabIndex = 21;
            this.loadingProjectsLabel.Text = "Loading Project list...";
            this.loadingProjectsLabel.Visible = false;
            // 
            // projectSelectorLabel
            // 
            this.tableLayout.SetColumnSpan(this.projectSelectorLabel, 2);
            this.projectSelectorLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelectorLabel.Location = new System.Drawing.Point(0, 0);
            this.projectSelectorLabel.Margin = new System.Windows.Forms.Padding(0);
            this.projectSelectorLabel.Name = "projectSelectorLabel";
            this.projectSelectorLabel.Size = new System.Drawing.Size(300, 13);
            this.projectSelectorLabel.TabIndex = 12;
            this.projectSelectorLabel.Text = "What Projects should be used?";
            // 
            // dateSelector
            // 
            this.dateSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateSelector.AutoSize = true;
            this.dateSelector.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayout.SetColumnSpan(this.dateSelector, 2);
            this.dateSelector.Location = new System.Drawing.Point(0, 163);
            this.dateSelector.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.dateSelector.MinimumSize = new System.Drawing.Size(200, 0);
            this.dateSelector.Name = "dateSelector";
            this.dateSelector.Size = new System.Drawing.Size(300, 123);
            this.dateSelector.TabIndex = 24;
            this.dateSelector.DatesChanged += new System.EventHandler<Syvetia.MSWord.Models.DateSelectionData>(this.dateSelector_DatesChanged);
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
            // tableLayout
            // 
            this.tableLayout.AutoSize = true;
            this.tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayout.ColumnCount = 2;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayout.Controls.Add(this.projectSelectorLabel, 0, 0);
            this.tableLayout.Controls.Add(this.loadingProjectsLabel, 0, 1);
            this.tableLayout.Controls.Add(this.selectDefaultProjectButton, 0, 2);
            this.tableLayout.Controls.Add(this.selectCustomProjectButton, 1, 2);
            this.tableLayout.Controls.Add(this.projectListTooltipIcon, 1, 3);
            this.tableLayout.Controls.Add(this.projectListBox, 0, 4);
            this.tableLayout.Controls.Add(this.dateSelector, 0, 5);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 6;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.Size = new System.Drawing.Size(300, 286);
            this.tableLayout.TabIndex = 25;
            // 
            // WidgetConfigurationDefaultOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "WidgetConfigurationDefaultOptions";
            this.Size = new System.Drawing.Size(300, 286);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
