/*
 * Extension methods that read Syvetia custom fields from MS Project tasks by their display names.
 * GetCustomFields turns each named field into a TaskItemCustomField holding a number, a duration
 * phrase or plain text. HasChildren counts only named outline children.
 * GetSyvetiaPlanTypeRecursively walks up the outline to find an inherited plan type.
 */
using Microsoft.Office.Interop.MSProject;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Syvetia.MsProject.Models;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Syvetia.MsProject.Extensions
{
    public static class MSProjectExtensions
    {
        /// <summary>
        /// Reads the task's "Syvetia Plan Type" field by its display name; a null task gives null.
        /// The delay and status readers below follow the same pattern.
        /// </summary>
        public static string GetSyvetiaPlanType(this Microsoft.Office.Interop.MSProject.Task task)
        {
            if (task == default)
            {
                return default;
            }
            // FieldNameToFieldConstant turns the display name into the field id within the task's
            // own application, and GetField returns that field's text.
            return task.GetField(((_MSProject)task.Application).FieldNameToFieldConstant(SyvetiaConstants.SyvetiaPlanTypeFieldName, PjFieldType.pjTask));
        }

        public static string GetSyvetiaDelayType(this Microsoft.Office.Interop.MSProject.Task task)
        {
            if (task == default)
            {
                return default;
            }
            return task.GetField(((_MSProject)task.Application).FieldNameToFieldConstant(SyvetiaConstants.SyvetiaDelayFieldName, PjFieldType.pjTask));
        }
        public static string GetSyvetiaStatusTrackerType(this Microsoft.Office.Interop.MSProject.Task task)
        {
            if (task == default)
            {
                return default;
            }
            return task.GetField(((_MSProject)task.Application).FieldNameToFieldConstant(SyvetiaConstants.SyvetiaStatusTrackerTypeFieldName, PjFieldType.pjTask));
        }

        /// <summary>
        /// A null task or a null name list gives null rather than an empty list.
        /// </summary>
        public static List<TaskItemCustomField> GetCustomFields(this Microsoft.Office.Interop.MSProject.Task task, IEnumerable<string> customFieldNames)
        {
            if (task == default)
            {
                return default;
            }
            if (customFieldNames == default)
            {
                return default;
            }
            var fields = new List<TaskItemCustomField>();

            foreach (var name in customFieldNames)
            {
                var value = task.GetField(((_MSProject)task.Application).FieldNameToFieldConstant(name, PjFieldType.pjTask));
                // Blank fields are skipped, so the list holds only fields that have values.
                if (string.IsNullOrWhiteSpace(value))
                {
                    continue;
                }
                double d;
                // Parsing uses the current culture. For example, "12.5" becomes Value 12.5 with no
                // TextValue.
                if (double.TryParse(value, out d))
                {
                    fields.Add(new TaskItemCustomField
                    {
                        FieldName = name,
                        Value = (decimal)d
                    });
                }
                else
                {
                    // Short durations become words, for example "3d" becomes "3 days" and "1w"
                    // becomes "1 week". Anything else is kept as plain text.
                    if (DurationRegEx.IsMatch(value))
                    {
                        fields.Add(new TaskItemCustomField
                        {
                            FieldName = name,
                            TextValue = GetDurationDescription(DurationRegEx.Match(value))
                        });
                    }
                    else
                    {
                        //its a string
                        fields.Add(new TaskItemCustomField
                        {
                            FieldName = name,
                            TextValue = value
                        });
                    }
                }

            }

            return fields;
        }
        /// <summary>
        /// Matches the whole string as digits followed by exactly one lowercase unit letter: h, d,
        /// m or w.
        /// </summary>
        private static readonly Regex DurationRegEx = new Regex(@"^(\d+)([hdmw])$", RegexOptions.Compiled);
        public static bool HasChildren(this Task task)
        {
            if (task == default)
            {
                return false;
            }
            if (task.OutlineChildren == default)
            {
                return false;
            }
            if (task.OutlineChildren.Count == 0)
            {
                return false;
            }
            // Returns true at the first child with a non-empty name. Unnamed children alone give
            // false.
            if (task.OutlineChildren != null && task.OutlineChildren.Count > 0) //MPXJ pays attention to whether the name has value. If empty, taskitem is considered an overall summary
            {
                foreach (Task child in task.OutlineChildren)
                {
                    if (!string.IsNullOrEmpty(child.Name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first non-empty plan type found walking up from the task. A parent at
        /// outline level 0 is never consulted. For example, if a blank child sits under a level-1
        /// parent with "A", the result is "A". With nothing found, the task's own null or empty
        /// value is returned.
        /// </summary>
        public static string GetSyvetiaPlanTypeRecursively(this Task task)
        {
            string planType = GetSyvetiaPlanType(task);
            if (!string.IsNullOrEmpty(planType))
            {
                return planType;
            }
            if (task.OutlineParent == null)
            {
                return planType;
            }
            if (task.OutlineParent.OutlineLevel > 0)
            {
                return GetSyvetiaPlanTypeRecursively(task.OutlineParent);
            }
            return planType;
        }

        private static string GetDurationDescription(Match durationRegExMatch)
        {
            // Groups count the whole match plus the two captures, so a successful match of
            // DurationRegEx has 3.
            if (durationRegExMatch.Groups?.Count != 3)
            {
                return default;
            }
            var value = durationRegExMatch.Groups[1].Value;
            var unit = durationRegExMatch.Groups[2].Value;
            string unitAsText = default;

            switch (unit)
            {
                case "h":
                    unitAsText = "hour";
                    break;
                case "d":
                    unitAsText = "day";
                    break;
                case "w":
                    unitAsText = "week";
                    break;
                case "m":
                    unitAsText = "month";
                    break;
            }
            int intValue = 0;
            // Digits too long for int fail TryParse and give null.
            if (unitAsText == default || !int.TryParse(value, out intValue))
            {
                return default;
            }
            // Only a value of exactly 1 stays singular. The original digits are kept in the text,
            // so "01d" becomes "01 day" and "2m" becomes "2 months".
            if (intValue != 1) //pluralise if needed
            {
                unitAsText += "s";
            }

            return value + " " + unitAsText;
        }
    }
}
