/*
 * An exception that carries a UiExceptionType category alongside its message; BaseExceptionManager
 * sends it to the UI callback rather than the default one.
 */
using Syvetia.Office.Common.Exceptions.Enums;
using System;

namespace Syvetia.Office.Common.Exceptions.Models
{
    public class UiException : Exception
    {
        /// <summary>
        /// Set by both constructors; the second also keeps the original cause as the inner
        /// exception.
        /// </summary>
        public UiExceptionType UiExceptionType { get; set; }

        public UiException(UiExceptionType uiExceptionType, string message) : base(message)
        {
            UiExceptionType = uiExceptionType;
        }

        public UiException(UiExceptionType uiExceptionType, string message, Exception innerException) : base(message, innerException)
        {
            UiExceptionType = uiExceptionType;
        }
    }
}
