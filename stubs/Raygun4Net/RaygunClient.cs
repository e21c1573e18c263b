// Stand-in for Mindscape.Raygun4Net (the real client sends crash reports to Raygun's service).
// Only the members the add-ins call; reports are recorded in memory and in a local file, never sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;

namespace Mindscape.Raygun4Net
{
    /// <summary>The "RaygunSettings" configuration section.</summary>
    public class RaygunSettings : ConfigurationSection
    {
        [ConfigurationProperty("apikey", IsRequired = true)]
        public string ApiKey
        {
            get => (string)this["apikey"];
            set => this["apikey"] = value;
        }
    }

    public class RaygunClient
    {
        private static readonly object Sync = new object();

        public RaygunClient(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; }

        public string User { get; set; }

        public string ApplicationVersion { get; set; }

        /// <summary>Every report this process made, newest last.</summary>
        public static List<string> Reports { get; } = new List<string>();

        public void Send(Exception exception, IList<string> tags, IDictionary userCustomData)
        {
            var report = $"{DateTime.Now:O} user={User} version={ApplicationVersion} tags={string.Join(",", tags ?? new List<string>())} {exception}";
            lock (Sync)
            {
                Reports.Add(report);
                try
                {
                    var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Raygun", "reports.txt");
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, report + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }

        public Task SendInBackground(Exception exception, IList<string> tags, IDictionary userCustomData)
        {
            return Task.Run(() => Send(exception, tags, userCustomData));
        }
    }
}
