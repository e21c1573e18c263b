/*
 * A plan type name paired with an optional numeric id.
 */
namespace Syvetia.MSWord.API.Models.Time
{
	public class PlanTypeModel
	{
		public int? Id { get; set; }

		public string PlanTypeName { get; set; }
	}
}
