/*
 * Holds the Excel application in a static field that every instance shares; GetApplication gives
 * null until one is registered.
 */
using Microsoft.Office.Interop.Excel;

namespace Syvetia.MSExcel.Implementation
{
    public class ApplicationFactory : IApplicationFactory
    {
        private static _Application _application;

        public _Application GetApplication()
        {
            return _application;
        }

        public void RegisterApplication(_Application excelApp)
        {
            _application = excelApp;
        }
    }
}
