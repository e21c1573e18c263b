/*
 * One page of items with paging totals; a new instance starts with an empty list at page 1 of 1,
 * and NumberOfItems at zero.
 */
using System.Collections.Generic;

namespace Syvetia.Office.Common.API
{
    public class ListModel<T>
    {
        public IEnumerable<T> Items { get; set; }
        public int NumberOfItems { get; set; }
        public int CurrentPage { get; set; }
        public int NumberOfPages { get; set; }

        public ListModel()
        {
            Items = new List<T>();
            CurrentPage = 1;
            NumberOfPages = 1;
        }
    }
}
