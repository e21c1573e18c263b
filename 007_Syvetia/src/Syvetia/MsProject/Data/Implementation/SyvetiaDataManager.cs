using Syvetia.Office.Common;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data.Implementation;
using Syvetia.Office.Common.Monitoring;

namespace Syvetia.MsProject.Data.Implementation
{
    /// <summary>
    /// Inherits everything from BaseSyvetiaDataManager and exposes it as ISyvetiaDataManager.
    /// </summary>
    public class SyvetiaDataManager : BaseSyvetiaDataManager, ISyvetiaDataManager
    {
    }
}
