/*
 * List request for audit templates that adds a KPI type, project ids and an optional archived flag
 * to the base list request.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSWord.API.Models.Audits
{
	public class GetAuditTemplatesListRequest : BaseListModelRequest
    {
		public Kpi KpiType { get; set; }

		public IEnumerable<int> ProjectIds { get; set; }

        public bool? IncludeArchived { get; set; }
	}
}
