namespace Syvetia.MSExcel.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Syvetia.MSExcel.Enums;

    /// <summary>
    /// The ExcelWorksheetConfiguration class that represents ExcelWorksheetConfiguration receieved from API or used for sync 
    /// </summary>
    public class ExcelWorksheetConfiguration
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelWorksheetConfiguration"/> class.
        /// </summary>
        public ExcelWorksheetConfiguration()
        {
            // A new configuration has no fields and data starting at row 1.
            this.Fields = new List<ExcelWorksheetConfigurationField>();
            // RiskService uses this as a row index into the range it is given, so 1 means the
            // range's first row.
            this.DataStartsAtRowNumber = 1;
        }
        
        #endregion
        
        #region Properties

        /// <summary>
        /// The type.
        /// </summary>
        public ExcelWorksheetType Type { get; set; }

        /// <summary>
        /// Used as a reference already on the server - equal to SyvetiaProjectID on the Workspace
        /// </summary>
        public int? ProjectId { get; set; }

        /// <summary>
        /// If this is a default configuration for a project
        /// </summary>
        public bool IsDefaultConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        public List<ExcelWorksheetConfigurationField> Fields { get; set; }

        /// <summary>
        /// Gets or sets the DataStartsAtRowNumber
        /// </summary>
        public int DataStartsAtRowNumber { get; set; }

        /// <summary>
        /// True if the plugin will add unique id values to records without unique ide values automatically
        /// </summary>
        public bool AllowPluginToManageUniqueId { get; set; }
        
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The clone.
        /// </summary>
        public ExcelWorksheetConfiguration Clone()
        {
            // Fields are copied into new instances, so editing the clone's fields leaves the
            // original unchanged. IsDefaultConfiguration is not copied, so a clone always reports
            // false.
            return new ExcelWorksheetConfiguration
            {
                Type = this.Type,
                ProjectId = this.ProjectId,
                DataStartsAtRowNumber = this.DataStartsAtRowNumber,
                AllowPluginToManageUniqueId = this.AllowPluginToManageUniqueId,
                Fields =
                    this.Fields.Select(
                        x => new ExcelWorksheetConfigurationField
                        {
                            FieldName = x.FieldName,
                            Label = x.Label,
                            ColumnAddress = x.ColumnAddress,
                            ColumnIndex = x.ColumnIndex
                        }).ToList()
            };
        }

        #endregion
    }
}
