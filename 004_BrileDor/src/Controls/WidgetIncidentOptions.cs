/*
 * Lets the user set an incident widget's filters (event categories, companies, status and, for the
 * summary list type, extra event data to include) and writes each choice straight into the current
 * IncidentWidgetData. Show stores the widget data, builds the optional-property checklist and
 * starts loading filter choices from the API for the selected projects; project changes reload
 * them while the control is visible. Each load shows placeholder rows, then fills the three lists
 * on the UI thread, reselecting what the widget data already holds. A request counter drops
 * answers that arrive after a newer load or a Reset, and suppress flags stop a refill from writing
 * back over the saved companies and categories.
 */
using Syvetia.MSWord.Data;
using Syvetia.MSWord.API;
using BrileDor.Infrastructure;
using BrileDor.Models;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API.Models.Incidents;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using System.Drawing;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common;
using Syvetia.MSWord.API.Enums;
using Syvetia.Office.Common.Enums;
using Syvetia.Office.Common.Extensions;
using BrileDor.Properties;
using Syvetia.Office.Common.DpiScaling;
// ReSharper disable PossibleMultipleEnumeration

namespace BrileDor.Controls
{
    public partial class WidgetIncidentOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
    {
        /// <summary>
        /// Raised on the UI thread when loading the filter choices fails, carrying the exception
        /// passed on by the exception manager.
        /// </summary>
        public event EventHandler<Exception> ErrorEvent;
        /// <summary>
        /// Both services are resolved on first use of Value, not when the control is built.
        /// </summary>
        private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();
        private readonly Lazy<IScalingHelper> ScalingHelper = ServiceLocator.ResolveLazily<IScalingHelper>();

        /// <summary>
        /// Last project selection, stored even while hidden so the next Show loads filters for it.
        /// </summary>
        private List<int> _selectedProjectIds;
        /// <summary>
        /// Used only when the companies list is next filled, to add the "excluding" choice;
        /// changing it does not reload the list.
        /// </summary>
        private BasicReferenceModel<int> _licenceCompany;
        /// <summary>
        /// Set while the code fills the companies list so the selection handler does not turn
        /// programmatic selections into widget data changes.
        /// </summary>
        private bool _suppressCompanyChangedEvent;
        private bool _suppressCategoryChangedEvent;
        // Numbers the filter requests; Reset and each new request make older answers stale.
        private int _filtersRequestNumber;
        public WidgetIncidentOptions()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the tooltip and both icon panels must already
            // exist.
            SetupMultipleSelectTooltips();
        }

        private void SetupMultipleSelectTooltips()
        {
            // One shared text serves both info icons, since both lists allow extended multiple
            // selection.
            var toolTipText = SyvetiaWidgetsTaskPane.MultipleSelectTooltipContent;
            howToSelectMultipleToolTip.SetToolTip(widgetConfigurationIncidentCategoryTooltipIcon, toolTipText);
            howToSelectMultipleToolTip.SetToolTip(widgetConfigurationIncidentCompaniesTooltipIcon, toolTipText);
        }

