using System;

namespace Syvetia.MSExcel.Enums
{
    /// <summary>
    /// This attribute allows us to specify alternate names on enums that conflict with a C# keyword, such as "default"
    /// <para>See: http://stackoverflow.com/questions/8012729/c-sharp-enum-with-custom-string-values</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class AlternateEnumNameAttribute : Attribute
    {
        /// <summary>
        /// Settable, so a named argument in the attribute usage overrides the constructor value.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stored as given; one enum field may carry several of these.
        /// </summary>
        public AlternateEnumNameAttribute(string name)
        {
            Name = name;
        }
    }
}
