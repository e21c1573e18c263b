/*
 * Declares mapping a task outline number to a hierarchy name string.
 */
using System.Threading.Tasks;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Syvetia.MsProject.Sync
{
    public interface ITaskHeirarchyResolver
    {
        string GetHierarchyName(string outlineNumber);
    }
}
