/*
 * Two operations a task item can undergo: add or delete.
 */
namespace Syvetia.MsProject.Enums
{
    public enum TaskItemOperation
    {
        Add,
        Delete,
    }
}
