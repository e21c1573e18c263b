using Newtonsoft.Json;

namespace Syvetia.Office.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Creates a deep clone of the given object.
        /// </summary>
        /// <typeparam name="T">The type of object being copied</typeparam>
        /// <param name="source">The object instance to copy</param>
        /// <returns>The copied object.</returns>
        public static T Clone<T>(this T source)
        {
            // Auto writes type names where the runtime type differs from the declared one, so
            // derived objects in base-typed members come back as the derived type. Only state that
            // Json.NET serialises is copied.
            var jsonSerializerSettings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto  };
            var deserializedObject =
                JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source, typeof(T), jsonSerializerSettings),
                    typeof(T), jsonSerializerSettings);
            return (T)deserializedObject;
        }
    }
}
