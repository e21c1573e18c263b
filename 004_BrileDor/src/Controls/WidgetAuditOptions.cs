/*
 * Lets the user set the audit filters of a report widget (status, template, the company and person
 * who created the audits, and whether projects without audits count) and writes each choice
 * straight into the widget's AuditWidgetData. Show binds the control to a widget model and data,
 * fills the status list from the AuditStatus enum, and starts loading templates and companies from
 * the API. The combo box handlers copy selections back into the same data object; selecting a
 * company then loads its people. Project selection and project data events reload the template and
 * company lists, but only while the control is visible. CurrentWidgetData and _selectedProjectIds
 * are read by nearly every method, so Show must run before the handlers and loaders do useful
 * work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models.Audits;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Exceptions.Models;
using BrileDor.Infrastructure;
using BrileDor.Models;

namespace BrileDor.Controls
{
    public partial class WidgetAuditOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
    {
        /// <summary>
        /// Null until the first ProjectSelectionChanged call. Null, empty and more than one id are
        /// all treated as "not exactly one project", which decides whether a template choice is
        /// stored as TemplateId or LicenceTemplateId.
        /// </summary>
        private List<int> _selectedProjectIds;

        /// <summary>
        /// Resolved on first use of Value, so the service is only looked up when project-dependent
        /// data is first loaded or a company is picked.
        /// </summary>
        private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();

        public WidgetAuditOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with the processed exception whenever an API load fails.
        /// </summary>
        public event EventHandler<Exception> ErrorEvent;

        public void Show(Syvetia.MSWord.API.Widgets.WidgetModel widgetModel, IWidgetData currentWidgetData)
        {
            // The widget data is set before any list is filled, because the fill methods and the
            // SelectedIndexChanged handlers they trigger cast CurrentWidgetData to
            // AuditWidgetData.
            CurrentWidgetData = currentWidgetData;
            CurrentWidgetModel = widgetModel;

            var auditWidgetData = currentWidgetData as AuditWidgetData;

            // The status list is filled without the null check used elsewhere, so non-audit widget
            // data fails the cast inside UpdateAuditStatusComboBox.
            UpdateAuditStatusComboBox();

            // The include checkbox and the created-by filters appear only for the two
            // accreditation template reports, the same two types RefreshAuditCompaniesAndPeople
            // loads companies for.
            var showIncludeCheckbox = IsWidgetTypeAnyOf(DashboardWidgetEnum.StandardCompanyAccreditationTemplateReport,
                DashboardWidgetEnum.StandardCompanyAccreditationLicenceTemplateReport);
            includeProjectsWithoutAuditsCheckBox.Visible = showIncludeCheckbox;

            if (showIncludeCheckbox)
            {
                // Setting Checked raises CheckedChanged when the value changes, which writes the
                // flag back as true or null and updates the Limit combo.
                includeProjectsWithoutAuditsCheckBox.Checked = auditWidgetData?.IncludeProjectsWithoutAudits ?? false;
            }

            ShowCreatedByOptions(showIncludeCheckbox);

            // Custom options are built before the project-dependent setup, because
            // UpdateLimitEnabledStatus looks for a "Limit" combo inside customConfigurationPanel.
            SetupCustomConfigurationOptions<AuditWidgetData>(customConfigurationPanel, widgetModel.CustomConfigurationOptions);

            // The returned task is not awaited, so Show sets Visible before the template and
            // company loads finish.
            SetupProjectDependentConfiguration();

            Visible = true;
        }

        public void Reset()
        {
            // Hiding first makes later ProjectSelectionChanged and ProjectDataChanged calls return
            // early until Show runs again.
            Visible = false;

            includeProjectsWithoutAuditsCheckBox.Visible = false;
            includeProjectsWithoutAuditsCheckBox.Checked = false;

            ShowCreatedByOptions(false);

            auditsCreatedByCompanyComboBox.Items.Clear();
            auditsCreatedByCompanyComboBox.Text = "Select company";

            auditsCreatedByPersonComboBox.Items.Clear();
            auditsCreatedByPersonComboBox.Text = "Select a company to view people";
            // The person list stays disabled until a company's people are loaded by
            // UpdateAuditsCreatedByPersonComboBox.
            auditsCreatedByPersonComboBox.Enabled = false;

            auditTemplateComboBox.Items.Clear();
            auditTemplateComboBox.Text = "Select audit";

            auditStatusComboBox.Items.Clear();
            auditStatusComboBox.Text = "Select status";
        }

        private void ShowCreatedByOptions(bool visible)
        {
            createdByCompanyLabel.Visible = visible;
            createdByPersonLabel.Visible = visible;
            auditsCreatedByCompanyComboBox.Visible = visible;
            auditsCreatedByPersonComboBox.Visible = visible;
        }

        public async Task ProjectSelectionChanged(ProjectSelectionData selection)
        {
            // The ids are stored even while hidden, so the next Show uses the latest selection.
            _selectedProjectIds = selection.ProjectIds;

            if (!Visible)
                return;

            await SetupProjectDependentConfiguration();
        }

        /// <summary>
        /// The projects argument is not used; the reload reads the stored project ids and the
        /// active document's data.
        /// </summary>
        public async Task ProjectDataChanged(List<BasicReferenceModel<int>> projects)
        {
            if (!Visible)
                return;

            await SetupProjectDependentConfiguration();
        }

        private async Task SetupProjectDependentConfiguration()
        {
            // Runs before the loads so the Limit combo reflects the current project count straight
            // away.
            UpdateLimitEnabledStatus();

            var documentData = DocumentDataManager.Value.GetActiveDocumentData();

            // Both loads run concurrently. Each catches its own API errors and reports them
            // through ErrorEvent, and each marshals its list updates onto the control's thread.
            await Task.WhenAll(
                RefreshAuditTemplates(documentData.IncludeArchived),
                RefreshAuditCompaniesAndPeople(documentData.IncludeArchived));
        }

        private async Task RefreshAuditTemplates(bool? includeArchived)
        {
            // With no widget data bound there is no KpiType to query with.
            if (CurrentWidgetData == null)
                return;

            // A placeholder text is shown while the request is in flight; it is replaced by
            // UpdateAuditComboBox or left in place if the call fails.
            this.InvokeIfRequired(() =>
            {
                auditTemplateComboBox.Items.Clear();
                auditTemplateComboBox.Text = "Loading audits...";
            });

            try
            {
                var templates = await SyvetiaApiClient.Value.GetAuditTemplates(CurrentWidgetData.KpiType.Value, _selectedProjectIds, includeArchived);
                this.InvokeIfRequired(() => UpdateAuditComboBox(templates.ToList()));
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions { AlwaysAction = e => this.InvokeIfRequired(() => ErrorEvent?.Invoke(this, e)) });
            }
        }

        private async Task RefreshAuditCompaniesAndPeople(bool? includeArchived)
        {
            // Only the two accreditation template reports filter by creator, so other widget types
            // skip this request.
            if (CurrentWidgetData == null || (CurrentWidgetData.WidgetTypeId != (int)DashboardWidgetEnum.StandardCompanyAccreditationTemplateReport
                                              && CurrentWidgetData.WidgetTypeId != (int)DashboardWidgetEnum.StandardCompanyAccreditationLicenceTemplateReport))
            {
                return;
            }

            this.InvokeIfRequired(() =>
            {
                auditsCreatedByCompanyComboBox.Items.Clear();
                auditsCreatedByCompanyComboBox.Text = "Loading companies...";

                // The person list depends on the chosen company, so it is emptied and disabled
                // until a company is selected again.
                auditsCreatedByPersonComboBox.Items.Clear();
                auditsCreatedByPersonComboBox.Text = "Select a company to view people";
                auditsCreatedByPersonComboBox.Enabled = false;
            });

            var auditWidgetData = CurrentWidgetData as AuditWidgetData;

            // The request is built from the widget data's own project ids, dates and template ids,
            // not from _selectedProjectIds.
            var request = new GetCompaniesWithAuditsListRequest
            {
                KpiType = CurrentWidgetData.KpiType.Value,
                ProjectIds = CurrentWidgetData.ProjectIds,
                StartDate = CurrentWidgetData.StartDate,
                EndDate = CurrentWidgetData.EndDate,
                TemplateId = auditWidgetData?.TemplateId,
                LicenceTemplateId = auditWidgetData?.LicenceTemplateId,
                IncludeArchived = includeArchived
            };

            try
            {
                var companies = await SyvetiaApiClient.Value.GetCompaniesWithAudits(request);
                this.InvokeIfRequired(() => UpdateAuditsCreatedByCompanyComboBox(companies.ToList()));
            }
            catch (Exception ex)
            {
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions { AlwaysAction = e => this.InvokeIfRequired(() => ErrorEvent?.Invoke(this, e)) });
            }
        }

        private void UpdateAuditStatusComboBox()
        {
            auditStatusComboBox.Items.Clear();

            // Items are the enum names as strings; the status handler parses them back into
            // AuditStatus.
            foreach (var auditStatus in Enum.GetValues(typeof(AuditStatus)))
            {
                auditStatusComboBox.Items.Add(auditStatus.ToString());
            }

            var currentWidgetData = (AuditWidgetData)CurrentWidgetData;

            // FindStringExact returns -1 when no name matches, which leaves nothing selected. A
            // match raises SelectedIndexChanged, which writes the same status back into the data.
            auditStatusComboBox.SelectedIndex =
                auditStatusComboBox.FindStringExact(currentWidgetData.AuditStatus.ToString());
        }

        private void UpdateAuditComboBox(List<BasicReferenceModel<int>> auditTemplates)
        {
            auditTemplateComboBox.Items.Clear();

            if (auditTemplates.Any())
            {
                auditTemplateComboBox.Text = "Select audit";
                // The "All audits" entry is not a BasicReferenceModel, so when it is selected the
                // template handler sees a null item and clears both template ids.
                auditTemplateComboBox.Items.Add(new { Name = "All audits", Id = (string)null });

                int? templateId = null;

                var currentWidgetData = (AuditWidgetData)CurrentWidgetData;

                // The stored id is chosen by project count. With exactly one project it is
                // TemplateId. With no selection, an empty list (all projects) or more than one it is
                // LicenceTemplateId, as the change handler stores it.
                if (_selectedProjectIds?.Count == 1 && currentWidgetData.TemplateId != null)
                {
                    // Example: with project ids [7] and TemplateId 42, item 42 is selected, and
                    // the handler writes 42 back to TemplateId under the same one-project rule.
                    templateId = currentWidgetData.TemplateId;
                }
                else if (_selectedProjectIds?.Count != 1)
                {
                    if (currentWidgetData.LicenceTemplateId != null)
                    {
                        templateId = currentWidgetData.LicenceTemplateId;
                    }
                }

                foreach (var auditTemplate in auditTemplates)
                {
                    auditTemplateComboBox.Items.Add(auditTemplate);

                    // Setting SelectedItem raises the template handler, which stores the id again.
                    // If the stored id is not in the list, nothing is selected and the "Select
                    // audit" text stays.
                    if (templateId == auditTemplate.Id)
                    {
                        auditTemplateComboBox.SelectedItem = auditTemplate;
                    }
                }

                //Select "All audits" by default
                if (templateId == null)
                {
                    // Index 0 is the "All audits" entry, so its selection clears both template
                    // ids.
                    auditTemplateComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                auditTemplateComboBox.Text = "No audits available for report";
            }
        }

        private void UpdateAuditsCreatedByCompanyComboBox(List<BasicReferenceModel<int>> companies)
        {
            auditsCreatedByCompanyComboBox.Items.Clear();

            if (companies.Any())
            {
                auditsCreatedByCompanyComboBox.Text = "Select company";
                auditsCreatedByCompanyComboBox.Items.Add(new { Name = "All companies", Id = (string)null });

                var currentWidgetData = (AuditWidgetData)CurrentWidgetData;

                foreach (var company in companies)
                {
                    auditsCreatedByCompanyComboBox.Items.Add(company);

                    // A stored company that is no longer returned matches nothing, and the
                    // fallback below selects "All companies", which sets SubcontractorId to null.
                    if (currentWidgetData.SubcontractorId == company.Id)
                    {
                        auditsCreatedByCompanyComboBox.SelectedItem = company;
                    }
                }

                if (auditsCreatedByCompanyComboBox.SelectedIndex < 0)
                {
                    auditsCreatedByCompanyComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                auditsCreatedByCompanyComboBox.Text = "No companies available for report";
            }
        }

        private void UpdateAuditsCreatedByPersonComboBox(List<BasicReferenceModel<int>> people)
        {
            // Enabled even when the list is empty, so the "No people available" text is shown on
            // an active combo.
            auditsCreatedByPersonComboBox.Enabled = true;
            auditsCreatedByPersonComboBox.Items.Clear();

            if (people?.Any() ?? false)
            {
                auditsCreatedByPersonComboBox.Text = "Select person";
                auditsCreatedByPersonComboBox.Items.Add(new { Name = "All people", Id = (string)null });

                var currentWidgetData = (AuditWidgetData)CurrentWidgetData;

                foreach (var person in people)
                {
                    auditsCreatedByPersonComboBox.Items.Add(person);

                    if (currentWidgetData.PersonId == person.Id)
                    {
                        auditsCreatedByPersonComboBox.SelectedItem = person;
                    }
                }

                // Index 0 is "All people"; selecting it makes the person handler set PersonId to
                // null.
                if (auditsCreatedByPersonComboBox.SelectedIndex < 0)
                {
                    auditsCreatedByPersonComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                auditsCreatedByPersonComboBox.Text = "No people available for report";
            }
        }

        private void UpdateLimitEnabledStatus()
        {
            // The combo is found by the name "Limit" among the custom configuration controls;
            // returns when the widget has no such option.
            var limitComboBox = customConfigurationPanel.Controls.OfType<ComboBox>().FirstOrDefault(x => x.Name == "Limit");

            if (limitComboBox == null)
                return;

            var currentWidgetData = CurrentWidgetData as AuditWidgetData;

            // Enabled only for no project selection, an empty list or more than five projects, and
            // only while projects without audits are excluded. Example: 3 projects gives disabled;
            // 6 projects with the checkbox clear gives enabled.
            limitComboBox.Enabled =
                (_selectedProjectIds == null || _selectedProjectIds.Count == 0 || _selectedProjectIds.Count > 5) &&
                !currentWidgetData.IncludeProjectsWithoutAudits.GetValueOrDefault();
        }

        private async void widgetConfigurationAuditsCreatedByCompanyComboBox_SelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            if (!(sender is ComboBox createdByCompanyComboBox)
                || !(CurrentWidgetData is AuditWidgetData auditWidgetData))
            {
                return;
            }

            // The "All companies" entry and a cleared selection both give a null item, so
            // SubcontractorId becomes null.
            var item = createdByCompanyComboBox.SelectedItem as BasicReferenceModel<int>;
            auditWidgetData.SubcontractorId = item?.Id;

            // Without a positive company id there is no people query; the person list is emptied
            // and shows its prompt again.
            if (item == null || item.Id <= 0)
            {
                this.InvokeIfRequired(() =>
                {
                    auditsCreatedByPersonComboBox.Text = "Select a company to view people";
                    auditsCreatedByPersonComboBox.Items.Clear();
                });
                return;
            }

            try
            {
                this.InvokeIfRequired(() => auditsCreatedByPersonComboBox.Text = "Loading people...");

                // The active document decides whether archived audits are included.
                var documentData = DocumentDataManager.Value.GetActiveDocumentData();

                var request = new GetPeopleWithAuditsListRequest
                {
                    CompanyId = item.Id,
                    KpiType = auditWidgetData.KpiType.Value,
                    ProjectIds = auditWidgetData.ProjectIds,
                    StartDate = auditWidgetData.StartDate,
                    EndDate = auditWidgetData.EndDate,
                    TemplateId = auditWidgetData.TemplateId,
                    LicenceTemplateId = auditWidgetData.LicenceTemplateId,
                    IncludeArchived = documentData.IncludeArchived
                };

                var people = await SyvetiaApiClient.Value.GetPeopleWithAudits(request);
                this.InvokeIfRequired(() => UpdateAuditsCreatedByPersonComboBox(people.ToList()));
            }
            catch (Exception ex)
            {
                // Errors are handed to ErrorEvent directly, without InvokeIfRequired.
                ExceptionManager.Value.ProcessException(ex, new ExceptionActions { AlwaysAction = e => ErrorEvent?.Invoke(this, e) });
            }
        }

        private void widgetConfigurationAuditsCreatedByPersonComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox combo)
                || !(CurrentWidgetData is AuditWidgetData auditWidgetData))
            {
                return;
            }

            var item = combo.SelectedItem as BasicReferenceModel<int>;
            // "All people" is not a BasicReferenceModel, so choosing it stores null.
            auditWidgetData.PersonId = item?.Id;
        }

        private void widgetConfigurationAuditStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox combo)
                || !(combo.SelectedItem is string item))
            {
                return;
            }

            // Parsing ignores case. The items come from enum names, so any selected item parses.
            if (Enum.TryParse(item, true, out AuditStatus result))
            {
                ((AuditWidgetData)CurrentWidgetData).AuditStatus = result;
            }
        }

        private void widgetConfigurationAuditTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox combo)
                || !(CurrentWidgetData is AuditWidgetData auditWidgetData))
            {
                return;
            }

            var item = combo.SelectedItem as BasicReferenceModel<int>;

            // A null item means "All audits" or no selection, so both ids are cleared.
            if (item == null)
            {
                auditWidgetData.TemplateId = null;
                auditWidgetData.LicenceTemplateId = null;
            }
            else if (_selectedProjectIds?.Count == 1)
            {
                // A single project stores the choice as TemplateId and leaves LicenceTemplateId as
                // it was; any other project count stores it as LicenceTemplateId.
                auditWidgetData.TemplateId = item.Id;
            }
            else
            {
                auditWidgetData.LicenceTemplateId = item.Id;
            }
        }

        private void includeProjectsWithoutAuditsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender is CheckBox checkbox)
                || !(CurrentWidgetData is AuditWidgetData auditWidgetData))
            {
                return;
            }

            // Stored as true or null, never false, so "unchecked" and "never set" read the same.
            auditWidgetData.IncludeProjectsWithoutAudits = checkbox.Checked ? (bool?)true : null;

            UpdateLimitProjectsDropdownStatus(!auditWidgetData.IncludeProjectsWithoutAudits.GetValueOrDefault());
        }

        private void UpdateLimitProjectsDropdownStatus(bool enabled)
        {
            var limitComboBox = customConfigurationPanel.Controls.OfType<ComboBox>().FirstOrDefault(x => x.Name == "Limit");

            if (limitComboBox == null)
                return;

            if (!enabled)
            {
                // Disabling also resets the Limit to the option whose Value is null; First throws
                // InvalidOperationException if the combo has no such item.
                limitComboBox.SelectedItem = limitComboBox.Items.OfType<CustomConfigurationOptionItem>().First(x => x.Value == null);
                limitComboBox.Enabled = false;
            }
            else
            {
                // Re-enabling ignores the project count rule in UpdateLimitEnabledStatus; that
                // rule is applied again on the next project-dependent setup.
                limitComboBox.Enabled = true;
            }
        }
    }
}
