/*
 * Result codes for saving a template; None is zero, so it is the default.
 */
namespace Syvetia.MSWord.API.Models.Reports
{
    public enum SaveReportTemplateError
    {
        None = 0,
        BadRequest = 1,
        TemplateAlreadyExists = 2,
        PublicTemplateAlreadyExists = 3,
        Unknown = 4
    }
}
