/*
 * Cost widget request that adds an optional numeric program type to the common widget filters.
 */
namespace Syvetia.MSWord.API.Widgets
{
	public class GetCostWidgetRequest : GetWidgetRequest
	{
		public int? ProgramType { get; set; }
	}
}
