using System;
using System.Windows.Forms;

namespace Syvetia.MSWord.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread: through Invoke when called from another
        /// thread, directly otherwise.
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
    }
}
