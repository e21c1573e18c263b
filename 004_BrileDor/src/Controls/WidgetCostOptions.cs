using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.API;
using BrileDor.Models;

namespace BrileDor.Controls
{
	/// <summary>
	/// Cost widgets have only their own custom options, so the project change methods return
	/// completed tasks and leave the panel as it is.
	/// </summary>
	public class WidgetCostOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
	{
		private TableLayoutPanel customConfigurationPanel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor to set up UI elements.
		/// </summary>
		public WidgetCostOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Passes on the exception back to the calling class so it can be handled in the top-level UI thread.
		/// </summary>
		public event EventHandler<Exception> ErrorEvent;

		/// <summary>
		/// Show the UI elements for this control including any custom configuration options the widget may have.
		/// </summary>
		/// <param name="widgetModel"></param>
		/// <param name="currentWidgetData"></param>
		public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
		{
			// Set before the custom options are built, so anything read from it during setup
			// refers to the widget being shown.
			CurrentWidgetData = currentWidgetData;
			Visible = true;

			SetupCustomConfigurationOptions<CostWidgetData>(customConfigurationPanel, widgetModel.CustomConfigurationOptions);
		}

		/// <summary>
		/// Reset the UI elements in this control.
		/// </summary>
		public void Reset()
		{
			Visible = false;
			// The custom options panel is hidden here too, so the next Show starts from a hidden
			// panel.
			customConfigurationPanel.Visible = false;
		}

		/// <summary>
		/// Project data has been changed and the filters need to be updated.
		/// </summary>
		/// <param name="projects"></param>
		/// <returns></returns>
		public Task ProjectDataChanged(List<BasicReferenceModel<int>> projects) => Task.FromResult(false);

		/// <summary>
		/// Project selection has been changed, any data in this control need to be updated.
		/// </summary>
		/// <param name="selection"></param>
		/// <returns></returns>
		public Task ProjectSelectionChanged(ProjectSelectionData selection) => Task.FromResult(false);

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			customConfigurationPanel = new TableLayoutPanel();
			SuspendLayout();
			// 
			// customConfigurationPanel
			// 
			customConfigurationPanel.ColumnCount = 1;
			customConfigurationPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			customConfigurationPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			customConfigurationPanel.Dock = DockStyle.Top;
			customConfigurationPanel.Location = new Point(0, 0);
			customConfigurationPanel.Margin = new Padding(0);
			customConfigurationPanel.Name = "customConfigurationPanel";
			customConfigurationPanel.Padding = new Padding(0, 0, 0, 10);
			customConfigurationPanel.RowCount = 2;
			customConfigurationPanel.RowStyles.Add(new RowStyle());
			customConfigurationPanel.RowStyles.Add(new RowStyle());
			customConfigurationPanel.Size = new Size(300, 100);
			customConfigurationPanel.TabIndex = 0;
			// 
			// WidgetCostOptions
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(customConfigurationPanel);
			Margin = new Padding(0);
			MinimumSize = new Size(300, 0);
			Name = "WidgetCostOptions";
			Size = new Size(300, 100);
			ResumeLayout(false);
		}
	}
}
