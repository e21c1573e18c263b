/*
 * Supplies the add-in's configuration through IApplicationSettings. The API address and the proxy
 * and logging switches are read from the appSettings section on every access, the client id and
 * secret are fixed strings, and the version comes from assembly metadata.
 */
using Syvetia.Office.Common.Data;
using System.Configuration;
using System.Reflection;

namespace Syvetia.MSWord.Data.Implementation
{
    public class ApplicationSettings : IApplicationSettings
    {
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
        /// The match is exact and case-sensitive, so a missing key (null) or a value such as "True"
        /// yields false.
        /// </summary>
        public bool EnableProxy { get => ConfigurationManager.AppSettings["enableProxy"] == "true"; }

        public bool EnableDetailedLogging { get => ConfigurationManager.AppSettings["enableDetailedLogging"] == "true"; }
    }
}
