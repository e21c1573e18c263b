namespace Syvetia.Office.Common
{
    /// <summary>
    /// Usage-tracking event names, kept as constants so every caller sends the same spelling.
    /// </summary>
    public class TrackingEvents
    {
        public const string LoggedIn = "Logged In";
    }
}
