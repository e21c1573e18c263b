using System;
using System.IO;
using System.Xml.Serialization;
using Syvetia.MSExcel.Monitoring;
using Unity;

namespace Syvetia.MSExcel.Data.Implementation
{
    /// <summary>
    /// Keeps the DocumentData of a workbook as XML in one custom XML part of that workbook (a custom
    /// document property could hold only 255 characters), so it is saved and reopened with it.
    /// </summary>
    public class DocumentDataManager : IDocumentDataManager
    {
        [Dependency]
        public IApplicationFactory ApplicationFactory { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        /// <summary>
        /// Null when there is no active workbook, it holds no data, or the data does not parse.
        /// </summary>
        public DocumentData LoadActiveDocumentData()
        {
            var workbook = this.ApplicationFactory.GetApplication()?.ActiveWorkbook;
            var parts = workbook?.CustomXMLParts.SelectByNamespace(DocumentData.XmlNamespace);
            if (parts == null || parts.Count == 0)
            {
                return null;
            }

            try
            {
                using (var reader = new StringReader(parts[1].XML))
                {
                    return new XmlSerializer(typeof(DocumentData)).Deserialize(reader) as DocumentData;
                }
            }
            catch (Exception e)
            {
                this.ErrorReporter?.ReportExceptionInBackground(e, null, "Unable to read the workbook's Syvetia data");
                return null;
            }
        }

        /// <summary>
        /// Replaces the data stored in the named open workbook.
        /// </summary>
        public void PersistDocumentData(string workbookName, DocumentData documentData)
        {
            string xml;
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(DocumentData)).Serialize(writer, documentData);
                xml = writer.ToString();
            }

            var workbook = this.ApplicationFactory.GetApplication().Workbooks[workbookName];
            var parts = workbook.CustomXMLParts.SelectByNamespace(DocumentData.XmlNamespace);
            for (var index = parts.Count; index >= 1; index--)
            {
                parts[index].Delete();
            }
            workbook.CustomXMLParts.Add(xml);
        }
    }
}
