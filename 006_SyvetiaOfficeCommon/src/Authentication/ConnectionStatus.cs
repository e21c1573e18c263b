/*
 * Lists three connection states; Disconnected, being first, is the default zero value.
 */
namespace Syvetia.Office.Common.Authentication;
public enum ConnectionStatus
{
    Disconnected,
    Connecting,
    Connected,
}
