using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Monitoring;
using StackifyLib;
using System;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Exceptions.Models;
using Unity;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace Syvetia.Office.Common.Exceptions.Implementation
{
    /// <summary>
    /// Unity fills the Dependency properties after construction, so they are null until the
    /// container has built the instance.
    /// </summary>
    public abstract class BaseExceptionManager : IExceptionManager
    {
        [Dependency]
        public IAuthenticationManager AuthenticationManager { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }
        
        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }
        public ExceptionActions DefaultActions { get; set; }

        /// <summary>
        /// Steps in order: detailed log if enabled, remote report, sign-out on 401 or 403, one
        /// kind-specific handler, then the always handler. A handler given in actions replaces the
        /// matching default handler; the two never both run.
        /// </summary>
        public virtual void ProcessException(Exception ex, ExceptionActions actions = null,
            Object extraData = null, string contextMessage = null, bool isUserFacing = false)
        {
            IDictionary logData = null;

            if (extraData != null)
            {
                // Extra data is reported under the key "data". Without it, the report gets null
                // log data.
                logData = new Dictionary<string, object> {{"data", extraData}};
            }

            if (this.ApplicationSettings.EnableDetailedLogging)
            {
                Logger.QueueException(ex);
            }
            
            this.ErrorReporter.ReportExceptionInBackground(ex, logData, contextMessage, isUserFacing);

            switch (ex)
            {
                case ApiException apiException:
                    if (apiException.HttpStatusCode.Equals(HttpStatusCode.Unauthorized) ||
                        apiException.HttpStatusCode.Equals(HttpStatusCode.Forbidden))
                    {
                        // Refused access signs out before any handler runs, so handlers already
                        // see the disconnected state.
                        this.AuthenticationManager.Disconnect();
                    }

                    if (actions?.ApiExceptionAction != null)
                    {
                        actions.ApiExceptionAction?.Invoke(ex);
                    }
                    else
                    {
                        this.DefaultActions?.ApiExceptionAction?.Invoke(ex);
                    }

                    break;
                case UiException uiException:
                    if (actions?.UiExceptionAction != null)
                    {
                        actions.UiExceptionAction?.Invoke(ex);
                    }
                    else
                    {
                        this.DefaultActions?.UiExceptionAction?.Invoke(ex);
                    }

                    break;
                default:
                    if (actions?.DefaultAction != null)
                    {
                        actions.DefaultAction?.Invoke(ex);
                    }
                    else
                    {
                        this.DefaultActions?.DefaultAction?.Invoke(ex);
                    }
                    break;
            }

            // Runs for every kind of exception, after the kind-specific handler.
            if (actions?.AlwaysAction != null)
            {
                actions.AlwaysAction?.Invoke(ex);
            }
            else
            {
                this.DefaultActions?.AlwaysAction?.Invoke(ex);
            }
        }
    }
}
