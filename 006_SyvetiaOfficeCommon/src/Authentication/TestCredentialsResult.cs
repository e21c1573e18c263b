namespace Syvetia.Office.Common.Authentication
{
    /// <summary>
    /// Results of a credentials availability test.
    /// </summary>
    public class TestCredentialsResult
    {
        /// <summary>
        /// Gets/sets the test success.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets/sets if the user is a super user or just an end user.
        /// </summary>
        public bool IsSuperUser { get; set; }

        /// <summary>
        /// Gets/sets the user id. Not guaranteed present.
        /// </summary>
        public int? UserId { get; set; }
    }
}
