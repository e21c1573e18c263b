/*
 * Declares loading the active workbook's document data and saving it under a workbook name.
 */
namespace Syvetia.MSExcel.Data
{
    public interface IDocumentDataManager
    {
        DocumentData LoadActiveDocumentData();
        void PersistDocumentData(string workbookName, DocumentData documentData);
    }
}
