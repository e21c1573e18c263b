namespace Syvetia.Office.Common.Data
{
    /// <summary>
    /// Read-only configuration that the API clients read.
    /// </summary>
    public interface IApplicationSettings
    {
        string ApiBaseUri { get; }
        string ApiClientId { get; }
        string ApiClientSecret { get; }
        string ApplicationVersion { get; }
        bool EnableProxy { get; }
        /// <summary>
        /// Controls the extra debug and error logging in the API client.
        /// </summary>
        bool EnableDetailedLogging { get; }
    }
}
