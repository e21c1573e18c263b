using System.Diagnostics;

namespace Syvetia.Office.Common
{
    /// <summary>
    /// Debug tracing of the add-in's steps; written to the attached trace listeners.
    /// </summary>
    public static class DebugLog
    {
        public static void Log(string message)
        {
            Debug.WriteLine(message, "Syvetia");
        }
    }
}
