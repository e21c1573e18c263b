/*
 * Batch of updates of type T with string metadata; the constructor creates an empty Updates list
 * but leaves MetaData null.
 */
using System.Collections.Generic;

namespace Syvetia.Office.Common.API.Models
{
    public class SyncRequest<T>
    {
        public List<T> Updates { get; set; }
        public Dictionary<string, string> MetaData { get; set; }

        public SyncRequest()
        {
            Updates = new List<T>();
        }
    }
}
