using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using Unity;

namespace Syvetia.Office.Common.Monitoring.Implementation
{
    public class ErrorReporter : IErrorReporter
    {
        private static readonly RaygunClient Client;
        private static readonly List<string> Tags;

        /// <summary>
        /// Client stays null when the "RaygunSettings" section is missing or of another type. Every
        /// send then does nothing, but Initialise still records tags.
        /// </summary>
        static ErrorReporter()
        {
            if (ConfigurationManager.GetSection("RaygunSettings") is RaygunSettings settings)
            {
                Client = new RaygunClient(settings.ApiKey);
            }

            Tags = new List<string>();
        }

        public void DeregisterUser()
        {
            if (Client == null)
            {
                return;
            }

            Client.User = null;
        }

        public void Initialise(string appName, string version)
        {
            // Tags is static, so it is shared by every instance. An app name that is already
            // present is not added again.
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

        public void RegisterUser(string emailAddress)
        {
            if (Client == null)
            {
                return;
            }

            Client.User = emailAddress;
        }

        public void ReportException(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false)
        {
            if (contextMessage != null)
            {
                if (customData == null)
                {
                    customData = new Dictionary<string, string>();
                }
                // This writes into the caller's dictionary and replaces any "context" entry
                // already in it.
                customData["context"] = contextMessage;
            }

            // The list is copied so that "User Facing" is added to this report only, not to the
            // shared static list.
            var tags = new List<string>(Tags);
            if (userFacing)
            {
                tags.Add("User Facing");
            }
            Client?.Send(exception, tags, customData);
        }

        public void ReportExceptionInBackground(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false)
        {
            if (contextMessage != null)
            {
                if (customData == null)
                {
                    customData = new Dictionary<string, string>();
                }
                customData["context"] = contextMessage;
            }

            // The list is copied for the same reason as in ReportException.
            var tags = new List<string>(Tags);
            if (userFacing)
            {
                tags.Add("User Facing");
            }
            Client?.SendInBackground(exception, tags, customData);
        }

        public void Shutdown()
        {
        }
    }
}
