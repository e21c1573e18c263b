/*
 * Holds the MS Project application in a static field shared by every instance. GetApplication
 * returns null until RegisterApplication is called.
 */
using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Implementation
{
    public class ApplicationFactory : IApplicationFactory
    {
        private static _MSProject _application;

        public _MSProject GetApplication()
        {
            return _application;
        }

        public void RegisterApplication(_MSProject projectApp)
        {
            _application = projectApp;
        }
    }
}
