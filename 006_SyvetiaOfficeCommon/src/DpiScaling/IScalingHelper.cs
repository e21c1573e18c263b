using System.Windows.Forms;

namespace Syvetia.Office.Common.DpiScaling
{
    /// <summary>
    /// Per its summary, ScaleForm sets ScaleFactor, and the other methods scale by that factor.
    /// Call ScaleForm, or set ScaleFactor directly, before scaling children, buttons or panels;
    /// otherwise they use whatever value ScaleFactor already holds.
    /// </summary>
    public interface IScalingHelper
    {
        /// <summary>
        /// The scale factor that should be applied to scale the control
        /// </summary>
        float ScaleFactor { get; set; }

        /// <summary>
        /// Set the scaling factor for the form using the primary screens DPI, which
        /// will be used to adjust all child controls from the design size of the form.
        /// </summary>
        /// <param name="root">The form to scale.</param>
        void ScaleForm(Form root);

        /// <summary>
        /// Scales the child controls of the root control.
        /// </summary>
        void ScaleChildControls(Control root);

        /// <summary>
        /// Set the scale factor of the child control based on the scale factor of the form
        /// </summary>
        /// <param name="button">The button to scale.</param>
        void ScaleButton(ButtonBase button);

        /// <summary>
        /// Set the scale factor of the child control based on the scale factor of the form
        /// </summary>
        /// <param name="button">The button to scale.</param>
        void ScaleButtonImage(ButtonBase button);

        /// <summary>
        /// Set the scale factor of the child control based on the scale factor of the form.
        /// </summary>
        /// <param name="panel">The panel to scale.</param>
        void ScaleBackgroundImage(Panel panel);
    }
}
