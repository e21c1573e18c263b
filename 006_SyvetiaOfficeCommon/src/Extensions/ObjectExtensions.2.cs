using Newtonsoft.Json;

namespace Syvetia.Office.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// This is a deep copy through a JSON round trip, so only what Json.NET serializes is kept.
        /// With Auto, derived runtime types are preserved.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            string serialized = JsonConvert.SerializeObject(source, typeof(T), settings);
            return (T)JsonConvert.DeserializeObject(serialized, typeof(T), settings);
        }
    }
}
