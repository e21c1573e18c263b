namespace Syvetia.MSExcel.Models.Risks
{
    using System;

    using Syvetia.MSExcel.Enums;
    using Syvetia.Office.Common.API.Models;
    using Syvetia.Office.Common.API.Models.Contacts;

    /// <summary>
    /// The Risk Or Opportunity model.
    /// </summary>
    public class RiskOrOpportunityModel
    {
        #region Properties

        /// <summary>
        /// The id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The vendor code.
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
        /// Gets or sets the reassessment date.
        /// </summary>
        public DateTime? ReassessmentDate { get; set; }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        public PersonReferenceModel Owner { get; set; }

        /// <summary>
        /// Gets or sets the company responsible.
        /// </summary>
        public CompanyReferenceModel CompanyResponsible { get; set; }

        #endregion
    }
}
