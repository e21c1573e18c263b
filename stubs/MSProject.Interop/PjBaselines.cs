// Stand-in for MS Project's Microsoft.Office.Interop.MSProject.PjBaselines (moved here from 007_Syvetia's embedded interop copy).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    [Guid("4B7524F4-F3B2-45F9-B8A8-BA2BAB84433B")]
    public enum PjBaselines
    {
        /// <summary>
        /// The values are implicit, 0 for pjBaseline up to 10 for pjBaseline10, so the order must
        /// not change.
        /// </summary>
        pjBaseline,
        pjBaseline1,
        pjBaseline2,
        pjBaseline3,
        pjBaseline4,
        pjBaseline5,
        pjBaseline6,
        pjBaseline7,
        pjBaseline8,
        pjBaseline9,
        pjBaseline10
    }
}
