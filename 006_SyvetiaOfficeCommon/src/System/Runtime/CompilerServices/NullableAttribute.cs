/*
 * Defines an internal attribute that stores nullability annotations as a byte array of flags, one
 * per type position.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class |
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
        AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Wraps the single flag in a one-element array so both constructors fill NullableFlags the
        /// same way.
        /// </summary>
        public NullableAttribute(byte flag) => NullableFlags = new byte[] { flag };
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }
}
