using System;
using Syvetia.Office.Common.Exceptions.Enums;

namespace Syvetia.Office.Common.Exceptions.Models
{
    /// <summary>
    /// Carries a UiExceptionType. The exception manager sends it to UiExceptionAction, not
    /// DefaultAction.
    /// </summary>
    public class UiException : Exception
    {
        public UiException(UiExceptionType uiExceptionType, string message)
            : base(message)
        {
            this.UiExceptionType = uiExceptionType;
        }

        public UiException(UiExceptionType uiExceptionType, string message, Exception innerException)
            : base(message, innerException)
        {
            this.UiExceptionType = uiExceptionType;
        }

        public UiExceptionType UiExceptionType { get; set; }
    }
}
