/*
 * Shared event names used for analytics tracking, kept as string constants.
 */
namespace Syvetia.Office.Common
{
    public class TrackingEvents
    {
        public const string LoggedIn = "Logged In";
    }
}
