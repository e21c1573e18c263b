/*
 * Processes an exception with optional actions, extra data, a context message and a user-facing
 * flag; DefaultActions holds a settable action set.
 */
using System;
using Syvetia.Office.Common.Exceptions.Models;

namespace Syvetia.Office.Common.Exceptions
{
    public interface IExceptionManager
    {
        ExceptionActions DefaultActions { get; set; }

        void ProcessException(Exception ex, ExceptionActions actions = null, object extraData = null, string contextMessage = null, bool isUserFacing = false);
    }
}
