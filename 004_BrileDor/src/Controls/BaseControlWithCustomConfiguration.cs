/*
 * Builds one label and drop-down pair for each custom configuration option and fills each
 * drop-down with that option's items. It selects the item whose value matches the same-named
 * property of CurrentWidgetData, read by reflection. When the user picks an item, the item's value
 * is written back to that property. The combo box's Name carries the option name, so it links a
 * drop-down to its property in both directions. CurrentWidgetData must be set before setup for
 * preselection to work, and it is the object that selection changes modify.
 */
using Syvetia.MSWord.API;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syvetia.MSWord.Models;
using BrileDor.Infrastructure;

namespace BrileDor.Controls
{
    /// <summary>
    /// Base for widget configuration controls. The derived control sets CurrentWidgetData and then
    /// calls one of the SetupCustomConfigurationOptions overloads to build its drop-downs.
    /// </summary>
    public class BaseControlWithCustomConfiguration : UserControl
    {
        public IWidgetData CurrentWidgetData { get; set; }
        public WidgetModel CurrentWidgetModel { get; set; }
        /// <summary>
        /// Resolved through the service locator only on the first access to Value.
        /// </summary>
        protected readonly Lazy<IExceptionManager> ExceptionManager = ServiceLocator.ResolveLazily<IExceptionManager>();
        protected readonly Lazy<ISyvetiaApiClient> SyvetiaApiClient = ServiceLocator.ResolveLazily<ISyvetiaApiClient>();

        protected void SetupCustomConfigurationOptions<T>(TableLayoutPanel tableLayoutPanel, List<CustomConfigurationOption> customOptions) where T : IWidgetData
        {
            // Cleared first so that a repeated call rebuilds the rows instead of adding to them. The
            // old labels and combo boxes are disposed, since Clear only removes them.
            tableLayoutPanel.Controls.Cast<Control>().ToList().ForEach(x => x.Dispose());
            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.RowStyles.Clear();
            tableLayoutPanel.RowCount = 0;

            if (customOptions == null || !customOptions.Any())
            {
                tableLayoutPanel.Visible = false;
                return;
            }

            for (int index = 0; index < customOptions.Count; index++)
            {
                // Each option takes two auto-sized rows, the label at row index*2 and the combo
                // box at index*2+1. For example, the option at index 2 uses rows 4 and 5.
                tableLayoutPanel.RowCount += 2;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                CustomConfigurationOption customConfigurationOption = customOptions.ElementAt(index);

                Label lbl = new Label
                {
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0),
                    Padding = new Padding(0, 10, 0, 0),
                    Size = new Size(310, 15),
                    AutoSize = true,
                    Text = customConfigurationOption.OptionDescription,
                    TextAlign = ContentAlignment.BottomLeft
                };

                ComboBox cb = new ComboBox
                {
                    DisplayMember = "Name",
                    Dock = DockStyle.Fill,
                    FormattingEnabled = true,
                    Margin = new Padding(0),
                    Name = customConfigurationOption.OptionName,
                    Padding = new Padding(0),
                    Size = new Size(310, 21),
                    Text = "Select option",
                    ValueMember = "Value",
                    DropDownStyle = ComboBoxStyle.DropDownList
                };

                // The handler is attached before items are added and preselected. Setting
                // SelectedItem below therefore fires it, and the matched value is written straight
                // back into CurrentWidgetData, converted to the property's type.
                cb.SelectedIndexChanged += widgetConfigurationCustomConfigurationComboBox_SelectedIndexChanged;

                tableLayoutPanel.Controls.Add(lbl, 0, index * 2);
                tableLayoutPanel.Controls.Add(cb, 0, 1 + (index * 2));

                object widgetConfigProperty = null;

                // Values are read only when the widget data is of type T. Otherwise nothing
                // matches, and the item flagged Selected becomes the fallback.
                if (CurrentWidgetData is T widgetData)
                {
                    // The property is looked up on the runtime type by the option name. A missing
                    // property leaves the value null, so no item matches.
                    PropertyInfo prop = widgetData.GetType().GetProperty(customConfigurationOption.OptionName);
                    if (prop != null)
                    {
                        widgetConfigProperty = prop.GetValue(widgetData, null);
                    }
                }

                foreach (CustomConfigurationOptionItem item in customConfigurationOption.OptionItems)
                {
                    cb.Items.Add(item);

                    if (widgetConfigProperty != null)
                    {
                        // Each match overwrites SelectedItem, so if several items match, the last
                        // one stays selected.
                        if (ObjectValuesAreEqual(widgetConfigProperty, item.Value))
                        {
                            cb.SelectedItem = item;
                        }
                    }
                }

                // The item flagged Selected is used only when the stored value matched nothing or
                // was null. If no item is flagged, the box stays unselected.
                if (cb.SelectedIndex < 0 && customConfigurationOption.OptionItems.Any(x => x.Selected))
                {
                    cb.SelectedItem = customConfigurationOption.OptionItems.First(x => x.Selected);
                }
            }

