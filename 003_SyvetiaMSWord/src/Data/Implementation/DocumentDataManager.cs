using Syvetia.MSWord.Models;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using Syvetia.MSWord.Implementation;
using Syvetia.MSWord.Enums;
using Syvetia.Office.Common.Extensions;
using Syvetia.Office.Common.Monitoring;
using Unity;

namespace Syvetia.MSWord.Data.Implementation
{
    /// <summary>
    /// Keeps report settings in a Word document in two linked pieces. A custom XML part holds the
    /// serialized DocumentData, and a custom string property named by the key holds that part's Id.
    /// A separate boolean property flags the document as a report. The active document's data is
    /// cached in memory after the first load.
    /// </summary>
    public class DocumentDataManager : ComBase, IDocumentDataManager
    {
        private const string DocumentDataKey = "SyvetiaData";
        private const string SyvetiaReportKey = "SyvetiaReport";

        private DocumentData _activeDocumentData;

        /// <summary>
        /// Handlers only accumulate. Nothing here removes a registered handler.
        /// </summary>
        protected event Action<string, List<int>> SelectedProjectChanged;

        protected event Action<DateTime?, DateTime?> SelectedDatesChanged;

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        /// <summary>
        /// Parse the xml data to a document data class
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private DocumentData ParseDocumentDataXml(string xml)
        {
            try
            {
                // Null, empty and whitespace input is routed through the catch block, so it is
                // reported and the method returns null instead of throwing.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    throw new InvalidOperationException("Unable to parse null XML string");
                }
                var serializer = new XmlSerializer(typeof(DocumentData));
                using (var reader = new StringReader(xml))
                {
                    var documentData = serializer.Deserialize(reader) as DocumentData;
                    // Deserialize can return null without throwing, so null is treated as a
                    // failure as well.
                    if (documentData == null)
                    {
                        throw new InvalidOperationException("Unable to deserialize XML as DocumentData");
                    }
                    return documentData;
                }
            }
            catch (Exception e)
            {
                var extraData = new Dictionary<string, string>
                {
                    {"xml",xml}
                };
                // The raw XML is attached to the report so that a failing payload can be
                // inspected. Callers only see null.
                ErrorReporter?.ReportExceptionInBackground(e, extraData);
                return null;
            }
        }

        /// <summary>
        /// Mark the supplied document as an Syvetia Report
        /// </summary>
        /// <param name="document"></param>
        public void MarkDocumentAsSyvetiaReport(Microsoft.Office.Interop.Word.Document document)
        {
            if (document == null)
            {
                //nothing supplied...
                return;
            }
            DocumentProperties docProperties = null;
            DocumentProperty prop = null;
            try
            {
                // This is cast to the Office core interface so that properties can be enumerated
                // and added.
                docProperties = (DocumentProperties)document.CustomDocumentProperties;
                prop = FindDocumentProperty(docProperties, SyvetiaReportKey);
                if (prop != null)
                {
                    // The existing property is reused, so repeated calls never create duplicates.
                    prop.Value = true;
                }
                else
                {
                    // A new boolean property is created with the value true. The false argument
                    // means it is not linked to document content.
                    prop = docProperties.Add(SyvetiaReportKey,false,MsoDocProperties.msoPropertyTypeBoolean,true);
                }
            }
            catch (Exception e)
            {
                ErrorReporter?.ReportExceptionInBackground(e, contextMessage: "Unable to mark document as Syvetia Report");
            }
            finally
            {
                // Every COM object obtained here is released even on failure, which keeps Word
                // from holding references after the call.
                if (docProperties != null && Marshal.IsComObject(docProperties))
                {
                    Marshal.ReleaseComObject(docProperties);
                }
                if (prop != null && Marshal.IsComObject(prop))
                {
                    Marshal.ReleaseComObject(prop);
                }
            }
        }

