/*
 * Audit status filter values; All is 2, so the default value is Open.
 */
namespace Syvetia.MSWord.API.Enums
{
    public enum AuditStatus
    {
        Open = 0,
        Locked = 1,
        All = 2
    }
}
