// Stand-in for MS Project's Microsoft.Office.Interop.MSProject.Period (moved here from 007_Syvetia's embedded interop copy).
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// Office's Period also has Start and Finish, which this stub lacks.
    /// </summary>
    [Guid("000C0C49-0000-0000-C000-000000000046")]
    [DefaultMember("Count")]
    public interface Period
    {
        bool Working
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0)]
        short Count
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
