/*
 * Holds the requested page number, which a new instance sets to 1.
 */
namespace Syvetia.Office.Common.API.Models
{
    public class PagingParameters
    {
        public int PageNumber { get; set; }

        public PagingParameters()
        {
            PageNumber = 1;
        }
    }
}
