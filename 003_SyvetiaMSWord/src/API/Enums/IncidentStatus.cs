/*
 * Incident status filter; All is 2, so the default value is Open.
 */
namespace Syvetia.MSWord.API.Enums
{
    public enum IncidentStatus
    {
        Open = 0,
        Closed = 1,
        All = 2
    }
}
