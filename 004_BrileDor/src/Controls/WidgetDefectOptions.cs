/*
 * Lets the user set a defect widget's filters (status, timeliness and assigned company), plus any
 * custom options the widget defines. Show reads the widget's stored DefectWidgetData to preselect
 * each combo box, and the SelectedIndexChanged handlers write the user's choices back into that
 * same object. For widget types other than DefectsAll and DefectsOpen, the company list is fetched
 * from the API for the selected projects. It is fetched again when the project selection or
 * project data changes while the control is visible. LicenceDataChanged has to run before a
 * company list is built for the "excluding" entry to appear, and API failures reach the host
 * through ErrorEvent.
 */
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models.Defects;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Models;
using BrileDor.Infrastructure;
using BrileDor.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.Utilities;

namespace BrileDor.Controls
{
	public class WidgetDefectOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
	{
		/// <summary>
		/// Resolved when Value is first read; it supplies the active document's data, whose
		/// IncludeArchived flag goes into each company request.
		/// </summary>
		private readonly Lazy<IDocumentDataManager> DocumentDataManager = ServiceLocator.ResolveLazily<IDocumentDataManager>();

		/// <summary>
		/// Set by ProjectSelectionChanged and sent as is in each company request, so it is null
		/// until a selection has arrived.
		/// </summary>
		private List<int> _selectedProjectIds;
		/// <summary>
		/// Set by LicenceDataChanged; while it is null, the company list gets no licence-company
		/// exclusion entry.
		/// </summary>
		private BasicReferenceModel<int> _licenceCompany;
		// Numbers the company requests, so that only the latest one fills the list.
		private int _companiesRequestNumber;

		private TableLayoutPanel defectOptionsLayoutTable;
		private ComboBox defectAssignedToCompanyComboBox;
		private Label statusLabel;
		private ComboBox defectStatusComboBox;
		private Label timelinessLabel;
		private ComboBox defectTimelinessComboBox;
		private TableLayoutPanel defectCustomOptionsContainer;
		private Label defectAssignedToCompanyLabel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor to set up UI elements.
		/// </summary>
		public WidgetDefectOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raised through InvokeIfRequired after ExceptionManager has processed a failure while
		/// loading companies.
		/// </summary>
		public event EventHandler<Exception> ErrorEvent;

		/// <summary>
		/// Show the UI elements for this control including any custom configuration options the widget may have.
		/// </summary>
		/// <param name="widgetModel"></param>
		/// <param name="currentWidgetData"></param>
		public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
		{
			CurrentWidgetData = currentWidgetData;
			
			// DefectsAll and DefectsOpen get only the default company entries; every other defect
			// widget type loads its companies from the API.
			if (CurrentWidgetData.WidgetTypeId == WidgetConfigurationTypes.DefectsAll
				|| CurrentWidgetData.WidgetTypeId == WidgetConfigurationTypes.DefectsOpen)
			{
				AddDefaultOptionsForDefectAssignedComboBox();
			}
			else
			{
				GetDefectFiltersAsync();
			}

			UpdateDefectStatusComboBox();
			UpdateDefectTimelinessComboBox();

			SetupCustomConfigurationOptions<DefectWidgetData>(defectCustomOptionsContainer, widgetModel.CustomConfigurationOptions);

			Visible = true;
		}

		/// <summary>
		/// Reset the UI elements in this control.
		/// </summary>
		public void Reset()
		{
			// Empties the combo boxes and restores their placeholder text and enabled state, so
			// the next Show starts from a blank form; Show then disables whatever the widget type
			// requires.
			Visible = false;
			defectStatusComboBox.Items.Clear();
			defectStatusComboBox.Text = "Select status";
			defectStatusComboBox.Enabled = true;
			defectTimelinessComboBox.Items.Clear();
			defectTimelinessComboBox.Text = "Select status";
			defectTimelinessComboBox.Enabled = true;
			defectAssignedToCompanyComboBox.Items.Clear();
			defectAssignedToCompanyComboBox.Text = "Select company";
			defectAssignedToCompanyLabel.Enabled = true;
			defectAssignedToCompanyComboBox.Enabled = true;
			defectCustomOptionsContainer.Visible = false;
		}

		/// <summary>
		/// Project selection has been changed, any data in this control need to be updated.
		/// </summary>
		/// <param name="selection"></param>
		/// <returns></returns>
		public async Task ProjectSelectionChanged(ProjectSelectionData selection)
		{
			// The ids are kept even while the control is hidden, so the next Show uses them; the
			// API is only called when visible and for types that list companies.
			_selectedProjectIds = selection.ProjectIds;

			if (Visible && CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsAll 
			             && CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpen)
			{
				await GetDefectFiltersAsync();
			}
		}

