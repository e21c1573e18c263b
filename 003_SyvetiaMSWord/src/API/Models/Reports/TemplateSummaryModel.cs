/*
 * Summary of a stored report template: id, name, visibility, download address, creator and the
 * last modified time with its offset.
 */
using System;

namespace Syvetia.MSWord.API.Models.Reports
{
	public class TemplateSummaryModel
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public bool IsPublic { get; set; }

		public string DownloadUri { get; set; }

		public string CreatedBy { get; set; }

		public DateTimeOffset LastModifiedDate { get; set; }
	}
}
