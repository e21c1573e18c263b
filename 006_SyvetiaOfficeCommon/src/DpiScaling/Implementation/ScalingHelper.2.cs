using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syvetia.Office.Common.DpiScaling.Implementation
{
    public class ScalingHelper : IScalingHelper
    {
        public float ScaleFactor { get; set; } = 1.0f;

        public void ScaleForm(Form form)
        {
            // Scale changes only bounds and positions. Fonts and images are handled separately
            // below.
            form.Scale(new SizeF(ScaleFactor, ScaleFactor));
            ScaleBaseControl(form);
        }
        public void ScaleChildControls(Control root)
        {
            if (ScaleFactor == 1) return;

            foreach (Control ctrl in root.Controls)
            {
                // Buttons also get their Image resized. ScaleButton still scales their children
                // and font through ScaleBaseControl.
                if (ctrl is ButtonBase button)
                {
                    ScaleButton(button);
                    continue;
                }
                else
                {
                    ScaleBaseControl(ctrl);
                }
            }
        }

        public void ScaleButton(ButtonBase button)
        {
            ScaleBaseControl(button);
            ScaleButtonImage(button);
        }

        public void ScaleButtonImage(ButtonBase button)
        {
            if (button?.Image == null) return;

            button.Image = ScaleImage(button.Image);
        }

        public void ScaleBackgroundImage(Panel panel)
        {
            if (panel?.BackgroundImage == null)
            {
                return;
            }

            panel.BackgroundImage = ScaleImage(panel.BackgroundImage);
        }

        /// <summary>
        /// The source image is disposed. Callers must assign the result back, and anything else
        /// holding the same Image is left with a disposed object.
        /// </summary>
        private Image ScaleImage(Image image)
        {
            // For example, a 24 px image at factor 1.5 becomes 36 px.
            int width = (int)Math.Round(image.Width * ScaleFactor);
            int height = (int)Math.Round(image.Height * ScaleFactor);
            Bitmap scaledImage = new Bitmap(width, height);

            using (Graphics gfx = Graphics.FromImage(scaledImage))
            {
                var mode = InterpolationMode.HighQualityBicubic;
                // At 2x or more, nearest neighbour keeps pixel edges sharp instead of blurring
                // them.
                if (ScaleFactor >= 2)
                {
                    mode = InterpolationMode.NearestNeighbor;
                }
                gfx.InterpolationMode = mode;
                gfx.DrawImage(image, new Rectangle(0, 0, width, height));
            }

            image.Dispose();

            return scaledImage;
        }

        private void ScaleBaseControl(Control ctrl)
        {
            if (ctrl.BackgroundImage != null)
            {
                ctrl.BackgroundImage = ScaleImage(ctrl.BackgroundImage);
            }

            // Children get explicit fonts before the parent's font changes. Otherwise children
            // inheriting the parent font would be scaled twice.
            if (ctrl.Controls.Count > 0)
            {
                ScaleChildControls(ctrl);
            }
            // This multiplies the current size, so scaling the same control twice compounds. For
            // example, 1.5 twice gives 2.25.
            ctrl.Font = new Font(ctrl.Font.FontFamily, ctrl.Font.Size * ScaleFactor, ctrl.Font.Unit);
        }
    }
}
