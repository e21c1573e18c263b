/*
 * Contract for a task pane that receives the current Excel selection range.
 */
using Microsoft.Office.Interop.Excel;

namespace MivoRo
{
	public interface IStandardTaskPane
	{
		void UpdateCurrentSelection(Range range);
	}
}
