using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Implementation;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Data.Implementation;
using Syvetia.Office.Common.DpiScaling;
using Syvetia.Office.Common.DpiScaling.Implementation;
using Syvetia.Office.Common.Monitoring;
using Syvetia.Office.Common.Monitoring.Implementation;
using Syvetia.Tests.Shared;
using Unity;
using Xunit;

namespace Syvetia.Office.Common.Tests
{
    [CollectionDefinition("API stand-in", DisableParallelization = true)]
    public class ApiStandInCollection
    {
    }

    /// <summary>The sign-in and the shared client's calls, driven through 006's own classes against the API stand-in.</summary>
    [Collection("API stand-in")]
    public class ApiStandInTests
    {
        private const string Email = "test.user@example.com";
        private const string Password = "Password1!";

        private class ApplicationSettings : IApplicationSettings
        {
            public string ApiBaseUri => ApiServer.EnsureStarted();
            public string ApiClientId => "api";
            public string ApiClientSecret => "test-secret";
            public string ApplicationVersion => "1.0.0.0";
            public bool EnableProxy => false;
            public bool EnableDetailedLogging => false;
        }

        /// <summary>
        /// Leaves both connection hooks empty, so Connect runs only the base class's own sign-in
        /// steps.
        /// </summary>
        private class AuthenticationManager : BaseAuthenticationManager
        {
            protected override Task OnConnectionEstablished(UserData userData) => Task.CompletedTask;
            protected override Task OnConnectionLost() => Task.CompletedTask;
        }

        /// <summary>
        /// A new container for each test; within it the client is a singleton, so a sign-in carries
        /// over to later calls on the same client.
        /// </summary>
        private readonly UnityContainer _container = new UnityContainer();

        public ApiStandInTests()
        {
            ApiServer.EnsureStarted();
            _container.RegisterType<IApplicationSettings, ApplicationSettings>();
            _container.RegisterType<IUserDataManager, UserDataManager>();
            _container.RegisterType<IErrorReporter, ErrorReporter>();
            _container.RegisterType<IScalingHelper, ScalingHelper>();
            _container.RegisterSingleton<ICommonApiClient, CommonApiClient>();

            // Clears the stored token and licence override, so a sign-in from an earlier test does
            // not carry over.
            var userData = _container.Resolve<IUserDataManager>().GetUserData();
            userData.ApiAccessToken = null;
            userData.LicenceIdOverride = null;
        }

