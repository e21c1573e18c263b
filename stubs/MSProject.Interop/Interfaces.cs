// Stand-in for MS Project's application, project and task interfaces (Microsoft.Office.Interop.MSProject):
// only the members the add-in calls, with MS Project's types (Variant values are object; Milestone is
// dynamic, as in an embedded interop type). ApplicationClass, ProjectClass and TaskItem in InMemory.cs
// implement them.
using System.Collections;

namespace Microsoft.Office.Interop.MSProject
{
    public interface _MSProject
    {
        Project ActiveProject { get; }

        Projects Projects { get; }

        /// <summary>The field whose name (custom name or own name, e.g. "Text30") is FieldName; throws when none has it.</summary>
        PjField FieldNameToFieldConstant(string FieldName, PjFieldType FieldType = PjFieldType.pjTask);

        /// <summary>The custom name of the active project's field, or "" when it has none.</summary>
        string CustomFieldGetName(PjCustomField FieldID);

        bool CustomFieldRename(PjCustomField FieldID, string NewName, object Description = null);

        bool CustomFieldPropertiesEx(PjCustomField FieldID, PjCustomFieldAttribute Attribute, PjSummaryCalc SummaryCalc = PjSummaryCalc.pjCalcNone, bool GraphicalIndicators = false, bool Required = false, bool AutomaticallyRolldownToAssn = false);

        /// <summary>The value list's entry at Index (1-based); throws past the end of the list.</summary>
        string CustomFieldValueListGetItem(PjCustomField FieldID, PjValueListItem Item, int Index);

        bool CustomFieldValueListDelete(PjCustomField FieldID, int Index);

        bool CustomFieldValueListAdd(PjCustomField FieldID, string Value, string Description = null);
    }

    public interface Application : _MSProject
    {
    }

    public interface Projects : IEnumerable
    {
        /// <summary>By name or full name.</summary>
        Project this[object Index] { get; }
    }

    public interface _IProjectDoc
    {
        Application Application { get; }

        string Name { get; }

        string FullName { get; }

        object Comments { get; set; }

        object CustomDocumentProperties { get; }

        Tasks Tasks { get; }

        Tasks OutlineChildren { get; }

        Task ProjectSummaryTask { get; }

        Calendars BaseCalendars { get; }

        Calendar Calendar { get; }

        object ProjectStart { get; }

        object ProjectFinish { get; }

        /// <summary>A date, or "NA" when the project has no status date.</summary>
        object StatusDate { get; }

        PjBaselines EarnedValueBaseline { get; }
    }

    public interface Project : _IProjectDoc
    {
    }

    public interface Tasks : IEnumerable
    {
        int Count { get; }
    }

    public interface Task
    {
        Application Application { get; }

        string Guid { get; }

        string Name { get; }

        int UniqueID { get; }

        int ID { get; }

        short OutlineLevel { get; }

        string OutlineNumber { get; }

        Tasks OutlineChildren { get; }

        Task OutlineParent { get; }

        Tasks PredecessorTasks { get; }

        /// <summary>The name of the task's own calendar, or "None".</summary>
        string Calendar { get; }

        string Notes { get; }

        object Critical { get; }

        dynamic Milestone { get; }

        object Start { get; }

        object Finish { get; }

        /// <summary>A date, or "NA" when not started.</summary>
        object ActualStart { get; }

        /// <summary>A date, or "NA" when not finished.</summary>
        object ActualFinish { get; }

        /// <summary>Minutes of working time.</summary>
        object Duration { get; }

        object PercentComplete { get; }

        /// <summary>The slack and variance values are minutes of working time (boxed int).</summary>
        object StartSlack { get; }

        object FinishSlack { get; }

        object FreeSlack { get; }

        object TotalSlack { get; }

        object FinishVariance { get; }

        /// <summary>The field as text: "NA" for an empty date, "N days" for a duration, "" for an empty text field.</summary>
        string GetField(PjField FieldID);
    }
}
