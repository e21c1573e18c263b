// Stand-in for Add-in Express's Excel task panes (AddinExpress.XL). In Excel the panes dock in the
// workbook window; here a pane is a plain Form that a host may show on its own or place in its window
// (TaskPaneCreated). The manager creates each pane from its item's TaskPaneClassName when the host
// opens a workbook (CreatePanes), and a pane raises ADXBeforeTaskPaneShow each time it is about to
// be shown; a pane that hides itself in that handler stays hidden. Only the members the add-in calls,
// plus the host's helpers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.XL
{
    public delegate void ADXBeforeTaskPaneShowEventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);

    public delegate void ADXPostMessageReceivedEventHandler(object sender, ADXPostMessageReceivedEventArgs e);

    public delegate void ADXDPIChangedEventHandler(object sender, ADXDPIChangedEventArgs e);

    public delegate void ADXErrorEventHandler(object sender, ADXErrorEventArgs e);

    public enum ADXExcelVisualStyle
    {
        Default = 0,
    }

    public enum ADXExcelTaskPanePosition
    {
        Right = 1,
    }

    [Flags]
    public enum ADXExcelAllowedDropPositions
    {
        Left = 1,
        Right = 2,
    }

    public class ADXBeforeTaskPaneShowEventArgs : EventArgs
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

    public class ADXExcelTaskPane : Form
    {
        private readonly SynchronizationContext synchronizationContext;
        private bool raisingBeforeShow;
        private bool hiddenWhileRaising;

        /// <summary>The pane captures its UI thread's context, to which ADXPostMessage posts.</summary>
        public ADXExcelTaskPane()
        {
            synchronizationContext = SynchronizationContext.Current;
        }

        public ADXAddinModule AddinModule { get; internal set; }

        public event ADXBeforeTaskPaneShowEventHandler ADXBeforeTaskPaneShow;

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
        /// it is not shown.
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
            }
            else if (!value && raisingBeforeShow)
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

    public class ADXExcelTaskPanesCollectionItem : Component
    {
        public ADXExcelTaskPanesCollectionItem(IContainer container)
        {
            container?.Add(this);
        }

        public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }

        public bool AlwaysShowHeader { get; set; }

        public bool CloseButton { get; set; }

        public ADXExcelTaskPanePosition Position { get; set; }

        /// <summary>The full name of the pane's class in the add-in's assembly.</summary>
        public string TaskPaneClassName { get; set; }

        /// <summary>The pane, once the manager has created it (null before).</summary>
        public ADXExcelTaskPane TaskPaneInstance { get; internal set; }

        internal ADXExcelTaskPanesManager Manager { get; set; }
    }

    public class ADXExcelTaskPanesCollection : Collection<ADXExcelTaskPanesCollectionItem>
    {
        private readonly ADXExcelTaskPanesManager manager;

        internal ADXExcelTaskPanesCollection(ADXExcelTaskPanesManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, ADXExcelTaskPanesCollectionItem item)
        {
            item.Manager = manager;
            base.InsertItem(index, item);
        }
    }

    public class ADXExcelTaskPanesManager : Component
    {
        public ADXExcelTaskPanesManager(IContainer container)
        {
            container?.Add(this);
            Items = new ADXExcelTaskPanesCollection(this);
        }

        public ADXExcelTaskPanesCollection Items { get; }

        public ADXExcelVisualStyle VisualStyle { get; set; }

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
                    item.TaskPaneInstance?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// What Excel does when a workbook window opens: each item's pane is created from
        /// TaskPaneClassName (in the owner's assembly) with AddinModule set, then shown, which raises
        /// ADXBeforeTaskPaneShow. A failure goes to ADXError, or is thrown when nothing handles it.
        /// </summary>
        public void CreatePanes()
        {
            foreach (var item in Items)
            {
                if (item.TaskPaneInstance != null) continue;
                try
                {
                    var paneType = Owner.GetType().Assembly.GetType(item.TaskPaneClassName, true);
                    var pane = (ADXExcelTaskPane)Activator.CreateInstance(paneType);
                    pane.AddinModule = Owner;
                    item.TaskPaneInstance = pane;
                    TaskPaneCreated?.Invoke(pane, EventArgs.Empty);
                    pane.Show();
                }
                catch (Exception exception)
                {
                    var handler = ADXError;
                    if (handler == null) throw;
                    handler(this, new ADXErrorEventArgs(exception));
                }
            }
        }
    }
}
