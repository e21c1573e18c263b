using System;
using Syvetia.MSWord.Utilities;

namespace Syvetia.MSWord.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return EnumUtils.GetDescription(value);
        }
    }
}
