/*
 * Wraps the task sync payload in a Data property.
 */
namespace Syvetia.MsProject.Models.API
{
    public class SyncTasksRequest
    {
        public TaskSyncModel Data { get; set; }
    }
}
