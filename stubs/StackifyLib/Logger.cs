// Stand-in for StackifyLib's Logger (the real library ships logs to Stackify's service).
// Only the members the add-ins call; each entry is appended to a local log file instead.
using System;
using System.IO;

namespace StackifyLib
{
    public static class Logger
    {
        private static readonly object Sync = new object();

        /// <summary>The local log: %LOCALAPPDATA%/StackifyLib/log.txt.</summary>
        public static string LogPath { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StackifyLib", "log.txt");

        public static void Queue(string level, string message, object debugData = null)
        {
            Write($"{level} {message}{(debugData == null ? "" : " " + debugData)}");
        }

        public static void QueueException(Exception ex)
        {
            Write($"ERROR {ex}");
        }

        private static void Write(string line)
        {
            try
            {
                lock (Sync)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                    File.AppendAllText(LogPath, $"{DateTime.Now:O} {line}{Environment.NewLine}");
                }
            }
            catch (IOException)
            {
                // Logging never stops the caller.
            }
        }
    }
}
