using System;
using System.ComponentModel;
using System.Reflection;

namespace Syvetia.Office.Common.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// For an enum value with an assigned description, return its description.
        /// If no description, returns the member's name as a string.
        /// </summary>
        public static string GetEnumDescription<TEnum>(this TEnum value) where TEnum : struct
        {
            // Only a single defined member has a matching field. A combined flags value or an
            // undefined number gives a null field, and the next line throws.
            var fieldInfo = value.GetType().GetField(value.ToString());
            var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // If more than one description is present, the first one wins.
            return descriptionAttributes.Length == 0
                ? value.ToString()
                : descriptionAttributes[0].Description;
        }
        /// <summary>
        /// Get the enum value for a matching description.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="description">The description.</param>
        /// <returns>The enum value of the TEnum type.</returns>
        /// <exception cref="InvalidOperationException">If TEnum is not an enumeration type</exception>
        /// <exception cref="ArgumentException">If no enum value matches the description.</exception>
        public static TEnum GetEnumValueFromDescription<TEnum>(this string description) where TEnum : struct
        {
            var type = typeof(TEnum);

            // The struct constraint does not rule out non-enum types, so this is checked at run
            // time.
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            // The first match in declaration order wins. A member with a description is matched
            // only by its description, never by its name.
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (TEnum)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (TEnum)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", nameof(description));
        }
    }
}
