namespace Syvetia.MsProject.Enums
{
    /// <summary>
    /// Marks whether a task is uploaded as added or as deleted.
    /// </summary>
    public enum TaskItemOperation
    {
        Add,
        Delete
    }
}
