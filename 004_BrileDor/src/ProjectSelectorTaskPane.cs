/*
 * Lets the user pick which projects the active Word document reports on, and refresh every widget.
 * On the first show the pane shows a loading panel, subscribes to project data changes and hides
 * itself. When project data arrives, the list is rebuilt and the document's stored project ids are
 * selected again; if none match, the all-projects button is clicked instead. Every selection
 * change writes the ids and a display name into the active document's data and raises the
 * selected-project change event. The ribbon button glyph follows the pane's visibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Widgets;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.DpiScaling;
using Syvetia.Office.Common.Exceptions;
using Syvetia.Office.Common.Exceptions.Models;
using BrileDor.Infrastructure;
using BrileDor.Properties;
using AddinExpress.MSO;
using AddinExpress.WD;
using StackifyLib;
using Logger = StackifyLib.Logger;

namespace BrileDor
{
    public partial class ProjectSelectorTaskPane : ADXWordTaskPane
    {
        /// <summary>
        /// Each service is reached through Lazy.Value at the point of use, not when the pane is
        /// constructed.
        /// </summary>
        private readonly Lazy<ISyvetiaDataManager> SyvetiaDataManager = ServiceLocator.ResolveLazily<ISyvetiaDataManager>();
        private readonly Lazy<IWidgetManager> WidgetManager = ServiceLocator.ResolveLazily<IWidgetManager>();
        private readonly Lazy<IExceptionManager> ExceptionManager = ServiceLocator.ResolveLazily<IExceptionManager>();
        private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();
        private readonly Lazy<IScalingHelper> ScalingHelper = ServiceLocator.ResolveLazily<IScalingHelper>();
        private readonly Lazy<IApplicationSettings> ApplicationSettings = ServiceLocator.ResolveLazily<IApplicationSettings>();
        /// <summary>
        /// The ribbon button is looked up by id on first access and then cached; a null result is
        /// not cached, so the lookup runs again on the next access.
        /// </summary>
        protected ADXRibbonButton ProjectSelectorRibbonButton { get => _projectSelectorRibbonButton ?? (_projectSelectorRibbonButton = FindAdxRibbonButton("adxRibbonButton_selectProject")); }
        private ADXRibbonButton _projectSelectorRibbonButton;
        /// <summary>
        /// Guards the one-time setup in ADXBeforeTaskPaneShow, so the data-change callback is
        /// registered only once.
        /// </summary>
        private bool _firstLoad = true;

        public ProjectSelectorTaskPane()
        {
            InitializeComponent();
        }

        private ADXRibbonButton FindAdxRibbonButton(string id)
        {
            // Returns null when AddinModule is not an AddinModule or the control found is not an
            // ADXRibbonButton.
            return (AddinModule as AddinModule)?.FindRibbonControl(id) as ADXRibbonButton;
        }

        private void ProjectSelectorTaskPane_ADXBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ProjectSelectorTaskPane_ADXBeforeTaskPaneShow... (_firstLoad: {_firstLoad})");

            // The selector stays hidden behind the loading panel until ProjectDataChanged runs.
            // The flag is cleared only after registering and hiding, so later shows skip all of
            // this.
            if (_firstLoad)
            {
                panelLoading.Visible = true;
                projectSelectorPanel.Visible = false;

                SyvetiaDataManager.Value.RegisterForProjectDataChange(ProjectDataChanged);
                Hide();
                _firstLoad = false;
            }

        }

        private void ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            // A null project list is logged as a count of -1.
            if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ProjectDataChanged... (projects: {projects?.Count ?? -1})");

            this.InvokeIfRequired(() =>
            {
                if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ProjectDataChanged... inside invoke");
                panelLoading.Visible = false;
                projectSelectorPanel.Visible = true;

                DocumentData data = DocumentDataManager.Value.GetActiveDocumentData();
                
                List<int> selectedProjectIds = data.ProjectIds;
                
                // The list holds the project models themselves; the designer's DisplayMember Name
                // and ValueMember Id decide what is shown.
                projectList.Items.Clear();
                foreach (var project in projects)
                {
                    projectList.Items.Add(project);
                }

                var selectedFoundAndSelected = false;
                // Stored ids with no listed project are dropped. For example, stored ids [2, 5]
                // with listed ids 1, 2 and 3 select only item 2, and the handler then stores [2].
                if (selectedProjectIds.Any())
                {
                    // Every listed project whose id is stored gets selected. Each selection raises
                    // SelectedIndexChanged, which rewrites the document's ids from the list
                    // selection, so the last one leaves all of them stored.
                    foreach (var item in projectList.Items.Cast<BasicReferenceModel<int>>().Where(x => selectedProjectIds.Contains(x.Id)).ToList())
                    {
                        projectList.SelectedItems.Add(item);
                        selectedFoundAndSelected = true;
                    }
                }

                // Runs when nothing is stored or nothing matched. The button's handler clears the
                // selection and stores an empty id list with the name "All Projects".
                if (!selectedFoundAndSelected)
                {
                    allProjectsButton.PerformClick();
                }
                if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ProjectDataChanged... invoke done");

            });
        }

        private void refreshReportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure goes to the exception manager, so it does not escape the click
                // handler.
                WidgetManager.Value.RefreshAllWidgets(this);
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions());
            }
        }

        private void ProjectSelectorTaskPane_VisibleChanged(object sender, EventArgs e)
        {
            if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ProjectSelectorTaskPane_VisibleChanged: {Visible}");

            // Blue while the pane is shown and grey while it is hidden, so the ribbon button
            // mirrors the pane's state.
            ProjectSelectorRibbonButton.Glyph = Visible ? Resources.icon_project_blue_x64 : Resources.icon_project_grey_x64;
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (ApplicationSettings.Value.EnableDetailedLogging) Logger.Queue("DEBUG", $"ScaleControl: {factor}, {specified}");

            base.ScaleControl(factor, specified);

            // Only the width factor is used. For example, a factor of (1.5, 1.5) sets ScaleFactor
            // to 1.5 and then rescales the refresh button's image; a factor of 1 leaves the helper
            // untouched.
            if (factor.Width != 1)
            {
                ScalingHelper.Value.ScaleFactor = factor.Width;
                
                ScalingHelper.Value.ScaleButtonImage(refreshReportButton);
            }
        }
        private void ProjectSelectorTaskPane_ADXDPIChanged(object sender, ADXDPIChangedEventArgs e)
        {
        }

        private void projectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            DocumentData data = DocumentDataManager.Value.GetActiveDocumentData();
            
            // An empty selection means all projects.
            if (projectList.SelectedItems.Count == 0)
            {
                data.ProjectIds = new List<int>();
                data.ProjectName = "All Projects";
                projectSelectionLabel.Text = "Selected: No Default Project (Show All Projects)";
            }
            else
            {
                // Ids are rebuilt from the current selection. With one selected item, the name and
                // label come from that item; with more, say 3, the name becomes "Multiple
                // Projects" and the label reads "Selected: 3 projects".
                data.ProjectIds = new List<int>();
                foreach (BasicReferenceModel<int> basicReferenceModel in projectList.SelectedItems)
                {
                    data.ProjectIds.Add(basicReferenceModel.Id);
                    if (projectList.SelectedItems.Count == 1)
                    {
                        data.ProjectName = basicReferenceModel.Name;
                        projectSelectionLabel.Text = "Selected: " + basicReferenceModel.Name;
                    }
                }
                if (projectList.SelectedItems.Count != 1)
                {
                    data.ProjectName = "Multiple Projects";
                    projectSelectionLabel.Text = $"Selected: {projectList.SelectedItems.Count} projects";
                }
            }

            // The event is raised in every branch, including the empty selection.
            DocumentDataManager.Value.TriggerSelectedProjectChangeEvent(data.ProjectName, data.ProjectIds);
        }

        private void allProjectsButton_Click(object sender, EventArgs e)
        {
            projectList.SelectedItems.Clear();
            // The handler is called directly, so the document data and the label are updated even
            // when the selection was already empty.
            projectList_SelectedIndexChanged(sender, e);
        }
    }
}
