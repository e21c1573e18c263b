/*
 * Exception that carries an HTTP status code with its message, so code catching it can read which
 * status the failed API call produced.
 */
using System;
using System.Net;

namespace Syvetia.Office.Common.API
{
    public class ApiException : Exception
    {
        public HttpStatusCode HttpStatusCode { get; set; }

        public ApiException(HttpStatusCode httpStatusCode, string message) : base(message)
        {
            HttpStatusCode = httpStatusCode;
        }

        public ApiException(HttpStatusCode httpStatusCode, string message, Exception innerException) : base(message, innerException)
        {
            HttpStatusCode = httpStatusCode;
        }
    }
}
