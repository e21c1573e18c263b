using System.Windows.Forms;

namespace Syvetia.Office.Common.DpiScaling
{
    /// <summary>
    /// Resizes Windows Forms controls by ScaleFactor.
    /// </summary>
    public interface IScalingHelper
    {
        /// <summary>
        /// The scale factor that should mirror the DPI setting of the monitor (or monitors) that your application is on
        /// </summary>
        float ScaleFactor { get; set; }

        /// <summary>
        /// Given a form with controls and sensible sizing, this will modify all the controls to scale based on the ScaleFactor provided
        /// </summary>
        /// <param name="root"></param>
        void ScaleForm(Form root);

        /// <summary>
        /// An intermediary method that does not change the root form, just the children of the base control - useful for UserControls within a form
        /// </summary>
        /// <param name="root"></param>
        void ScaleChildControls(Control root);

        /// <summary>
        /// Applies a resize to the button's padding and size, plus to any font on the control
        /// </summary>
        /// <param name="button"></param>
        void ScaleButton(ButtonBase button);

        /// <summary>
        /// To scale a button's image
        /// </summary>
        /// <param name="button"></param>
        void ScaleButtonImage(ButtonBase button);

        /// <summary>
        /// Scales the background image of a panel
        /// </summary>
        /// <param name="panel"></param>
        void ScaleBackgroundImage(Panel panel);
    }
}
