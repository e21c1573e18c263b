/*
 * Risk and opportunity widget request that adds an optional type and an optional accepted status.
 */
using System;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetRiskAndOpportunityWidgetRequest : GetWidgetRequest
	{
		public RiskOrOpportunityType? Type { get; set; }

		public RiskAcceptedStatus? Status { get; set; }
	}
}
