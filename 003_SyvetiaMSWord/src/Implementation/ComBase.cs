/*
 * Base for classes that work on Word documents through COM. The application is read from the
 * injected factory on each use. Both helpers fetch a document, run the caller's action on it, and
 * release its COM reference in a finally block. On a COMException they can show a tray balloon and
 * then rethrow the same exception, so callers still see the failure.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Unity;

namespace Syvetia.MSWord.Implementation
{
    public abstract class ComBase
    {
        [Dependency]
        public IApplicationFactory ApplicationFactory { get; set; }

        protected _Application WordApp
        {
            // Read on each access, so it always reflects the application last registered with the
            // factory.
            get => ApplicationFactory.GetApplication();
        }

        /// <summary>
        /// Runs the action on the active document and releases the document afterwards. On a COM
        /// failure a tray notice is shown (unless showNotification is false) and the exception is
        /// rethrown.
        /// </summary>
        protected void PerformComOperationOnActiveDocument(Action<Document> action, bool showNotification = true)
        {
            // Declared outside the try so the finally can release it; it stays null when fetching
            // the document fails, and then nothing is released.
            Document document = null;

            try
            {
                document = WordApp.ActiveDocument;
                action(document);
            }
            catch (COMException)
            {
                // The only difference from the named-document helper: callers can suppress the
                // balloon.
                if (showNotification)
                {
                    ShowUnableToAccessDocumentNotification();
                }
                // A bare throw keeps the original stack trace of the COM failure.
                throw;
            }
            finally
            {
                // Released even after the action throws, so the action must not keep a reference
                // to the document beyond its own run.
                if (document != null && Marshal.IsComObject(document))
                {
                    Marshal.ReleaseComObject(document);
                }
            }
        }

        /// <summary>
        /// Finds the document by name and runs the action, releasing the document afterwards.
        /// </summary>
        protected void PerformComOperationOnDocument(string documentName, Action<Document> action)
        {
            Document document = null;

            try
            {
                document = WordApp.Documents[documentName];
                action(document);
            }
            catch (COMException)
            {
                // This helper shows the balloon on every COM failure.
                ShowUnableToAccessDocumentNotification();
                throw;
            }
            finally
            {
                if (document != null && Marshal.IsComObject(document))
                {
                    Marshal.ReleaseComObject(document);
                }
            }
        }

        private static void ShowUnableToAccessDocumentNotification()
        {
            // A new tray icon is created for each notice.
            var notificationTrayIcon = new NotifyIcon
            {
                Visible = true,
                BalloonTipTitle = "Syvetia",
                BalloonTipText = "Word is unable to continue. Unable to access target document",
                BalloonTipIcon = ToolTipIcon.Info,
                Icon = SystemIcons.Application
            };
            // The 3000 ms value is the requested display time of the balloon.
            notificationTrayIcon.ShowBalloonTip(3000);
        }
    }
}
