namespace Syvetia.MSExcel.Models.Risks
{
    using Syvetia.MSExcel.Enums;
    using Syvetia.Office.Common.API.Models.Contacts;

    /// <summary>
    /// The Risk Or Opportunity model sent to the API when syncing a worksheet.
    /// </summary>
    public class SyncRiskOrOpportunityModel
    {
        #region Properties

        /// <summary>
        /// The vendor code (the unique id held in the worksheet).
        /// </summary>
        public string VendorCode { get; set; }

        /// <summary>
        /// The type.
        /// </summary>
        public RiskOrOpportunityType Type { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the cause.
        /// </summary>
        public string Cause { get; set; }

        /// <summary>
        /// Gets or sets the likelihood.
        /// </summary>
        public RiskLikelihood Likelihood { get; set; }

        /// <summary>
        /// Gets or sets the impact.
        /// </summary>
        public RiskImpact Impact { get; set; }

        /// <summary>
        /// Gets or sets the minimum perceived value.
        /// </summary>
        public decimal? MinimumPerceivedValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum perceived value.
        /// </summary>
        public decimal? MaximumPerceivedValue { get; set; }

        /// <summary>
        /// Gets or sets the expected value.
        /// </summary>
        public decimal? ExpectedValue { get; set; }

        /// <summary>
        /// Gets or sets the comments or mitigation.
        /// </summary>
        public string CommentsOrMitigation { get; set; }

        /// <summary>
        /// Gets or sets the mitigation status or outcome.
        /// </summary>
        public string MitigationStatus { get; set; }

        /// <summary>
        /// Gets or sets the residual risk likelihood.
        /// </summary>
        public RiskLikelihood ResidualRiskLikelihood { get; set; }

        /// <summary>
        /// Gets or sets the residual risk impact.
        /// </summary>
        public RiskImpact ResidualRiskImpact { get; set; }

        /// <summary>
        /// The status.
        /// </summary>
        public RiskStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the accepted status.
        /// </summary>
        public RiskAcceptedStatus AcceptedStatus { get; set; }

        /// <summary>
        /// Gets or sets the user who ran the sync.
        /// </summary>
        public SyncPersonReferenceModel CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the worksheet row the record was read from.
        /// </summary>
        public int? ExcelRowNumber { get; set; }

        #endregion
    }
}
