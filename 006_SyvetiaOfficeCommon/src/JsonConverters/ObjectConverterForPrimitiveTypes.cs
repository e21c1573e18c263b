/*
 * A System.Text.Json converter that reads object-typed values as plain CLR primitives instead of
 * JsonElement.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Syvetia.Office.Common.JsonConverters
{
    public class ObjectConverterForPrimitiveTypes : JsonConverter<object>
    {
        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var tokenType = reader.TokenType;

            switch (tokenType)
            {
                case JsonTokenType.False:
                    return false;
                case JsonTokenType.True:
                    return true;
                case JsonTokenType.Number:
                    // Picks the narrowest type that fits: 42 becomes int, 5000000000 (too big for
                    // Int32) becomes long, and 1.5 becomes double.
                    if (reader.TryGetInt32(out var i))
                        return i;
                    else if (reader.TryGetInt64(out var l))
                        return l;
                    else
                        return reader.GetDouble();
                case JsonTokenType.String:
                    // A string that parses as a date, such as an ISO 8601 timestamp, becomes a
                    // DateTime; any other text stays a string.
                    return reader.TryGetDateTime(out var datetime) ? (object)datetime : reader.GetString();
                default:
                    // Objects and arrays come back as a JsonElement; Clone makes it independent of
                    // the parsed document.
                    return JsonDocument.ParseValue(ref reader).RootElement.Clone();
            }
        }

        public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
        {
            // Serializes using the value's runtime type, so an int is written as a plain JSON
            // number.
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }
}
