/*
 * Base class for running a caller-supplied action on an MS Project document and then releasing its
 * COM references. The project application comes from the injected factory.
 * PerformComOperationOnFile finds a project by name in the Projects collection, and
 * PerformComOperationOnActiveFile uses the active project. Both release the extra COM objects and
 * the project in a finally block, whether the action succeeds or throws. Only the by-name variant
 * shows a notification on COMException before rethrowing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using Unity;

namespace Syvetia.MsProject
{
    public abstract class ComBase
    {
        /// <summary>
        /// Unity injects this as a property, so it must be set before any operation runs.
        /// </summary>
        [Dependency]
        public IApplicationFactory ApplicationFactory { get; set; }

        protected _MSProject ProjectApp
        {
            // Each access calls GetApplication again; a null factory gives a
            // NullReferenceException.
            get => ApplicationFactory.GetApplication();
        }

        protected void PerformComOperationOnFile(string fileName, Action<Microsoft.Office.Interop.MSProject.Project> action, params object[] comObjects)
        {
            Microsoft.Office.Interop.MSProject.Project project = null;

            try
            {
                // A COMException from this lookup or from the action goes to the catch below.
                project = ProjectApp.Projects[fileName];
                action(project);
            }
            catch (COMException)
            {
                // On a COM failure a tray balloon is shown for 3000 ms, then the original
                // exception is rethrown. The tray icon is removed when its balloon closes or
                // is clicked.
                var notificationTrayIcon = new NotifyIcon
                {
                    Visible = true,
                    BalloonTipTitle = "Syvetia",
                    BalloonTipText = "Word is unable to continue. Unable to access target document",
                    BalloonTipIcon = ToolTipIcon.Info,
                    Icon = SystemIcons.Application
                };
                notificationTrayIcon.BalloonTipClosed += (sender, e) => notificationTrayIcon.Dispose();
                notificationTrayIcon.BalloonTipClicked += (sender, e) => notificationTrayIcon.Dispose();
                notificationTrayIcon.ShowBalloonTip(3000);
                throw;
            }
            finally
            {
                // Extra objects are released after the action returns, so callers must not use
                // them afterwards. Null entries and non-COM objects are skipped.
                foreach (var comObject in comObjects)
                {
                    if (comObject != null)
                    {
                        if (Marshal.IsComObject(comObject)) Marshal.ReleaseComObject(comObject);
                    }
                }

                // The project stays null if the lookup threw, so it is only released once it was
                // obtained.
                if (project != null)
                {
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
        }

        /// <summary>
        /// With no catch here, COM failures propagate to the caller without a notification.
        /// </summary>
        protected void PerformComOperationOnActiveFile(Action<Microsoft.Office.Interop.MSProject.Project> action, params object[] comObjects)
        {
            Microsoft.Office.Interop.MSProject.Project project = null;

            try
            {
                project = ProjectApp.ActiveProject;
                action(project);
            }
            finally
            {
                foreach (var comObject in comObjects)
                {
                    if (comObject != null)
                    {
                        if (Marshal.IsComObject(comObject)) Marshal.ReleaseComObject(comObject);
                    }
                }

                if (project != null)
                {
                    if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
                }
            }
        }
    }
}