		/// <summary>
		/// Project data has been changed and the filters need to be updated.
		/// </summary>
		/// <param name="projects"></param>
		/// <returns></returns>
		public async Task ProjectDataChanged(List<BasicReferenceModel<int>> projects)
		{
			if (Visible && CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsAll && CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpen)
			{
				await GetDefectFiltersAsync();
			}
		}

		public void LicenceDataChanged(LicenceData licenceData) => _licenceCompany = licenceData.LicenceCompany;

		/// <summary>
		/// Call the API to get companies to populate the company dropdown.
		/// </summary>
		/// <returns></returns>
		private async Task GetDefectFiltersAsync()
		{
			// Clears the list and shows a loading text before the request starts, so the previous
			// projects' companies are not offered while waiting.
			this.InvokeIfRequired(() =>
			{
				defectAssignedToCompanyComboBox.Items.Clear();
				defectAssignedToCompanyComboBox.Text = "Loading companies...";
			});

			var documentData = DocumentDataManager.Value.GetActiveDocumentData();
			// For example, two quick selection changes make requests 1 and 2; if request 1 returns
			// after request 2 began, 1 no longer equals the counter and its result is dropped.
			var requestNumber = ++_companiesRequestNumber;
			
			try
			{
				var companies = await SyvetiaApiClient.Value.GetCompaniesWithDefects(new GetCompaniesWithDefectsListRequest
				{
					ProjectIds = _selectedProjectIds, 
					IncludeArchived = documentData.IncludeArchived
				});
				if (requestNumber != _companiesRequestNumber) return;
				
				this.InvokeIfRequired(() => UpdateDefectAssignedToCompanyComboBox(companies.ToList()));
			}
			catch (Exception exception)
			{
				// Only AlwaysAction is given, so every processed failure is passed on through
				// ErrorEvent.
				ExceptionManager.Value.ProcessException(exception, new ExceptionActions
				{
					AlwaysAction = e => this.InvokeIfRequired(() =>
					{
						ErrorEvent?.Invoke(this, e);
					})
				});
			}
		}

		/// <summary>
		/// Populate the defect status combo box.
		/// </summary>
		private void UpdateDefectStatusComboBox()
		{
			defectStatusComboBox.Items.Clear();
			
			// The two KPI widgets have no status filter; the combo box is left empty and disabled.
			if (CurrentWidgetData.WidgetTypeId == WidgetConfigurationTypes.DefectOverdueKPI 
			    || CurrentWidgetData.WidgetTypeId == WidgetConfigurationTypes.DefectRejectionRatioKPI)
			{
				defectStatusComboBox.Enabled = false;
			}
			else
			{
				// With no stored status, DefectsOpen and DefectsOpenTable default to All, while
				// every other type defaults to Open.
				var defaultStatus = CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpen 
				                    && CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpenTable 
					? DefectCurrentStatus.Open 
					: DefectCurrentStatus.All;

				var currentData = (DefectWidgetData)CurrentWidgetData;

				foreach (DefectCurrentStatus status in Enum.GetValues(typeof(DefectCurrentStatus)))
				{
					BasicReferenceModel<int> statusModel = new BasicReferenceModel<int>
					{
						Id = (int) status,
						Name = status.GetDescription()
					};
					
					defectStatusComboBox.Items.Add(statusModel);

					// A stored status selects its own entry; a null status selects the type's
					// default.
					if (currentData.Status == status || (currentData.Status is null && status.Equals(defaultStatus)))
					{
						defectStatusComboBox.SelectedItem = statusModel;
					}
				}
			}
		}

		/// <summary>
		/// Populate the overdue combo box.
		/// </summary>
		private void UpdateDefectTimelinessComboBox()
		{
			var currentData = (DefectWidgetData)CurrentWidgetData;
			// A missing timeliness value becomes the enum's zero value, so the combo box still
			// preselects an entry.
			var currentValue = currentData.Timeliness.GetValueOrDefault();

			UpdateEnumComboBox(defectTimelinessComboBox, currentValue);

			// Disables the box for DefectsAll, DefectsOpen, DefectsOpenTable and DefectOverdueKPI;
			// for any other type it keeps the enabled state that Reset set.
			if (!(CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsAll &&
			    CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpen &&
			    CurrentWidgetData.WidgetTypeId != WidgetConfigurationTypes.DefectsOpenTable) ||
			    CurrentWidgetData.WidgetTypeId == WidgetConfigurationTypes.DefectOverdueKPI)
			{
				defectTimelinessComboBox.Enabled = false;
			}
		}

