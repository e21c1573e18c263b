using System;
using System.Collections;

namespace Syvetia.Office.Common.Monitoring;
/// <summary>
/// Reports exceptions to a monitoring service, either blocking until sent or in the background.
/// </summary>
public interface IErrorReporter
{
    /// <summary>
    /// Reports an exception to a monitoring service, this method will hang the application until the exception has been posted and the promise has completed
    /// </summary>
    /// <param name="exception"></param>
    /// <param name="customData"></param>
    /// <param name="contextMessage"></param>
    /// <param name="userFacing"></param>
    void ReportException(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false);

    /// <summary>
    /// Same as <see cref="ReportException"/> but with no wait on the response - use for non-critical exceptions where we're immediately going back to the calling code to do something else
    /// </summary>
    /// <param name="exception"></param>
    /// <param name="customData"></param>
    /// <param name="contextMessage"></param>
    /// <param name="userFacing">set to true if the exception was displayed to the user</param>
    void ReportExceptionInBackground(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false);

    /// <summary>
    /// Sets up the client - uses a default config file unless you provide an override - note that this config file is hard coded in this project to allow multiple applications to use it in different environments from the same build
    /// </summary>
    /// <param name="appName"></param>
    /// <param name="version"></param>
    void Initialise(string appName, string version);

    /// <summary>
    /// Sets a user in the error reporter context (if supported by the service)
    /// </summary>
    /// <param name="emailAddress"></param>
    void RegisterUser(string emailAddress);

    /// <summary>
    /// Removes a user from the error reporter context (specifically registered to this service, although some will share the same underlying implementation as Pulse Analytics)
    /// </summary>
    void DeregisterUser();

    /// <summary>
    /// Allows us to close the connection properly to avoid dumping any logs that were in the process of being sent
    /// </summary>
    void Shutdown();
}
