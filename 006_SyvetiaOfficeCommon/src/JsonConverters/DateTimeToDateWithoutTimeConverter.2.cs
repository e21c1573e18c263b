using Syvetia.Office.Common.Enums;
using Syvetia.Office.Common.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;

namespace Syvetia.Office.Common.JsonConverters
{
    public class DateTimeToDateWithoutTimeConverter : DateTimeConverterBase
    {
        private readonly string _dateFormat;

        public DateTimeToDateWithoutTimeConverter() : this(DateFormat.IsoShortDate.GetEnumDescription())
        { }

        public DateTimeToDateWithoutTimeConverter(DateFormat dateFormatEnum)
            : this(dateFormatEnum.GetEnumDescription())
        { }

        public DateTimeToDateWithoutTimeConverter(string dateFormat)
        {
            _dateFormat = dateFormat;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var date = (DateTime)value;
            // The format string alone decides the output, so the time is dropped only if the
            // format has no time part. The default format is the IsoShortDate description.
            var formatted = date.ToString(_dateFormat);
            writer.WriteValue(formatted);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            var val = token.ToObject<DateTime?>();
            if (val.HasValue)
            {
                // SpecifyKind keeps the ticks and only clears the UTC or local marker, so the
                // returned date carries no zone.
                val = DateTime.SpecifyKind(val.Value, DateTimeKind.Unspecified);
            }
            // JSON null gives null. Any time part is discarded, so a value at 18:30 reads back as
            // midnight of the same day.
            return val?.Date;
        }
    }
}
