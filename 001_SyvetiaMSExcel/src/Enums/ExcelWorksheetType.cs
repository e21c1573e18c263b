namespace Syvetia.MSExcel.Enums
{
    /// <summary>
    /// Enumeration which corresponds to the WorksheetType field from config
    /// </summary>
    public enum ExcelWorksheetType
    {
        /// <summary>
        /// The member names have to match the WorksheetType values held in the configuration.
        /// </summary>
        Risks,
        Opportunities,
    }
}
