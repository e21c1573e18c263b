/*
 * Lets the user choose which projects and dates a widget uses, writing each choice straight into
 * the IWidgetData passed to Show. Show keeps the model and data, picks default or custom project
 * mode, sets the list to single or multi select, and sets which date fields are enabled before
 * handing the data to dateSelector. ProjectDataChanged supplies the project list and rebuilds it;
 * until a non-empty list arrives, the loading label replaces the project controls. List changes
 * made in code set _suppressProjectSelectionChangedEvent, so only user changes reach
 * UpdateSelfAfterProjectSelection and raise ProjectSelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using BrileDor.Infrastructure;
using BrileDor.Models;
using BrileDor.Properties;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.DpiScaling;
using Syvetia.Office.Common.Exceptions;
using Syvetia.Office.Common.Exceptions.Models;

namespace BrileDor.Controls
{
    public partial class WidgetConfigurationDefaultOptions : UserControl
    {
        /// <summary>
        /// Resolved lazily, so each service is looked up on first use of Value rather than when the
        /// control is built.
        /// </summary>
        private readonly Lazy<IExceptionManager> _exceptionManager = ServiceLocator.ResolveLazily<IExceptionManager>();
        private readonly Lazy<IDocumentDataManager> _documentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();
        private readonly Lazy<IScalingHelper> _scalingHelper = ServiceLocator.ResolveLazily<IScalingHelper>();

        /// <summary>
        /// Set by ProjectDataChanged; null or empty shows the loading label instead of the project
        /// controls.
        /// </summary>
        private List<BasicReferenceModel<int>> _availableProjects;
        private IWidgetData _currentWidgetData;
        private WidgetModel _currentWidgetModel;
        /// <summary>
        /// Both the Id and the list index of the "All Projects" row, which multi-select lists add
        /// first, so index 0 and Id 0 refer to the same row. Choosing it stores an empty ProjectIds
        /// list.
        /// </summary>
        private const int ProjectSelectionAllProjects = 0;

        public WidgetConfigurationDefaultOptions()
        {
            InitializeComponent();
            SetupMultipleSelectTooltips();
        }

        private void SetupMultipleSelectTooltips()
        {
            howToSelectMultipleToolTip.SetToolTip(projectListTooltipIcon, SyvetiaWidgetsTaskPane.MultipleSelectTooltipContent);
        }

        /// <summary>
        /// Hides the custom list and its icon and resets the dates; the radio buttons and the
        /// widget data are left as they are.
        /// </summary>
        public void Reset()
        {
            projectListBox.Visible = false;
            projectListTooltipIcon.Visible = false;
            dateSelector.Reset();
        }

        public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
        {
            _currentWidgetModel = widgetModel;
            _currentWidgetData = currentWidgetData;

            // Null data falls through to default mode.
            if (currentWidgetData != null && !currentWidgetData.UseDefaultProject)
            {
                // False keeps the stored selection instead of forcing index 0, and listeners are
                // told the current ids at once.
                SelectCustomProject(false);
                NotifyOthersOfProjectSelection();
            }
            else
            {
                SelectDefaultProject();
            }

            // Either re-applies the stored selection, if the list is already in the right mode, or
            // switches mode and rebuilds the list.
            SetupProjectSelection(widgetModel.IsSingleProjectWidget);

            UpdateDefaultProjectButtonText();

            // True when the type is one of the seven listed types or AuditMaterialityCalculation;
            // the negated chain of != tests means "is one of them".
            var hideToDate =
                !(_currentWidgetData.WidgetTypeId != (int)WidgetType.AuditCriterionChanges
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditEvaluationDetailHistory
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditDataBenchmarkReport
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditDataBenchmarkRiskReport
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditDataBenchmarkMaterialityReport
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditDataBenchmarkArsProject
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditPerformanceMateriality)
                || _currentWidgetData.WidgetTypeId == (int)WidgetType.AuditMaterialityCalculation;

            // True for AuditAccountDetails, AuditAccountSummary or
            // FinancialStatementRightsideComparison.
            var hideFromDate =
                !(_currentWidgetData.WidgetTypeId != (int)WidgetType.AuditAccountDetails
                  && _currentWidgetData.WidgetTypeId != (int)WidgetType.AuditAccountSummary)
                || _currentWidgetData.WidgetTypeId == (int)WidgetType.FinancialStatementRightsideComparison;

            // From needs both flags clear. Example: AuditAccountSummary gives hideToDate false and
            // hideFromDate true, so To is enabled and From is not; AuditCriterionChanges disables
            // both.
            dateSelector.FromDateEnabled = !hideToDate && !hideFromDate;
            dateSelector.ToDateEnabled = !hideToDate;
            var documentData = _documentDataManager.Value.GetActiveDocumentData();
            dateSelector.Set(currentWidgetData, documentData);
        }
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // A width factor of 1 means no scaling, so the icon is left at its design size.
            if (factor.Width == 1)
                return;

            _scalingHelper.Value.ScaleFactor = factor.Width;

            _scalingHelper.Value.ScaleBackgroundImage(projectListTooltipIcon);
        }

        /// <summary>
        /// Ids sent to listeners: the active document's ids in default mode, otherwise the widget's
        /// own list, where empty means All Projects.
        /// </summary>
        private List<int> GetSelectedProjectIds()
        {
            if (_currentWidgetData.UseDefaultProject)
            {
                var documentData = _documentDataManager.Value.GetActiveDocumentData();
                return documentData.ProjectIds;
            }

            return _currentWidgetData.ProjectIds;
        }

        public void ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            _availableProjects = projects;
            ResetProjectSelectionList();
        }

        /// <summary>
        /// The first branch runs when the current SelectionMode already fits the widget kind: One
        /// for single-project widgets, anything else for the rest.
        /// </summary>
        private void SetupProjectSelection(bool isSingleProjectWidget)
        {
            if (isSingleProjectWidget && projectListBox.SelectionMode.Equals(SelectionMode.One)
                || !isSingleProjectWidget && !projectListBox.SelectionMode.Equals(SelectionMode.One)
            )
            {
                if (_currentWidgetData != null)
                {
                    UpdateCustomProjectSelectionsFromCurrentWidgetData();
                }
            }
            else
            {
                // Changing mode invalidates the list, since only multi-select has the All Projects
                // row, so the list is rebuilt below.
                projectListBox.SelectionMode = isSingleProjectWidget ? SelectionMode.One : SelectionMode.MultiExtended;

                projectSelectorLabel.Text = isSingleProjectWidget
                    ? "What Project should be used?"
                    : "What Projects should be used?";

                ResetProjectSelectionList();
            }
        }

        private void UpdateCustomProjectSelectionsFromCurrentWidgetData()
        {
            if (_currentWidgetData == null) return;

            // Without this, Clear and SetSelected would raise SelectedIndexChanged and write a
            // partial selection back into the data being read. The finally block clears the flag
            // on every return.
            _suppressProjectSelectionChangedEvent = true;

            try
            {
                projectListBox.SelectedItems.Clear();

                // Default mode leaves the list with nothing selected.
                if (_currentWidgetData.UseDefaultProject)
                    return;

                // A custom choice with no ids means All Projects. That row exists only in
                // multi-select mode; in single-select mode no project is selected.
                if (!_currentWidgetData.ProjectIds.Any())
                {
                    if (!projectListBox.SelectionMode.Equals(SelectionMode.One))
                        projectListBox.SelectedIndex = ProjectSelectionAllProjects;
                    return;
                }

                // Every row is checked against the stored ids; stored ids with no matching row are
                // skipped.
                for (int i = 0; i < projectListBox.Items.Count; i++)
                {
                    var listItem = (BasicReferenceModel<int>)projectListBox.Items[i];
                    if (_currentWidgetData.ProjectIds.Contains(listItem.Id))
                    {
                        projectListBox.SetSelected(i, true);
                    }

                }
            }
            finally
            {
                _suppressProjectSelectionChangedEvent = false;
            }
        }

        /// <summary>
        /// Set while code changes the list so projectListBox_SelectedIndexChanged ignores those
        /// changes.
        /// </summary>
        public bool _suppressProjectSelectionChangedEvent;

        /// <summary>
        /// Raised with any exception caught while rebuilding the project list.
        /// </summary>
        public event EventHandler<Exception> ErrorEvent;

        /// <summary>
        /// Hiding hides all four project controls; showing makes only the two mode buttons visible,
        /// leaving the list and icon to ToggleCustomProjectPanelState.
        /// </summary>
        private void ShowOrHideProjectSelectionControls(bool visible)
        {
            selectDefaultProjectButton.Visible = visible;
            selectCustomProjectButton.Visible = visible;

            if (!visible)
            {
                projectListTooltipIcon.Visible = false;
                projectListBox.Visible = false;
            }
        }

        private void ResetProjectSelectionList()
        {
            try
            {
                // An empty list is treated like one still loading, so UpdateProjectListBox is only
                // reached with at least one project.
                if (_availableProjects == null || !_availableProjects.Any())
                {
                    this.InvokeIfRequired(() =>
                    {
                        loadingProjectsLabel.Visible = true;
                        ShowOrHideProjectSelectionControls(false);
                    });
                    return;
                }

                this.InvokeIfRequired(() =>
                {
                    UpdateProjectListBox(_availableProjects);
                });
            }
            catch (Exception e)
            {
                // The exception manager handles the error, and its AlwaysAction passes the
                // exception on through ErrorEvent via InvokeIfRequired.
                _exceptionManager.Value.ProcessException(e,
                    new ExceptionActions()
                    {
                        AlwaysAction = ex => this.InvokeIfRequired(() =>
                        {
                            ErrorEvent?.Invoke(this, ex);
                        })
                    });
            }
        }

        private void UpdateProjectListBox(IEnumerable<BasicReferenceModel<int>> projects)
        {
            // Items are cleared first, so each call rebuilds the list from scratch.
            projectListBox.Items.Clear();

            loadingProjectsLabel.Visible = false;
            ShowOrHideProjectSelectionControls(true);

            // With no list, the project controls stay hidden and the widget data is set to custom
            // mode with no ids, which means All Projects.
            if (projects == null)
            {
                ShowOrHideProjectSelectionControls(false);
                if (_currentWidgetData != null)
                {
                    _currentWidgetData.UseDefaultProject = false;
                    _currentWidgetData.ProjectIds = new List<int>();
                }

            }
            else
            {
                UpdateDefaultProjectButtonText();

                // Adding and selecting rows below would otherwise fire SelectedIndexChanged for
                // each change.
                _suppressProjectSelectionChangedEvent = true;
                try
                {
                    projectListBox.SelectedItems.Clear();

                    // Multi-select allows top list item to be selected as "All Projects", single select does not
                    if (!projectListBox.SelectionMode.Equals(SelectionMode.One))
                    {
                        // Added before the projects so it sits at index 0, matching
                        // ProjectSelectionAllProjects.
                        projectListBox.Items.Add(new BasicReferenceModel<int>()
                        {
                            Name = "All Projects (overrides the Report Setting)",
                            Id = ProjectSelectionAllProjects
                        });

                        if (_currentWidgetData != null && !_currentWidgetData.UseDefaultProject && !_currentWidgetData.ProjectIds.Any())
                        {
                            projectListBox.SelectedIndex = ProjectSelectionAllProjects;
                        }
                    }



                    // Projects keep the given order after the All Projects row, and stored ids are
                    // reselected as rows are added.
                    foreach (var project in projects)
                    {
                        projectListBox.Items.Add(project);
                        if (_currentWidgetData != null && !_currentWidgetData.UseDefaultProject &&
                            _currentWidgetData.ProjectIds.Contains(project.Id))
                        {
                            projectListBox.SelectedItems.Add(project);
                        }
                    }

                    // The hint about selecting several items only applies in MultiExtended mode.
                    projectListTooltipIcon.Visible = projectListBox.SelectionMode.Equals(SelectionMode.MultiExtended);

                }
                finally
                {
                    _suppressProjectSelectionChangedEvent = false;
                }
            }
        }

        /// <summary>
        /// Reads _currentWidgetData through IsSingleProjectSelected, so Show must have supplied
        /// widget data first.
        /// </summary>
        private void UpdateDefaultProjectButtonText()
        {
            var documentData = _documentDataManager.Value.GetActiveDocumentData();

            // A single-project widget whose effective selection is not exactly one project shows a
            // prompt; otherwise the document's project name is shown, or "All Projects" when that
            // name is null.
            if (_currentWidgetModel != null && _currentWidgetModel.IsSingleProjectWidget && !IsSingleProjectSelected(documentData))
                {
                    selectDefaultProjectButton.Text = @"Click Customise to select a project";
                }
                else selectDefaultProjectButton.Text = $@"{(documentData.ProjectName ?? "All Projects")} (Report Setting)";

        }

        /// <summary>
        /// Hover swaps the grey icon for the blue one; MouseLeave swaps it back.
        /// </summary>
        private void projectListTooltipIcon_MouseEnter(object sender, EventArgs e)
        {
            projectListTooltipIcon.BackgroundImage = Resources.icon_info_circle_blue_x16;
            projectListTooltipIcon.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void projectListTooltipIcon_MouseLeave(object sender, EventArgs e)
        {
            projectListTooltipIcon.BackgroundImage = Resources.icon_info_circle_grey_x16;
            projectListTooltipIcon.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Clearing SelectedItem changes the selection only when something was selected, and then
        /// SelectedIndexChanged does the update and notify; when nothing was selected, they are
        /// called here instead.
        /// </summary>
        private void SelectDefaultProject()
        {
            selectDefaultProjectButton.Checked = true;
            ToggleCustomProjectPanelState(false);

            var existingSelection = projectListBox.SelectedItem;
            projectListBox.SelectedItem = null;
            if (existingSelection == null)
            {
                UpdateSelfAfterProjectSelection();
                NotifyOthersOfProjectSelection();
            }
        }

        /// <summary>
        /// The button click passes true, which selects index 0: All Projects in multi-select, the
        /// first project in single-select. That change fires SelectedIndexChanged, which saves it
        /// and notifies listeners.
        /// </summary>
        private void SelectCustomProject(bool resetSelection)
        {
            selectCustomProjectButton.Checked = true;

            ToggleCustomProjectPanelState(true);

            if (resetSelection)
            {
                projectListBox.SelectedIndex = ProjectSelectionAllProjects;
            }
        }

        private void ToggleCustomProjectPanelState(bool visible)
        {
            projectListBox.Visible = visible;
            projectListTooltipIcon.Visible = visible;
        }

        /// <summary>
        /// Three cases: default mode stores no ids; any selection including All Projects stores no
        /// ids, so selecting All Projects and project 12 gives [0, 12] and results in an empty
        /// list; otherwise the selected ids are stored.
        /// </summary>
        private void UpdateSelfAfterProjectSelection()
        {
            var selectedIds = projectListBox.SelectedItems.OfType<BasicReferenceModel<int>>().Select(x => x.Id)
                .ToList();

            if (selectDefaultProjectButton.Checked)
            {
                _currentWidgetData.ProjectIds= new List<int>();
                _currentWidgetData.UseDefaultProject = true;
            }
            else if (selectedIds.Contains(ProjectSelectionAllProjects))
            {
                _currentWidgetData.ProjectIds = new List<int>();
                _currentWidgetData.UseDefaultProject = false;
            }
            else
            {
                _currentWidgetData.ProjectIds = selectedIds;
                _currentWidgetData.UseDefaultProject = false;
            }
        }

        public event EventHandler<ProjectSelectionData> ProjectSelectionChanged;

        /// <summary>
        /// UseDefaultProject is read from the widget data, so UpdateSelfAfterProjectSelection must
        /// run first when the selection has changed.
        /// </summary>
        private void NotifyOthersOfProjectSelection()
        {
            var eventData = new ProjectSelectionData()
            {
                UseDefaultProject = _currentWidgetData.UseDefaultProject,
                ProjectIds = GetSelectedProjectIds()
            };
            ProjectSelectionChanged?.Invoke(this, eventData);
        }

        private void selectDefaultProjectButton_Click(object sender, EventArgs e)
        {
            SelectDefaultProject();
        }

        private void selectCustomProjectButton_Click(object sender, EventArgs e)
        {
            SelectCustomProject(true);
        }

        /// <summary>
        /// Only selection changes not made by code reach here; they update the widget data and
        /// notify listeners.
        /// </summary>
        private void projectListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_suppressProjectSelectionChangedEvent)
                return;

            UpdateSelfAfterProjectSelection();
            NotifyOthersOfProjectSelection();
        }

        /// <summary>
        /// Copies the date choice into the widget data; changes are ignored until Show has supplied
        /// that data.
        /// </summary>
        private void dateSelector_DatesChanged(object sender, DateSelectionData e)
        {
            if (_currentWidgetData == null)
                return;

            _currentWidgetData.DateSelectionType = e.Type;
            _currentWidgetData.StartDate = e.From;
            _currentWidgetData.EndDate = e.To;
            _currentWidgetData.UseDefaultDates = e.UseDefaultDates;
        }

        /// <summary>
        /// Default mode counts the document's ids, custom mode the widget's own. Custom mode with
        /// All Projects has an empty list, so the count is 0 and the result is false.
        /// </summary>
        private bool IsSingleProjectSelected(DocumentData documentData)
        {
            return _currentWidgetData.UseDefaultProject
                ? documentData.ProjectIds.Count == 1
                : _currentWidgetData.ProjectIds.Count == 1;
        }
    }
}
