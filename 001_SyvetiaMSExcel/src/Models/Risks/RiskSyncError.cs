namespace Syvetia.MSExcel.Models.Risks
{
    using System.Collections.Generic;

    /// <summary>
    /// The Risk Sync Error model.
    /// </summary>
    public class RiskSyncError
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskSyncError"/> class.
        /// </summary>
        public RiskSyncError()
        {
            // Starts empty so callers can add messages without a null check. Each key maps to one
            // message, so adding a second message under the same key throws.
            this.Errors = new Dictionary<string, string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the vendor code.
        /// </summary>
        public string VendorCode { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        public Dictionary<string, string> Errors { get; set; }

        #endregion
    }
}
