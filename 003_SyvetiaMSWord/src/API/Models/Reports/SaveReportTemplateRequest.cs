/*
 * Request to save a named report template, with its visibility, an overwrite flag and the file
 * data.
 */
namespace Syvetia.MSWord.API.Models.Reports
{
	public partial class SaveReportTemplateRequest
	{
		public string Name { get; set; }

		public bool IsPublic { get; set; }

		public bool Overwrite { get; set; }

		public string FileData { get; set; }
	}
}
