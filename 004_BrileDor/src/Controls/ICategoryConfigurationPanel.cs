using System;
using System.Threading.Tasks;
using BrileDor.Models;

namespace BrileDor.Controls
{
    /// <summary>
    /// What every category's options panel offers the widget configuration panel.
    /// </summary>
    public interface ICategoryConfigurationPanel
    {
        event EventHandler<Exception> ErrorEvent;

        void Reset();

        Task ProjectSelectionChanged(ProjectSelectionData selection);
    }
}
