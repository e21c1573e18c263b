/*
 * Result of saving a report template, which carries only the error type.
 */
namespace Syvetia.MSWord.API.Models.Reports
{
	public class SaveReportTemplateResponse
	{
		public SaveReportTemplateError ErrorType { get; set; }
	}
}
