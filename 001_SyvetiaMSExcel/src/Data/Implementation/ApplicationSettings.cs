/*
 * Supplies the add-in's settings. The API address and both switches are read from the appSettings
 * section of the application configuration file, the client id is a fixed value, and the version
 * comes from the running assembly.
 */
using Syvetia.Office.Common.Data;
using System.Configuration;
using System.Reflection;

namespace Syvetia.MSExcel.Data.Implementation
{
    public class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// ConfigurationManager.AppSettings gives null when the key is missing.
        /// </summary>
        public string ApiBaseUri { get => ConfigurationManager.AppSettings["apiUrl"]; }

        public string ApiClientId { get => "api"; }

        public string ApiClientSecret { get => "<API_CLIENT_SECRET>"; }

        public string ApplicationVersion
        {
            get
            {
                // GetEntryAssembly returns null when the host is unmanaged; the add-in's own
                // assembly gives the version then.
                Assembly entryAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                return entryAssembly.GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Only the exact lowercase text "true" turns a switch on, so "True", "1" or a missing key
        /// all give false.
        /// </summary>
        public bool EnableProxy { get => ConfigurationManager.AppSettings["enableProxy"] == "true"; }

        public bool EnableDetailedLogging { get => ConfigurationManager.AppSettings["enableDetailedLogging"] == "true"; }
    }
}
