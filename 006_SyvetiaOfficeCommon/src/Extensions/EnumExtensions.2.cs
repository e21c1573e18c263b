using System;
using System.ComponentModel;
using System.Reflection;

namespace Syvetia.Office.Common.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the Description text, or the member name when there is none. The value must be a
        /// declared member of the enum.
        /// </summary>
        public static string GetEnumDescription<TEnum>(this TEnum value) where TEnum : struct
        {
            var fieldInfo = value.GetType().GetField(value.ToString());
            var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// A member that has a Description matches only on that text, not on its name. Matching is
        /// case-sensitive and the first match wins. If nothing matches, ArgumentException is
        /// thrown.
        /// </summary>
        public static TEnum GetEnumValueFromDescription<TEnum>(this string description) where TEnum : struct
        {
            var type = typeof(TEnum);
            if (!type.IsEnum) throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (TEnum)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (TEnum)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found.", nameof(description));
        }
    }
}
