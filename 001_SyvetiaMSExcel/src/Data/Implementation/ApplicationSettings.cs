using Syvetia.Office.Common.Data;
using System.Configuration;
using System.Reflection;

namespace Syvetia.MSExcel.Data.Implementation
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
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                return entryAssembly.GetName().Version.ToString();
            }
        }

        public bool EnableProxy { get => ConfigurationManager.AppSettings["enableProxy"] == "true"; }

        public bool EnableDetailedLogging { get => ConfigurationManager.AppSettings["enableDetailedLogging"] == "true"; }
    }
}
