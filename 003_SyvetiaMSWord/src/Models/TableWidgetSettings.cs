namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The layout of an inserted table widget, so that its whole content can be found again.
    /// </summary>
    public class TableWidgetSettings
    {
        public bool HasMultipleTables { get; set; }
        public bool HasTableTitle { get; set; }
        public bool HasTableFooter { get; set; }
    }
}
