namespace Syvetia.MsProject.Sync
{
    public interface ITaskHeirarchyResolver
    {
        /// <summary>
        /// Maps a task's outline number to the name of its hierarchy level.
        /// </summary>
        string GetHierarchyName(string outlineNumber);
    }
}
