/*
 * Task filter values; qualify the name where System.Threading.Tasks is imported.
 */
namespace Syvetia.MSWord.API.Enums
{
    public enum TaskStatus
    {
        All = 0,
        Critical = 1
    }
}
