/*
 * Integer message codes signalling connection, super-user status and licence changes.
 */
namespace Syvetia.MSWord.Common
{
    public static class Messages
    {
        public const int ConnectionStatusChangedMessage = 1924;
        public const int SuperUserStatusChangedMessage = 1925;
        public const int LicenceChangedMessage = 1926;
    }
}
