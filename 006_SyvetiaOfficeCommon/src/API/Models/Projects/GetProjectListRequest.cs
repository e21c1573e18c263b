/*
 * Paged project list request; IncludeArchived stays null unless the caller sets it.
 */
namespace Syvetia.Office.Common.API.Models.Projects
{
    public class GetProjectListRequest : BaseListModelRequest
    {
        public bool? IncludeArchived { get; set; }
    }
}
