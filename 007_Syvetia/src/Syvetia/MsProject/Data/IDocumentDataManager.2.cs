using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Data
{
    public interface IDocumentDataManager
    {
        void LoadData(Project project = null);
        
        /// <summary>
        /// A null project is allowed by the signature; the flag separates saves made while the
        /// document itself is being saved.
        /// </summary>
        void SaveData(Project project = null, bool documentIsBeingSaved = false);
        
        DocumentData GetActiveDocumentData();
        
        void CheckForLegacySyncKey(Project project);
    }
}
