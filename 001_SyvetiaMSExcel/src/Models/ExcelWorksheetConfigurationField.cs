namespace Syvetia.MSExcel.Models
{
    /// <summary>
    /// The excel worksheet configuration field.
    /// </summary>
    public class ExcelWorksheetConfigurationField
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the column address.
        /// </summary>
        public string ColumnAddress { get; set; }

        /// <summary>
        /// Gets or sets the column index.
        /// </summary>
        public int? ColumnIndex { get; set; }
    }
}
