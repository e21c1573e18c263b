/*
 * Optional callbacks chosen by exception type; any null slot falls back to the manager's
 * DefaultActions.
 */
using System;

namespace Syvetia.Office.Common.Exceptions.Models
{
    public class ExceptionActions
    {
        public Action<Exception> ApiExceptionAction { get; set; }
        public Action<Exception> UiExceptionAction { get; set; }
        public Action<Exception> DefaultAction { get; set; }
        public Action<Exception> AlwaysAction { get; set; }
    }
}
