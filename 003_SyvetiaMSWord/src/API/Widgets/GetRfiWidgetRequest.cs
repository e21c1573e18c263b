using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// Specific request class that extends <see cref="GetWidgetRequest">GetWidgetRequest</see>.
	/// </summary>
	public class GetRfiWidgetRequest : GetWidgetRequest
	{
		/// <summary>
		/// Each filter is nullable; null means that filter is not specified.
		/// </summary>
		public RfiStatusEnum? Status { get; set; }

		public RfiTimelinessEnum? Timeliness { get; set; }

		public RfiDirectionEnum? Direction { get; set; }

		public int? SentToCompanyId { get; set; }
	}
}
