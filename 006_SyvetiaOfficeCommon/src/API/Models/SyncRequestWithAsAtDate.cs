/*
 * Adds a nullable as-at date to SyncRequest.
 */
using System;
using Syvetia.Office.Common.JsonConverters;
using Newtonsoft.Json;

namespace Syvetia.Office.Common.API.Models
{
    public class SyncRequestWithAsAtDate<T> : SyncRequest<T>
    {
        /// <summary>
        /// Json.NET routes this value through DateTimeToDateWithoutTimeConverter.
        /// </summary>
        [JsonConverter(typeof(DateTimeToDateWithoutTimeConverter))]
        public DateTime? AsAtDate { get; set; }
    }
}