		/// <summary>
		/// Update the drop down of companies with the companies provided.
		/// </summary>
		/// <param name="companies"></param>
		private void UpdateDefectAssignedToCompanyComboBox(ICollection<BasicReferenceModel<int>> companies)
		{
			defectAssignedToCompanyComboBox.Items.Clear();
			// The default entries are added first, so index 0 is always "All companies".
			AddDefaultOptionsForDefectAssignedComboBox();

			var currentData = (DefectWidgetData)CurrentWidgetData;

			if (companies.Any())
			{
				foreach (var company in companies)
				{
					defectAssignedToCompanyComboBox.Items.Add(company);

					// Selects the company whose id matches the stored AssignedToCompanyId.
					if (currentData.AssignedToCompanyId == company.Id)
					{
						defectAssignedToCompanyComboBox.SelectedItem = company;
					}
				}
			}
			else
			{
				defectAssignedToCompanyComboBox.Text = "No companies available for report";
			}

			// When nothing matched (no stored company and no exclusion), the box falls back to
			// "All companies".
			if (defectAssignedToCompanyComboBox.SelectedIndex < 0)
			{
				defectAssignedToCompanyComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Sets up the default config for the defect assigned to company filter
		/// </summary>
		private void AddDefaultOptionsForDefectAssignedComboBox()
		{
			defectAssignedToCompanyComboBox.Text = "Select company";
			// An anonymous item with a null Id; the handler sees it as neither the exclusion entry
			// nor a company, so choosing it clears both fields.
			defectAssignedToCompanyComboBox.Items.Add(new { Name = "All companies", Id = (string)null });
			
			if (_licenceCompany != null)
			{
				var currentData = (DefectWidgetData)CurrentWidgetData;
				// Uses a string Id so that the handler can tell this entry apart from the
				// int-keyed company models.
				var allCompaniesExceptLicenceCompany = new BasicReferenceModel<string>
				{
					Name = "All companies excluding " + _licenceCompany.Name, Id = "ExcludeLicenceCompany"
				};

				defectAssignedToCompanyComboBox.Items.Add(allCompaniesExceptLicenceCompany);

				// ExcludeLicenceCompany is compared with true, so both null and false leave this
				// entry unselected.
				if (currentData.ExcludeLicenceCompany == true)
				{
					defectAssignedToCompanyComboBox.SelectedItem = allCompaniesExceptLicenceCompany;
				}
			}
		}

		/// <summary>
		/// Update an enum based combo box.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="comboBox"></param>
		/// <param name="selectedValue"></param>
		private static void UpdateEnumComboBox<T>(ComboBox comboBox, T selectedValue) where T : struct
		{
			comboBox.Items.Clear();
			foreach (T value in Enum.GetValues(typeof(T)))
			{
				// Items are the enum names as strings, which the timeliness handler parses back
				// into values.
				comboBox.Items.Add(value.ToString());
			}
			
			// FindStringExact returns -1 when no name matches, which leaves nothing selected.
			comboBox.SelectedIndex = comboBox.FindStringExact(selectedValue.ToString());
		}

		/// <summary>
		/// Parse an Enum value for outputting in the report configuration.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="selectedValue"></param>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException"></exception>
		private static T ParseSelectedEnumValue<T>(string selectedValue, string propertyName) where T : struct
		{
			// Parsing ignores case, so "overdue" and "Overdue" give the same value.
			if (Enum.TryParse<T>(selectedValue, true, out var value))
			{
				return value;
			}

			throw new InvalidOperationException("Unable to parse selected value for " + propertyName);
		}

		/// <summary>
		/// defect status combo box has changed, update the config for the current widget.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefectStatusComboBoxOnSelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns without change when the data is not DefectWidgetData or the selected item is
			// not a status model, such as while the box is empty.
			if (!(CurrentWidgetData is DefectWidgetData currentData) || !(sender is ComboBox comboBox) ||
			    !(comboBox.SelectedItem is BasicReferenceModel<int> currentStatus))
			{
				return;
			}

			var status = (DefectCurrentStatus)currentStatus.Id;
			// All is stored as null, which means that no status filter is applied.
			currentData.Status = status == DefectCurrentStatus.All ? null : (DefectCurrentStatus?)status;
		}

		/// <summary>
		/// defect overdue combo box has changed, update the config for the current widget.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefectTimelinessComboBoxOnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!(CurrentWidgetData is DefectWidgetData currentData) || !(sender is ComboBox comboBox) ||
			    !(comboBox.SelectedItem is string selectedValue))
			{
				return;
			}

