// Stand-in for Office's Microsoft.Office.Core.DocumentProperties (the custom document properties of a
// workbook, document or project); DocumentPropertiesCollection is an in-memory implementation.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Office's interface, with only the members the add-ins call.
    /// </summary>
    [Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    [DefaultMember("Item")]
    public interface DocumentProperties : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(5) passes the locale ID as a sixth argument after the five declared ones.
        /// </summary>
        [DispId(1)]
        [LCIDConversion(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DocumentProperty Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] bool LinkToContent, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Value, [In][Optional][MarshalAs(UnmanagedType.Struct)] object LinkSource);

        /// <summary>
        /// DispId -4 is the standard enumerator ID. The marshaler turns the COM enumerator into an
        /// IEnumerator for foreach.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