        public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
        {
            // Must be set before the lists are filled, as the fill and the handlers read the
            // widget type and saved filters from it.
            CurrentWidgetData = currentWidgetData;
            SetupCustomConfigurationOptions<IncidentWidgetData>(customConfigurationPanel, widgetModel.CustomConfigurationOptions);

            // Only the summary list type offers optional event data; for other types the checklist
            // stays empty and its toggle link hidden.
            if (IsWidgetTypeAnyOf(DashboardWidgetEnum.HSE_Event_Summary_List))
            {
                optionalPropertiesCheckedListBox.Items.Clear();
                var incidentWidgetData = currentWidgetData as IncidentWidgetData;
                var currentOptionalProperties = incidentWidgetData?.OptionalProperties;
                foreach (HseEventSummaryListWidgetOptionalData item in Enum.GetValues(typeof(HseEventSummaryListWidgetOptionalData)))
                {
                    // An item starts checked when its enum name, not its description, is in the
                    // saved OptionalProperties; a null list leaves every item unchecked.
                    var available = currentOptionalProperties != null && currentOptionalProperties.Any(x => x == item.ToString());
                    // Items hold the description text, so the handlers map the text back to the
                    // enum value when saving.
                    optionalPropertiesCheckedListBox.Items.Add(item.GetEnumDescription(), available);
                }
                optionalPropertiesToggleLinkLabel.Visible = true;
            }

            // Started before Visible is set and not awaited here, so the loading placeholders are
            // shown while the request runs.
            SetupProjectDependentConfiguration();

            Visible = true;
        }
        
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // A factor of 1 means no scaling, so the icon images are left at their native size.
            if (factor.Width != 1)
            {
                // The helper takes the horizontal factor before the two info icons are scaled with
                // it.
                ScalingHelper.Value.ScaleFactor = factor.Width;
                ScalingHelper.Value.ScaleBackgroundImage(widgetConfigurationIncidentCategoryTooltipIcon);
                ScalingHelper.Value.ScaleBackgroundImage(widgetConfigurationIncidentCompaniesTooltipIcon);
            }
        }

        public void Reset()
        {
            Visible = false;
            // Bumping the counter makes any filter request still in flight find a newer number and
            // discard its answer.
            _filtersRequestNumber++;
            customConfigurationPanel.Visible = false;
            widgetConfigurationIncidentStatusComboBox.Items.Clear();
            widgetConfigurationIncidentStatusComboBox.Text = "Select status";
            widgetConfigurationIncidentStatusComboBox.Enabled = true;

            widgetConfigurationIncidentCompaniesListBox.Items.Clear();
            // Placeholders are anonymous objects with a null Id, so the selection handlers, which
            // look only for model types, never save them as filters.
            widgetConfigurationIncidentCompaniesListBox.Items.Add(new { Name = "Select company", Id = (string)null });
            widgetConfigurationIncidentCategoriesListBox.Items.Clear();
            widgetConfigurationIncidentCategoriesListBox.Items.Add(new { Name = "Select category", Id = (string)null });
            widgetConfigurationIncidentCategoriesListBox.Enabled = true;

            //Always reset this stuff
            widgetConfigurationOptionalPropertiesLayout.Visible = false;
            optionalPropertiesToggleLinkLabel.Visible = false;
            optionalPropertiesToggleLinkLabel.Text = "Click to show advanced options";
            optionalPropertiesCheckedListBox.Items.Clear();
        }

        public async Task ProjectSelectionChanged(ProjectSelectionData selection)
        {
            _selectedProjectIds = selection.ProjectIds;
            // Hidden controls skip the reload; the stored ids are used when Show next loads
            // filters.
            if (!Visible) { return; }
            
            await SetupProjectDependentConfiguration();
        }

        public async Task ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            // The passed projects are not used; a visible control simply reloads its filters for
            // the stored selection.
            if (!Visible) { return; }
            
            await SetupProjectDependentConfiguration();
        }

        public void LicenceDataChanged(LicenceData licenceData)
        {
            _licenceCompany = licenceData.LicenceCompany;
        }
        
        private async Task SetupProjectDependentConfiguration()
        {
            await GetIncidentFilters();
        }

        private async Task GetIncidentFilters()
        {
            // Placeholders go in on the UI thread first, so the lists show loading text rather
            // than stale choices while the request runs.
            this.InvokeIfRequired(() =>
            {
                widgetConfigurationIncidentCategoriesListBox.Items.Clear();
                widgetConfigurationIncidentCategoriesListBox.Items.Add(new { Name = "Loading categories...", Id = (string)null });
                widgetConfigurationIncidentCompaniesListBox.Items.Clear();
                widgetConfigurationIncidentCompaniesListBox.Items.Add(new { Name = "Loading companies...", Id = (string)null });
                widgetConfigurationIncidentStatusComboBox.Items.Clear();
                widgetConfigurationIncidentStatusComboBox.Text = "Loading statuses...";
            });

            var documentData = DocumentDataManager.Value.GetActiveDocumentData();
            // Taking the number after the increment ties this call to the newest request; for
            // example, request 1 still running when a project change starts request 2 is ignored
            // when it returns, because 1 no longer equals the counter.
            var requestNumber = ++_filtersRequestNumber;

            try
            {
                var apiClient = SyvetiaApiClient.Value;
                var request = new GetIncidentWidgetFiltersRequest
                {
                    WidgetUrl = "incident-filters",
                    ProjectIds = _selectedProjectIds,
                    IncludeArchived = documentData.IncludeArchived,
                };

                var incidentFilters = await apiClient.GetIncidentWidgetFilters(request);
                // A stale answer returns without touching the lists, so an older, slower reply
                // cannot overwrite a newer one or refill a control that was reset.
                if (requestNumber != _filtersRequestNumber) { return; }
                this.InvokeIfRequired(() =>
                {
                    // All three lists are filled inside one UI-thread call, after the await that
                    // may have resumed on another thread.
                    UpdateIncidentCategoriesListBox(incidentFilters.Categories);
                    UpdateIncidentCompaniesListBox(incidentFilters.Subcontractors, _licenceCompany);
                    UpdateIncidentStatusComboBox(incidentFilters.IncidentStatuses);
                });
            }
            catch (Exception ex)
            {
                // Failures are not rethrown; the exception manager handles them and the always
                // action reports them through ErrorEvent on the UI thread.
                ExceptionManager.Value.ProcessException(ex, new Syvetia.Office.Common.Exceptions.Models.ExceptionActions
                {
                    AlwaysAction = e => this.InvokeIfRequired(() =>
                    {
                        ErrorEvent?.Invoke(this, e);
                    })
                });
            }
        }

        private void UpdateIncidentStatusComboBox(ICollection<BasicReferenceModel<int>> incidentStatuses)
        {
            widgetConfigurationIncidentStatusComboBox.Items.Clear();
            // The two activity summary types take no status, so the box is disabled with
            // explanatory text instead of choices.
            if (CurrentWidgetData.WidgetTypeId == (int)DashboardWidgetEnum.HSE_Event_Activity_Summary || CurrentWidgetData.WidgetTypeId == (int)DashboardWidgetEnum.HSE_Event_Activity_Summary_Chart)
            {
                widgetConfigurationIncidentStatusComboBox.Text = "Status not applicable";
                widgetConfigurationIncidentStatusComboBox.Enabled = false;
            }
            else
            {
                // Other widget types are read as incident data here so the saved status can be
                // reselected.
                var incidentWidgetData = (IncidentWidgetData) CurrentWidgetData;

                if (incidentStatuses.Any())
                {
                    widgetConfigurationIncidentStatusComboBox.Text = "Select status";
                    foreach (var status in incidentStatuses)
                    {
                        widgetConfigurationIncidentStatusComboBox.Items.Add(status);
                        // Setting SelectedItem raises the selection handler, which writes back the
                        // same status, so no suppress flag is needed here.
                        if (incidentWidgetData.Status.Equals((IncidentStatus) status.Id))
                        {
                            widgetConfigurationIncidentStatusComboBox.SelectedItem = status;
                        }
                    }
                }
                else
                {
                    // With no statuses the box stays empty; its handler would save
                    // IncidentStatus.All if a null selection change were raised.
                    widgetConfigurationIncidentStatusComboBox.Text = "No event statuses available";
                }
            }
        }

        private void UpdateIncidentCompaniesListBox(ICollection<BasicReferenceModel<int>> companies, BasicReferenceModel<int> licenceCompany)
        {
            // The flag is cleared in the finally block, so an exception during the fill cannot
            // leave the handler switched off.
            _suppressCompanyChangedEvent = true;
            try
            {
                widgetConfigurationIncidentCompaniesListBox.Items.Clear();
                widgetConfigurationIncidentCompaniesListBox.SelectedItems.Clear();
                if (companies.Any())
                {
                    // "All companies" is an anonymous object with a null Id, so selecting only it
                    // saves an empty company list and ExcludeLicenceCompany false.
                    widgetConfigurationIncidentCompaniesListBox.Items.Add(new { Name = "All companies", Id = (string)null });
                    // The activity summary types may carry other widget data, which restores no
                    // company choice.
                    var data = CurrentWidgetData as IncidentWidgetData;
                    if (licenceCompany != null)
                    {
                        // The string Id "ExcludeLicenceCompany" and the string-typed model are how
                        // the handler tells this row from real companies, which use int ids.
                        var excludeLicenceCompany = new BasicReferenceModel<string>{Name = "All companies excluding " + licenceCompany.Name, Id = "ExcludeLicenceCompany" };
                        widgetConfigurationIncidentCompaniesListBox.Items.Add(excludeLicenceCompany);
                        if (data?.ExcludeLicenceCompany == true)
                        {
                            widgetConfigurationIncidentCompaniesListBox.SelectedItem = excludeLicenceCompany;
                        }
                    }
                    foreach (var company in companies)
                    {
                        widgetConfigurationIncidentCompaniesListBox.Items.Add(company);
                        // Companies are reselected by Id, so a saved subcontractor missing from
                        // the new list is simply not selected.
                        if (data?.SubcontractorIds?.Contains(company.Id) ?? false)
                        {
                            widgetConfigurationIncidentCompaniesListBox.SelectedItems.Add(company);
                        }
                    }

                    // With nothing restored, index 0 selects the "All companies" row.
                    if (widgetConfigurationIncidentCompaniesListBox.SelectedItems.Count == 0)
                    {
                        widgetConfigurationIncidentCompaniesListBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    widgetConfigurationIncidentCompaniesListBox.Items.Add(new { Name = "No companies available", Id = (string)null });
                }
            }
            finally
            {
                _suppressCompanyChangedEvent = false;
            }
        }
        private void UpdateIncidentCategoriesListBox(ICollection<IncidentCategorySummary> categories)
        {
            widgetConfigurationIncidentCategoriesListBox.Items.Clear();
            widgetConfigurationIncidentCategoriesListBox.SelectedItems.Clear();

            // These activity summary types take no categories: the list is disabled and left
            // before the suppress flag is set, since the placeholder never becomes a saved filter.
            if (CurrentWidgetData.WidgetTypeId == (int)DashboardWidgetEnum.HSE_Event_Activity_Summary || CurrentWidgetData.WidgetTypeId == (int)DashboardWidgetEnum.HSE_Event_Activity_Summary_Chart)
            {
                widgetConfigurationIncidentCategoriesListBox.Items.Add(new { Name = "Categories not applicable", Id = (string)null });
                widgetConfigurationIncidentCategoriesListBox.Enabled = false;
                return;
            }

            _suppressCategoryChangedEvent = true;
            try
            {
                if (categories.Any())
                {
                    // Other widget types are read as incident data so their saved categories can
                    // be restored.
                    var widgetData = (IncidentWidgetData) CurrentWidgetData;
                    widgetConfigurationIncidentCategoriesListBox.Text = "Select one or more categories";
                    widgetConfigurationIncidentCategoriesListBox.Items.Add(new { Name = "All categories", Id = (string)null });
                    foreach (var category in categories)
                    {
                        widgetConfigurationIncidentCategoriesListBox.Items.Add(category);
                        // A row is reselected when its own Id is in SubcategoryIds; a category
                        // saved as its subcategory ids therefore comes back as those subcategory
                        // rows.
                        if (widgetData.SubcategoryIds?.Contains(category.Id) ?? false)
                        {
                            widgetConfigurationIncidentCategoriesListBox.SelectedItems.Add(category);
                        }
                        if (category.SubCategories != null && category.SubCategories.Any())
                        {
                            foreach (var subCategory in category.SubCategories)
                            {
                                // Subcategories follow their parent, indented with spaces and
                                // named "Parent - Child" so they read as a tree in the flat list;
                                // the names are changed on the model objects themselves.
                                subCategory.Name = "   " + category.Name.Trim() + " - " + subCategory.Name.Trim();
                                widgetConfigurationIncidentCategoriesListBox.Items.Add(subCategory);
                                if (widgetData.SubcategoryIds?.Contains(subCategory.Id) ?? false)
                                {
                                    widgetConfigurationIncidentCategoriesListBox.SelectedItems.Add(subCategory);
                                }
                            }
                        }
                    }

                    // With no saved category matched, index 0 selects "All categories".
                    if (widgetConfigurationIncidentCategoriesListBox.SelectedItems.Count == 0)
                    {
                        widgetConfigurationIncidentCategoriesListBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    widgetConfigurationIncidentCategoriesListBox.Items.Add(new { Name = "No categories available", Id = (string)null });
                }
            }
            finally
            {
                _suppressCategoryChangedEvent = false;
            }

        }

        private void widgetConfigurationIncidentCategoriesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only incident widget data is updated; any other data leaves the selection unsaved.
            if (!(sender is ListBox listBox) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return;}
            if (_suppressCategoryChangedEvent) { return; }
            // Nothing selected, or only a placeholder row such as "All categories", clears the
            // filter to null.
            if (listBox.SelectedItems.Count == 0 || (listBox.SelectedItems.Count == 1 && (listBox.SelectedItems[0] is IncidentCategorySummary) == false ))
            {
                widgetData.SubcategoryIds = null;
                return;
            }
            // Non-model rows are dropped, so "All categories" selected alongside real categories
            // adds nothing.
            var categories = listBox.SelectedItems.OfType<IncidentCategorySummary>().ToList();
            // Categories without subcategories add their own Id, those with subcategories add all
            // their subcategory ids instead, and Union removes duplicates; for example, category B
            // (id 9, none) and category A (subcategories 5 and 6) give 9, 5, 6.
            var selectedSubcategoryIds = categories
                .Where(x => x.HasSubcategories == false)
                .Select(x => x.Id)
                .Union(
                    categories
                        .Where(x => x.HasSubcategories)
                        .SelectMany(x => x.SubCategories.Select(s => s.Id)));
            widgetData.SubcategoryIds = selectedSubcategoryIds.ToList();
        }

        private void widgetConfigurationIncidentCompaniesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ListBox listBox) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return; }
            if (_suppressCompanyChangedEvent) { return; }
            // Real companies are BasicReferenceModel of int, so only the exclusion row matches the
            // string model type here.
            var companies = listBox.SelectedItems.OfType<BasicReferenceModel<string>>();
            widgetData.ExcludeLicenceCompany = companies.Any(x => x.Id.Equals("ExcludeLicenceCompany"));
            // The int-typed rows are the real companies; the anonymous "All companies" row matches
            // neither type and adds nothing.
            widgetData.SubcontractorIds = listBox.SelectedItems.OfType<BasicReferenceModel<int>>().Select(x => x.Id).ToList();
        }

        private void widgetConfigurationIncidentStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox comboBox) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return; }
            var status = comboBox.SelectedItem as BasicReferenceModel<int>;
            // A null selection, as after the box is cleared, means no status filter, saved as
            // IncidentStatus.All.
            if (status == null)
            {
                widgetData.Status = IncidentStatus.All;
                return;
            }
            widgetData.Status = (IncidentStatus)status.Id;
        }

        #region IncidentInfoPanel

        private void incidentCategoryInfoPanel_MouseEnter(object sender, EventArgs e)
        {
            // Blue while the pointer is over the info icon, grey again on leave.
            widgetConfigurationIncidentCategoryTooltipIcon.BackgroundImage = Resources.icon_info_circle_blue_x16;
        }

        private void incidentCategoryInfoPanel_MouseLeave(object sender, EventArgs e)
        {
            widgetConfigurationIncidentCategoryTooltipIcon.BackgroundImage = Resources.icon_info_circle_grey_x16;
        }

        #endregion

        #region IncidentCompaniesInfoPanel

        private void incidentCompaniesInfoPanel_MouseEnter(object sender, EventArgs e)
        {
            widgetConfigurationIncidentCompaniesTooltipIcon.BackgroundImage = Resources.icon_info_circle_blue_x16;
        }

        private void incidentCompaniesInfoPanel_MouseLeave(object sender, EventArgs e)
        {
            widgetConfigurationIncidentCompaniesTooltipIcon.BackgroundImage = Resources.icon_info_circle_grey_x16;
        }

        private void optionalPropertiesCheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is CheckedListBox checkedListBox) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return; }
            // Rebuilds the list from the checked descriptions, each mapped back to its enum name,
            // the form Show reads.
            widgetData.OptionalProperties = checkedListBox.CheckedItems.Cast<string>().Select(x => x.GetEnumValueFromDescription<HseEventSummaryListWidgetOptionalData>().ToString()).ToList();
        }

        private void optionalPropertiesCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!(sender is CheckedListBox checkedListBox) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return; }
            // Checking the selected row (a click on it or the space key) raises ItemCheck but no
            // SelectedIndexChanged. ItemCheck comes before the state changes, so that row counts
            // with its new state.
            widgetData.OptionalProperties = checkedListBox.Items.Cast<string>().Where((x, i) => i == e.Index ? e.NewValue == CheckState.Checked : checkedListBox.GetItemChecked(i))
                .Select(x => x.GetEnumValueFromDescription<HseEventSummaryListWidgetOptionalData>().ToString()).ToList();
        }

        #endregion
        private void optionalPropertiesToggleLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing toggles unless incident widget data is loaded, even though the body does not
            // use it.
            if (!(sender is LinkLabel linkLabel) || !(CurrentWidgetData is IncidentWidgetData widgetData)) { return; }
            widgetConfigurationOptionalPropertiesLayout.Visible = !widgetConfigurationOptionalPropertiesLayout.Visible;
            // The link text always names the action the next click performs.
            linkLabel.Text = widgetConfigurationOptionalPropertiesLayout.Visible ? "Click to hide advanced options" : "Click to show advanced options";
        }

    }
}
