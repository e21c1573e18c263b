/*
 * Tree of incident categories, where each node holds its child categories.
 */
using System.Collections.Generic;
using System.Linq;

namespace Syvetia.MSWord.API.Models.Incidents
{
	public class IncidentCategorySummary
	{
		public IncidentCategorySummary()
		{
			// Starting empty lets HasSubcategories report false instead of failing on null.
			SubCategories = new List<IncidentCategorySummary>();
		}
		public int Id { get; set; }

		public string Name { get; set; }

		public IEnumerable<IncidentCategorySummary> SubCategories { get; set; }

		public bool HasSubcategories => SubCategories.Any();
	}
}
