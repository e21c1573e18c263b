using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject
{
    /// <summary>
    /// Holds the Project application instance that the rest of the add-in reads, so registration
    /// must happen before any get.
    /// </summary>
    public interface IApplicationFactory
    {
        _MSProject GetApplication();
        
        void RegisterApplication(_MSProject projectApp);
    }
}
