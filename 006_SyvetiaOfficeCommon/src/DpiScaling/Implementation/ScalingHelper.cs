using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syvetia.Office.Common.DpiScaling.Implementation
{
    public class ScalingHelper : IScalingHelper
    {
        /// <summary>
        /// 1.0 means 100%. Set this before scaling, because every call multiplies by it again.
        /// </summary>
        public float ScaleFactor { get; set; } = 1.0f;
        /// <summary>
        /// Scale a form (and all its controls) to the system's configured scale factor.
        /// </summary>
        /// <param name="form">The form.</param>
        public void ScaleForm(Form form)
        {
            // "You must perform scaling manually first before it can be recursively scaled using Scale()".
            // https://social.msdn.microsoft.com/Forums/en-US/38f021c2-e16f-427f-9a3b-a9a4145674a4/how-to-really-dynamically-scale-a-whole-c-winforms-application?forum=winforms
            form.Scale(new SizeF(ScaleFactor, ScaleFactor));
            // form.Scale changes sizes and positions only. Fonts and images are scaled here,
            // recursively.
            ScaleBaseControl(form);
        }
        /// <summary>
        /// Recursively scale a control and its children to the system's configured scale factor.
        /// </summary>
        /// <param name="root">The control.</param>
        public void ScaleChildControls(Control root)
        {
            // control and children won't be scaled due to container SizeMode option. Have to do it manually.
            if (ScaleFactor == 1.0f)
            {
                // 100% means no change in size.
                return;
            }

            // now process each child control, scaling accordingly.
            foreach (Control child in root.Controls)
            {
                // Buttons also get their foreground Image scaled. Other controls get only their
                // BackgroundImage scaled.
                if (child is ButtonBase button)
                {
                    ScaleButton(button);
                }
                else
                {
                    // scale the control's font and image (if any).
                    ScaleBaseControl(child);
                }
            }
        }
        /// <summary>
        /// Scale a button to the system's configured scale factor.
        /// </summary>
        /// <param name="button">The button.</param>
        public void ScaleButton(ButtonBase button)
        {
            ScaleBaseControl(button);
            ScaleButtonImage(button);
        }
        /// <summary>
        /// Scale a button image to the system's configured scale factor.
        /// </summary>
        /// <param name="button">The button.</param>
        public void ScaleButtonImage(ButtonBase button)
        {
            if (button?.Image == null)
            {
                return;
            }

            // ScaleImage disposes the old image. An Image instance shared with another control
            // becomes unusable there.
            button.Image = ScaleImage(button.Image);
        }

        /// <summary>
        /// Scale a panel image to the system's configured scale factor.
        /// </summary>
        /// <param name="panel">The panel.</param>
        public void ScaleBackgroundImage(Panel panel)
        {
            if (panel?.BackgroundImage == null)
            {
                return;
            }

            panel.BackgroundImage = ScaleImage(panel.BackgroundImage);
        }

        /// <summary>
        /// Scales an image to the system's configured scale factor.
        /// </summary>
        private Image ScaleImage(Image image)
        {
            // work out new size
            var width = (int)Math.Round(image.Width * ScaleFactor);
            // For example, a 16x16 image at 1.5 becomes 24x24. A result of 0 makes the Bitmap
            // constructor throw.
            var height = (int)Math.Round(image.Height * ScaleFactor);

            var newBitmap = new Bitmap(width, height);

            using (var graph = Graphics.FromImage(newBitmap))
            {
                var interpolationMode = InterpolationMode.HighQualityBicubic;

                // Up to and including 200%, bicubic is used below this threshold, and
                // nearest-neighbour from 2.0 upwards.
                if (ScaleFactor >= 2f)
                {
                    // the scale factor is so enormous that even a large image will become blurry 
                    // and indistinct. use a different interpolation and accept it may not be as 
                    // smooth.
                    interpolationMode = InterpolationMode.NearestNeighbor;
                }

                // work out scaled size.
                graph.InterpolationMode = interpolationMode;
                graph.DrawImage(image, new Rectangle(0, 0, width, height));
            }

            // The caller must replace every reference to the original, because it is disposed
            // here.
            image.Dispose();

            return newBitmap;
        }

        /// <summary>
        /// Scales a simple control with a potential background image and child controls.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        private void ScaleBaseControl(Control ctrl)
        {
            if (ctrl.BackgroundImage != null)
            {
                ctrl.BackgroundImage = ScaleImage(ctrl.BackgroundImage);
            }

            // process children
            if (ctrl.Controls.Count > 0)
            {
                // Children are scaled before this control's font changes. Otherwise a child that
                // inherits the parent's font would read the already scaled size and be scaled
                // twice.
                ScaleChildControls(ctrl);
            }

            // For example, a 9pt font at 1.5 becomes 13.5pt, keeping its style.
            ctrl.Font = new Font(ctrl.Font.FontFamily, ctrl.Font.Size * ScaleFactor, ctrl.Font.Style, ctrl.Font.Unit);
        }
    }
}