        /// <summary>
        /// Check if this document is marked as an Syvetia document
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public bool DocumentIsSyvetiaReport(Microsoft.Office.Interop.Word.Document document)
        {
            if (document == null)
            {
                //nothing supplied...
                return false;
            }
            DocumentProperties docProperties = null;
            DocumentProperty prop = null;
            try
            {
                docProperties = (DocumentProperties)document.CustomDocumentProperties;
                prop = FindDocumentProperty(docProperties, SyvetiaReportKey);
                //Check if document has an Syvetia Report property with Boolean.True as its value.
                var syvetiaReport = ((bool?)prop?.Value).GetValueOrDefault();

                if (!syvetiaReport)
                {
                    //If the document contains report data, treat it as an Syvetia Report
                    if (prop != null && Marshal.IsComObject(prop)) Marshal.ReleaseComObject(prop);
                    prop = FindDocumentProperty(docProperties, DocumentDataKey);
                    // A document without the report flag, or with the flag set to false, still
                    // counts as a report when the data-key property holds any value.
                    return prop?.Value != null;
                }
                return syvetiaReport;
            }
            catch (Exception e)
            {
                ErrorReporter?.ReportExceptionInBackground(e, contextMessage: "Unable to mark document as Syvetia Report");
                return false;
            }
            finally
            {
                if (docProperties != null && Marshal.IsComObject(docProperties))
                {
                    Marshal.ReleaseComObject(docProperties);
                }
                if (prop != null && Marshal.IsComObject(prop))
                {
                    Marshal.ReleaseComObject(prop);
                }
            }
        }

        /// <summary>
        /// Load the active <see cref="DocumentData"/>
        /// </summary>
        public bool LoadActiveDocumentData()
        {
            var isSyvetiaReport = false;

            //ensure document is an Syvetia report
            this.PerformComOperationOnActiveDocument(doc =>
            {
                isSyvetiaReport = this.DocumentIsSyvetiaReport(doc);
            });

            //if not, no further action required
            if (!isSyvetiaReport)
            {
                // A non-report gets an empty, non-null instance, so GetActiveDocumentData does not
                // reload it on every call.
                _activeDocumentData = new DocumentData();
                return false;
            }

            string xml = null;
            this.PerformComOperationOnActiveDocument(doc =>
            {
                xml = this.GetCustomXmlPart(doc, DocumentDataKey);
            }, false);

            var documentData = this.ParseDocumentDataXml(xml);
            // This is null when the XML is missing or fails to parse. A null here makes the next
            // GetActiveDocumentData call try loading again, and PersistDocumentData writes
            // nothing.
            _activeDocumentData = documentData;

            return documentData != null;
        }

        /// <summary>
        /// Persist the <see cref="DocumentData"/> to the document
        /// </summary>
        /// <param name="documentName">The filename of the document to persist data to</param>
        public void PersistDocumentData(string documentName)
        {
            // Nothing has been loaded or copied, so any part already in the document is left as it
            // is.
            if (_activeDocumentData == null)
            {
                return;
            }
            // clone so we can modify data to not break updating without restart
            var documentData = _activeDocumentData.Clone();
            UpdateLegacyDocumentData(documentData);

            var serializer = new XmlSerializer(typeof(DocumentData));
            var xml = "";
            try
            {
                using (var writer = new StringWriter())
                {
                    serializer.Serialize(writer, documentData);
                    xml = writer.ToString();
                }
            }
            catch (Exception e)
            {
                // A serialization failure returns before any COM call, so the stored part is left
                // unchanged.
                this.ErrorReporter?.ReportExceptionInBackground(e);
                return;
            }
           
            // The part is written to the document named by the caller, which is not necessarily
            // the active one.
            this.PerformComOperationOnDocument(documentName,
                doc => { this.AddOrUpdateCustomXmlPart(doc, DocumentDataKey, xml); });
        }