			// The string comes from UpdateEnumComboBox, so it normally parses; any other text
			// throws InvalidOperationException.
			currentData.Timeliness = ParseSelectedEnumValue<DefectTimelinessEnum>(selectedValue, (nameof(currentData.Timeliness)));
		}

		/// <summary>
		/// defect assigned to combo box has changed, update the config for the current widget.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DefectAssignedToCompanyComboBoxOnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!(CurrentWidgetData is DefectWidgetData currentData) || !(sender is ComboBox comboBox))
			{
				return;
			}

			var allCompaniesExceptLicenceCompany = comboBox.SelectedItem as BasicReferenceModel<string>;
			
			// Both fields are set on every change: the exclusion entry gives true and a null id, a
			// company gives false and its id, and "All companies" gives false and null.
			currentData.ExcludeLicenceCompany = (allCompaniesExceptLicenceCompany?.Id != null 
			                                    && allCompaniesExceptLicenceCompany?.Id == "ExcludeLicenceCompany");
			currentData.AssignedToCompanyId = (comboBox.SelectedItem as BasicReferenceModel<int>)?.Id;
		}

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

		/// <summary>
		/// Builds a six-row table of label and combo pairs for status, timeliness and company, with
		/// a hidden custom-options container below it. The container is added before the table so
		/// the table docks above it.
		/// </summary>
		private void InitializeComponent()
		{
			defectOptionsLayoutTable = new TableLayoutPanel();
			statusLabel = new Label();
			defectStatusComboBox = new ComboBox();
			timelinessLabel = new Label();
			defectTimelinessComboBox = new ComboBox();
			defectAssignedToCompanyLabel = new Label();
			defectAssignedToCompanyComboBox = new ComboBox();
			defectCustomOptionsContainer = new TableLayoutPanel();
			defectOptionsLayoutTable.SuspendLayout();
			SuspendLayout();
			// 
			// defectOptionsLayoutTable
			// 
			defectOptionsLayoutTable.AutoSize = true;
			defectOptionsLayoutTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			defectOptionsLayoutTable.ColumnCount = 1;
			defectOptionsLayoutTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			defectOptionsLayoutTable.Controls.Add(statusLabel, 0, 0);
			defectOptionsLayoutTable.Controls.Add(defectStatusComboBox, 0, 1);
			defectOptionsLayoutTable.Controls.Add(timelinessLabel, 0, 2);
			defectOptionsLayoutTable.Controls.Add(defectTimelinessComboBox, 0, 3);
			defectOptionsLayoutTable.Controls.Add(defectAssignedToCompanyLabel, 0, 4);
			defectOptionsLayoutTable.Controls.Add(defectAssignedToCompanyComboBox, 0, 5);
			defectOptionsLayoutTable.Dock = DockStyle.Top;
			defectOptionsLayoutTable.Location = new Point(0, 0);
			defectOptionsLayoutTable.Margin = new Padding(0);
			defectOptionsLayoutTable.Name = "defectOptionsLayoutTable";
			defectOptionsLayoutTable.RowCount = 6;
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.RowStyles.Add(new RowStyle());
			defectOptionsLayoutTable.Size = new Size(300, 132);
			defectOptionsLayoutTable.TabIndex = 7;
			// 
			// statusLabel
			// 
			statusLabel.AutoSize = true;
			statusLabel.Dock = DockStyle.Fill;
			statusLabel.Location = new Point(0, 10);
			statusLabel.Margin = new Padding(0, 10, 0, 0);
			statusLabel.Name = "statusLabel";
			statusLabel.Size = new Size(300, 13);
			statusLabel.TabIndex = 7;
			statusLabel.Text = "Choose to filter by Status";
			// 
			// defectStatusComboBox
			// 
			defectStatusComboBox.DisplayMember = "Name";
			defectStatusComboBox.Dock = DockStyle.Fill;
			defectStatusComboBox.FormattingEnabled = true;
			defectStatusComboBox.Location = new Point(0, 23);
			defectStatusComboBox.Margin = new Padding(0);
			defectStatusComboBox.Name = "defectStatusComboBox";
			defectStatusComboBox.Size = new Size(300, 21);
			defectStatusComboBox.TabIndex = 8;
			defectStatusComboBox.Text = "Select status";
			defectStatusComboBox.ValueMember = "Id";
			defectStatusComboBox.SelectedIndexChanged += DefectStatusComboBoxOnSelectedIndexChanged;
			// 
			// timelinessLabel
			// 
			timelinessLabel.AutoSize = true;
			timelinessLabel.Dock = DockStyle.Fill;
			timelinessLabel.Location = new Point(0, 54);
			timelinessLabel.Margin = new Padding(0, 10, 0, 0);
			timelinessLabel.Name = "timelinessLabel";
			timelinessLabel.Size = new Size(300, 13);
			timelinessLabel.TabIndex = 10;
			timelinessLabel.Text = "Choose to filter by Overdue or On Time";
			// 
			// defectTimelinessComboBox
			// 
			defectTimelinessComboBox.DisplayMember = "Name";
			defectTimelinessComboBox.Dock = DockStyle.Fill;
			defectTimelinessComboBox.FormattingEnabled = true;
			defectTimelinessComboBox.Location = new Point(0, 67);
			defectTimelinessComboBox.Margin = new Padding(0);
			defectTimelinessComboBox.Name = "defectTimelinessComboBox";
			defectTimelinessComboBox.Size = new Size(300, 21);
			defectTimelinessComboBox.TabIndex = 9;
			defectTimelinessComboBox.Text = "Select status";
			defectTimelinessComboBox.ValueMember = "Id";
			defectTimelinessComboBox.SelectedIndexChanged += DefectTimelinessComboBoxOnSelectedIndexChanged;
			// 
			// defectAssignedToCompanyLabel
			// 
			defectAssignedToCompanyLabel.AutoSize = true;
			defectAssignedToCompanyLabel.Dock = DockStyle.Fill;
			defectAssignedToCompanyLabel.Location = new Point(0, 98);
			defectAssignedToCompanyLabel.Margin = new Padding(0, 10, 0, 0);
			defectAssignedToCompanyLabel.Name = "defectAssignedToCompanyLabel";
			defectAssignedToCompanyLabel.Size = new Size(300, 13);
			defectAssignedToCompanyLabel.TabIndex = 12;
			defectAssignedToCompanyLabel.Text = "Choose to filter by Company Assigned To";
			// 
			// defectAssignedToCompanyComboBox
			// 
			defectAssignedToCompanyComboBox.DisplayMember = "Name";
			defectAssignedToCompanyComboBox.Dock = DockStyle.Fill;
			defectAssignedToCompanyComboBox.FormattingEnabled = true;
			defectAssignedToCompanyComboBox.Location = new Point(0, 111);
			defectAssignedToCompanyComboBox.Margin = new Padding(0);
			defectAssignedToCompanyComboBox.Name = "defectAssignedToCompanyComboBox";
			defectAssignedToCompanyComboBox.Size = new Size(300, 21);
			defectAssignedToCompanyComboBox.TabIndex = 2;
			defectAssignedToCompanyComboBox.Text = "Select company";
			defectAssignedToCompanyComboBox.ValueMember = "Id";
			defectAssignedToCompanyComboBox.SelectedIndexChanged += DefectAssignedToCompanyComboBoxOnSelectedIndexChanged;
			// 
			// defectCustomOptionsContainer
			// 
			defectCustomOptionsContainer.AutoSize = true;
			defectCustomOptionsContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			defectCustomOptionsContainer.ColumnCount = 1;
			defectCustomOptionsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			defectCustomOptionsContainer.Dock = DockStyle.Top;
			defectCustomOptionsContainer.Location = new Point(0, 132);
			defectCustomOptionsContainer.Margin = new Padding(0);
			defectCustomOptionsContainer.Name = "defectCustomOptionsContainer";
			defectCustomOptionsContainer.RowCount = 2;
			defectCustomOptionsContainer.RowStyles.Add(new RowStyle());
			defectCustomOptionsContainer.RowStyles.Add(new RowStyle());
			defectCustomOptionsContainer.Size = new Size(300, 0);
			defectCustomOptionsContainer.TabIndex = 8;
			defectCustomOptionsContainer.Visible = false;
			// 
			// WidgetDefectOptions
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(defectCustomOptionsContainer);
			Controls.Add(defectOptionsLayoutTable);
			Margin = new Padding(0);
			MinimumSize = new Size(300, 0);
			Name = "WidgetDefectOptions";
			Size = new Size(300, 132);
			defectOptionsLayoutTable.ResumeLayout(false);
			defectOptionsLayoutTable.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
