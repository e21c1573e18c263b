namespace Syvetia.Office.Common.Authentication
{
    /// <summary>
    /// The response recieved from the web server when testing user credentials.
    /// </summary>
    public class TestCredentialsResponse
    {
        /// <summary>
        /// Gets/sets the UserId.
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// Gets/sets the user email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets/sets if the user is a super user; a missing JSON field leaves it
        /// false.
        /// </summary>
        public bool IsSuperUser { get; set; }
    }
}
