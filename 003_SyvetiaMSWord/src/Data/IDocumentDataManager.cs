using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace Syvetia.MSWord.Data
{
    public interface IDocumentDataManager
    {
        /// <summary>
        /// Tags the document so DocumentIsSyvetiaReport later recognises it.
        /// </summary>
        void MarkDocumentAsSyvetiaReport(Document document);
        
        /// <summary>
        /// Returns true if the specified document is an Syvetia report
        /// </summary>
        bool DocumentIsSyvetiaReport(Document document);
        
        /// <summary>
        /// Loads XML from the active Word document
        /// </summary>
        bool LoadActiveDocumentData();
        
        /// <summary>
        /// Persists the Word document custom xml properties for the specified document path
        /// </summary>
        void PersistDocumentData(string documentName);
        
        /// <summary>
        /// Returns the report data held for the active document.
        /// </summary>
        DocumentData GetActiveDocumentData();
        
        /// <summary>
        /// Copies the Word custom XML properties (Syvetia report definition details) from the specified source document into the current document
        /// </summary>
        void CopyDocumentDataFrom(Document source);

        /// <summary>
        /// Get the syvetia custom XML as a string
        /// </summary>
        string GetAllCustomXml();
        
        /// <summary>
        /// The handler receives the project name and the selected project ids.
        /// </summary>
        void RegisterForSelectedProjectChanged(Action<string, List<int>> eventHandler);
        void TriggerSelectedProjectChangeEvent(string projectName, List<int> projectIds);
        
        /// <summary>
        /// The handler receives the from and to dates; either may be null, meaning no limit on that
        /// side.
        /// </summary>
        void RegisterForSelectedDatesChanged(Action<DateTime?, DateTime?> eventHandler);
        void TriggerSelectedDatesChangeEvent(DateTime? fromDate, DateTime? toDate);
    }
}
