/*
 * Declares registering an MS Project application instance and retrieving it later.
 */
using Microsoft.Office.Interop.MSProject;
using Unity;

namespace Syvetia.MsProject
{
    public interface IApplicationFactory
    {
        _MSProject GetApplication();
        void RegisterApplication(_MSProject projectApp);
    }
}
