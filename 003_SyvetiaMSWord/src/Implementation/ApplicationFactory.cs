/*
 * Holds the Word application in a static field that every instance shares; GetApplication gives
 * null until one is registered.
 */
using Microsoft.Office.Interop.Word;

namespace Syvetia.MSWord.Implementation
{
    public class ApplicationFactory : IApplicationFactory
    {
        private static _Application _application;

        public _Application GetApplication()
        {
            return _application;
        }

        public void RegisterApplication(_Application wordApp)
        {
            _application = wordApp;
        }
    }
}
