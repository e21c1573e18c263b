/*
 * Named action with a dictionary of properties of any value type; both start null.
 */
using System.Collections.Generic;

namespace Syvetia.Office.Common.API.Models.Tracking
{
    public class TrackRequest
    {
        public string ActionName { get; set; }

        public Dictionary<string, object> Properties { get; set; }
    }
}
