// Stand-in for MS Project's Microsoft.Office.Interop.MSProject.Calendar (moved here from 007_Syvetia's embedded interop copy).
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// Office's Calendar has more members, such as WeekDays, but this stub declares only Name and
    /// Period.
    /// </summary>
    [Guid("000C0C43-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    public interface Calendar
    {
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(222298126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Period Period([In][MarshalAs(UnmanagedType.Struct)] object Start, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Finish);
    }
}
