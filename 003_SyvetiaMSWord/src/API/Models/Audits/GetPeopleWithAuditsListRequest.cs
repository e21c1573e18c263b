/*
 * Filters for listing people with audits within one company, with the same KPI, project, date,
 * template and archived filters as the company list. CompanyId is not nullable, so it is 0 when
 * not set.
 */
using System;
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSWord.API.Models.Audits
{
	public class
		GetPeopleWithAuditsListRequest : BaseListModelRequest
	{
		public int CompanyId { get; set; }

		public Kpi KpiType { get; set; }
		
		public IEnumerable<int> ProjectIds { get; set; }

		public DateTime? StartDate { get; set; }

		public DateTime? EndDate { get; set; }

		public int? LicenceTemplateId { get; set; }

		public int? TemplateId { get; set; }

        public bool? IncludeArchived { get; set; }
	}
}
