/*
 * Outcome codes for API calls: success plus three error kinds.
 */
namespace Syvetia.Office.Common.API.Enums
{
    public enum ApiResult
    {
        Success = 0,
        ErrorGeneral = 1,
        ErrorAuthorisation = 2,
        ErrorValidation = 3
    }
}
