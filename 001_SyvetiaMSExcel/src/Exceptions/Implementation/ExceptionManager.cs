using Syvetia.Office.Common.Exceptions.Implementation;

namespace Syvetia.MSExcel.Exceptions.Implementation
{
    /// <summary>
    /// All behaviour comes from BaseExceptionManager.
    /// </summary>
    public class ExceptionManager : BaseExceptionManager
    {
    }
}
