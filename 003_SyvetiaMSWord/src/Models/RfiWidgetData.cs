using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of an RFI widget; the names match GetRfiWidgetRequest.
    /// </summary>
    public class RfiWidgetData : StandardWidgetData
    {
        public RfiStatusEnum? Status { get; set; }
        public RfiTimelinessEnum? Timeliness { get; set; }
        public RfiDirectionEnum? Direction { get; set; }
        public int? SentToCompanyId { get; set; }
    }
}
