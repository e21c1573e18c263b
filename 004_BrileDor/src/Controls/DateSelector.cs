/*
 * Lets the user pick a date range, either as a named quick option or as a custom From/To pair, and
 * reports each user change through DatesChanged. Set and Reset load values through Fill, which
 * raises _setting so that the control events its own assignments trigger are ignored. A later user
 * edit goes through OnSelectionChanged, which recomputes quick-option dates or reloads the
 * report's dates, refreshes which inputs are enabled, and then raises the event. Widget mode shows
 * the check box; while it is ticked, the stored DocumentData supplies the dates shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Utilities;

namespace BrileDor.Controls
{
    /// <summary>
    /// Picks a date range: a quick option (this week, last month, ...) or a custom From/To range.
    /// For a widget it also offers to use the report's dates instead.
    /// </summary>
    public class DateSelector : UserControl
    {
        /// <summary>
        /// The combo box items are these key/value pairs, shown by their Value; Fill turns a type
        /// into an index through Keys, which enumerates in the same order, so index and item match.
        /// </summary>
        private static readonly Dictionary<DateSelectionType, string> QuickOptionNames = new Dictionary<DateSelectionType, string>
        {
            { DateSelectionType.AllTime, "All Time" },
            { DateSelectionType.ThisWeek, "This Week" },
            { DateSelectionType.LastWeek, "Last Week" },
            { DateSelectionType.ThisMonth, "This Month" },
            { DateSelectionType.LastMonth, "Last Month" },
            { DateSelectionType.MonthBeforeLast, "Month Before Last" },
            { DateSelectionType.NextMonth, "Next Month" },
            { DateSelectionType.ThisYear, "This Year" },
            { DateSelectionType.LastYear, "Last Year" },
            { DateSelectionType.Custom, "Custom" }
        };

        private readonly CheckBox useReportDatesCheckBox;
        private readonly ComboBox quickOptionComboBox;
        private readonly CustomDateTimePicker fromDatePicker;
        private readonly CustomDateTimePicker toDatePicker;
        /// <summary>
        /// Kept from the last Set so that ticking the check box can show the report's dates again;
        /// Reset leaves it as it was.
        /// </summary>
        private DocumentData _documentData;
        /// <summary>
        /// True only after the widget overload of Set; it shows the check box and makes
        /// UseDefaultDates non-null in DatesChanged.
        /// </summary>
        private bool _widgetMode;
        /// <summary>
        /// Caller-set limits: a picker is enabled only when its flag is set, Custom is selected and
        /// the widget is not following the report.
        /// </summary>
        private bool _fromDateEnabled = true;
        private bool _toDateEnabled = true;
        // set while the controls are filled from data, so no change is reported
        private bool _setting;

        public event EventHandler<DateSelectionData> DatesChanged;

        public DateSelector()
        {
            useReportDatesCheckBox = new CheckBox { Name = "useReportDatesCheckBox", Text = "Use the report's dates", AutoSize = true, Visible = false };
            quickOptionComboBox = new ComboBox { Name = "quickOptionComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, DisplayMember = "Value" };
            quickOptionComboBox.Items.AddRange(QuickOptionNames.Cast<object>().ToArray());
            fromDatePicker = new CustomDateTimePicker { Name = "fromDatePicker", Format = DateTimePickerFormat.Custom, Width = 200 };
            toDatePicker = new CustomDateTimePicker { Name = "toDatePicker", Format = DateTimePickerFormat.Custom, Width = 200 };

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Dock = DockStyle.Fill };
            layout.Controls.Add(useReportDatesCheckBox, 0, 0);
            layout.SetColumnSpan(useReportDatesCheckBox, 2);
            layout.Controls.Add(new Label { Text = "Dates", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(quickOptionComboBox, 1, 1);
            layout.Controls.Add(new Label { Text = "From", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(fromDatePicker, 1, 2);
            layout.Controls.Add(new Label { Text = "To", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
            layout.Controls.Add(toDatePicker, 1, 3);
            Controls.Add(layout);
            AutoSize = true;

            useReportDatesCheckBox.CheckedChanged += (sender, e) => OnSelectionChanged();
            quickOptionComboBox.SelectedIndexChanged += (sender, e) => OnSelectionChanged();
            fromDatePicker.ValueChanged += (sender, e) => OnSelectionChanged();
            toDatePicker.ValueChanged += (sender, e) => OnSelectionChanged();
        }

        public bool FromDateEnabled
        {
            set { _fromDateEnabled = value; UpdateEnabledState(); }
        }

        public bool ToDateEnabled
        {
            set { _toDateEnabled = value; UpdateEnabledState(); }
        }

        /// <summary>
        /// Unboxes the selected pair, so an item must be selected; each Fill sets the index, but
        /// before the first Fill nothing is selected.
        /// </summary>
        private DateSelectionType SelectedType => ((KeyValuePair<DateSelectionType, string>)quickOptionComboBox.SelectedItem).Key;

        public void Reset()
        {
            Fill(DateSelectionType.AllTime, null, null, false, null);
        }

        /// <summary>Shows the report's dates.</summary>
        public void Set(DocumentData documentData)
        {
            _documentData = documentData;
            Fill(documentData.DateSelection ?? DateSelectionFor(documentData.ReportFromDate, documentData.ReportToDate),
                documentData.ReportFromDate, documentData.ReportToDate, false, null);
        }

        /// <summary>Shows a widget's dates, or the report's when the widget uses them.</summary>
        public void Set(IWidgetData widgetData, DocumentData documentData)
        {
            _documentData = documentData;
            // An explicit UseDefaultDates wins; when it is null, a widget with neither StartDate
            // nor EndDate follows the report. Example: StartDate set and EndDate null gives false,
            // and the type is inferred as Custom.
            var useReportDates = widgetData.UseDefaultDates ?? (widgetData.StartDate == null && widgetData.EndDate == null);
            if (useReportDates)
            {
                Fill(documentData.DateSelection ?? DateSelectionFor(documentData.ReportFromDate, documentData.ReportToDate),
                    documentData.ReportFromDate, documentData.ReportToDate, true, true);
            }
            else
            {
                Fill(widgetData.DateSelectionType ?? DateSelectionFor(widgetData.StartDate, widgetData.EndDate),
                    widgetData.StartDate, widgetData.EndDate, true, false);
            }
        }

        /// <summary>
        /// Infers a type when none was stored: either date present gives Custom, both null give
        /// AllTime.
        /// </summary>
        private static DateSelectionType DateSelectionFor(DateTime? from, DateTime? to)
        {
            return from != null || to != null ? DateSelectionType.Custom : DateSelectionType.AllTime;
        }

        private void Fill(DateSelectionType type, DateTime? from, DateTime? to, bool widgetMode, bool? useReportDates)
        {
            _setting = true;
            _widgetMode = widgetMode;
            useReportDatesCheckBox.Visible = widgetMode;
            useReportDatesCheckBox.Checked = useReportDates ?? false;
            quickOptionComboBox.SelectedIndex = QuickOptionNames.Keys.ToList().IndexOf(type);
            // Quick options ignore the dates passed in: From and To are recomputed by DateUtils
            // for that option, so only Custom keeps the stored values.
            if (type != DateSelectionType.Custom)
            {
                (from, to) = DateUtils.GetDatesForQuickOption(type);
            }
            fromDatePicker.Value = from;
            toDatePicker.Value = to;
            UpdateEnabledState();
            _setting = false;
        }

        private void OnSelectionChanged()
        {
            if (_setting)
            {
                return;
            }

            // Any user change while the box is ticked is undone by reloading the report's
            // selection. Unticking leaves the report's dates in place as the widget's starting
            // values; they are recomputed only when a quick option is selected.
            if (_widgetMode && useReportDatesCheckBox.Checked && _documentData != null)
            {
                // shows the report's dates while the widget uses them
                Fill(_documentData.DateSelection ?? DateSelectionFor(_documentData.ReportFromDate, _documentData.ReportToDate),
                    _documentData.ReportFromDate, _documentData.ReportToDate, true, true);
            }
            else if (SelectedType != DateSelectionType.Custom)
            {
                // Guards the picker assignments so that their ValueChanged events do not reenter
                // this method and report twice.
                _setting = true;
                var (from, to) = DateUtils.GetDatesForQuickOption(SelectedType);
                fromDatePicker.Value = from;
                toDatePicker.Value = to;
                _setting = false;
            }
            UpdateEnabledState();

            // Raised once per user change, after the pickers hold their final values;
            // UseDefaultDates is null outside widget mode.
            DatesChanged?.Invoke(this, new DateSelectionData
            {
                Type = SelectedType,
                From = fromDatePicker.Value,
                To = toDatePicker.Value,
                UseDefaultDates = _widgetMode ? useReportDatesCheckBox.Checked : (bool?)null
            });
        }

        private void UpdateEnabledState()
        {
            // Example: a widget with the box unticked, Custom selected and FromDateEnabled false
            // leaves only the combo box and the To picker enabled; with the box ticked, all three
            // inputs are disabled.
            var editable = !(_widgetMode && useReportDatesCheckBox.Checked);
            quickOptionComboBox.Enabled = editable;
            var custom = editable && SelectedType == DateSelectionType.Custom;
            fromDatePicker.Enabled = custom && _fromDateEnabled;
            toDatePicker.Enabled = custom && _toDateEnabled;
        }
    }
}