            tableLayoutPanel.Visible = true;
        }

        /// <summary>
        /// Int and long values are both narrowed with Convert.ToInt32, so 5L equals 5. A long
        /// outside the int range throws OverflowException. Any other type mismatch, such as "5"
        /// against 5, is unequal.
        /// </summary>
        private bool ObjectValuesAreEqual(object val1, object val2)
        {
            // Only one of the values is null
            if ((val1 == null && val2 != null) || (val1 != null && val2 == null))
            {
                return false;
            }

            if (val1 == null && val2 == null)
            {
                return true;
            }

            // Compare types
            Type type1 = val1.GetType();
            Type type2 = val2.GetType();

            // Handle numeric conversions (long vs int)
            if ((type1 == typeof(long) || type1 == typeof(int)) &&
                (type2 == typeof(long) || type2 == typeof(int)))
            {
                return Convert.ToInt32(val1) == Convert.ToInt32(val2);
            }

            // For other types, compare directly
            if (type1 != type2)
            {
                return false;
            }

            return val1.Equals(val2);
        }

        /// <summary>
        /// Unlike the table version, this overload leaves Visible unchanged when customOptions is
        /// null. An empty list still sets the panel visible.
        /// </summary>
        protected void SetupCustomConfigurationOptions<T>(Panel panel, List<CustomConfigurationOption> customOptions) where T : IWidgetData
        {
            panel.Controls.Cast<Control>().ToList().ForEach(x => x.Dispose());
            panel.Controls.Clear();

            if (customOptions == null) return;

            for (int index = 0; index < customOptions.Count; index++)
            {
                CustomConfigurationOption customConfigurationOption = customOptions.ElementAt(index);

                Label lbl = new Label
                {
                    Location = new Point(0, (index) * 50),
                    Size = new Size(310, 13),
                    Text = customConfigurationOption.OptionDescription,
                    Dock = DockStyle.Top
                };

                ComboBox cb = new ComboBox
                {
                    DisplayMember = "Name",
                    FormattingEnabled = true,
                    Location = new Point(0, lbl.Bottom + 6),
                    Name = customConfigurationOption.OptionName,
                    Size = new Size(310, 21),
                    Text = "Select option",
                    ValueMember = "Value",
                    Dock = DockStyle.Top,
                    DropDownStyle = ComboBoxStyle.DropDownList
                };

                cb.SelectedIndexChanged += widgetConfigurationCustomConfigurationComboBox_SelectedIndexChanged;
                // Both controls are docked to the top, where the most recently added control takes
                // the top edge. Adding the combo box first therefore places its label above it.
                panel.Controls.Add(cb);
                panel.Controls.Add(lbl);

                object widgetConfigProperty = null;

                if (CurrentWidgetData is T widgetData)
                {
                    PropertyInfo prop = widgetData.GetType().GetProperty(customConfigurationOption.OptionName);
                    if (prop != null)
                    {
                        widgetConfigProperty = prop.GetValue(widgetData, null);
                    }
                }

                foreach (CustomConfigurationOptionItem item in customConfigurationOption.OptionItems)
                {
                    cb.Items.Add(item);

                    // Handle different types by comparing actual values rather than object references
                    bool isMatch = Equals(widgetConfigProperty, item.Value);

                    // Special case for numeric types with different representations
                    if (!isMatch &&
                        item.Value != null && widgetConfigProperty != null &&
                        item.Value.GetType() == typeof(long) &&
                        widgetConfigProperty.GetType() == typeof(int))
                    {
                        // Compare the actual numeric values
                        isMatch = Convert.ToInt32(item.Value) == Convert.ToInt32(widgetConfigProperty);
                    }

                    if (isMatch)
                    {
                        cb.SelectedItem = item;
                    }
                }

                if (cb.SelectedIndex < 0 && customConfigurationOption.OptionItems.Any(x => x.Selected))
                {
                    cb.SelectedItem = customConfigurationOption.OptionItems.First(x => x.Selected);
                }
            }

            panel.Visible = true;
        }

