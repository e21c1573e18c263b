/*
 * Declares registering an Excel interop application instance and retrieving it later.
 */
using Syvetia.MSExcel;
using Microsoft.Office.Interop.Excel;

namespace Syvetia.MSExcel
{
 
	public interface IApplicationFactory
	{
        _Application GetApplication();
        void RegisterApplication(_Application excelApp);
	}  
}
