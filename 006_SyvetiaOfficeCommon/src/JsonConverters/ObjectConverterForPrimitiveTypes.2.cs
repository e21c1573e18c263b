using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Syvetia.Office.Common.JsonConverters
{
    public class ObjectConverterForPrimitiveTypes : JsonConverter<object>
	{
		/// <summary>
		/// Order matters: int is tried before long, and long before double, so 5 reads as int,
		/// 5000000000 as long and 1.5 as double. Date-shaped strings become DateTime. Objects and
		/// arrays come back as a cloned JsonElement.
		/// </summary>
		public override object Read(
			ref Utf8JsonReader reader,
			Type typeToConvert,
			JsonSerializerOptions options) =>
			reader.TokenType switch
			{
				JsonTokenType.True => true,
				JsonTokenType.False => false,
				JsonTokenType.Number when (reader.TryGetInt32(out int intValue)) => intValue,
				JsonTokenType.Number when (reader.TryGetInt64(out long longValue)) => longValue,
				JsonTokenType.Number => reader.GetDouble(),
				JsonTokenType.String when reader.TryGetDateTime(out DateTime datetimeValue) => datetimeValue,
				JsonTokenType.String => reader.GetString(),
				_ => JsonDocument.ParseValue(ref reader).RootElement.Clone()
			};

		/// <summary>
		/// Uses the runtime type, so the value's own members are written, not those of object.
		/// </summary>
		public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options) =>
			JsonSerializer.Serialize(writer, value, value.GetType(), options);
	}
}
