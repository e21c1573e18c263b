/*
 * Filters for listing companies that have RFIs: project ids and an optional archived flag.
 */
using System.Collections.Generic;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSWord.API.Models.Rfis
{
	public class
		GetCompaniesWithRfisListRequest : BaseListModelRequest
	{
		public IEnumerable<int> ProjectIds { get; set; }

		public bool? IncludeArchived { get; set; }
	}
}
