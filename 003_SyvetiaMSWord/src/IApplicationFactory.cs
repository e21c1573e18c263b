using Microsoft.Office.Interop.Word;

namespace Syvetia.MSWord
{
    /// <summary>
    /// Holds the Word instance the add-in started with, so events can be raised on it.
    /// </summary>
    public interface IApplicationFactory
    {
        /// <summary>
        /// Gets the application we launched with (not necessarily the current one)
        /// </summary>
        _Application GetApplication();
        
        /// <summary>
        /// Registers the specified Word application so we can trigger events on it
        /// </summary>
        void RegisterApplication(_Application wordApp);
    }
}
