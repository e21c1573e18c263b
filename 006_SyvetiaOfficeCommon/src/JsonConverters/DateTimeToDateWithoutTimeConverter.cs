using System;
using Syvetia.Office.Common.Enums;
using Syvetia.Office.Common.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Syvetia.Office.Common.JsonConverters
{
    /// <summary>
    /// Converter to have serializer allow serialize dates without time and ignore timezones
    /// Example from DateTime "2009-02-15T00:00:00+02:00" (Kind Local) -> "2009-02-15" 
    /// </summary>
    public class DateTimeToDateWithoutTimeConverter : DateTimeConverterBase
    {
        /// <summary>
        /// Passed straight to DateTime.ToString, so it must be a valid .NET date format string.
        /// </summary>
        private readonly string _dateFormat;

        /// <summary>
        /// Default constructor uses iso8061 YYYY-MM-DD
        /// </summary>
        public DateTimeToDateWithoutTimeConverter()
            : this(DateFormat.IsoShortDate.GetEnumDescription())
        {
        }
        public DateTimeToDateWithoutTimeConverter(DateFormat dateFormatEnum)
            : this(dateFormatEnum.GetEnumDescription()) { }
        public DateTimeToDateWithoutTimeConverter(string dateFormat)
        {
            _dateFormat = dateFormat;
        }

        public override bool CanConvert(Type objectType)
        {
            //can apply on DateTime and DateTime?
            return objectType == typeof(DateTime) ||
                   objectType == typeof(DateTime?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            //write value as date only
            var s = ((DateTime)value).ToString(_dateFormat);
            // Written as a plain string, so no time or offset reaches the JSON.
            writer.WriteValue(s);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            //ignoring timezones
            var dt = JToken.Load(reader).ToObject<DateTime?>();
            if (dt.HasValue)
            {
                // Kind is set to Unspecified so the value is not treated as local or UTC later. A
                // null or empty token returns null.
                dt = DateTime.SpecifyKind(dt.Value, DateTimeKind.Unspecified);
            }

            // .Date zeroes the time and keeps the Unspecified kind.
            return dt == null ? (DateTime?) null : dt.Value.Date;
        }
    }
}
