/*
 * Integer message identifiers for connection, user data, licence and sync notifications, numbered
 * consecutively from 1924.
 */
namespace Syvetia.Office.Common
{
    public static class Messages
    {
        public const int ConnectionStatusChangedMessage = 1924;
        public const int UserDataChangedMessage = 1925;
        public const int LicenceChangedMessage = 1926;
        public const int SyncCompletedMessage = 1927;
    }
}
