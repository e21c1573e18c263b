using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace Syvetia.Tests.Shared
{
    /// <summary>
    /// Starts the Syvetia web API stand-in (stubs/SyvetiaApi, built to its bin/Debug) once per test process on the apiUrl of the
    /// test project's App.config, waits until it answers, and stops it when the process exits. Call ApiServer.EnsureStarted()
    /// before the add-in's code first talks to the API (e.g. in the test class constructor).
    /// </summary>
    public static class ApiServer
    {
        /// <summary>
        /// Serialises EnsureStarted, so tests that start together launch only one process.
        /// </summary>
        private static readonly object Sync = new object();
        private static readonly List<string> Output = new List<string>();
        private static Process _process;

        public static string BaseUrl => ConfigurationManager.AppSettings["apiUrl"];

        public static string EnsureStarted()
        {
            lock (Sync)
            {
                // A running process is reused; one that has exited is started again below.
                if (_process != null && !_process.HasExited)
                {
                    return BaseUrl;
                }

                if (string.IsNullOrWhiteSpace(BaseUrl))
                {
                    throw new InvalidOperationException("apiUrl is missing from the test project's App.config");
                }

                var dll = Path.Combine(FindRepositoryRoot(), "stubs", "SyvetiaApi", "bin", "Debug", "SyvetiaApi.dll");
                if (!File.Exists(dll))
                {
                    throw new FileNotFoundException("Build stubs/SyvetiaApi first", dll);
                }

                // When this variable is set, the host it names is used; otherwise "dotnet" is
                // resolved from the PATH.
                var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
                var start = new ProcessStartInfo(string.IsNullOrEmpty(dotnet) ? "dotnet" : dotnet,
                    $"\"{dll}\" --urls {BaseUrl} --exit-with {Process.GetCurrentProcess().Id}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                _process = Process.Start(start);
                _process.OutputDataReceived += (s, e) => { lock (Output) { if (e.Data != null) Output.Add(e.Data); } };
                _process.ErrorDataReceived += (s, e) => { lock (Output) { if (e.Data != null) Output.Add(e.Data); } };
                // The data events fire only once asynchronous reading has begun on each redirected
                // stream.
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop();

                WaitUntilAnswering();
                return BaseUrl;
            }
        }

        /// <summary>What a part of the stand-in holds under this name (GET /stand-in/state/{name}), as JSON; null when none.</summary>
        public static string GetState(string name)
        {
            EnsureStarted();
            using (var http = new HttpClient())
            {
                var response = http.GetAsync($"{BaseUrl}/stand-in/state/{name}").Result;
                // Any non-success status, such as an unknown name, reads as null.
                return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null;
            }
        }

        private static void WaitUntilAnswering()
        {
            // Polls every 200 ms for up to 60 s, with each request limited to 2 s. Any HTTP
            // response counts as answering, whatever its status; only a failed or timed-out
            // request throws the AggregateException that leads to another try.
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) })
            {
                var deadline = DateTime.UtcNow.AddSeconds(60);
                while (DateTime.UtcNow < deadline)
                {
                    // An exited process will never answer, so polling stops and the failure is
                    // reported.
                    if (_process.HasExited)
                    {
                        break;
                    }

                    try
                    {
                        http.GetAsync($"{BaseUrl}/stand-in/state/started").Wait();
                        return;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            string output;
            lock (Output)
            {
                output = string.Join(Environment.NewLine, Output);
            }

            Stop();
            throw new InvalidOperationException($"The API stand-in did not start on {BaseUrl}:{Environment.NewLine}{output}");
        }

        private static void Stop()
        {
            try
            {
                // Kill throws InvalidOperationException if the process ends between this check and
                // the call; the catch below absorbs it.
                if (_process != null && !_process.HasExited)
                {
                    _process.Kill();
                }
            }
            catch (InvalidOperationException)
            {
                // Already gone.
            }
        }

        private static string FindRepositoryRoot()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder until a folder holds the solution file;
            // reaching the root without one throws.
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Syvetia.sln")))
            {
                directory = directory.Parent;
            }

            return directory?.FullName ?? throw new DirectoryNotFoundException("Syvetia.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
