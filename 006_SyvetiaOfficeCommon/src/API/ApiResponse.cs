/*
 * Response envelope holding a result value, a success flag and error messages; the generic
 * subclass adds a typed data payload.
 */
using System.Collections.Generic;
using Syvetia.Office.Common.API.Enums;

namespace Syvetia.Office.Common.API
{
    public class ApiResponse
    {
        public ApiResult Result { get; set; }
        public bool Success { get; set; }
        public IEnumerable<string> ErrorMessages { get; set; }
    }

    public class ApiResponse<T> : ApiResponse
    {
        public T Data { get; set; }
    }
}
