/*
 * A Word exception manager that adds nothing to BaseExceptionManager.
 */
using Syvetia.Office.Common.Exceptions.Implementation;

namespace Syvetia.MSWord.Exceptions.Implementation
{
    public class ExceptionManager : BaseExceptionManager
    {
    }
}
