namespace Syvetia.MSExcel.Models.Risks
{
    using System.Collections.Generic;

    /// <summary>
    /// The Sync Positions Response model.
    /// </summary>
    public class SyncRiskOrOpportunitiesResponse
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncRiskOrOpportunitiesResponse"/> class.
        /// </summary>
        public SyncRiskOrOpportunitiesResponse()
        {
            // Both lists start empty, so a response can be read without null checks even when it
            // has no records and no errors.
            this.RisksOrOpportunities = new List<RiskOrOpportunityModel>();
            this.Errors = new List<RiskSyncError>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the riskOrOpportunities.
        /// </summary>
        public List<RiskOrOpportunityModel> RisksOrOpportunities { get; set; }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        public List<RiskSyncError> Errors { get; set; }

        #endregion
    }
}
