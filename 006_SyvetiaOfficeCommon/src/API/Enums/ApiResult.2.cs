namespace Syvetia.Office.Common.API.Enums;
/// <summary>
/// Outcome categories for an API call.
/// </summary>
public enum ApiResult
{
    Success,
    ErrorGeneral,
    ErrorAuthorisation,
    ErrorValidation,
}
