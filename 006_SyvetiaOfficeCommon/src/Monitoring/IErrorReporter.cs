/*
 * Reports exceptions, directly or in the background, with optional custom data, context and a
 * user-facing flag. It also initialises and shuts down the reporter and registers or deregisters
 * the user. BaseSyvetiaApiClient uses the background variant for failed responses.
 */
using System;
using System.Collections;

namespace Syvetia.Office.Common.Monitoring
{
    public interface IErrorReporter
    {
        void ReportException(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false);
        void ReportExceptionInBackground(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false);

        void Initialise(string appName, string version);
        void RegisterUser(string emailAddress);
        void DeregisterUser();
        void Shutdown();
    }
}
