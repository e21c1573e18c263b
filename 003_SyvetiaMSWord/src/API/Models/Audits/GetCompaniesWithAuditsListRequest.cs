/*
 * Filters for listing companies that have audits: KPI, projects, an optional start and end date,
 * template and licence template ids, and an archived flag, where each nullable member may be left
 * unset.
 */
using System;
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSWord.API.Models.Audits
{
	public class
		GetCompaniesWithAuditsListRequest : BaseListModelRequest
	{
		public Kpi KpiType { get; set; }

		public IEnumerable<int> ProjectIds { get; set; }

		public DateTime? StartDate { get; set; }

		public DateTime? EndDate { get; set; }

		public int? TemplateId { get; set; }

		public int? LicenceTemplateId { get; set; }

        public bool? IncludeArchived { get; set; }
	}
}
