using System.Threading.Tasks;
using System.Windows.Forms;
using Syvetia.MSWord.API.Widgets;
using Syvetia.MSWord.Models;

namespace Syvetia.MSWord.Widgets
{
    /// <summary>
    /// Puts widgets into the active document and finds, refreshes and removes them. A widget's id
    /// is carried in its tables' description or in its picture's alternative text.
    /// </summary>
    public interface IWidgetManager
    {
        /// <summary>
        /// Inserts a loading text for a new widget at the selection and returns the new widget's
        /// id, or null when no document is open. Marks the document as a Syvetia report.
        /// </summary>
        string InsertWidgetPlaceholder(string widgetName);

        /// <summary>Replaces the widget's placeholder with the tables of the response.</summary>
        void InsertTable(string widgetId, TableWidgetResponse response);

        /// <summary>Replaces the widget's placeholder with the chart picture.</summary>
        void InsertChart(string widgetId, byte[] image);

        /// <summary>Removes the widget's placeholder or content; a null id does nothing.</summary>
        void RemoveWidget(string widgetId);

        /// <summary>The id of the report widget the selection is in, or null.</summary>
        string GetSelectedWidgetId();

        /// <summary>Re-requests the selected widget with its edited options and keeps those options in the document data.</summary>
        Task RefreshCurrentlySelectedWidget(IWidgetData widgetData, Control pane);

        /// <summary>Re-requests every widget of the document with the report's current projects and dates.</summary>
        Task RefreshAllWidgets(Control pane);
    }
}
