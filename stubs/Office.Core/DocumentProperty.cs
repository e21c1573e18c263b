// Stand-in for Office's Microsoft.Office.Core.DocumentProperty (one custom document property);
// DocumentPropertyItem is an in-memory implementation.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [DefaultMember("Value")]
    public interface DocumentProperty
    {
        string Name { get; }

        /// <summary>
        /// Value is the default member at DispId 0. VARIANT values arrive boxed; as with Office's
        /// interop types, Value is dynamic.
        /// </summary>
        dynamic Value
        {
            [DispId(0)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// DispId must stay 10 to match the Office type library.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
    }
}
