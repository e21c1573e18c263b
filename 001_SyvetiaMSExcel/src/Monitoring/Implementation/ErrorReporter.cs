/*
 * Sends exceptions to Raygun when a "RaygunSettings" configuration section exists, and otherwise
 * quietly drops reports and user changes. The client and the tag list are static, so every
 * instance shares one client, one current user and the app names added by Initialise. Each report
 * copies the shared tags, adds "User Facing" when asked, and puts an optional context message into
 * the custom data before sending it in the foreground or the background.
 */
namespace Syvetia.MSExcel.Monitoring.Implementation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    using Mindscape.Raygun4Net;

    public class ErrorReporter : IErrorReporter
    {
        #region Static Fields

        /// <summary>
        /// The client.
        /// </summary>
        private static readonly RaygunClient Client;

        /// <summary>
        /// The tags.
        /// </summary>
        private static readonly List<string> Tags;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes static members of the <see cref="ErrorReporter"/> class.
        /// </summary>
        static ErrorReporter()
        {
            // The section is read once per process; if it is missing or of another type, Client
            // stays null and every later call skips its Raygun work.
            var settings = ConfigurationManager.GetSection("RaygunSettings") as RaygunSettings;
            if (settings != null)
            {
                Client = new RaygunClient(settings.ApiKey);
            }

            Tags = new List<string>();
        }

        #endregion

        #region Public Methods and Operators

        /// <inheritdoc />
        public void DeregisterUser()
        {
            if (Client == null)
            {
                return;
            }

            Client.User = null;
        }

        /// <inheritdoc />
        public void Initialise(string appName, string version)
        {
            // Names are added only once, so calling Initialise twice with the same app name adds
            // one tag; the tag is recorded even when there is no client.
            if (!Tags.Contains(appName))
            {
                Tags.Add(appName);
            }

            if (Client == null)
            {
                return;
            }

            Client.ApplicationVersion = version;
        }

        /// <inheritdoc />
        public void RegisterUser(string emailAddress)
        {
            if (Client == null)
            {
                return;
            }

            Client.User = emailAddress;
        }

        /// <inheritdoc />
        public void ReportException(
            Exception exception,
            IDictionary customData = null,
            string contextMessage = null,
            bool userFacing = false)
        {
            // The message is stored under the key "context"; a dictionary passed in by the caller
            // is written into directly, replacing any "context" entry it already holds.
            if (contextMessage != null)
            {
                if (customData == null)
                {
                    customData = new Dictionary<string, string>();
                }

                customData["context"] = contextMessage;
            }

            // Copying keeps "User Facing" out of the shared list, so one user-facing report does
            // not tag every later report.
            List<string> tags = new List<string>(Tags);

            if (userFacing)
            {
                tags.Add("User Facing");
            }

            Client?.Send(exception, tags, customData);
        }

        /// <inheritdoc />
        public void ReportExceptionInBackground(
            Exception exception,
            IDictionary customData = null,
            string contextMessage = null,
            bool userFacing = false)
        {
            if (contextMessage != null)
            {
                if (customData == null)
                {
                    customData = new Dictionary<string, string>();
                }

                customData["context"] = contextMessage;
            }

            List<string> tags = new List<string>(Tags);

            if (userFacing)
            {
                tags.Add("User Facing");
            }

            // Same preparation as ReportException, but SendInBackground returns without waiting
            // for the send to finish.
            Client?.SendInBackground(exception, tags, customData);
        }

        /// <inheritdoc />
        public void Shutdown()
        {
        }

        #endregion
    }
}
