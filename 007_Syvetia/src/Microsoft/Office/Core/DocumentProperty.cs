using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [CompilerGenerated]
    [DefaultMember("Value")]
    [TypeIdentifier]
    [ComImport]
    public interface DocumentProperty
    {
        /// <summary>
        /// Value is the default member at DispId 0. VARIANT values arrive boxed as object.
        /// </summary>
        object Value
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
