// Stand-in for MS Project's enumerations (Microsoft.Office.Interop.MSProject): only the members the add-in
// uses. The numbers are the stand-in's own; PjField's custom text fields share PjCustomField's numbers, as
// in MS Project, and Text1..Text30 are numbered without gaps.
namespace Microsoft.Office.Interop.MSProject
{
    public enum PjFieldType
    {
        pjTask = 0,
    }

    public enum PjCustomField
    {
        pjCustomTaskText1 = 188743731,
        pjCustomTaskText2,
        pjCustomTaskText3,
        pjCustomTaskText4,
        pjCustomTaskText5,
        pjCustomTaskText6,
        pjCustomTaskText7,
        pjCustomTaskText8,
        pjCustomTaskText9,
        pjCustomTaskText10,
        pjCustomTaskText11,
        pjCustomTaskText12,
        pjCustomTaskText13,
        pjCustomTaskText14,
        pjCustomTaskText15,
        pjCustomTaskText16,
        pjCustomTaskText17,
        pjCustomTaskText18,
        pjCustomTaskText19,
        pjCustomTaskText20,
        pjCustomTaskText21,
        pjCustomTaskText22,
        pjCustomTaskText23,
        pjCustomTaskText24,
        pjCustomTaskText25,
        pjCustomTaskText26,
        pjCustomTaskText27,
        pjCustomTaskText28,
        pjCustomTaskText29,
        pjCustomTaskText30,
    }

    /// <summary>
    /// Task fields read with Task.GetField. The baseline fields are looked up by name (Enum.Parse), so the
    /// names must be MS Project's; baseline N's fields are numbered 1000 + 10 N (+0 start, +1 finish,
    /// +2 duration).
    /// </summary>
    public enum PjField
    {
        pjTaskText1 = PjCustomField.pjCustomTaskText1,
        pjTaskText2, pjTaskText3, pjTaskText4, pjTaskText5, pjTaskText6, pjTaskText7, pjTaskText8, pjTaskText9, pjTaskText10,
        pjTaskText11, pjTaskText12, pjTaskText13, pjTaskText14, pjTaskText15, pjTaskText16, pjTaskText17, pjTaskText18, pjTaskText19, pjTaskText20,
        pjTaskText21, pjTaskText22, pjTaskText23, pjTaskText24, pjTaskText25, pjTaskText26, pjTaskText27, pjTaskText28, pjTaskText29, pjTaskText30,

        pjTaskBaselineStart = 1000, pjTaskBaselineFinish, pjTaskBaselineDuration,
        pjTaskBaseline1Start = 1010, pjTaskBaseline1Finish, pjTaskBaseline1Duration,
        pjTaskBaseline2Start = 1020, pjTaskBaseline2Finish, pjTaskBaseline2Duration,
        pjTaskBaseline3Start = 1030, pjTaskBaseline3Finish, pjTaskBaseline3Duration,
        pjTaskBaseline4Start = 1040, pjTaskBaseline4Finish, pjTaskBaseline4Duration,
        pjTaskBaseline5Start = 1050, pjTaskBaseline5Finish, pjTaskBaseline5Duration,
        pjTaskBaseline6Start = 1060, pjTaskBaseline6Finish, pjTaskBaseline6Duration,
        pjTaskBaseline7Start = 1070, pjTaskBaseline7Finish, pjTaskBaseline7Duration,
        pjTaskBaseline8Start = 1080, pjTaskBaseline8Finish, pjTaskBaseline8Duration,
        pjTaskBaseline9Start = 1090, pjTaskBaseline9Finish, pjTaskBaseline9Duration,
        pjTaskBaseline10Start = 1100, pjTaskBaseline10Finish, pjTaskBaseline10Duration,
    }

    public enum PjCustomFieldAttribute
    {
        pjFieldAttributeValueList = 1,
    }

    public enum PjSummaryCalc
    {
        pjCalcNone = 0,
    }

    public enum PjValueListItem
    {
        pjValueListValue = 0,
    }
}