        /// <summary>
        /// Enum values are compared with WidgetTypeId as integers. A null CurrentWidgetData throws
        /// NullReferenceException.
        /// </summary>
        protected bool IsWidgetTypeAnyOf(params DashboardWidgetEnum[] types)
        {
            return types.Cast<int>().Contains(CurrentWidgetData.WidgetTypeId);
        }

        private void widgetConfigurationCustomConfigurationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Events with no CustomConfigurationOptionItem selected, such as a cleared selection,
            // change nothing.
            if (!(sender is ComboBox cb) || !(cb.SelectedItem is CustomConfigurationOptionItem selectedItem)) return;

            // The switch gives each case its concrete static type, because
            // SetWidgetDataPropertyValue looks up the property on typeof(T). Widget data of any
            // type not listed here is never updated.
            switch (CurrentWidgetData)
            {
                case AuditWidgetData awd:
                    SetWidgetDataPropertyValue(awd, cb.Name, selectedItem.Value);
                    break;
                case IncidentWidgetData iwd:
                    SetWidgetDataPropertyValue(iwd, cb.Name, selectedItem.Value);
                    break;
                case DefectWidgetData dwd:
                    SetWidgetDataPropertyValue(dwd, cb.Name, selectedItem.Value);
                    break;
                case TimeWidgetData twd:
                    SetWidgetDataPropertyValue(twd, cb.Name, selectedItem.Value);
                    break;
                case RfiWidgetData rwd:
                    SetWidgetDataPropertyValue(rwd, cb.Name, selectedItem.Value);
                    break;
                case CostWidgetData cwd:
                    SetWidgetDataPropertyValue(cwd, cb.Name, selectedItem.Value);
                    break;
                case ActivityTrackerWidgetData atwd:
                    SetWidgetDataPropertyValue(atwd, cb.Name, selectedItem.Value);
                    break;
                case GeneralWidgetData gwd:
                    SetWidgetDataPropertyValue(gwd, cb.Name, selectedItem.Value);
                    break;
            }
        }

        /// <summary>
        /// A property name that does not exist on T is silently ignored.
        /// </summary>
        protected static void SetWidgetDataPropertyValue<T>(T widgetData, string propertyName, object value)
        {
            PropertyInfo property = typeof(T).GetProperty(propertyName);
            if (property == null) return;

            // Nullable property types are unwrapped so the conversion targets the underlying type.
            // For example, a long 7 set on an int? property becomes the int 7. Convert.ChangeType
            // throws when a value cannot be converted.
            Type propType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            var typedValue = value != null ? Convert.ChangeType(value, propType) : null;
            property.SetValue(widgetData, typedValue, null);
        }
    }
}
