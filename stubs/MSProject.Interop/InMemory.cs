// Stand-in for MS Project itself: an in-memory application holding open plans (ApplicationClass), a plan
// (ProjectClass) with its task rows, outline, predecessors, baselines, custom text fields with value lists,
// base calendars and custom document properties, read from and saved to a JSON file a tester can write by
// hand (stubs/ProjectHost/Sample.plan.json). Durations, slack and baseline durations are written in the
// file as working days (8 hours); the object model gives them in minutes, as MS Project does. Dates are
// written as "2025-01-06".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Newtonsoft.Json;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>The application: the open plans, the active one, and the custom-field calls that act on it.</summary>
    public class ApplicationClass : Application
    {
        public List<ProjectClass> OpenProjects { get; } = new List<ProjectClass>();

        public ProjectClass ActiveProjectClass { get; private set; }

        public Project ActiveProject => ActiveProjectClass;

        public Projects Projects => new PlanProjects(OpenProjects);

        /// <summary>Opens the plan file and makes it the active project.</summary>
        public ProjectClass Open(string path)
        {
            return Add(ProjectClass.Load(this, path));
        }

        /// <summary>A new, unsaved plan named ProjectN, made the active project.</summary>
        public ProjectClass New()
        {
            return Add(new ProjectClass(this, "Project" + (OpenProjects.Count + 1)));
        }

        public void Activate(ProjectClass project)
        {
            ActiveProjectClass = project;
        }

        public void Close(ProjectClass project)
        {
            OpenProjects.Remove(project);
            if (ActiveProjectClass == project)
                ActiveProjectClass = OpenProjects.LastOrDefault();
        }

        private ProjectClass Add(ProjectClass project)
        {
            OpenProjects.Add(project);
            ActiveProjectClass = project;
            return project;
        }

        /// <summary>
        /// Only Text1 to Text30 resolve in this stub, by their custom name or their own name, and
        /// every other name throws. MS Project also resolves its built-in field names and custom
        /// fields of other types.
        /// </summary>
        public PjField FieldNameToFieldConstant(string FieldName, PjFieldType FieldType = PjFieldType.pjTask)
        {
            var fields = ActiveProjectClass?.CustomFields ?? new Dictionary<string, PlanCustomField>();
            var ownName = fields.Where(x => string.Equals(x.Value.Name, FieldName, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key).FirstOrDefault()
                ?? Enumerable.Range(1, 30).Select(n => "Text" + n).FirstOrDefault(x => string.Equals(x, FieldName, StringComparison.OrdinalIgnoreCase));

            if (ownName == null)
                throw new COMException("The field \"" + FieldName + "\" does not exist.");

            return (PjField)Enum.Parse(typeof(PjField), "pjTask" + ownName);
        }

        public string CustomFieldGetName(PjCustomField FieldID)
        {
            return FieldOf(FieldID, false)?.Name ?? "";
        }

        public bool CustomFieldRename(PjCustomField FieldID, string NewName, object Description = null)
        {
            FieldOf(FieldID, true).Name = NewName;
            return true;
        }

        /// <summary>
        /// In this stub only the value-list attribute is kept, and SummaryCalc,
        /// GraphicalIndicators, Required and AutomaticallyRolldownToAssn are ignored. MS Project
        /// applies all of them to the field.
        /// </summary>
        public bool CustomFieldPropertiesEx(PjCustomField FieldID, PjCustomFieldAttribute Attribute, PjSummaryCalc SummaryCalc = PjSummaryCalc.pjCalcNone, bool GraphicalIndicators = false, bool Required = false, bool AutomaticallyRolldownToAssn = false)
        {
            FieldOf(FieldID, true).ValueList = Attribute == PjCustomFieldAttribute.pjFieldAttributeValueList;
            return true;
        }

        public string CustomFieldValueListGetItem(PjCustomField FieldID, PjValueListItem Item, int Index)
        {
            var values = FieldOf(FieldID, false)?.Values ?? new List<string>();
            if (Index < 1 || Index > values.Count)
                throw new COMException("The argument value is not valid.");

            return Item == PjValueListItem.pjValueListValue ? values[Index - 1] : "";
        }

        public bool CustomFieldValueListDelete(PjCustomField FieldID, int Index)
        {
            var values = FieldOf(FieldID, false)?.Values ?? new List<string>();
            if (Index < 1 || Index > values.Count)
                throw new COMException("The argument value is not valid.");

            values.RemoveAt(Index - 1);
            return true;
        }

        /// <summary>
        /// Description is dropped in this stub. MS Project stores it with the value-list item.
        /// </summary>
        public bool CustomFieldValueListAdd(PjCustomField FieldID, string Value, string Description = null)
        {
            FieldOf(FieldID, true).Values.Add(Value);
            return true;
        }

        private PlanCustomField FieldOf(PjCustomField field, bool create)
        {
            if (ActiveProjectClass == null)
                throw new COMException("There is no active project.");

            var ownName = ProjectClass.OwnName(field);
            if (!ActiveProjectClass.CustomFields.TryGetValue(ownName, out var customField) && create)
            {
                customField = new PlanCustomField();
                ActiveProjectClass.CustomFields[ownName] = customField;
            }

            return customField;
        }
    }

    /// <summary>A custom task field: its custom name and its value list, stored under its own name ("Text30").</summary>
    public class PlanCustomField
    {
        public string Name { get; set; }

        public bool ValueList { get; set; }

        public List<string> Values { get; set; } = new List<string>();
    }

    /// <summary>A base calendar: working weekdays, less its non-working dates.</summary>
    public class PlanCalendar : Calendar
    {
        public string Name { get; set; }

        public List<DayOfWeek> WorkingDays { get; set; } = new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };

        public List<DateTime> NonWorkingDates { get; set; } = new List<DateTime>();

        public bool IsWorkingDay(DateTime date)
        {
            return WorkingDays.Contains(date.DayOfWeek) && NonWorkingDates.All(x => x.Date != date.Date);
        }

        /// <summary>Working days from start to finish, both included; negative when finish is before start.</summary>
        public int WorkingDaysBetween(DateTime start, DateTime finish)
        {
            var sign = finish.Date < start.Date ? -1 : 1;
            var from = sign > 0 ? start.Date : finish.Date;
            var to = sign > 0 ? finish.Date : start.Date;
            var count = 0;
            for (var date = from; date <= to; date = date.AddDays(1))
            {
                if (IsWorkingDay(date))
                    count++;
            }

            return sign * count;
        }

        /// <summary>
        /// Working when every day from Start to Finish (Start alone when no Finish: a caller omitting the optional
        /// argument passes Type.Missing) is a working day.
        /// </summary>
        public Period Period(object Start, object Finish = null)
        {
            var start = Convert.ToDateTime(Start).Date;
            var finish = Finish == null || Finish is System.Reflection.Missing ? start : Convert.ToDateTime(Finish).Date;
            var working = true;
            for (var date = start; date <= finish; date = date.AddDays(1))
                working &= IsWorkingDay(date);

            return new PlanPeriod(working);
        }
    }

    public class PlanPeriod : Period
    {
        public PlanPeriod(bool working)
        {
            Working = working;
        }

        public bool Working { get; }

        public short Count => 1;
    }

    public class PlanCalendars : Calendars
    {
        private readonly List<PlanCalendar> calendars;

        public PlanCalendars(List<PlanCalendar> calendars)
        {
            this.calendars = calendars;
        }

        public IEnumerator GetEnumerator()
        {
            return calendars.ToList().GetEnumerator();
        }
    }

    public class PlanProjects : Projects
    {
        private readonly List<ProjectClass> projects;

        public PlanProjects(List<ProjectClass> projects)
        {
            this.projects = projects;
        }

        /// <summary>
        /// In this stub a plan is found only by Name or FullName, and the result is null when
        /// nothing matches. MS Project's Projects also takes a 1-based number and throws for an
        /// unknown index; a number passed here fails at the string cast instead.
        /// </summary>
        public Project this[object Index] => projects.FirstOrDefault(x => x.Name == (string)Index || x.FullName == (string)Index);

        public IEnumerator GetEnumerator()
        {
            return projects.ToList().GetEnumerator();
        }
    }

    /// <summary>A list of tasks (the plan's rows with null for blank rows, outline children or predecessors).</summary>
    public class PlanTasks : Tasks
    {
        private readonly List<PlanTask> tasks;

        public PlanTasks(IEnumerable<PlanTask> tasks)
        {
            this.tasks = tasks.ToList();
        }

        public int Count => tasks.Count;

        public IEnumerator GetEnumerator()
        {
            return tasks.GetEnumerator();
        }
    }

    /// <summary>A task's baseline: start, finish and duration in working days (from the dates when not given).</summary>
    public class PlanBaseline
    {
        public DateTime? Start { get; set; }

        public DateTime? Finish { get; set; }

        public decimal? Duration { get; set; }
    }

    /// <summary>One row of the plan. Start and Finish of a summary row are its children's when not given.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PlanTask : Task
    {
        internal ProjectClass Project { get; set; }

        [JsonProperty] public int UniqueID { get; set; }

        [JsonProperty] public string Guid { get; set; }

        [JsonProperty] public string Name { get; set; }

        [JsonProperty] public short OutlineLevel { get; set; } = 1;

        [JsonProperty("Start")] public DateTime? StartDate { get; set; }

        [JsonProperty("Finish")] public DateTime? FinishDate { get; set; }

        [JsonProperty("Duration")] public decimal? DurationDays { get; set; }

        [JsonProperty("PercentComplete")] public int PercentCompleteValue { get; set; }

        [JsonProperty("ActualStart")] public DateTime? ActualStartDate { get; set; }

        [JsonProperty("ActualFinish")] public DateTime? ActualFinishDate { get; set; }

        [JsonProperty("Critical")] public bool? CriticalValue { get; set; }

        [JsonProperty("Milestone")] public bool? MilestoneValue { get; set; }

        [JsonProperty("Calendar")] public string CalendarName { get; set; }

        [JsonProperty] public string Notes { get; set; }

        /// <summary>UniqueIDs of the predecessors.</summary>
        [JsonProperty] public List<int> Predecessors { get; set; } = new List<int>();

        [JsonProperty("StartSlack")] public decimal StartSlackDays { get; set; }

        [JsonProperty("FinishSlack")] public decimal FinishSlackDays { get; set; }

        [JsonProperty("FreeSlack")] public decimal FreeSlackDays { get; set; }

        [JsonProperty("TotalSlack")] public decimal TotalSlackDays { get; set; }

        /// <summary>Custom text fields by their own name ("Text30").</summary>
        [JsonProperty] public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();

        /// <summary>Baselines by number, 0 to 10.</summary>
        [JsonProperty] public Dictionary<int, PlanBaseline> Baselines { get; set; } = new Dictionary<int, PlanBaseline>();

        public Application Application => Project.Application;

        public int ID => Project.Rows.IndexOf(this) + 1;

        public string OutlineNumber => Project.OutlineNumberOf(this);

        public Tasks OutlineChildren => new PlanTasks(Project.ChildrenOf(this));

        public Task OutlineParent => Project.ParentOf(this);

        public Tasks PredecessorTasks => new PlanTasks(Predecessors.Select(id => Project.Rows.FirstOrDefault(x => x?.UniqueID == id)).Where(x => x != null));

        public string Calendar => string.IsNullOrEmpty(CalendarName) ? "None" : CalendarName;

        public object Critical => CriticalValue ?? TotalSlackDays <= 0;

        public dynamic Milestone => MilestoneValue ?? DurationInDays == 0;

        public DateTime? StartOrChildren => StartDate ?? Project.ChildrenOf(this).Select(x => x.StartOrChildren).Where(x => x.HasValue).Min();

        public DateTime? FinishOrChildren => FinishDate ?? Project.ChildrenOf(this).Select(x => x.FinishOrChildren).Where(x => x.HasValue).Max();

        public object Start => StartOrChildren ?? (object)"NA";

        public object Finish => FinishOrChildren ?? (object)"NA";

        public object ActualStart => ActualStartDate ?? (object)"NA";

        public object ActualFinish => ActualFinishDate ?? (object)"NA";

        public decimal DurationInDays => DurationDays ?? (StartOrChildren.HasValue && FinishOrChildren.HasValue ? Math.Max(0, WorkingCalendar.WorkingDaysBetween(StartOrChildren.Value, FinishOrChildren.Value)) : 0);

        public object Duration => Minutes(DurationInDays);

        public object PercentComplete => PercentCompleteValue;

        public object StartSlack => Minutes(StartSlackDays);

        public object FinishSlack => Minutes(FinishSlackDays);

        public object FreeSlack => Minutes(FreeSlackDays);

        public object TotalSlack => Minutes(TotalSlackDays);

        /// <summary>Finish less Baseline (0) Finish, in working time; 0 without a baseline finish.</summary>
        public object FinishVariance
        {
            get
            {
                var baselineFinish = BaselineOrChildren(0)?.Finish;
                if (!baselineFinish.HasValue || !FinishOrChildren.HasValue || baselineFinish.Value.Date == FinishOrChildren.Value.Date)
                    return 0;

                var days = WorkingCalendar.WorkingDaysBetween(baselineFinish.Value, FinishOrChildren.Value);
                return Minutes(days - Math.Sign(days));
            }
        }

        private PlanCalendar WorkingCalendar => Project.CalendarNamed(CalendarName) ?? Project.ProjectCalendar;

        public PlanBaseline BaselineOrChildren(int number)
        {
            if (Baselines.TryGetValue(number, out var baseline))
                return baseline;

            var children = Project.ChildrenOf(this).Select(x => x.BaselineOrChildren(number)).Where(x => x != null).ToList();
            return children.Count == 0 ? null : new PlanBaseline { Start = children.Min(x => x.Start), Finish = children.Max(x => x.Finish) };
        }

        /// <summary>
        /// In this stub only the Text fields and the baseline start, finish and duration fields can
        /// be read, and any other field throws. MS Project's GetField reads any task field.
        /// </summary>
        public string GetField(PjField FieldID)
        {
            var field = (int)FieldID;
            if (field >= (int)PjField.pjTaskText1 && field <= (int)PjField.pjTaskText30)
                return Fields.TryGetValue(ProjectClass.OwnName((PjCustomField)field), out var text) ? text ?? "" : "";

            if (field >= (int)PjField.pjTaskBaselineStart && field <= (int)PjField.pjTaskBaseline10Duration)
            {
                var baseline = BaselineOrChildren((field - 1000) / 10);
                switch ((field - 1000) % 10)
                {
                    case 0:
                        return baseline?.Start?.ToString(CultureInfo.CurrentCulture) ?? "NA";
                    case 1:
                        return baseline?.Finish?.ToString(CultureInfo.CurrentCulture) ?? "NA";
                    default:
                        var days = baseline?.Duration ?? (baseline?.Start != null && baseline.Finish != null ? WorkingCalendar.WorkingDaysBetween(baseline.Start.Value, baseline.Finish.Value) : 0);
                        return days.ToString(CultureInfo.CurrentCulture) + (days == 1 ? " day" : " days");
                }
            }

            throw new COMException("The field " + FieldID + " cannot be read here.");
        }

        /// <summary>
        /// This stub always converts at 8 hours, or 480 minutes, per day. MS Project uses the
        /// plan's own hours-per-day option, which defaults to 8.
        /// </summary>
        private static object Minutes(decimal days)
        {
            return (int)Math.Round(days * 8 * 60);
        }
    }

    /// <summary>A plan: rows of tasks (null for a blank row), custom fields, calendars and document properties.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ProjectClass : Project
    {
        private static readonly JsonSerializerSettings FileSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            DateFormatString = "yyyy-MM-dd'T'HH:mm:ss",
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented,
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() },
        };

        private ApplicationClass application;
        private PlanTask summaryTask;

        [JsonConstructor]
        private ProjectClass()
        {
        }

        public ProjectClass(ApplicationClass application, string name)
        {
            this.application = application;
            FullName = name;
            Title = name;
            Link();
        }

        /// <summary>The name of the project summary task.</summary>
        [JsonProperty] public string Title { get; set; }

        [JsonProperty("Comments")] public string CommentsText { get; set; }

        [JsonProperty("StatusDate")] public DateTime? StatusDateValue { get; set; }

        [JsonProperty("EarnedValueBaseline")] public int EarnedValueBaselineNumber { get; set; }

        [JsonProperty("Calendar")] public string ProjectCalendarName { get; set; } = "Standard";

        [JsonProperty] public List<PlanCalendar> Calendars { get; set; } = new List<PlanCalendar>();

        /// <summary>Custom task fields by their own name ("Text30").</summary>
        [JsonProperty] public Dictionary<string, PlanCustomField> CustomFields { get; set; } = new Dictionary<string, PlanCustomField>();

        [JsonProperty("DocumentProperties")] public Dictionary<string, object> DocumentPropertyValues { get; set; } = new Dictionary<string, object>();

        [JsonProperty("Tasks")] public List<PlanTask> Rows { get; set; } = new List<PlanTask>();

        public Application Application => application;

        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        public object Comments
        {
            get => CommentsText;
            set => CommentsText = value as string;
        }

        public DocumentPropertiesCollection Properties { get; } = new DocumentPropertiesCollection();

        public object CustomDocumentProperties => Properties;

        public Tasks Tasks => new PlanTasks(Rows);

        public Tasks OutlineChildren => summaryTask.OutlineChildren;

        public Task ProjectSummaryTask => summaryTask;

        public Calendars BaseCalendars => new PlanCalendars(Calendars);

        public PlanCalendar ProjectCalendar => CalendarNamed(ProjectCalendarName);

        public Calendar Calendar => ProjectCalendar;

        public object ProjectStart => summaryTask.StartOrChildren ?? DateTime.Today;

        public object ProjectFinish => summaryTask.FinishOrChildren ?? DateTime.Today;

        public object StatusDate => StatusDateValue ?? (object)"NA";

        public PjBaselines EarnedValueBaseline => (PjBaselines)EarnedValueBaselineNumber;

        public static ProjectClass Load(ApplicationClass application, string path)
        {
            var project = JsonConvert.DeserializeObject<ProjectClass>(File.ReadAllText(path), FileSettings);
            project.application = application;
            project.FullName = Path.GetFullPath(path);
            project.Link();
            return project;
        }

        public void Save()
        {
            SaveAs(FullName);
        }

        /// <summary>Writes the plan, with the document properties as they are now, to the file.</summary>
        public void SaveAs(string path)
        {
            DocumentPropertyValues = Properties.Cast<DocumentProperty>().ToDictionary(x => x.Name, x => (object)x.Value);
            File.WriteAllText(path, JsonConvert.SerializeObject(this, FileSettings));
            FullName = Path.GetFullPath(path);
        }

        /// <summary>Removes the task's row and the rows of its outline children; the host raises ProjectBeforeTaskDelete for each first.</summary>
        public void DeleteTask(PlanTask task)
        {
            foreach (var removed in SubtreeOf(task).ToList())
                Rows.Remove(removed);
        }

        /// <summary>The task, then its outline children, theirs, and so on.</summary>
        public IEnumerable<PlanTask> SubtreeOf(PlanTask task)
        {
            yield return task;
            foreach (var descendant in ChildrenOf(task).SelectMany(SubtreeOf))
                yield return descendant;
        }

        internal static string OwnName(PjCustomField field)
        {
            return "Text" + ((int)field - (int)PjCustomField.pjCustomTaskText1 + 1);
        }

        internal PlanCalendar CalendarNamed(string name)
        {
            return Calendars.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>The rows below the task with one more outline level, up to the next row at or above its level.</summary>
        internal List<PlanTask> ChildrenOf(PlanTask task)
        {
            var children = new List<PlanTask>();
            var start = task == summaryTask ? 0 : Rows.IndexOf(task) + 1;
            for (var index = start; index < Rows.Count; index++)
            {
                var row = Rows[index];
                if (row == null)
                    continue;
                if (row.OutlineLevel <= task.OutlineLevel)
                    break;
                if (row.OutlineLevel == task.OutlineLevel + 1)
                    children.Add(row);
            }

            return children;
        }

        internal PlanTask ParentOf(PlanTask task)
        {
            if (task == summaryTask)
                return null;

            for (var index = Rows.IndexOf(task) - 1; index >= 0; index--)
            {
                if (Rows[index] != null && Rows[index].OutlineLevel < task.OutlineLevel)
                    return Rows[index];
            }

            return summaryTask;
        }

        internal string OutlineNumberOf(PlanTask task)
        {
            if (task == summaryTask)
                return "0";

            var parent = ParentOf(task);
            var number = (ChildrenOf(parent).IndexOf(task) + 1).ToString(CultureInfo.InvariantCulture);
            return parent == summaryTask ? number : OutlineNumberOf(parent) + "." + number;
        }

        /// <summary>
        /// Makes the loaded or new plan whole, as MS Project keeps it: a summary task, a project calendar,
        /// a GUID and a UniqueID on every task, and the document properties as live objects.
        /// </summary>
        private void Link()
        {
            summaryTask = new PlanTask { Project = this, UniqueID = 0, OutlineLevel = 0, Name = Title, Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant() };

            if (CalendarNamed(ProjectCalendarName) == null)
                Calendars.Add(new PlanCalendar { Name = ProjectCalendarName });

            var nextUniqueId = Rows.Where(x => x != null).Select(x => x.UniqueID).DefaultIfEmpty(0).Max() + 1;
            foreach (var task in Rows.Where(x => x != null))
            {
                task.Project = this;
                if (task.UniqueID == 0)
                    task.UniqueID = nextUniqueId++;
                if (string.IsNullOrEmpty(task.Guid))
                    task.Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant();
            }

            foreach (var property in DocumentPropertyValues)
                Properties.Add(property.Key, false, MsoDocProperties.msoPropertyTypeString, property.Value);
        }
    }
}
