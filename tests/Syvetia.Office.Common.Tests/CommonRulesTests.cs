/*
 * Unit tests of shared rules, run with hand-written fakes in place of the API: error-text parsing,
 * enum description lookup, the date-only JSON converter, and how the exception manager picks
 * handlers and disconnects. ErrorMessageParser and ExceptionManager are subclasses that exist only
 * to reach protected or abstract members. The fakes count Disconnect and report calls so the tests
 * can assert on them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Implementation;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Enums;
using Syvetia.Office.Common.Exceptions.Implementation;
using Syvetia.Office.Common.Exceptions.Models;
using Syvetia.Office.Common.Extensions;
using Syvetia.Office.Common.JsonConverters;
using Syvetia.Office.Common.Monitoring;
using Xunit;

namespace Syvetia.Office.Common.Tests
{
    /// <summary>The rules the add-ins' jobs rest on: error messages, enum descriptions, date-only JSON, disconnecting on 401/403.</summary>
    public class CommonRulesTests
    {
        /// <summary>
        /// Abstract and never instantiated: it exists only to expose the base class's protected
        /// static parser.
        /// </summary>
        private abstract class ErrorMessageParser : BaseSyvetiaApiClient
        {
            public static string Parse(string content) => ParseErrorMessage(content);
        }

        /// <summary>
        /// Message and ExceptionMessage join with a space and take precedence over ErrorMessages,
        /// which join with a comma and take precedence over Error. Key names are case-sensitive, so
        /// an unmatched or non-JSON body comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData("{\"Message\":\"Bad request\",\"ExceptionMessage\":\"Id missing\",\"ErrorMessages\":[\"x\"]}", "Bad request Id missing")]
        [InlineData("{\"ErrorMessages\":[\"Name required\",\"Date required\"],\"Error\":\"x\"}", "Name required, Date required")]
        [InlineData("{\"ErrorMessage\":\"Not allowed\"}", "Not allowed")]
        [InlineData("{\"message\":\"lower case is not read\"}", "{\"message\":\"lower case is not read\"}")]
        [InlineData("Gateway timeout", "Gateway timeout")]
        public void ParseErrorMessage_TakesMessageThenErrorMessagesThenErrorElseTheRawText(string content, string expected)
        {
            Assert.Equal(expected, ErrorMessageParser.Parse(content));
        }

        /// <summary>
        /// Red has no description but shares its text with Crimson's description, which tests the
        /// lookup order.
        /// </summary>
        private enum Colour
        {
            [Description("Light red")] Pink,
            Red,
            [Description("Red")] Crimson,
        }

        [Fact]
        public void EnumDescriptions_AreLookedUpBothWays()
        {
            Assert.Equal("Light red", Colour.Pink.GetEnumDescription());
            // A member without a description falls back to its own name.
            Assert.Equal("Red", Colour.Red.GetEnumDescription());

            Assert.Equal(Colour.Pink, "Light red".GetEnumValueFromDescription<Colour>());
            // A described member is found only by its description, and the first match wins.
            Assert.Throws<ArgumentException>(() => "Pink".GetEnumValueFromDescription<Colour>());
            Assert.Equal(Colour.Red, "Red".GetEnumValueFromDescription<Colour>());
            // A type that is not an enum is refused with a different exception.
            Assert.Throws<InvalidOperationException>(() => "1".GetEnumValueFromDescription<int>());
        }

        private class Dated
        {
            [JsonConverter(typeof(DateTimeToDateWithoutTimeConverter))]
            public DateTime? AsAt { get; set; }
        }

        [Fact]
        public void DateTimeToDateWithoutTimeConverter_WritesAndReadsTheDateOnly()
        {
            // The date is written as year-month-day only; the 23:30 time is dropped, and the Local
            // kind causes no shift to another day.
            Assert.Equal("{\"AsAt\":\"2009-02-15\"}", JsonConvert.SerializeObject(new Dated { AsAt = new DateTime(2009, 2, 15, 23, 30, 0, DateTimeKind.Local) }));

            var read = JsonConvert.DeserializeObject<Dated>("{\"AsAt\":\"2009-02-15T23:30:00\"}").AsAt.Value;
            Assert.Equal(new DateTime(2009, 2, 15), read);
            // The time read in is dropped and the kind is left Unspecified.
            Assert.Equal(DateTimeKind.Unspecified, read.Kind);
            // A JSON null stays null for the nullable property.
            Assert.Null(JsonConvert.DeserializeObject<Dated>("{\"AsAt\":null}").AsAt);
        }

        /// <summary>
        /// An empty subclass, so the abstract base can be built with its properties set directly.
        /// </summary>
        private class ExceptionManager : BaseExceptionManager
        {
        }

        /// <summary>
        /// A fake that counts Disconnect calls; its Status is always Connected.
        /// </summary>
        private class AuthenticationManager : IAuthenticationManager
        {
            public int Disconnects;
            public ConnectionStatus Status => ConnectionStatus.Connected;
            public Task<bool> CheckConnectionStatus() => Task.FromResult(true);
            public Task<bool> CheckConnectionStatusAndTrackLogin() => Task.FromResult(true);
            public Task Connect() => Task.CompletedTask;
            public void Disconnect() => Disconnects++;
            public EventHandler<ConnectionStatus> ConnectionStatusChanged { get; set; }
            public EventHandler<UserDetailsChangedEventModel> UserDataChanged { get; set; }
            public void SetLicenceOverride(int? licenceId) { }
        }

        /// <summary>
        /// A fake that counts every report, in either form.
        /// </summary>
        private class ErrorReporter : IErrorReporter
        {
            public int Reports;
            public void ReportException(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false) => Reports++;
            public void ReportExceptionInBackground(Exception exception, IDictionary customData = null, string contextMessage = null, bool userFacing = false) => Reports++;
            public void Initialise(string appName, string version) { }
            public void RegisterUser(string emailAddress) { }
            public void DeregisterUser() { }
            public void Shutdown() { }
        }

        private class ApplicationSettings : IApplicationSettings
        {
            public string ApiBaseUri => "http://127.0.0.1";
            public string ApiClientId => "api";
            public string ApiClientSecret => "";
            public string ApplicationVersion => "1.0";
            public bool EnableProxy => false;
            public bool EnableDetailedLogging => false;
        }

        /// <summary>
        /// Whatever the status, the default API handler runs and then the always action; only 401
        /// and 403 add one Disconnect.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.Unauthorized, 1)]
        [InlineData(HttpStatusCode.Forbidden, 1)]
        [InlineData(HttpStatusCode.BadRequest, 0)]
        public void ProcessException_DisconnectsOnlyOn401Or403(HttpStatusCode status, int disconnects)
        {
            var authentication = new AuthenticationManager();
            var handled = "";
            var manager = new ExceptionManager
            {
                AuthenticationManager = authentication, ErrorReporter = new ErrorReporter(), ApplicationSettings = new ApplicationSettings(),
                DefaultActions = new ExceptionActions { ApiExceptionAction = e => handled += "default api;", AlwaysAction = e => handled += "always;" }
            };

            manager.ProcessException(new ApiException(status, "no"));

            Assert.Equal(disconnects, authentication.Disconnects);
            Assert.Equal("default api;always;", handled);
        }

        [Fact]
        public void ProcessException_RunsTheCallersHandlerForTheCategoryInsteadOfTheDefault()
        {
            var reporter = new ErrorReporter();
            var handled = "";
            var manager = new ExceptionManager
            {
                AuthenticationManager = new AuthenticationManager(), ErrorReporter = reporter, ApplicationSettings = new ApplicationSettings(),
                DefaultActions = new ExceptionActions { UiExceptionAction = e => handled += "default ui;", DefaultAction = e => handled += "default;" }
            };

            // The caller's UI handler replaces the default UI handler; an exception outside the
            // named categories goes to DefaultAction.
            manager.ProcessException(new UiException(UiExceptionType.ComOperation, "x"), new ExceptionActions { UiExceptionAction = e => handled += "ui;" });
            manager.ProcessException(new InvalidOperationException());

            Assert.Equal("ui;default;", handled);
            // Both exceptions are reported once each, whichever handler ran.
            Assert.Equal(2, reporter.Reports);
        }
    }
}
