/*
 * Supplies API and application settings. The API URL and the two flags come from the appSettings
 * configuration, and the version comes from the entry assembly, or from this assembly when there
 * is none.
 */
using System.Configuration;
using System.Reflection;
using Syvetia.Office.Common.Data;

namespace Syvetia.MsProject.Data.Implementation
{
    public class ApplicationSettings : IApplicationSettings
    {
        public string ApiBaseUri => ConfigurationManager.AppSettings["apiUrl"];
        public string ApiClientId => "api";
        public string ApiClientSecret => "YOUR_API_CLIENT_SECRET";
        public string ApplicationVersion => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
        /// <summary>
        /// Both flags are true only when the setting is exactly lowercase "true". "True" or a
        /// missing key gives false.
        /// </summary>
        public bool EnableProxy => ConfigurationManager.AppSettings["enableProxy"] == bool.TrueString.ToLower();
        public bool EnableDetailedLogging => ConfigurationManager.AppSettings["enableDetailedLogging"] == bool.TrueString.ToLower();
        public string SegmentKey => "YOUR_SEGMENT_WRITE_KEY";
    }
}
