using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syvetia.MSExcel.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread: through Invoke when called from another
        /// thread, else directly.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// A new font like this one in the given size.
        /// </summary>
        public static Font SetFontSize(this Font font, float size)
        {
            return new Font(font.FontFamily, size, font.Style, font.Unit, font.GdiCharSet);
        }
    }
}