        /// <summary>
        /// Reads a non-public instance field declared on the form's own class; a wrong name leads
        /// to a NullReferenceException.
        /// </summary>
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void Connect_SignsInThroughTheLoginForm_RefusingAWrongPasswordAndStoringTheTokenForTheRightOne()
        {
            var manager = _container.Resolve<AuthenticationManager>();
            var userData = _container.Resolve<IUserDataManager>().GetUserData();
            string tokenAfterWrongPassword = "not checked";
            var errorShown = false;
            Exception error = null;

            // The login form is a WinForms dialog, so Connect runs on an STA thread that owns its
            // own message loop.
            var thread = new Thread(() =>
            {
                try
                {
                    // Lets awaits inside Connect resume on this thread and gives the continuation
                    // below a scheduler.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    var step = 0;
                    var started = DateTime.UtcNow;
                    // Each tick moves the form on by at most one step: step 0 submits a wrong
                    // password, and step 1 later submits the right one.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.OfType<SyvetiaLoginForm>().FirstOrDefault(f => f.Visible);
                        if (DateTime.UtcNow - started > TimeSpan.FromSeconds(30))
                        {
                            // Never hang: close whatever is still open (the login form or a message box).
                            foreach (var open in Application.OpenForms.Cast<Form>().ToList())
                            {
                                open.Close();
                            }
                        }
                        else if (form != null && step == 0)
                        {
                            Field<TextBox>(form, "emailAddress").Text = Email;
                            Field<TextBox>(form, "password").Text = "wrong password";
                            Field<Button>(form, "loginButton").PerformClick();
                            step = 1;
                        }
                        else if (form != null && step == 1 && Field<Panel>(form, "panelLoginForm").Enabled)
                        {
                            errorShown = Field<Label>(form, "labelError").Visible;
                            tokenAfterWrongPassword = userData.ApiAccessToken;
                            Field<TextBox>(form, "password").Text = Password;
                            Field<Button>(form, "loginButton").PerformClick();
                            step = 2;
                        }
                    };
                    timer.Start();

                    var connect = manager.Connect();
                    // When Connect ends, whether it succeeded or failed, this continuation runs on
                    // the loop's context and ends Application.Run.
                    connect.ContinueWith(t => Application.ExitThread(), TaskScheduler.FromCurrentSynchronizationContext());
                    Application.Run();
                    timer.Stop();
                    // Rethrows any failure from Connect; the catch below stores it in error so the
                    // test thread can report it.
                    connect.GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The 60 s join leaves room for the 30 s guard that closes open forms.
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "Connect did not finish");
            Assert.Null(error);

            Assert.True(errorShown);
            // The wrong password left no token behind.
            Assert.Null(tokenAfterWrongPassword);
            Assert.Equal(ConnectionStatus.Connected, manager.Status);
            Assert.False(string.IsNullOrWhiteSpace(userData.ApiAccessToken));
            Assert.Equal(Email, userData.EmailAddress);
            Assert.Equal(1, userData.UserId);
            Assert.Contains("\"ActionName\":\"Logged In\"", ApiServer.GetState("tracking"));
        }

        [Fact]
        public async Task LogIn_WithTheEmailLeftEmpty_IsRefusedByTheServer()
        {
            // The empty email is refused, and the client reports this as false rather than
            // throwing.
            Assert.False(await _container.Resolve<ICommonApiClient>().LogIn("", Password));
        }

        [Fact]
        public async Task GetProjects_GathersEveryPage_LeavingArchivedOutUnlessAsked()
        {
            var client = _container.Resolve<ICommonApiClient>();
            Assert.True(await client.LogIn(Email, Password));

            // Null leaves archived projects out, while true includes them.
            var current = (await client.GetProjects(null)).Select(p => p.Id).ToList();
            var all = (await client.GetProjects(true)).Select(p => p.Id).ToList();

            // Licence 1 holds projects 101..114; 104, 109 and 113 are archived. A page holds 10.
            Assert.Equal(Enumerable.Range(101, 14).Except(new[] { 104, 109, 113 }), current);
            // 14 ids with pages of 10 need two pages, so the full list shows the second page was
            // fetched; the filtered list keeps 11.
            Assert.Equal(Enumerable.Range(101, 14), all);
        }

        [Fact]
        public async Task LicenceOverride_SelectsTheLicenceTheCallsWorkIn()
        {
            var client = _container.Resolve<ICommonApiClient>();
            var manager = _container.Resolve<AuthenticationManager>();
            Assert.True(await client.LogIn(Email, Password));

            var details = await client.GetUserDetails();
            Assert.Equal("Test User", details.Name);
            Assert.True(details.HasAccessToMultipleLicences);
            var licences = (await client.GetLicences()).ToList();
            Assert.Equal(new[] { 1, 2 }, licences.Select(l => l.Id));
            Assert.Equal(1, licences.Single(l => l.IsPrimary).Id);

            Assert.Equal("Northgate Construction Ltd", (await client.GetLicenceCompany()).Name);
            // The override changes the licence that later calls on the same client work in,
            // without signing in again.
            manager.SetLicenceOverride(2);
            Assert.Equal("Harbourside Developments Ltd", (await client.GetLicenceCompany()).Name);

            // A licence the user does not hold is refused.
            manager.SetLicenceOverride(3);
            var refused = await Assert.ThrowsAsync<ApiException>(() => client.GetLicenceCompany());
            // The refusal surfaces as an ApiException carrying the 403 status.
            Assert.Equal(HttpStatusCode.Forbidden, refused.HttpStatusCode);
        }
    }
}
