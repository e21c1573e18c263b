using System.Drawing;
using System.Windows.Forms;

namespace BrileDor
{
    /// <summary>
    /// A resizable message box for long texts (the debug data views): a read-only multi-line text
    /// box and an OK button.
    /// </summary>
    public static class ExtendedMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            using (var form = new Form { Text = caption, Size = new Size(700, 500), StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false })
            {
                var textBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = text };
                var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(textBox);
                form.Controls.Add(okButton);
                form.AcceptButton = okButton;
                return form.ShowDialog();
            }
        }
    }
}
