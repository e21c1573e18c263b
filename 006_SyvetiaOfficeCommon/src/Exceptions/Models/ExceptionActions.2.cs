using System;

namespace Syvetia.Office.Common.Exceptions.Models
{
    /// <summary>
    /// Per-call handlers by exception kind. A null member falls back to the manager's
    /// DefaultActions.
    /// </summary>
    public class ExceptionActions
    {
        public Action<Exception> ApiExceptionAction { get; set; }
        public Action<Exception> UiExceptionAction { get; set; }
        public Action<Exception> DefaultAction { get; set; }
        public Action<Exception> AlwaysAction { get; set; }
    }
}
