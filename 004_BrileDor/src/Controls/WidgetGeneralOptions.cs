/*
 * Shows the general options for a widget and, for widget type id 114 only, lets the user pick a
 * dashboard summary. Show stores the widget data, toggles the summary panel and fills the custom
 * configuration panel; for type 114 the summary list is fetched asynchronously and loaded into the
 * combo box on the control's thread. Picking a summary writes its dashboard and widget ids back
 * into the shared CurrentWidgetData, which Reset leaves untouched while hiding everything.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API.Models.General;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Extensions;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Models;
using BrileDor.Models;

namespace BrileDor.Controls
{
  /// <summary>
  /// The widget configuration control for general widgets, it extends the <see cref="BaseControlWithCustomConfiguration"/>.
  /// </summary>
  public partial class WidgetGeneralOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
  {
    #region constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public WidgetGeneralOptions()
    {
      this.InitializeComponent();
    }

    #endregion constructors

    #region events

    /// <inheritdoc/>
    public event EventHandler<Exception> ErrorEvent;

    #endregion events

    #region public & virtual methods

    /// <summary>
    /// Shows the option for a provided widget.
    /// </summary>
    /// <param name="widgetModel">The <see cref="WidgetModel"/> of widget to display the options for.</param>
    /// <param name="currentWidgetData">The <see cref="IWidgetData"/> of the widget to display the options for.</param>
    public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
    {
      this.CurrentWidgetData = currentWidgetData;
      // Throws InvalidCastException if the data is not a GeneralWidgetData.
      GeneralWidgetData widgetData = (GeneralWidgetData)currentWidgetData;
      this.UpdateDashboardSummaryOptions(widgetData);
      this.SetupCustomConfigurationOptions<GeneralWidgetData>(this.customConfigurationPanel, widgetModel.CustomConfigurationOptions);
      this.Visible = true;
    }

    private void UpdateDashboardSummaryOptions(GeneralWidgetData widgetData)
    {
      if (widgetData.WidgetTypeId == 114)
      {
        // Not awaited, so the panel becomes visible while the combo box still shows the loading
        // text.
        this.GetDashboardSummaryData();
        dashboardSummaryOptionsPanel.Visible = true;
      }
      else
      {
        dashboardSummaryOptionsPanel.Visible = false;
      }
    }

    /// <summary>
    /// Resets the widget, it clears all the settings and hides the widget.
    /// </summary>
    public void Reset()
    {
      this.Visible = false;
      this.dashboardSummaryOptionsPanel.Visible = false;
      this.customConfigurationPanel.Visible = false;
    }

    /// <inheritdoc/>
    public async Task LicenceDataChanged(LicenceData licenceData)
    {
    }

    /// <inheritdoc/>
    public Task ProjectDataChanged(System.Collections.Generic.List<Syvetia.Office.Common.API.BasicReferenceModel<int>> projects)
    {
      return Task.FromResult(false);
    }

    /// <inheritdoc/>
    public Task ProjectSelectionChanged(ProjectSelectionData selection)
    {
      return Task.FromResult(false);
    }

    private async Task GetDashboardSummaryData()
    {
      this.InvokeIfRequired(() =>
      {
        this.dashboardSummaryComboBox.Items.Clear();
        this.dashboardSummaryComboBox.Text = "Loading summaries...";
      });

      try
      {
        // ConfigureAwait(false) lets the rest of the method resume off the UI thread, which is why
        // both the combo update and the error event go through InvokeIfRequired.
        var summaries = await SyvetiaApiClient.Value.GetDashboardSummaries()
          .ConfigureAwait(false);
        this.InvokeIfRequired(() => this.UpdateDashboardSummaryComboBox(summaries));
      }
      catch (Exception ex)
      {
        // Failures are not rethrown; they go to the exception manager, and the action given as
        // AlwaysAction raises ErrorEvent on the control's thread.
        var exceptionActions = new ExceptionActions()
        {
          AlwaysAction = e => this.InvokeIfRequired(() =>
          {
            this.ErrorEvent?.Invoke(this, e);
          })
        };
        ExceptionManager.Value.ProcessException(ex, exceptionActions);
      }
    }

    private void UpdateDashboardSummaryComboBox(System.Collections.Generic.List<DashboardSummaryWidgetModel> summaries)
    {
      // Clearing the items makes SelectedItem null, so the change handler returns without touching
      // the stored ids.
      this.dashboardSummaryComboBox.Items.Clear();
      if (summaries.Any())
      {
        var widgetData = (GeneralWidgetData)this.CurrentWidgetData;

        this.dashboardSummaryComboBox.Text = "Select summary";
        foreach (var summary in summaries)
        {
          this.dashboardSummaryComboBox.Items.Add(summary);
          // Both ids must match; stored dashboard 7 and widget 3 select only a summary with
          // DashboardId 7 and WidgetId 3. If several match, the last one stays selected.
          if (widgetData.DashboardSummaryDashboardId == summary.DashboardId && widgetData.DashboardSummaryWidgetId == summary.WidgetId)
          {
            this.dashboardSummaryComboBox.SelectedItem = summary;
          }
        }

        // A single summary is selected automatically when nothing matched, and the change handler
        // then stores its ids in the widget data.
        if (summaries.Count == 1 && this.dashboardSummaryComboBox.SelectedIndex < 0)
        {
          this.dashboardSummaryComboBox.SelectedIndex = 0;
        }
      }
      else
      {
        this.dashboardSummaryComboBox.Text = "No summaries available for report";
      }
    }

    private void dashboardSummaryComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      var selectedSummary = default(DashboardSummaryWidgetModel);
      // Returns early when the widget data is not general, the sender is not a ComboBox, or
      // nothing valid is selected.
      if (this.CurrentWidgetData is not GeneralWidgetData dashboardSummaryWidgetData ||
        sender is not ComboBox dashboardSummaryComboBox ||
        (selectedSummary = dashboardSummaryComboBox.SelectedItem as DashboardSummaryWidgetModel) == null)
      {
        return;
      }

      dashboardSummaryWidgetData.DashboardSummaryDashboardId = selectedSummary.DashboardId;
      dashboardSummaryWidgetData.DashboardSummaryWidgetId = selectedSummary.WidgetId;
    }

    #endregion public & virtual methods

  }
}
