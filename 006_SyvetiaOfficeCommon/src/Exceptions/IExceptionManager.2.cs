using Syvetia.Office.Common.Exceptions.Models;
using System;

namespace Syvetia.Office.Common.Exceptions
{
    /// <summary>
    /// Handles exceptions centrally, using DefaultActions when no actions are given.
    /// </summary>
    public interface IExceptionManager
    {
        ExceptionActions DefaultActions { get; set; }

        void ProcessException(Exception ex,
                              ExceptionActions actions = null,
                              object extraData = null,
                              string contextMessage = null,
                              bool isUserFacing = false);
    }
}
