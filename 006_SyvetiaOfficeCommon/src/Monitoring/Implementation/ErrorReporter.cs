using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using Mindscape.Raygun4Net;

namespace Syvetia.Office.Common.Monitoring.Implementation
{
    /// <summary>
    /// All instances share one static client and tag list, so settings made through one reporter
    /// apply to every other.
    /// </summary>
    public class ErrorReporter : IErrorReporter
    {
        private static readonly RaygunClient Client;
        private static readonly List<string> Tags;
        static ErrorReporter()
        {
            // Without a RaygunSettings section the client stays null, and every method below
            // quietly does nothing except record tags.
            var raygunSettings = ConfigurationManager.GetSection("RaygunSettings") as RaygunSettings;
            if (raygunSettings != null)
            {
                Client = new RaygunClient(raygunSettings.ApiKey);
            }
            Tags = new List<string>();
        }
        /// <summary>
        /// Indicates the deregistration of a user, for purposes of outgoing exceptions.
        /// </summary>
        public void DeregisterUser()
        {
            if (Client == null)
            {
                return;
            }

            Client.User = null;
        }
        /// <summary>
        /// Initialises the error reporter.
        /// </summary>
        /// <param name="appName">The application's name.</param>
        /// <param name="version">The version of the application (optional).</param>
        public void Initialise(string appName, string version)
        {
            // also want to send the current app name and version with each bug report.
            if (!Tags.Contains(appName))
            {
                // The Contains check stops repeated Initialise calls from adding the same name
                // twice to the shared tag list.
                Tags.Add(appName);
            }

            if (Client == null)
            {
                return;
            }

            Client.ApplicationVersion = version;
        }
        /// <summary>
        /// Indicates the registration of a user, for purposes of outgoing exceptions.
        /// </summary>
        /// <param name="emailAddress">The user's email address.</param>
        public void RegisterUser(string emailAddress)
        {
            if (Client == null)
            {
                return;
            }

            Client.User = emailAddress;
        }
        /// <summary>
        /// Reports the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="customData">The custom data.</param>
        /// <param name="contextMessage">The context message.</param>
        /// <param name="userFacing">A value indicating whether a message has been presented to the user.</param>
        public void ReportException(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false)
        {
            if (contextMessage != null)
            {
                customData = customData ?? new Dictionary<string, string>();
                // A caller-supplied dictionary is changed in place, and any existing "context"
                // entry is overwritten.
                customData["context"] = contextMessage;
            }

            // Copied so that "User Facing" is added only to this report and never to the shared
            // static list.
            var tags = new List<string>(Tags);

            if (userFacing)
            {
                // indicates this exception is shown to the user.
                tags.Add("User Facing");
            }

            // report under whichever names are known, even if we don't have user data yet.
            Client?.Send(exception, tags, customData);
        }
        /// <summary>
        /// Reports the exception in a background thread.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="customData">The custom data.</param>
        /// <param name="contextMessage">The context message.</param>
        /// <param name="userFacing">A value indicating whether a message has been presented to the user.</param>
        public void ReportExceptionInBackground(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false)
        {
            if (contextMessage != null)
            {
                customData = customData ?? new Dictionary<string, string>();
                customData["context"] = contextMessage;
            }

            var tags = new List<string>(Tags);

            if (userFacing)
            {
                // indicates this exception is shown to the user.
                tags.Add("User Facing");
            }

            // Same tag and context rules as ReportException, but this call does not wait for the
            // send to finish.
            Client?.SendInBackground(exception, tags, customData);
        }
        /// <summary>
        /// Cleans up all resources used by the exception handler.
        /// </summary>
        public void Shutdown()
        {

        }
    }
}
