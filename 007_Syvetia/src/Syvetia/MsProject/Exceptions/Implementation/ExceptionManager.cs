/*
 * Uses BaseExceptionManager's behaviour unchanged and adds no members.
 */
using Syvetia.MsProject.Authentication;
using Syvetia.MsProject.Data;
using Syvetia.Office.Common.Extensions;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Exceptions.Implementation;

namespace Syvetia.MsProject.Exceptions.Implementation
{
    public class ExceptionManager : BaseExceptionManager
    {
    }
}
