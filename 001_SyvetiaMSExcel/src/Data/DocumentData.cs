using System.Collections.Generic;
using System.Xml.Serialization;
using Syvetia.MSExcel.Models;

namespace Syvetia.MSExcel.Data
{
    /// <summary>
    /// What the add-in keeps in a workbook: the Risks and Opportunities sync configurations, at most
    /// one per worksheet type. Stored as XML in a custom XML part of the workbook, found by its
    /// namespace, so renaming a property stops older workbooks' values from loading.
    /// </summary>
    [XmlRoot(Namespace = XmlNamespace)]
    public class DocumentData
    {
        public const string XmlNamespace = "urn:syvetia:msexcel:documentdata";

        public List<ExcelWorksheetConfiguration> ConfigurationData { get; set; } = new List<ExcelWorksheetConfiguration>();
    }
}
