/*
 * Edits the filter settings of a risk-and-opportunity widget: its type, its accepted status and a
 * limit on the number of results. Show stores the widget data, then refills the three combo boxes.
 * Each box preselects the item that matches the stored value, or falls back to a default. Every
 * selection change fires a handler that writes the choice back into the same CurrentWidgetData
 * object, so the data is rewritten as the boxes are filled. Reset hides the control and empties
 * the boxes before the next Show.
 */
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Models;
using Syvetia.Office.Common;
using Syvetia.Office.Common.API;
using BrileDor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrileDor.Controls
{
    public partial class WidgetRiskAndOpportunityOptions : BaseControlWithCustomConfiguration, ICategoryConfigurationPanel
    {
        public WidgetRiskAndOpportunityOptions()
        {
            InitializeComponent();
        }

        public event EventHandler<Exception> ErrorEvent;

        /// <summary>
        /// The returned task is already completed, so a caller that awaits it continues at once,
        /// and the selection is ignored.
        /// </summary>
        public System.Threading.Tasks.Task ProjectSelectionChanged(ProjectSelectionData selection)
        {
            // This widget does not require data from the project to be selected.
            return System.Threading.Tasks.Task.FromResult(false);
        }

        /// <summary>
        /// CurrentWidgetData must be assigned before the three update calls, because filling the
        /// boxes triggers the selection handlers, which cast it and write to it; widgetModel is not
        /// used.
        /// </summary>
        public void Show(WidgetModel widgetModel, IWidgetData currentWidgetData)
        {
            CurrentWidgetData = currentWidgetData;

            UpdateTypeComboBox();
            UpdateStatusComboBox();
            UpdateLimitComboBox();

            this.Visible = true;
        }

        /// <summary>
        /// Hides the control, then empties each box and puts back the same placeholder text the
        /// designer sets.
        /// </summary>
        public void Reset()
        {
            this.Visible = false;
            widgetRiskAndOpportunityTypeComboBox.Items.Clear();
            widgetRiskAndOpportunityTypeComboBox.Text = "Select type";
            statusComboBox.Items.Clear();
            statusComboBox.Text = "Select status";
            limitComboBox.Items.Clear();
            limitComboBox.Text = "Select limit";
        }

        /// <summary>
        /// Lists "All" and then every RiskOrOpportunityType value in order of its numeric value,
        /// using the value's name as the text and its number as the Id.
        /// </summary>
        private void UpdateTypeComboBox()
        {
            this.widgetRiskAndOpportunityTypeComboBox.Items.Clear();
            // Create empty value for clearing the field to set as default.
            this.widgetRiskAndOpportunityTypeComboBox.Items.Add(new BasicReferenceModel<string> { Name = "All" });


            // Throws InvalidCastException if CurrentWidgetData is any other IWidgetData type; the
            // status and limit fills make the same cast.
            var riskAndOpportunityWidgetData = (RiskAndOpportunityWidgetData)CurrentWidgetData;

            foreach (RiskOrOpportunityType value in Enum.GetValues(typeof(RiskOrOpportunityType)))
            {
                var model = new BasicReferenceModel<int>
                {
                    Name = $"{value}",
                    Id = (int)value
                };

                this.widgetRiskAndOpportunityTypeComboBox.Items.Add(model);

                // Setting SelectedItem fires the change handler, which writes the same type back.
                if (riskAndOpportunityWidgetData.Type == value)
                {
                    this.widgetRiskAndOpportunityTypeComboBox.SelectedItem = model;
                }
            }

            // Reached when the stored Type is null or matches no listed value; index 0 is "All",
            // so the handler then stores null.
            if (widgetRiskAndOpportunityTypeComboBox.SelectedIndex < 0)
            {
                // if nothing was selected, select the first value. 
                widgetRiskAndOpportunityTypeComboBox.SelectedIndex = 0;
            }
        }

        private void UpdateStatusComboBox()
        {
            this.statusComboBox.Items.Clear();

            var riskAndOpportunityWidgetData = (RiskAndOpportunityWidgetData)CurrentWidgetData;

            // Create empty value for clearing the field to set as default.
            var allOption = new BasicReferenceModel<int>
            {
                Name = "All",
                Id = (int)RiskAcceptedStatus.Null
            };
            this.statusComboBox.Items.Add(allOption);

            // The three checks are independent, and the stored value can equal at most one of
            // them.
            if (riskAndOpportunityWidgetData.Status == RiskAcceptedStatus.Null)
            {
                statusComboBox.SelectedItem = allOption;
            }

            var openOption = new BasicReferenceModel<int>
            {
                Name = "Open",
                Id = (int)RiskAcceptedStatus.Open
            };
            this.statusComboBox.Items.Add(openOption);

            if (riskAndOpportunityWidgetData.Status == RiskAcceptedStatus.Open)
            {
                statusComboBox.SelectedItem = openOption;
            }

            var closedOption = new BasicReferenceModel<int>
            {
                Name = "Closed Out",
                Id = (int)RiskAcceptedStatus.ClosedOut
            };
            this.statusComboBox.Items.Add(closedOption);

            if (riskAndOpportunityWidgetData.Status == RiskAcceptedStatus.ClosedOut)
            {
                statusComboBox.SelectedItem = closedOption;
            }

            // Reached when Status is null rather than RiskAcceptedStatus.Null; for example, a
            // stored null selects index 1, "Open", and the handler then stores
            // RiskAcceptedStatus.Open.
            if (statusComboBox.SelectedIndex < 0)
            {
                // Default risk status to "Open"
                statusComboBox.SelectedIndex = 1;
            }
        }

        private void UpdateLimitComboBox()
        {
            this.limitComboBox.Items.Clear();
            var riskAndOpportunityWidgetData = (RiskAndOpportunityWidgetData)CurrentWidgetData;


            // A null Id means no limit; 5 and 10 are the number of top results to keep.
            var options = new List<(string Name, int? Id)>
            {
                ("All", null),
                ("Top 5 (by value)", 5),
                ("Top 10 (by value)", 10)
            };

            foreach (var op in options)
            {
                var model = new BasicReferenceModel<int?>
                {
                    Name = op.Name,
                    Id = op.Id
                };

                limitComboBox.Items.Add(model);

                // This is a nullable comparison, so a stored null equals the null Id of "All" and
                // preselects it.
                if (riskAndOpportunityWidgetData.Limit == op.Id)
                {
                    limitComboBox.SelectedItem = model;
                }
            }

            // A stored limit such as 7 matches no option, so "All" is selected and the handler
            // overwrites Limit with null.
            if (limitComboBox.SelectedIndex < 0)
            {
                // if nothing was selected, select the first value. 
                this.limitComboBox.SelectedIndex = 0;
            }
        }

        private void widgetRiskAndOpportunityTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            var riskAndOpportunityWidgetData = (RiskAndOpportunityWidgetData)CurrentWidgetData;
            // The "All" entry is a BasicReferenceModel<string>, so this as-cast gives null for it
            // and Type is cleared; the enum entries map back through their Id.
            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<int>;
            riskAndOpportunityWidgetData.Type = selectedItem != null ? (RiskOrOpportunityType?)selectedItem.Id : null;
        }

        private void limitComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            // Limit is read straight from CurrentWidgetData, so this handler needs no cast, unlike
            // the other two.
            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<int?>;
            CurrentWidgetData.Limit = selectedItem?.Id;
        }

        private void statusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            // Every status entry is a BasicReferenceModel<int>, so this is null only when nothing
            // is selected.
            var selectedItem = comboBox.SelectedItem as BasicReferenceModel<int>;
            var selectedStatus = selectedItem != null ? (RiskAcceptedStatus?)selectedItem.Id : null;

            var riskAndOpportunityWidgetData = (RiskAndOpportunityWidgetData)CurrentWidgetData;
            // "All" is stored as RiskAcceptedStatus.Null, so reopening shows it again; only an empty
            // selection is stored as null.
            riskAndOpportunityWidgetData.Status = selectedStatus;
        }
    }
}