        /// <summary>
        /// This method updates the <see cref="DocumentData"/> object with settings which may be missing
        /// for older documents. Because of this, it should only be called before persisting the document data
        /// </summary>
        /// <param name="documentData"></param>
        private void UpdateLegacyDocumentData(DocumentData documentData)
        {
            //if date selection is null, try to determine which value should be used
            if (documentData.DateSelection == null)
            {
                // Either date alone is enough. A from-date with no to-date still becomes Custom,
                // and only two null dates give AllTime.
                if (documentData.ReportFromDate != null || documentData.ReportToDate != null)
                {
                    documentData.DateSelection = DateSelectionType.Custom;
                }
                else
                {
                    documentData.DateSelection = DateSelectionType.AllTime;
                }
            }

            //Repeat for each widget
            foreach (var widget in documentData.Widgets)
            {
                if (widget.UseDefaultDates == null)
                {
                    // This is true only when both dates are null. A widget with just a start date
                    // keeps its own dates.
                    widget.UseDefaultDates = widget.StartDate == null && widget.EndDate == null;
                }
                if (widget.DateSelectionType == null)
                {
                    // This uses the same rule as the document-level selection: any date set means
                    // Custom, and none means AllTime.
                    if (widget.StartDate != null || widget.EndDate != null)
                    {
                        widget.DateSelectionType = DateSelectionType.Custom;
                    }
                    else
                    {
                        widget.DateSelectionType = DateSelectionType.AllTime;
                    }
                }
            }
        }

        /// <summary>
        /// Get the current <see cref="DocumentData"/>
        /// </summary>
        /// <returns></returns>
        public DocumentData GetActiveDocumentData()
        {
            if (_activeDocumentData == null)
            {
                LoadActiveDocumentData();
            }
            return _activeDocumentData;
        }

        /// <summary>
        /// Copy the document data from another document to this document
        /// </summary>
        /// <param name="source"></param>
        public void CopyDocumentDataFrom(Microsoft.Office.Interop.Word.Document source)
        {
            var xml = this.GetCustomXmlPart(source, DocumentDataKey);
            // Unreadable or missing source data falls back to empty settings rather than null.
            _activeDocumentData = ParseDocumentDataXml(xml) ?? new DocumentData();
            // This removes the active document's stored part and its property. Until
            // PersistDocumentData runs, the in-memory data copied from the source is the only
            // copy.
            this.PerformComOperationOnActiveDocument(doc => RemoveCustomXmlPart(doc, DocumentDataKey));
        }

        /// <summary>
        /// Get every instance of custom xml that is stored within this document.
        /// NOTE that custom xml can be injected by other programs so this may include content that we can't read or use.
        /// </summary>
        /// <returns></returns>
        public string GetAllCustomXml()
        {
            var xml = new StringBuilder();

            this.PerformComOperationOnActiveDocument(doc =>
            {
                // Parts are concatenated in collection order, each followed by a newline. Parts
                // written by other programs are included as they are.
                foreach (CustomXMLPart custom in doc.CustomXMLParts)
                {
                    xml.Append(custom.XML);
                    xml.Append(Environment.NewLine);
                }
            });

            return xml.ToString();
        }

        #region Custom xml parts

        /// <summary>
        /// Remove the custom xml for the specified key if it exists
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="key"></param>
        private void RemoveCustomXmlPart(_Document doc, string key)
        {
            CustomXMLPart customPart = null;
            DocumentProperties properties = null;
            DocumentProperty prop = null;
            try
            {
                properties = (DocumentProperties)doc.CustomDocumentProperties;
                prop = FindDocumentProperty(properties, key);
                // A missing key is not an error. There is nothing to remove.
                if (prop == null)
                {
                    //property not found, no further action required
                    return;
                }
                // A null part is skipped, but the property is still deleted, so a dangling key is
                // cleaned up as well.
                customPart = doc.CustomXMLParts.SelectByID(prop.Value);
                customPart?.Delete();
                prop.Delete();
            }
            catch (Exception e)
            {
                this.ErrorReporter?.ReportExceptionInBackground(e);
            }
            finally
            {
                if (customPart != null && Marshal.IsComObject(customPart))
                {
                    Marshal.ReleaseComObject(customPart);
                }
                if (properties != null && Marshal.IsComObject(properties))
                {
                    Marshal.ReleaseComObject(properties);
                }
                if (prop != null && Marshal.IsComObject(prop))
                {
                    Marshal.ReleaseComObject(prop);
                }
            }
        }

