namespace Syvetia.Office.Common;
/// <summary>
/// Window message IDs placed 900 above WM_USER (0x0400), for example 0x0400 + 900 + 0x01 = 1925.
/// </summary>
public static class Messages
{
    public const int ConnectionStatusChangedMessage = 0x0400 + 900 + 0x00;
    public const int UserDataChangedMessage = 0x0400 + 900 + 0x01;
    public const int LicenceChangedMessage = 0x0400 + 900 + 0x02;
    public const int SyncCompletedMessage = 0x0400 + 900 + 0x03;
}
