namespace Syvetia.MSWord.API.Enums
{
    /// <summary>
    /// Widget type ids of the time widgets whose options differ; they must match the server's
    /// widget catalogue.
    /// </summary>
    public enum SyvetiaWidgetType
    {
        TaskList = DashboardWidgetEnum.TaskList,
        Schedule = 97,
        ScheduleHeader = 98,
        CatchUpAndBear = 96
    }
}
