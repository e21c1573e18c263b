/*
 * Declares P/Invoke entry points to user32's GetWindowLong and SetWindowLong, which read and write
 * a window's 32-bit value at index nIndex, such as its style bits.
 */
using System;
using System.Runtime.InteropServices;

namespace BrileDor
{
    /// <summary>
    /// The user32 window-style calls.
    /// </summary>
    internal static class NativeWinApi
    {
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
