using Syvetia.Office.Common.Data;

namespace Syvetia.MsProject.Data
{
    /// <summary>
    /// The shared data manager (projects list, licence company, version number) as MS Project uses it.
    /// </summary>
    public interface ISyvetiaDataManager : IBaseSyvetiaDataManager
    {
    }
}
