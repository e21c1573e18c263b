// Stand-in for Add-in Express's Word task panes (AddinExpress.WD). In Word the panes dock in the
// document window; here a pane is a plain Form that a host may show on its own or place in its window
// (TaskPaneCreated). When the host opens a document, the manager creates every item's pane from
// TaskPaneClassName and shows it (CreatePanes), as Word does; a pane raises ADXBeforeTaskPaneShow each
// time it is about to be shown, stays hidden when that handler hides it, and raises
// ADXAfterTaskPaneShow once shown. Only the members the add-in calls, plus the host's helpers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.WD
{
    public delegate void ADXBeforeTaskPaneShowEventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);

    public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);

    public delegate void ADXPostMessageReceivedEventHandler(object sender, ADXPostMessageReceivedEventArgs e);

    public delegate void ADXDPIChangedEventHandler(object sender, ADXDPIChangedEventArgs e);

    public delegate void ADXErrorEventHandler(object sender, ADXErrorEventArgs e);

    public enum ADXWordVisualStyle
    {
        Default = 0,
    }

    public enum ADXWordTaskPanePosition
    {
        Right = 1,
    }

    [Flags]
    public enum ADXWordAllowedDropPositions
    {
        Right = 2,
        Bottom = 8,
    }

    public class ADXBeforeTaskPaneShowEventArgs : EventArgs
    {
    }

    public class ADXAfterTaskPaneShowEventArgs : EventArgs
    {
    }

    public class ADXPostMessageReceivedEventArgs : EventArgs
    {
        public ADXPostMessageReceivedEventArgs(IntPtr wParam, IntPtr lParam)
        {
            WParam = wParam;
            LParam = lParam;
        }

        public IntPtr WParam { get; }

        public IntPtr LParam { get; }
    }

    public class ADXDPIChangedEventArgs : EventArgs
    {
        public ADXDPIChangedEventArgs(float dpiFactor)
        {
            DPIFactor = dpiFactor;
        }

        public float DPIFactor { get; }
    }

    public class ADXErrorEventArgs : EventArgs
    {
        public ADXErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public class ADXWordTaskPane : Form
    {
        private readonly SynchronizationContext synchronizationContext;
        private bool raisingBeforeShow;
        private bool hiddenWhileRaising;

        /// <summary>The pane captures its UI thread's context, to which ADXPostMessage posts.</summary>
        public ADXWordTaskPane()
        {
            synchronizationContext = SynchronizationContext.Current;
        }

        public ADXAddinModule AddinModule { get; internal set; }

        public event ADXBeforeTaskPaneShowEventHandler ADXBeforeTaskPaneShow;

        public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;

        public event ADXPostMessageReceivedEventHandler ADXPostMessageReceived;

        public event ADXDPIChangedEventHandler ADXDPIChanged;

        /// <summary>Posts a message to the pane: ADXPostMessageReceived is raised later on the pane's thread.</summary>
        public void ADXPostMessage(IntPtr wParam, IntPtr lParam)
        {
            if (synchronizationContext == null)
            {
                RaisePostMessageReceived(wParam, lParam);
                return;
            }
            synchronizationContext.Post(_ => RaisePostMessageReceived(wParam, lParam), null);
        }

        /// <summary>The host tells the pane that the screen's DPI changed.</summary>
        public void RaiseDPIChanged(float dpiFactor)
        {
            RaiseInModule(() => ADXDPIChanged?.Invoke(this, new ADXDPIChangedEventArgs(dpiFactor)));
        }

        /// <summary>
        /// Showing a hidden pane first raises ADXBeforeTaskPaneShow; when the handler hides the pane,
        /// it is not shown, otherwise ADXAfterTaskPaneShow follows.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && !Visible && !raisingBeforeShow)
            {
                raisingBeforeShow = true;
                hiddenWhileRaising = false;
                try
                {
                    RaiseInModule(() => ADXBeforeTaskPaneShow?.Invoke(this, new ADXBeforeTaskPaneShowEventArgs()));
                }
                finally
                {
                    raisingBeforeShow = false;
                }
                if (hiddenWhileRaising) return;
                base.SetVisibleCore(true);
                RaiseInModule(() => ADXAfterTaskPaneShow?.Invoke(this, new ADXAfterTaskPaneShowEventArgs()));
                return;
            }
            if (!value && raisingBeforeShow)
            {
                hiddenWhileRaising = true;
            }
            base.SetVisibleCore(value);
        }

        /// <summary>Hides the pane; a pane hidden while ADXBeforeTaskPaneShow is raised is not shown.</summary>
        public new void Hide()
        {
            if (raisingBeforeShow) hiddenWhileRaising = true;
            base.Hide();
        }

        /// <summary>The pane's close button hides the pane, as in Office; the pane is kept for the next show.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }

        private void RaisePostMessageReceived(IntPtr wParam, IntPtr lParam)
        {
            RaiseInModule(() => ADXPostMessageReceived?.Invoke(this, new ADXPostMessageReceivedEventArgs(wParam, lParam)));
        }

        private void RaiseInModule(Action raise)
        {
            if (AddinModule == null) raise();
            else AddinModule.Raise(raise);
        }
    }

    public class ADXWordTaskPanesCollectionItem : Component
    {
        public ADXWordTaskPanesCollectionItem(IContainer container)
        {
            container?.Add(this);
        }

        public ADXWordAllowedDropPositions AllowedDropPositions { get; set; }

        public bool AlwaysShowHeader { get; set; }

        public bool CloseButton { get; set; }

        public bool IsDragDropAllowed { get; set; }

        public ADXWordTaskPanePosition Position { get; set; }

        /// <summary>The full name of the pane's class in the add-in's assembly.</summary>
        public string TaskPaneClassName { get; set; }

        /// <summary>The pane of the active document window, once created (null before).</summary>
        public ADXWordTaskPane CurrentTaskPaneInstance { get; internal set; }

        internal ADXWordTaskPanesManager Manager { get; set; }

        /// <summary>Shows the pane, creating it first when there is none yet.</summary>
        public void ShowTaskPane()
        {
            if (CurrentTaskPaneInstance == null)
            {
                Manager.CreatePane(this);
            }
            CurrentTaskPaneInstance.Show();
        }
    }

    public class ADXWordTaskPanesCollection : Collection<ADXWordTaskPanesCollectionItem>
    {
        private readonly ADXWordTaskPanesManager manager;

        internal ADXWordTaskPanesCollection(ADXWordTaskPanesManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, ADXWordTaskPanesCollectionItem item)
        {
            item.Manager = manager;
            base.InsertItem(index, item);
        }
    }

    public class ADXWordTaskPanesManager : Component
    {
        public ADXWordTaskPanesManager(IContainer container)
        {
            container?.Add(this);
            Items = new ADXWordTaskPanesCollection(this);
        }

        public ADXWordTaskPanesCollection Items { get; }

        public ADXWordVisualStyle VisualStyle { get; set; }

        public ADXAddinModule Owner { get; private set; }

        public event ADXErrorEventHandler ADXError;

        /// <summary>Raised for each pane the manager creates, before it is first shown; sender is the pane.</summary>
        public event EventHandler TaskPaneCreated;

        public void SetOwner(ADXAddinModule owner)
        {
            Owner = owner;
        }

        /// <summary>The panes go with the manager (which goes with the module's container).</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in Items)
                {
                    item.CurrentTaskPaneInstance?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// What Word does when a document window opens: every item's pane that does not exist yet is
        /// created and shown, which raises ADXBeforeTaskPaneShow (the add-in's panes hide themselves
        /// on that first show). A failure goes to ADXError, or is thrown when nothing handles it.
        /// </summary>
        public void CreatePanes()
        {
            foreach (var item in Items)
            {
                if (item.CurrentTaskPaneInstance != null) continue;
                try
                {
                    CreatePane(item);
                    item.CurrentTaskPaneInstance.Show();
                }
                catch (Exception exception)
                {
                    var handler = ADXError;
                    if (handler == null) throw;
                    handler(this, new ADXErrorEventArgs(exception));
                }
            }
        }

        /// <summary>Creates the item's pane from TaskPaneClassName in the owner's assembly, hidden, with AddinModule set.</summary>
        internal void CreatePane(ADXWordTaskPanesCollectionItem item)
        {
            var paneType = Owner.GetType().Assembly.GetType(item.TaskPaneClassName, true);
            var pane = (ADXWordTaskPane)Activator.CreateInstance(paneType);
            pane.AddinModule = Owner;
            item.CurrentTaskPaneInstance = pane;
            TaskPaneCreated?.Invoke(pane, EventArgs.Empty);
        }
    }
}
