/*
 * Exposes a nullable, settable Limit for paged API requests.
 */
namespace Syvetia.Office.Common.API
{
    public interface IPagingInfo
    {
        int? Limit { get; set; }
    }
}
