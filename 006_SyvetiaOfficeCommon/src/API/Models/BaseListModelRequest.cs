/*
 * Base list request whose constructor sets Paging non-null, starting at page 1.
 */
namespace Syvetia.Office.Common.API.Models
{
    public class BaseListModelRequest
    {
        public PagingParameters Paging { get; set; }

        public BaseListModelRequest()
        {
            Paging = new PagingParameters();
        }
    }
}
