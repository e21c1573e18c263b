/*
 * Declares the error-reporting contract. After Initialise, an implementation can attach or clear a
 * user and report exceptions either directly or in the background. Each report can carry optional
 * custom data, a context message and a user-facing flag, and Shutdown ends reporting.
 */
using System;
using System.Collections;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSExcel.Monitoring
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
