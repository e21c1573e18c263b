/*
 * Declares loading, saving and fetching per-document data for Project documents, with project
 * parameters defaulting to null.
 */
using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Data
{
    public interface IDocumentDataManager
    {
        void LoadData(Project project = null);
        void SaveData(Project project = null, bool documentIsBeingSaved = false);
        DocumentData GetActiveDocumentData();
        void CheckForLegacySyncKey(Project project);
    }
}