        /// <summary>
        /// Add or update a custom xml part within a <see cref="_Document"/> to store customer data in
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="key"></param>
        /// <param name="xml"></param>
        private void AddOrUpdateCustomXmlPart(_Document doc, string key, string xml)
        {
            CustomXMLPart customPart = null;
            DocumentProperties properties = null;
            DocumentProperty prop = null;
            try
            {
                properties = (DocumentProperties)doc.CustomDocumentProperties;
                prop = FindDocumentProperty(properties, key);
                if (prop != null)
                {
                    customPart = doc.CustomXMLParts.SelectByID(prop.Value);
                }
                if (customPart != null)
                {
                    // The old part and its property are deleted before new ones are added.
                    // Otherwise a second property with the same key would appear, and
                    // FindDocumentProperty only ever returns the first match. A property whose
                    // part cannot be found is deleted too.
                    customPart.Delete();
                    if (Marshal.IsComObject(customPart)) Marshal.ReleaseComObject(customPart);
                }
                prop?.Delete();
                if (prop != null && Marshal.IsComObject(prop)) Marshal.ReleaseComObject(prop);
                customPart = doc.CustomXMLParts.Add(xml);
                // The property stores the new part's Id, and it is the only link from the key to
                // the part. The part must be added before the property so that the Id exists.
                prop = properties.Add(key, false, MsoDocProperties.msoPropertyTypeString, customPart.Id);
            }
            catch (Exception e)
            {
                var extraData = new Dictionary<string, string>
                {
                    {"xml",xml}
                };
                ErrorReporter?.ReportExceptionInBackground(e, extraData);
            }
            finally
            {
                if (customPart != null && Marshal.IsComObject(customPart))
                {
                    Marshal.ReleaseComObject(customPart);
                }
                if (properties != null && Marshal.IsComObject(properties))
                {
                    Marshal.ReleaseComObject(properties);
                }
                if (prop != null && Marshal.IsComObject(prop))
                {
                    Marshal.ReleaseComObject(prop);
                }
            }
        }

        /// <summary>
        /// Find a <see cref="DocumentProperty"/> using the specified key
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static DocumentProperty FindDocumentProperty(DocumentProperties properties, string key)
        {
            // The match is ordinal and case-sensitive, and the first hit wins. The returned
            // property is a live COM object that the caller must release.
            foreach (DocumentProperty property in properties)
            {
                if (property.Name == key)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the custom xml stored within a <see cref="_Document"/> for the specified key
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetCustomXmlPart(_Document doc, string key)
        {
            CustomXMLPart customPart = null;
            DocumentProperties properties = null;
            DocumentProperty prop = null;
            try
            {
                properties = (DocumentProperties)doc.CustomDocumentProperties;
                prop = FindDocumentProperty(properties, key);
                // A document that has never been persisted has no property, so it returns null
                // without reporting an error.
                if (prop == null)
                {
                    //property not found, nothing to read
                    return null;
                }
                // The property value holds the Id written by AddOrUpdateCustomXmlPart.
                string partId = prop.Value;
                customPart = doc.CustomXMLParts.SelectByID(partId);
                return customPart.XML;
            }
            catch (Exception e)
            {
                this.ErrorReporter?.ReportExceptionInBackground(e);
                return null;
            }
            finally
            {
                if (customPart != null && Marshal.IsComObject(customPart))
                {
                    Marshal.ReleaseComObject(customPart);
                }
                if (properties != null && Marshal.IsComObject(properties))
                {
                    Marshal.ReleaseComObject(properties);
                }
                if (prop != null && Marshal.IsComObject(prop))
                {
                    Marshal.ReleaseComObject(prop);
                }
            }
        }
        #endregion

        public void RegisterForSelectedProjectChanged(Action<string, List<int>> eventHandler)
        {
            this.SelectedProjectChanged += eventHandler;
        }

        public void TriggerSelectedProjectChangeEvent(string projectName, List<int> projectIds)
        {
            // With no subscribers this is a no-op.
            this.SelectedProjectChanged?.Invoke(projectName, projectIds);
        }

        public void RegisterForSelectedDatesChanged(Action<DateTime?, DateTime?> eventHandler)
        {
            this.SelectedDatesChanged += eventHandler;
        }

        public void TriggerSelectedDatesChangeEvent(DateTime? fromDate, DateTime? toDate)
        {
            this.SelectedDatesChanged?.Invoke(fromDate, toDate);
        }
    }
}
