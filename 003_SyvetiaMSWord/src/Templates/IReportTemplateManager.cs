/*
 * Entry points for saving and loading report templates, with no parameters or results.
 */
namespace Syvetia.MSWord.Templates
{
    public interface IReportTemplateManager
    {
        void SaveTemplate();
        void LoadTemplate();
    }
}
