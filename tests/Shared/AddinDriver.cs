// What the add-in test drivers (ExcelAddin, WordAddin, ProjectAddin) share: running the message loop while waiting for the
// add-in, and reading a private field of a form, control or module.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Syvetia.Tests.Shared
{
    public abstract class AddinDriver
    {
        /// <summary>A private field of a form or control, e.g. a pane's "projectList".</summary>
        public static T FieldOf<T>(object owner, string fieldName)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, fieldName);
        }

        /// <summary>
        /// How many sign-ins the API stand-in has tracked. "Logged In" is the last call of a connect, so a test waits for it
        /// before it disconnects: the add-in cannot send it without a token.
        /// </summary>
        public static int SignInsTracked => Regex.Matches(ApiServer.GetState("tracking") ?? "", "\"ActionName\":\"Logged In\"").Count;

        /// <summary>What the add-in shows, added to the message of a wait that timed out.</summary>
        protected virtual string State => "";

        /// <summary>Runs the message loop (posted messages, awaits on this thread, timers) until the condition holds.</summary>
        public void WaitFor(Func<bool> condition, int timeoutMilliseconds = 15000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "Timed out waiting for the add-in" + State);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Pump(int milliseconds)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            WaitFor(() => DateTime.UtcNow >= until);
        }
    }
}
