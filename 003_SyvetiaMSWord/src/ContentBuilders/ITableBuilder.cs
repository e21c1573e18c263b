using Syvetia.MSWord.API.Widgets.Tables;
using Syvetia.MSWord.Widgets.Models;

namespace Syvetia.MSWord.ContentBuilders
{
    /// <summary>
    /// Builds a table XML string to insert into a Word (OpenXml) document
    /// </summary>
    public interface ITableBuilder
    {
        /// <summary>
        /// Returns the table as an OpenXml fragment string; totalColumns sets how many columns the
        /// table grid is built with.
        /// </summary>
        string GetTableXml(TableModel tableModel, string widgetDescriptor, int totalColumns, TableSettings tableSettings, string footerText, float titleFontSize, float footerFontSize);
    }
}
