// Stand-in for MS Project's Microsoft.Office.Interop.MSProject.Calendars (moved here from 007_Syvetia's embedded interop copy).
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// Office's Calendars also offers Item and Count, but this stub declares only enumeration.
    /// </summary>
    [Guid("000C0C44-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    public interface Calendars : IEnumerable
    {
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
