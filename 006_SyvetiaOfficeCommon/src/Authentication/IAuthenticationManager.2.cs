using System;
using System.Threading.Tasks;
using Syvetia.Office.Common.Data;

namespace Syvetia.Office.Common.Authentication
{
    /// <summary>
    /// Holds the connection state and raises events when the state or the user data changes.
    /// </summary>
    public interface IAuthenticationManager
    {
        ConnectionStatus Status { get; }
        Task<bool> CheckConnectionStatus();
        Task<bool> CheckConnectionStatusAndTrackLogin();
        Task Connect();
        void Disconnect();
        EventHandler<ConnectionStatus> ConnectionStatusChanged { get; set; }
        EventHandler<UserDetailsChangedEventModel> UserDataChanged { get; set; }
        /// <summary>
        /// Null clears the override, so the user's own licence is used again.
        /// </summary>
        void SetLicenceOverride(int? licenceId);
    }
}
