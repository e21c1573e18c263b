// Stand-in for Add-in Express's ADXAddinModule (AddinExpress.MSO): the base class of an add-in's
// module. Office loads the module and raises its events; here a host program or a test creates the
// module, sets HostApplication and calls StartUp()/ShutDown(). Only the members the add-ins call,
// plus the helpers a host needs to raise the events.
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    public delegate void ADXError_EventHandler(ADXErrorEventArgs e);

    public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaExcel = 1,
        ohaWord = 2,
        ohaProject = 4,
    }

    public class ADXErrorEventArgs : EventArgs
    {
        public ADXErrorEventArgs(Exception error)
        {
            ADXError = error;
        }

        public Exception ADXError { get; }
    }

    public class ADXSendMessageEventArgs : EventArgs
    {
        public ADXSendMessageEventArgs(int message)
        {
            Message = message;
        }

        public int Message { get; }
    }

    /// <summary>An exception that came from outside the add-in's own code; the add-ins unwrap its InnerException.</summary>
    public class ADXExternalException : Exception
    {
        public ADXExternalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ADXAddinModule : Component
    {
        private readonly SynchronizationContext synchronizationContext;

        /// <summary>
        /// The module becomes the current instance as it is created, and captures the creating
        /// (UI) thread's synchronization context, to which SendMessage posts.
        /// </summary>
        public ADXAddinModule()
        {
            synchronizationContext = SynchronizationContext.Current;
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }

        /// <summary>The Office application object; the host sets it before StartUp().</summary>
        public object HostApplication { get; set; }

        public string AddinName { get; set; }

        public string Description { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;

        public event ADXEvents_EventHandler AddinStartupComplete;

        public event ADXEvents_EventHandler AddinBeginShutdown;

        public event ADXError_EventHandler OnError;

        public event ADXSendMessage_EventHandler OnSendMessage;

        /// <summary>COM registration belongs to Office's loader; there is none here.</summary>
        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        /// <summary>The container holding the module's ribbon controls and components; the add-in overrides it.</summary>
        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// Posts the message: OnSendMessage is raised later on the thread that created the module.
        /// Without a synchronization context there is no message loop to post to, so it is raised at once.
        /// </summary>
        public void SendMessage(int message)
        {
            if (synchronizationContext == null)
            {
                RaiseSendMessage(message);
                return;
            }
            synchronizationContext.Post(_ => RaiseSendMessage(message), null);
        }

        /// <summary>The ribbon control (or other component) in GetContainer() with this Id, or null.</summary>
        public object FindRibbonControl(string id)
        {
            return GetContainer()?.Components.OfType<ADXRibbonComponent>().FirstOrDefault(control => control.Id == id);
        }

        /// <summary>What the host does when it loads the add-in: AddinInitialize, then AddinStartupComplete.</summary>
        public void StartUp()
        {
            Raise(() => AddinInitialize?.Invoke(this, EventArgs.Empty));
            Raise(() => AddinStartupComplete?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>What the host does when it unloads the add-in: AddinBeginShutdown.</summary>
        public void ShutDown()
        {
            Raise(() => AddinBeginShutdown?.Invoke(this, EventArgs.Empty));
        }

        public void RaiseSendMessage(int message)
        {
            Raise(() => OnSendMessage?.Invoke(this, new ADXSendMessageEventArgs(message)));
        }

        /// <summary>Reports an exception to the module's OnError handlers; returns false when there are none.</summary>
        public bool RaiseOnError(Exception error)
        {
            var handler = OnError;
            if (handler == null) return false;
            handler(new ADXErrorEventArgs(error));
            return true;
        }

        /// <summary>
        /// Runs an event of the host: an exception thrown by the add-in's handler goes to OnError,
        /// as the host does; it is rethrown when the module has no OnError handler.
        /// </summary>
        public void Raise(Action raise)
        {
            try
            {
                raise();
            }
            catch (Exception error)
            {
                if (!RaiseOnError(error)) throw;
            }
        }

        /// <summary>Raises an event of a component owned by the current module (ribbon controls, application events).</summary>
        internal static void RaiseInCurrent(Action raise)
        {
            if (CurrentInstance == null)
            {
                raise();
                return;
            }
            CurrentInstance.Raise(raise);
        }
    }
}
