/*
 * Builds and drives the options panel for a time widget's filters, editing the current widget data
 * in place as the user picks values. Show switches between two layouts by FilterType:
 * activity-tracker filters, or program options whose controls vary with the widget type. Each list
 * is filled from an enum, from the caller's permissions or from an API call, and the entry
 * matching the saved widget data is preselected. The selection-changed handlers cast
 * CurrentWidgetData to TimeWidgetData or ActivityTrackerWidgetData and write each choice straight
 * back, so the widget data must be of the type that matches its FilterType.
 * ProjectSelectionChanged records the project ids that the activity-tracker filter request sends,
 * and API failures are passed through ExceptionManager and raised as ErrorEvent on the control's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models;
using Syvetia.MSWord.API.Models.Time;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Extensions;
using BrileDor.Models;
using TaskStatus = Syvetia.MSWord.API.Enums.TaskStatus;

namespace BrileDor.Controls
{
    /// <summary>
    /// Used as a category configuration panel: Show fills and reveals it for one widget, and Reset
    /// hides it and puts the task status controls back to their starting state before another
    /// widget is shown.
    /// </summary>
    public class WidgetTimeOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
    {
        /// <summary>
        /// Created on the first UpdateProgramTypeComboBox call and reused afterwards, so each
        /// refill adds the same two instances rather than new ones.
        /// </summary>
        private BasicReferenceModel<int> _targetProgramTypeOption;
        private BasicReferenceModel<int> _contractProgramTypeOption;

        /// <summary>
        /// Holds the project ids from the last ProjectSelectionChanged call, and is sent as
        /// ProjectIds in the activity-tracker filter request; it stays null until that method has
        /// run.
        /// </summary>
        private List<int> _selectedProjectIds;

        /// <summary>
        /// Raised with the exception handed to ExceptionManager's AlwaysAction when a plan type or
        /// filter option load fails, and always invoked through InvokeIfRequired.
        /// </summary>
        public event EventHandler<Exception> ErrorEvent;

        #region Components
        /// <summary>
        /// The task status and program type controls sit in programOptionsContainer, and the
        /// activity-tracker controls below them sit in activityTrackerOptionsContainer.
        /// </summary>
        private Label widgetConfigurationTimeTaskStatusLabel;
        private ComboBox widgetConfigurationTimeTaskStatusComboBox;
        private Label timeProgramTypeLabel;
        private ComboBox programTypeComboBox;
        /// <summary>
        /// The four activity-tracker ListBoxes use MultiExtended selection so that several ids can
        /// be chosen, while every ComboBox uses DropDownList and holds a single choice.
        /// </summary>
        private Label activityReferencesLabel;        
        private ListBox activityTrackerReferences;
        private Label activityCompaniesLabel;
        private ListBox activityTrackerCompanies;
        private Label activityStatusLabel;
        private ComboBox activityTrackerStatus;
        private Label activityTimelinessLabel;
        private ComboBox activityTrackerTimeliness;
        private Label activityTradesLabel;
        private ListBox activityTrackerTrades;
        private Label activityDisciplinesLabel;
        private ListBox activityTrackerDisciplines;
        private Label activityCategoriesLabel;
        private ComboBox activityTrackerCategories;
        #endregion
        private System.ComponentModel.IContainer components = null;
        
        public WidgetTimeOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CurrentWidgetData is assigned first because every update helper and handler reads it.
        /// Only one of the two option containers is visible at a time. Setting SelectedItem on a
        /// combo box raises its SelectedIndexChanged handler, so filling the lists here also writes
        /// the preselected values back into the widget data.
        /// </summary>
        public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData, WidgetPermissionsModel permissions)
        {
            CurrentWidgetData = currentWidgetData;
            if (CurrentWidgetData.FilterType == FilterType.ActivityTracker)
            {
                //Hide program options
                programOptionsContainer.Visible = false;
                activityTrackerOptionsContainer.Visible = true;

                // The returned task is not awaited, so Show carries on while the API-backed lists
                // still hold their "Loading options..." placeholders.
                UpdateActivityTrackerFilterOptions();
            }
            else
            {
                programOptionsContainer.Visible = true;
                activityTrackerOptionsContainer.Visible = false;

                // Task lists hide both task status and program type, so their widget data is not
                // cast to TimeWidgetData here.
                if (CurrentWidgetData.WidgetTypeId == (int)SyvetiaWidgetType.TaskList)
                {
                    widgetConfigurationTimeTaskStatusLabel.Visible = false;
                    widgetConfigurationTimeTaskStatusComboBox.Visible = false;
                    timeProgramTypeLabel.Visible = false;
                    programTypeComboBox.Visible = false;
                }
                else if (!((CurrentWidgetData.WidgetTypeId == (int)SyvetiaWidgetType.Schedule) || (CurrentWidgetData.WidgetTypeId == (int)SyvetiaWidgetType.ScheduleHeader)))
                {
                    widgetConfigurationTimeTaskStatusLabel.Visible = true;
                    widgetConfigurationTimeTaskStatusComboBox.Visible = true;
                    timeProgramTypeLabel.Visible = true;
                    programTypeComboBox.Visible = true;
                    UpdateTaskStatusComboBox();
                    UpdateProgramTypeComboBox(permissions);
                }
                else
                {
                    // Schedule and schedule header widgets show program type but no task status.
                    widgetConfigurationTimeTaskStatusLabel.Visible = false;
                    widgetConfigurationTimeTaskStatusComboBox.Visible = false;
                    timeProgramTypeLabel.Visible = true;
                    programTypeComboBox.Visible = true;
                    UpdateProgramTypeComboBox(permissions);
                }

                // The plan type pair occupies the second column beside program type, and it is
                // shown and loaded only for CatchUpAndBear widgets.
                if (CurrentWidgetData.WidgetTypeId == (int)SyvetiaWidgetType.CatchUpAndBear)
                {
                    timePlanTypeLabel.Visible = true;
                    planTypeComboBox.Visible = true;
                    UpdatePlanTypeComboBox();
                }
                else
                {
                    timePlanTypeLabel.Visible = false;
                    planTypeComboBox.Visible = false;
                }
            }
            Visible = true;
            
            // Builds the extra options described by the widget model into
            // customConfigurationPanel, typed against TimeWidgetData.
            SetupCustomConfigurationOptions<TimeWidgetData>(customConfigurationPanel, widgetModel.CustomConfigurationOptions);
        }

        /// <summary>
        /// Only the task status controls are restored here; the activity-tracker status and
        /// timeliness lists keep their items, and UpdateActivityTrackerFilterOptions relies on that
        /// to fill them only once.
        /// </summary>
        public void Reset()
        {
            Visible = false;

            //Reset the TaskStatus control
            widgetConfigurationTimeTaskStatusLabel.Visible = true;
            widgetConfigurationTimeTaskStatusComboBox.Visible = true;
            widgetConfigurationTimeTaskStatusComboBox.Items.Clear();
            widgetConfigurationTimeTaskStatusComboBox.Text = "Select status";
            
            customConfigurationPanel.Visible = false;
        }
        
        /// <summary>
        /// The ids are stored even while the panel is hidden, so the next Show sends the latest
        /// project selection. A reload happens only for activity-tracker widgets, because only
        /// their options depend on the selected projects.
        /// </summary>
        public async Task ProjectSelectionChanged(ProjectSelectionData selection)
        {
            _selectedProjectIds = selection.ProjectIds;

            //Don't do any work if we aren't visible.
            if (!Visible)
                return;


            if (CurrentWidgetData.FilterType == FilterType.ActivityTracker)
            {
                await UpdateActivityTrackerFilterOptions();
            }
        }

        /// <summary>
        /// Maps the boolean CriticalTasksOnly onto TaskStatus values. Each enum value becomes an
        /// item named "&lt;value&gt; tasks" with the enum's int as its Id.
        /// </summary>
        private void UpdateTaskStatusComboBox()
        {
            widgetConfigurationTimeTaskStatusComboBox.Items.Clear();

            var widgetData = (TimeWidgetData) CurrentWidgetData;
            foreach (TaskStatus enumVal in Enum.GetValues(typeof(TaskStatus)))
            {
                var optionItem = new BasicReferenceModel<int>
                {
                    Name = $"{enumVal} tasks",
                    Id = (int)enumVal
                };

                widgetConfigurationTimeTaskStatusComboBox.Items.Add(optionItem);

                // Because of the == true test, a true value selects the Critical item, while false
                // or null selects All.
                if ((widgetData.CriticalTasksOnly == true ? TaskStatus.Critical : TaskStatus.All) == enumVal)
                    widgetConfigurationTimeTaskStatusComboBox.SelectedItem = optionItem;
            }

            // If no enum value matched, the first item is selected, and the selection handler then
            // writes that item back to CriticalTasksOnly.
            if (widgetConfigurationTimeTaskStatusComboBox.SelectedIndex < 0)
                widgetConfigurationTimeTaskStatusComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Target is added before Contract, and each is added only when the matching permission
        /// allows it. If the saved ProgramType is not among the permitted options, index 0 is
        /// selected and the handler overwrites ProgramType with it. At least one permission must be
        /// true, because selecting index 0 needs an item.
        /// </summary>
        private void UpdateProgramTypeComboBox(WidgetPermissionsModel permissions)
        {
            programTypeComboBox.Items.Clear();

            var widgetData = (TimeWidgetData)CurrentWidgetData;

            if (_targetProgramTypeOption == null)
                _targetProgramTypeOption = new BasicReferenceModel<int> { Name = ProgramType.Target.ToString(), Id = (int)ProgramType.Target };

            if (_contractProgramTypeOption == null)
                _contractProgramTypeOption = new BasicReferenceModel<int> { Name = ProgramType.Contract.ToString(), Id = (int)ProgramType.Contract };

            if (permissions.CanAccessTargetProgram)
            {
                programTypeComboBox.Items.Add(_targetProgramTypeOption);

                if ((int)widgetData.ProgramType == _targetProgramTypeOption.Id)
                    programTypeComboBox.SelectedItem = _targetProgramTypeOption;
            }

            if (permissions.CanAccessContractProgram)
            {
                programTypeComboBox.Items.Add(_contractProgramTypeOption);

                if ((int)widgetData.ProgramType == _contractProgramTypeOption.Id)
                    programTypeComboBox.SelectedItem = _contractProgramTypeOption;
            }

            if (programTypeComboBox.SelectedIndex < 0)
                programTypeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds a "None" entry whose Id is null, then appends the plan types fetched from the API.
        /// If the fetch fails, only the "None" entry remains. If the saved PlanTypeId is not among
        /// the returned types, no item is selected and PlanTypeId keeps its value.
        /// </summary>
        private async Task UpdatePlanTypeComboBox()
        {
            planTypeComboBox.Items.Clear();

            var widgetData = (TimeWidgetData)CurrentWidgetData;

            // A null Id here stands for "no plan type filter", and selecting it writes null back
            // to PlanTypeId.
            var defaultItem = new PlanTypeModel { Id = null, PlanTypeName = "None (Show All Tasks)" }; // Add the "blank" item to the list and use as the default option.
            planTypeComboBox.Items.Add(defaultItem);

            if (widgetData.PlanTypeId == null)
                planTypeComboBox.SelectedItem = defaultItem;

            try
            {
                var planTypes = await SyvetiaApiClient.Value.GetTimePlanTypes();

                // Marshals the list update onto the control's thread in case the continuation
                // after the await runs on another thread.
                this.InvokeIfRequired(() =>
                {
                    foreach (var planType in planTypes)
                    {
                        planTypeComboBox.Items.Add(planType);

                        if (widgetData.PlanTypeId == planType.Id)
                            planTypeComboBox.SelectedItem = planType;
                    }
                });
            }
            catch (Exception ex)
            {
                // Handing the exception to ExceptionManager keeps a failed load from reaching the
                // caller of this method; the AlwaysAction forwards the processed exception to
                // ErrorEvent subscribers.
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() => ErrorEvent?.Invoke(this, e))
                }, null, null, false);
            }
        }

        /// <summary>
        /// The type guard ignores events fired when nothing is selected, for example after
        /// Items.Clear, so PlanTypeId is not cleared by a refill.
        /// </summary>
        private void planTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox typeList) || !(typeList.SelectedItem is PlanTypeModel selectedItem))
                return;

            ((TimeWidgetData)CurrentWidgetData).PlanTypeId = selectedItem.Id;
        }

        /// <summary>
        /// Critical is stored as true and every other status as false, so the widget data holds
        /// only a boolean and not the enum.
        /// </summary>
        private void widgetConfigurationTimeTaskStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox typeList) || !(typeList.SelectedItem is BasicReferenceModel<int> selectedItem))
                return;

            ((TimeWidgetData)CurrentWidgetData).CriticalTasksOnly = (TaskStatus)selectedItem.Id == TaskStatus.Critical;
        }

        /// <summary>
        /// The item Id was built from the ProgramType enum, so casting it back gives the original
        /// value.
        /// </summary>
        private void programTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox typeList) || !(typeList.SelectedItem is BasicReferenceModel<int> selectedItem))
                return;

            ((TimeWidgetData)CurrentWidgetData).ProgramType = (ProgramType)selectedItem.Id;
        }

        /// <summary>
        /// Works in two phases. The synchronous part fills status and timeliness from enums and
        /// sets every API-backed list to a placeholder. The asynchronous part then requests the
        /// options for the selected projects and refills those lists. It returns early when no
        /// widget data has been set yet, for example when project selection changes before any Show
        /// call.
        /// </summary>
        private async Task UpdateActivityTrackerFilterOptions()
        {
            if(CurrentWidgetData == null)
                return;

            // The cast assumes that the caller has already checked FilterType is ActivityTracker.
            var widgetData = (ActivityTrackerWidgetData)CurrentWidgetData;

            this.InvokeIfRequired(() =>
            {
                //Update the status and timeliness drop downs if needed.
                if (activityTrackerStatus.Items.Count == 0)
                    UpdateStatusList();

                if (activityTrackerTimeliness.Items.Count == 0)
                    UpdateTimelinessList();


                //Clear the existing options and update the "loading" states
                activityTrackerCategories.Items.Clear();
                activityTrackerReferences.Items.Clear();
                activityTrackerCompanies.Items.Clear();
                activityTrackerDisciplines.Items.Clear();
                activityTrackerTrades.Items.Clear();

                // Each placeholder uses the same item type as the real entries of its list, with a
                // null Id.
                activityTrackerCategories.Items.Add(new BasicReferenceModel<string>{Name = "Loading options...", Id = null});
                activityTrackerReferences.Items.Add(new BasicReferenceModel<string>{Name = "Loading options...", Id = null});
                activityTrackerCompanies.Items.Add(new BasicReferenceModel<int?> { Name = "Loading options...", Id = null });
                activityTrackerDisciplines.Items.Add(new BasicReferenceModel<string> { Name = "Loading options...", Id = null });
                activityTrackerTrades.Items.Add(new BasicReferenceModel<int?> { Name = "Loading options...", Id = null });
                

                //Update Status & Timeliness (Not asynchronous)
                for (var i = 0; i < activityTrackerStatus.Items.Count; i++)
                {
                    // The cast is valid only because UpdateStatusList is the only code that fills
                    // this list. Matching uses the int value of the enum.
                    var statusOption = (BasicReferenceModel<int>) activityTrackerStatus.Items[i];
                    if ((int) widgetData.Status != statusOption.Id)
                        continue;

                    activityTrackerStatus.SelectedItem = statusOption;
                    break;
                }

                // If no status matched, the first item is selected, and its handler then writes
                // that value into Status.
                if (activityTrackerStatus.SelectedIndex < 0)
                    activityTrackerStatus.SelectedIndex = 0;


                for (var i = 0; i < activityTrackerTimeliness.Items.Count; i++)
                {
                    var timelinessOption = (BasicReferenceModel<int>) activityTrackerTimeliness.Items[i];
                    if ((int) widgetData.Timeliness != timelinessOption.Id)
                        continue;

                    activityTrackerTimeliness.SelectedItem = timelinessOption;
                    break;
                }

                if (activityTrackerTimeliness.SelectedIndex < 0)
                    activityTrackerTimeliness.SelectedIndex = 0;
            });
            
            //Update trades/companies/etc..
            try
            {
                // ProjectIds is null if no project selection has been received yet.
                var request = new GetActivityTrackerWidgetFiltersRequest
                {
                    WidgetUrl = "activity-tracker-filters",
                    ProjectIds = _selectedProjectIds
                };

                var filterOptions = await SyvetiaApiClient.Value.GetActivityTrackerWidgetFilters(request);

                // Each Update*List call clears its own placeholder and repopulates the list, so
                // the order of these calls does not matter.
                this.InvokeIfRequired(() =>
                {    
                    UpdateCategoriesList(filterOptions.Categories);
                    UpdateCompaniesList(filterOptions.Companies);
                    UpdateDisciplinesList(filterOptions.ConsultantDisciplines);
                    UpdateReferencesList(filterOptions.References);
                    UpdateTradesList(filterOptions.Trades);
                });
            }
            catch (Exception exception)
            {
                ExceptionManager.Value.ProcessException(exception, new ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() => ErrorEvent?.Invoke(this, e))
                }, null, null, false);
            }
        }

        /// <summary>
        /// Items show the enum's description text and carry the enum's int as Id, which the status
        /// handler casts back.
        /// </summary>
        private void UpdateStatusList()
        {
            foreach (ActivityTrackerStatus enumOption in Enum.GetValues(typeof(ActivityTrackerStatus)).Cast<ActivityTrackerStatus>())
            {
                activityTrackerStatus.Items.Add(new BasicReferenceModel<int>
                {
                    Name = enumOption.GetEnumDescription(),
                    Id = (int) enumOption
                });
            }
        }

        /// <summary>
        /// Built the same way as the status list; the timeliness handler casts the Id back to
        /// ActivityTrackerTimeliness.
        /// </summary>
        private void UpdateTimelinessList()
        {
            foreach (ActivityTrackerTimeliness enumOption in Enum.GetValues(typeof(ActivityTrackerTimeliness)).Cast<ActivityTrackerTimeliness>())
            {
                activityTrackerTimeliness.Items.Add(new BasicReferenceModel<int>
                {
                    Name = enumOption.GetEnumDescription(),
                    Id = (int) enumOption
                });
            }
        }

        /// <summary>
        /// Single-choice list with an "All categories" first entry whose Id is null. Categories
        /// match by string value: a saved Category of "Electrical" selects the item whose Id is
        /// "Electrical". An empty collection leaves the list empty and only sets its text. The
        /// collection must not be null, because Any is called on it.
        /// </summary>
        private void UpdateCategoriesList(ICollection<string> categories)
        {
            activityTrackerCategories.Items.Clear();

            var widgetData = (ActivityTrackerWidgetData) CurrentWidgetData;


            if (categories.Any())
            {
                activityTrackerCategories.Text = "Select a category";

                var defaultItem = new BasicReferenceModel<string>{ Name = "All categories", Id = null };
                activityTrackerCategories.Items.Add(defaultItem);

                if(widgetData.Category == null)
                    activityTrackerCategories.SelectedItem = defaultItem;

                foreach (var category in categories)
                {
                    var option = new BasicReferenceModel<string>{Id = category, Name = category};

                    activityTrackerCategories.Items.Add(option);
                    if(widgetData.Category == option.Id)
                        activityTrackerCategories.SelectedItem = option;
                }
                
                // Falls back to the first item, which is the "All" entry, when the saved category
                // is not in the returned list.
                if (activityTrackerCategories.SelectedIndex < 0)
                    activityTrackerCategories.SelectedIndex = 0;
            }
            else
            {
                activityTrackerCategories.Text = "No trades available";
            }
        }

        /// <summary>
        /// Multi-select version of the same pattern. Every trade whose Id appears in TradeIds is
        /// added to SelectedItems. Trades with a null Id are never preselected.
        /// </summary>
        private void UpdateTradesList(ICollection<BasicReferenceModel<int?>> trades)
        {
            activityTrackerTrades.Items.Clear();

            if (trades.Any())
            {
                var widgetData = (ActivityTrackerWidgetData)CurrentWidgetData;

                activityTrackerTrades.Text = "Select one or more trades";

                var defaultItem = new BasicReferenceModel<int?>{ Name = "All trades", Id = null };
                activityTrackerTrades.Items.Add(defaultItem);

                if(widgetData.TradeIds == null || !widgetData.TradeIds.Any())
                    activityTrackerTrades.SelectedItem = activityTrackerTrades;

                foreach (var trade in trades)
                {
                    activityTrackerTrades.Items.Add(trade);
                    if(trade.Id != null && widgetData.TradeIds != null && widgetData.TradeIds.Contains(trade.Id.Value))
                        activityTrackerTrades.SelectedItems.Add(trade);
                }
                
                // SelectedIndex is below zero only when no trade was preselected, so this selects
                // the "All trades" entry at index 0.
                if(activityTrackerTrades.SelectedIndex < 0)
                    activityTrackerTrades.SelectedIndex = 0;
            }
            else
            {
                activityTrackerTrades.Text = "No trades available";
            }
        }

        /// <summary>
        /// Same as UpdateTradesList, with companies matched against CompanyIds. For example,
        /// CompanyIds {3, 7} preselects the companies whose Id is 3 or 7.
        /// </summary>
        private void UpdateCompaniesList(ICollection<BasicReferenceModel<int?>> companies)
        {
            activityTrackerCompanies.Items.Clear();
            
            if (companies.Any())
            {
                var widgetData = (ActivityTrackerWidgetData) CurrentWidgetData;

                activityTrackerCompanies.Text = "Select one or more companies";

                var defaultItem = new BasicReferenceModel<int?> {Name = "All Companies", Id = null};
                activityTrackerCompanies.Items.Add(defaultItem);

                if (widgetData.CompanyIds == null || !widgetData.CompanyIds.Any())
                    activityTrackerCompanies.SelectedItem = defaultItem;

                foreach (var company in companies)
                {
                    activityTrackerCompanies.Items.Add(company);
                    if (widgetData.CompanyIds != null && (company.Id != null && widgetData.CompanyIds.Contains(company.Id.Value)))
                        activityTrackerCompanies.SelectedItems.Add(company);
                }
                
                if (activityTrackerCompanies.SelectedIndex < 0)
                    activityTrackerCompanies.SelectedIndex = 0;
            }
            else
            {
                activityTrackerCompanies.Text = "No companies available";
            }
        }
     
        /// <summary>
        /// Disciplines arrive as plain strings, so each one is wrapped in an item that uses the
        /// string as both Name and Id, and it is matched against ConsultantDisciplines by value.
        /// </summary>
        private void UpdateDisciplinesList(ICollection<string> disciplines)
        {
            activityTrackerDisciplines.Items.Clear();

            if (disciplines.Any())
            {
                var widgetData = (ActivityTrackerWidgetData) CurrentWidgetData;

                activityTrackerDisciplines.Text = "Select one or more consultant disciplines";

                var defaultItem = new BasicReferenceModel<string>{ Name = "All consultant disciplines", Id = null };
                activityTrackerDisciplines.Items.Add(defaultItem);

                if(widgetData.ConsultantDisciplines == null || !widgetData.ConsultantDisciplines.Any())
                    activityTrackerDisciplines.SelectedItem = defaultItem;

                foreach (var discipline in disciplines)
                {
                    var option = new BasicReferenceModel<string>{ Name = discipline, Id = discipline };

                    activityTrackerDisciplines.Items.Add(option);
                    if(widgetData.ConsultantDisciplines != null && widgetData.ConsultantDisciplines.Contains(option.Id))
                        activityTrackerDisciplines.SelectedItems.Add(option);
                }
                
                if(activityTrackerDisciplines.SelectedIndex < 0)
                    activityTrackerDisciplines.SelectedIndex = 0;
            }
            else
            {
                activityTrackerDisciplines.Text = "No disciplines available";
            }
        }

        /// <summary>
        /// Same string-wrapping pattern as disciplines, with the saved selection taken from
        /// References.
        /// </summary>
        private void UpdateReferencesList(ICollection<string> references)
        {
            activityTrackerReferences.Items.Clear();

            if (references.Any())
            {
                var widgetData = (ActivityTrackerWidgetData) CurrentWidgetData;

                activityTrackerReferences.Text = "Select one or more references";

                var defaultItem =
                    new BasicReferenceModel<string>
                    {
                        Name = "All references", 
                        Id = null
                    };

                activityTrackerReferences.Items.Add(defaultItem);

                if (widgetData.References == null || !widgetData.References.Any())
                    activityTrackerReferences.SelectedItem = defaultItem;

                foreach (var reference in references)
                {
                    var option = new BasicReferenceModel<string> { Name = reference, Id = reference };

                    activityTrackerReferences.Items.Add(option);
                    if(widgetData.References!= null && widgetData.References.Contains(option.Id))
                        activityTrackerReferences.SelectedItems.Add(option);
                }
                
                if (activityTrackerReferences.SelectedIndex < 0)
                    activityTrackerReferences.SelectedIndex = 0;
            }
            else
            {
                activityTrackerReferences.Text = "No disciplines available";
            }
        }

        /// <summary>
        /// No selection, or the "All categories" entry, leaves Category null, which means no
        /// category filter.
        /// </summary>
        private void activityTrackerCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if(comboBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<string>;
            widgetData.Category = selectedItem?.Id;
        }


        /// <summary>
        /// The result is null, meaning no reference filter, when nothing is selected, when the
        /// single selected item is not a reference model, or when any selected item has a null Id,
        /// such as the "All references" entry or the placeholder. For example, selecting "All
        /// references" together with "R1" gives null, while selecting "R1" and "R2" gives ["R1",
        /// "R2"].
        /// </summary>
        private void activityTrackerReferences_SelectedValueChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if(listBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            if (listBox.SelectedItems.Count == 0 || (listBox.SelectedItems.Count == 1 && !(listBox.SelectedItems[0] is BasicReferenceModel<string>)))
            {
                widgetData.References = null;
                return;
            }

            var selectedItems = listBox.SelectedItems.OfType<BasicReferenceModel<string>>().ToList();
            
            if (selectedItems.Any(x => x.Id == null))
                widgetData.References = null;
            else
                widgetData.References = selectedItems.Select(x => x.Id).ToList();

        }
        /// <summary>
        /// Follows the same rules as references, but with nullable int ids unwrapped to int. For
        /// example, selecting the companies with ids 3 and 7 stores [3, 7], while adding "All
        /// Companies" to them stores null.
        /// </summary>
        private void activityTrackerCompanies_SelectedValueChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if(listBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            if (listBox.SelectedItems.Count == 0 || (listBox.SelectedItems.Count == 1 && !(listBox.SelectedItems[0] is BasicReferenceModel<int?>)))
            {
                widgetData.CompanyIds = null;
                return;
            }

            var selectedItems = listBox.SelectedItems.OfType<BasicReferenceModel<int?>>().ToList();
            
            if (selectedItems.Any(x => x.Id == null))
                widgetData.CompanyIds = null;
            else
                widgetData.CompanyIds = selectedItems.Where(x=>x.Id != null).Select(x => x.Id.Value).ToList();
        }

        /// <summary>
        /// When nothing is selected, Status defaults to All rather than keeping its previous value.
        /// </summary>
        private void activityTrackerStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if(comboBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<int>;
            if (selectedItem == null)
                widgetData.Status = ActivityTrackerStatus.All;
            else
                widgetData.Status = (ActivityTrackerStatus) selectedItem.Id;
        }

        /// <summary>
        /// When nothing is selected, Timeliness falls back to Unset.
        /// </summary>
        private void activityTrackerTimeliness_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if(comboBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<int>;
            if (selectedItem == null)
                widgetData.Timeliness = ActivityTrackerTimeliness.Unset;
            else
                widgetData.Timeliness = (ActivityTrackerTimeliness) selectedItem.Id;
        }

        /// <summary>
        /// Same rules as the companies handler, applied to TradeIds.
        /// </summary>
        private void activityTrackerTrades_SelectedValueChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if(listBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            if (listBox.SelectedItems.Count == 0 || (listBox.SelectedItems.Count == 1 && !(listBox.SelectedItems[0] is BasicReferenceModel<int?>)))
            {
                widgetData.TradeIds = null;
                return;
            }

            var selectedItems = listBox.SelectedItems.OfType<BasicReferenceModel<int?>>().ToList();
            
            if (selectedItems.Any(x => x.Id == null))
                widgetData.TradeIds = null;
            else
                widgetData.TradeIds = selectedItems.Where(x=> x.Id != null).Select(x => x.Id.Value).ToList();
        }

        /// <summary>
        /// Same rules as the references handler, applied to ConsultantDisciplines.
        /// </summary>
        private void activityTrackerDisciplines_SelectedValueChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if(listBox == null || !(CurrentWidgetData is ActivityTrackerWidgetData widgetData))
                return;

            if (listBox.SelectedItems.Count == 0 || (listBox.SelectedItems.Count == 1 && !(listBox.SelectedItems[0] is BasicReferenceModel<string>)))
            {
                widgetData.ConsultantDisciplines = null;
                return;
            }

            var selectedItems = listBox.SelectedItems.OfType<BasicReferenceModel<string>>().ToList();
            
            if (selectedItems.Any(x => x.Id == null))
                widgetData.ConsultantDisciplines = null;
            else
                widgetData.ConsultantDisciplines = selectedItems.Select(x => x.Id).ToList();
        }

        #region Windows Form Designer generated code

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
            // The base Control.Dispose also disposes the child controls, including both option
            // containers and everything inside them.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.widgetConfigurationTimeTaskStatusLabel = new System.Windows.Forms.Label();
            this.widgetConfigurationTimeTaskStatusComboBox = new System.Windows.Forms.ComboBox();
            this.timeProgramTypeLabel = new System.Windows.Forms.Label();
            this.programTypeComboBox = new System.Windows.Forms.ComboBox();
            this.activityCategoriesLabel = new System.Windows.Forms.Label();
            this.activityTrackerCategories = new System.Windows.Forms.ComboBox();
            this.activityStatusLabel = new System.Windows.Forms.Label();
            this.activityTimelinessLabel = new System.Windows.Forms.Label();
            this.activityTrackerStatus = new System.Windows.Forms.ComboBox();
            this.activityTrackerTimeliness = new System.Windows.Forms.ComboBox();
            this.activityReferencesLabel = new System.Windows.Forms.Label();
            this.activityTrackerReferences = new System.Windows.Forms.ListBox();
            this.activityCompaniesLabel = new System.Windows.Forms.Label();
            this.activityTrackerCompanies = new System.Windows.Forms.ListBox();
            this.activityTradesLabel = new System.Windows.Forms.Label();
            this.activityTrackerTrades = new System.Windows.Forms.ListBox();
            this.activityDisciplinesLabel = new System.Windows.Forms.Label();
            this.activityTrackerDisciplines = new System.Windows.Forms.ListBox();
            this.activityTrackerOptionsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.programOptionsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.timePlanTypeLabel = new System.Windows.Forms.Label();
            this.planTypeComboBox = new System.Windows.Forms.ComboBox();
            this.customConfigurationPanel = new System.Windows.Forms.TableLayoutPanel();
            this.activityTrackerOptionsContainer.SuspendLayout();
            this.programOptionsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // widgetConfigurationTimeTaskStatusLabel
            // 
            this.widgetConfigurationTimeTaskStatusLabel.AutoSize = true;
            this.programOptionsContainer.SetColumnSpan(this.widgetConfigurationTimeTaskStatusLabel, 2);
            this.widgetConfigurationTimeTaskStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetConfigurationTimeTaskStatusLabel.Location = new System.Drawing.Point(0, 10);
            this.widgetConfigurationTimeTaskStatusLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.widgetConfigurationTimeTaskStatusLabel.Name = "widgetConfigurationTimeTaskStatusLabel";
            this.widgetConfigurationTimeTaskStatusLabel.Size = new System.Drawing.Size(300, 13);
            this.widgetConfigurationTimeTaskStatusLabel.TabIndex = 0;
            this.widgetConfigurationTimeTaskStatusLabel.Text = "Choose to filter by Task Status";
            // 
            // widgetConfigurationTimeTaskStatusComboBox
            // 
            this.programOptionsContainer.SetColumnSpan(this.widgetConfigurationTimeTaskStatusComboBox, 2);
            this.widgetConfigurationTimeTaskStatusComboBox.DisplayMember = "Name";
            this.widgetConfigurationTimeTaskStatusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.widgetConfigurationTimeTaskStatusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.widgetConfigurationTimeTaskStatusComboBox.FormattingEnabled = true;
            this.widgetConfigurationTimeTaskStatusComboBox.Location = new System.Drawing.Point(0, 23);
            this.widgetConfigurationTimeTaskStatusComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.widgetConfigurationTimeTaskStatusComboBox.Name = "widgetConfigurationTimeTaskStatusComboBox";
            this.widgetConfigurationTimeTaskStatusComboBox.Size = new System.Drawing.Size(300, 21);
            this.widgetConfigurationTimeTaskStatusComboBox.TabIndex = 1;
            this.widgetConfigurationTimeTaskStatusComboBox.ValueMember = "Id";
            this.widgetConfigurationTimeTaskStatusComboBox.SelectedIndexChanged += new System.EventHandler(this.widgetConfigurationTimeTaskStatusComboBox_SelectedIndexChanged);
            // 
            // timeProgramTypeLabel
            // 
            this.timeProgramTypeLabel.AutoSize = true;
            this.timeProgramTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeProgramTypeLabel.Location = new System.Drawing.Point(0, 54);
            this.timeProgramTypeLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.timeProgramTypeLabel.Name = "timeProgramTypeLabel";
            this.timeProgramTypeLabel.Size = new System.Drawing.Size(150, 13);
            this.timeProgramTypeLabel.TabIndex = 0;
            this.timeProgramTypeLabel.Text = "Choose Program Type";
            // 
            // programTypeComboBox
            // 
            this.programTypeComboBox.DisplayMember = "Name";
            this.programTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.programTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.programTypeComboBox.FormattingEnabled = true;
            this.programTypeComboBox.Location = new System.Drawing.Point(0, 67);
            this.programTypeComboBox.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.programTypeComboBox.Name = "programTypeComboBox";
            this.programTypeComboBox.Size = new System.Drawing.Size(145, 21);
            this.programTypeComboBox.TabIndex = 3;
            this.programTypeComboBox.ValueMember = "Id";
            this.programTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.programTypeComboBox_SelectedIndexChanged);
            // 
            // activityCategoriesLabel
            // 
            this.activityCategoriesLabel.AutoSize = true;
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityCategoriesLabel, 2);
            this.activityCategoriesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityCategoriesLabel.Location = new System.Drawing.Point(0, 10);
            this.activityCategoriesLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityCategoriesLabel.Name = "activityCategoriesLabel";
            this.activityCategoriesLabel.Size = new System.Drawing.Size(300, 13);
            this.activityCategoriesLabel.TabIndex = 13;
            this.activityCategoriesLabel.Text = "Category";
            // 
            // activityTrackerCategories
            // 
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTrackerCategories, 2);
            this.activityTrackerCategories.DisplayMember = "Name";
            this.activityTrackerCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerCategories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityTrackerCategories.FormattingEnabled = true;
            this.activityTrackerCategories.Location = new System.Drawing.Point(0, 23);
            this.activityTrackerCategories.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerCategories.Name = "activityTrackerCategories";
            this.activityTrackerCategories.Size = new System.Drawing.Size(300, 21);
            this.activityTrackerCategories.TabIndex = 14;
            this.activityTrackerCategories.ValueMember = "Id";
            this.activityTrackerCategories.SelectedIndexChanged += new System.EventHandler(this.activityTrackerCategories_SelectedIndexChanged);
            // 
            // activityStatusLabel
            // 
            this.activityStatusLabel.AutoSize = true;
            this.activityStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityStatusLabel.Location = new System.Drawing.Point(0, 54);
            this.activityStatusLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityStatusLabel.Name = "activityStatusLabel";
            this.activityStatusLabel.Size = new System.Drawing.Size(150, 13);
            this.activityStatusLabel.TabIndex = 6;
            this.activityStatusLabel.Text = "Status";
            // 
            // activityTimelinessLabel
            // 
            this.activityTimelinessLabel.AutoSize = true;
            this.activityTimelinessLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTimelinessLabel.Location = new System.Drawing.Point(155, 54);
            this.activityTimelinessLabel.Margin = new System.Windows.Forms.Padding(5, 10, 0, 0);
            this.activityTimelinessLabel.Name = "activityTimelinessLabel";
            this.activityTimelinessLabel.Size = new System.Drawing.Size(145, 13);
            this.activityTimelinessLabel.TabIndex = 6;
            this.activityTimelinessLabel.Text = "Timeliness";
            // 
            // activityTrackerStatus
            // 
            this.activityTrackerStatus.DisplayMember = "Name";
            this.activityTrackerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityTrackerStatus.FormattingEnabled = true;
            this.activityTrackerStatus.Location = new System.Drawing.Point(0, 67);
            this.activityTrackerStatus.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.activityTrackerStatus.Name = "activityTrackerStatus";
            this.activityTrackerStatus.Size = new System.Drawing.Size(145, 21);
            this.activityTrackerStatus.TabIndex = 9;
            this.activityTrackerStatus.ValueMember = "Id";
            this.activityTrackerStatus.SelectedIndexChanged += new System.EventHandler(this.activityTrackerStatus_SelectedIndexChanged);
            // 
            // activityTrackerTimeliness
            // 
            this.activityTrackerTimeliness.DisplayMember = "Name";
            this.activityTrackerTimeliness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerTimeliness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityTrackerTimeliness.FormattingEnabled = true;
            this.activityTrackerTimeliness.Location = new System.Drawing.Point(155, 67);
            this.activityTrackerTimeliness.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.activityTrackerTimeliness.Name = "activityTrackerTimeliness";
            this.activityTrackerTimeliness.Size = new System.Drawing.Size(145, 21);
            this.activityTrackerTimeliness.TabIndex = 10;
            this.activityTrackerTimeliness.ValueMember = "Id";
            this.activityTrackerTimeliness.SelectedIndexChanged += new System.EventHandler(this.activityTrackerTimeliness_SelectedIndexChanged);
            // 
            // activityReferencesLabel
            // 
            this.activityReferencesLabel.AutoSize = true;
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityReferencesLabel, 2);
            this.activityReferencesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityReferencesLabel.Location = new System.Drawing.Point(0, 98);
            this.activityReferencesLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityReferencesLabel.Name = "activityReferencesLabel";
            this.activityReferencesLabel.Size = new System.Drawing.Size(300, 13);
            this.activityReferencesLabel.TabIndex = 6;
            this.activityReferencesLabel.Text = "Reference";
            // 
            // activityTrackerReferences
            // 
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTrackerReferences, 2);
            this.activityTrackerReferences.DisplayMember = "Name";
            this.activityTrackerReferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerReferences.FormattingEnabled = true;
            this.activityTrackerReferences.Location = new System.Drawing.Point(0, 111);
            this.activityTrackerReferences.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerReferences.Name = "activityTrackerReferences";
            this.activityTrackerReferences.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.activityTrackerReferences.Size = new System.Drawing.Size(300, 43);
            this.activityTrackerReferences.TabIndex = 7;
            this.activityTrackerReferences.ValueMember = "Id";
            this.activityTrackerReferences.SelectedValueChanged += new System.EventHandler(this.activityTrackerReferences_SelectedValueChanged);
            // 
            // activityCompaniesLabel
            // 
            this.activityCompaniesLabel.AutoSize = true;
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityCompaniesLabel, 2);
            this.activityCompaniesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityCompaniesLabel.Location = new System.Drawing.Point(0, 164);
            this.activityCompaniesLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityCompaniesLabel.Name = "activityCompaniesLabel";
            this.activityCompaniesLabel.Size = new System.Drawing.Size(300, 13);
            this.activityCompaniesLabel.TabIndex = 6;
            this.activityCompaniesLabel.Text = "Company";
            // 
            // activityTrackerCompanies
            // 
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTrackerCompanies, 2);
            this.activityTrackerCompanies.DisplayMember = "Name";
            this.activityTrackerCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerCompanies.FormattingEnabled = true;
            this.activityTrackerCompanies.Location = new System.Drawing.Point(0, 177);
            this.activityTrackerCompanies.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerCompanies.Name = "activityTrackerCompanies";
            this.activityTrackerCompanies.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.activityTrackerCompanies.Size = new System.Drawing.Size(300, 43);
            this.activityTrackerCompanies.TabIndex = 8;
            this.activityTrackerCompanies.ValueMember = "Id";
            this.activityTrackerCompanies.SelectedValueChanged += new System.EventHandler(this.activityTrackerCompanies_SelectedValueChanged);
            // 
            // activityTradesLabel
            // 
            this.activityTradesLabel.AutoSize = true;
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTradesLabel, 2);
            this.activityTradesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTradesLabel.Location = new System.Drawing.Point(0, 230);
            this.activityTradesLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityTradesLabel.Name = "activityTradesLabel";
            this.activityTradesLabel.Size = new System.Drawing.Size(300, 13);
            this.activityTradesLabel.TabIndex = 6;
            this.activityTradesLabel.Text = "Trade";
            // 
            // activityTrackerTrades
            // 
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTrackerTrades, 2);
            this.activityTrackerTrades.DisplayMember = "Name";
            this.activityTrackerTrades.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerTrades.FormattingEnabled = true;
            this.activityTrackerTrades.Location = new System.Drawing.Point(0, 243);
            this.activityTrackerTrades.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerTrades.Name = "activityTrackerTrades";
            this.activityTrackerTrades.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.activityTrackerTrades.Size = new System.Drawing.Size(300, 43);
            this.activityTrackerTrades.TabIndex = 11;
            this.activityTrackerTrades.ValueMember = "Id";
            this.activityTrackerTrades.SelectedValueChanged += new System.EventHandler(this.activityTrackerTrades_SelectedValueChanged);
            // 
            // activityDisciplinesLabel
            // 
            this.activityDisciplinesLabel.AutoSize = true;
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityDisciplinesLabel, 2);
            this.activityDisciplinesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityDisciplinesLabel.Location = new System.Drawing.Point(0, 296);
            this.activityDisciplinesLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.activityDisciplinesLabel.Name = "activityDisciplinesLabel";
            this.activityDisciplinesLabel.Size = new System.Drawing.Size(300, 13);
            this.activityDisciplinesLabel.TabIndex = 0;
            this.activityDisciplinesLabel.Text = "Consultant Discipline";
            // 
            // activityTrackerDisciplines
            // 
            this.activityTrackerOptionsContainer.SetColumnSpan(this.activityTrackerDisciplines, 2);
            this.activityTrackerDisciplines.DisplayMember = "Name";
            this.activityTrackerDisciplines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityTrackerDisciplines.FormattingEnabled = true;
            this.activityTrackerDisciplines.Location = new System.Drawing.Point(0, 309);
            this.activityTrackerDisciplines.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerDisciplines.Name = "activityTrackerDisciplines";
            this.activityTrackerDisciplines.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.activityTrackerDisciplines.Size = new System.Drawing.Size(300, 43);
            this.activityTrackerDisciplines.TabIndex = 12;
            this.activityTrackerDisciplines.ValueMember = "Id";
            this.activityTrackerDisciplines.SelectedValueChanged += new System.EventHandler(this.activityTrackerDisciplines_SelectedValueChanged);
            // 
            // activityTrackerOptionsContainer
            // 
            this.activityTrackerOptionsContainer.AutoSize = true;
            this.activityTrackerOptionsContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.activityTrackerOptionsContainer.ColumnCount = 2;
            this.activityTrackerOptionsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.activityTrackerOptionsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.activityTrackerOptionsContainer.Controls.Add(this.activityCategoriesLabel, 0, 0);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerCategories, 0, 1);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityStatusLabel, 0, 2);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTimelinessLabel, 1, 2);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerStatus, 0, 3);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerTimeliness, 1, 3);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityReferencesLabel, 0, 4);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerReferences, 0, 5);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityCompaniesLabel, 0, 6);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerCompanies, 0, 7);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTradesLabel, 0, 8);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerTrades, 0, 9);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityDisciplinesLabel, 0, 10);
            this.activityTrackerOptionsContainer.Controls.Add(this.activityTrackerDisciplines, 0, 11);
            this.activityTrackerOptionsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.activityTrackerOptionsContainer.Location = new System.Drawing.Point(0, 0);
            this.activityTrackerOptionsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.activityTrackerOptionsContainer.Name = "activityTrackerOptionsContainer";
            this.activityTrackerOptionsContainer.RowCount = 12;
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.activityTrackerOptionsContainer.Size = new System.Drawing.Size(300, 352);
            this.activityTrackerOptionsContainer.TabIndex = 6;
            // 
            // programOptionsContainer
            // 
            this.programOptionsContainer.AutoSize = true;
            this.programOptionsContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.programOptionsContainer.ColumnCount = 2;
            this.programOptionsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.programOptionsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.programOptionsContainer.Controls.Add(this.widgetConfigurationTimeTaskStatusLabel, 0, 0);
            this.programOptionsContainer.Controls.Add(this.widgetConfigurationTimeTaskStatusComboBox, 0, 1);
            this.programOptionsContainer.Controls.Add(this.timeProgramTypeLabel, 0, 2);
            this.programOptionsContainer.Controls.Add(this.programTypeComboBox, 0, 3);
            this.programOptionsContainer.Controls.Add(this.timePlanTypeLabel, 1, 2);
            this.programOptionsContainer.Controls.Add(this.planTypeComboBox, 1, 3);
            this.programOptionsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.programOptionsContainer.Location = new System.Drawing.Point(0, 352);
            this.programOptionsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.programOptionsContainer.Name = "programOptionsContainer";
            this.programOptionsContainer.RowCount = 4;
            this.programOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.programOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.programOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.programOptionsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.programOptionsContainer.Size = new System.Drawing.Size(300, 88);
            this.programOptionsContainer.TabIndex = 16;
            // 
            // timePlanTypeLabel
            // 
            this.timePlanTypeLabel.AutoSize = true;
            this.timePlanTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timePlanTypeLabel.Location = new System.Drawing.Point(155, 54);
            this.timePlanTypeLabel.Margin = new System.Windows.Forms.Padding(5, 10, 0, 0);
            this.timePlanTypeLabel.Name = "timePlanTypeLabel";
            this.timePlanTypeLabel.Size = new System.Drawing.Size(145, 13);
            this.timePlanTypeLabel.TabIndex = 4;
            this.timePlanTypeLabel.Text = "Syvetia Plan Type";
            // 
            // planTypeComboBox
            // 
            this.planTypeComboBox.DisplayMember = "PlanTypeName";
            this.planTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.planTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.planTypeComboBox.FormattingEnabled = true;
            this.planTypeComboBox.Location = new System.Drawing.Point(155, 67);
            this.planTypeComboBox.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.planTypeComboBox.Name = "planTypeComboBox";
            this.planTypeComboBox.Size = new System.Drawing.Size(145, 21);
            this.planTypeComboBox.TabIndex = 5;
            this.planTypeComboBox.ValueMember = "Id";
            this.planTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.planTypeComboBox_SelectedIndexChanged);
            // 
            // customConfigurationPanel
            // 
            this.customConfigurationPanel.AutoSize = true;
            this.customConfigurationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.customConfigurationPanel.ColumnCount = 1;
            this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customConfigurationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.customConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.customConfigurationPanel.Location = new System.Drawing.Point(0, 440);
            this.customConfigurationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.customConfigurationPanel.Name = "customConfigurationPanel";
            this.customConfigurationPanel.RowCount = 2;
            this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customConfigurationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.customConfigurationPanel.Size = new System.Drawing.Size(300, 0);
            this.customConfigurationPanel.TabIndex = 4;
            // 
            // WidgetTimeOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.customConfigurationPanel);
            this.Controls.Add(this.programOptionsContainer);
            this.Controls.Add(this.activityTrackerOptionsContainer);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "WidgetTimeOptions";
            this.Size = new System.Drawing.Size(300, 440);
            this.activityTrackerOptionsContainer.ResumeLayout(false);
            this.activityTrackerOptionsContainer.PerformLayout();
            this.programOptionsContainer.ResumeLayout(false);
            this.programOptionsContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        /// <summary>
        /// Shown by Show for every FilterType except ActivityTracker, and hidden for
        /// activity-tracker widgets.
        /// </summary>
        private TableLayoutPanel programOptionsContainer;
        /// <summary>
        /// Docked at the top above programOptionsContainer, and visible only when FilterType is
        /// ActivityTracker.
        /// </summary>
        private TableLayoutPanel activityTrackerOptionsContainer;
        /// <summary>
        /// Filled by SetupCustomConfigurationOptions during Show and hidden again by Reset.
        /// </summary>
        private TableLayoutPanel customConfigurationPanel;
        /// <summary>
        /// Shown only for CatchUpAndBear widgets, together with planTypeComboBox.
        /// </summary>
        private Label timePlanTypeLabel;
        /// <summary>
        /// Its DisplayMember is PlanTypeName, not Name, because its items are PlanTypeModel
        /// objects, unlike the other combo boxes.
        /// </summary>
        private ComboBox planTypeComboBox;
    }
}
