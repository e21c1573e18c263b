/*
 * Logs, reports and reacts to any exception passed to ProcessException. Unity injects the
 * authentication, reporting and settings dependencies as properties, so they must be set before
 * the first call. Each exception is queued to Stackify only when detailed logging is enabled, is
 * always handed to the error reporter, and is then routed by type to one callback. Callbacks
 * passed with the call override DefaultActions one slot at a time, and the always-callback runs
 * last.
 */
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Monitoring;
using StackifyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using Unity;

namespace Syvetia.Office.Common.Exceptions.Implementation
{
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
        /// Actions are resolved per slot: if actions is given but its ApiExceptionAction is null,
        /// the DefaultActions API callback runs instead; if both are null, that slot does nothing.
        /// </summary>
        public virtual void ProcessException(Exception ex, ExceptionActions actions = null, object extraData = null, string contextMessage = null, bool isUserFacing = false)
        {
            // Stays null when there is no extra data, so the reporter gets no dictionary rather
            // than an empty one.
            IDictionary data = null;
            if (extraData != null)
            {
                data = new Dictionary<string, object> { { "data", extraData } };
            }

            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.QueueException(ex);

            }
        
            ErrorReporter.ReportExceptionInBackground(ex, data, contextMessage, isUserFacing);

            // Exactly one of the three type-specific callbacks runs for each exception: API, UI,
            // or default for everything else.
            switch (ex)
            {
                case ApiException apiEx:
                    {
                        // A 401 or 403 response disconnects the session before any callback runs,
                        // so callbacks already see the disconnected state.
                        if (apiEx.HttpStatusCode.Equals(HttpStatusCode.Unauthorized) || apiEx.HttpStatusCode.Equals(HttpStatusCode.Forbidden))
                        {
                            AuthenticationManager.Disconnect();
                        }

                        if (actions?.ApiExceptionAction != null)
                        {
                            actions.ApiExceptionAction?.Invoke(ex);
                        }
                        else
                        {
                            DefaultActions?.ApiExceptionAction?.Invoke(ex);
                        }

                        break;
                    }
                case UiException _:
                    {
                        if (actions?.UiExceptionAction != null)
                        {
                            actions.UiExceptionAction?.Invoke(ex);
                        }
                        else
                        {
                            DefaultActions?.UiExceptionAction?.Invoke(ex);
                        }

                        break;
                    }
                default:
                    {
                        if (actions?.DefaultAction != null)
                        {
                            actions.DefaultAction?.Invoke(ex);
                        }
                        else
                        {
                            DefaultActions?.DefaultAction?.Invoke(ex);
                        }

                        break;
                    }
            }

            // Runs after the type-specific callback, whatever the exception type.
            if (actions?.AlwaysAction != null)
            {
                actions.AlwaysAction?.Invoke(ex);
            }
            else
            {
                DefaultActions?.AlwaysAction?.Invoke(ex);
            }
        }
    }
}
