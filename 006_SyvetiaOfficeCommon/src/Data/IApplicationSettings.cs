/*
 * Read-only settings for the API client: base URI, client credentials, version, and proxy and
 * detailed-logging switches.
 */
namespace Syvetia.Office.Common.Data
{
    public interface IApplicationSettings
    {
        string ApiBaseUri { get; }
        string ApiClientId { get; }
        string ApiClientSecret { get; }
        string ApplicationVersion { get; }
        bool EnableProxy { get; }
        bool EnableDetailedLogging { get; }
    }
}
