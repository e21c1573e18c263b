/*
 * Tracks connection status, offers connect, disconnect and status checks, and sets a licence
 * override. Change handlers are settable delegate properties, so assigning one replaces any
 * earlier handler.
 */
using System;
using System.Threading.Tasks;

namespace Syvetia.Office.Common.Authentication
{
    public interface IAuthenticationManager
    {
        ConnectionStatus Status { get; }
        Task<bool> CheckConnectionStatus();
        Task<bool> CheckConnectionStatusAndTrackLogin();
        Task Connect();
        void Disconnect();

        EventHandler<ConnectionStatus> ConnectionStatusChanged { get; set; }
        EventHandler<UserDetailsChangedEventModel> UserDataChanged { get; set; }

        void SetLicenceOverride(int? licenceId);
    }
}
