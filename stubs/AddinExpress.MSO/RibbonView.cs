// Stand-in for the Office ribbon that shows an Add-in Express module's ribbon controls: the host stand-ins put this view in
// their window. It draws each tab's visible groups and controls from the module's ribbon components, redraws (posted to the
// UI thread) when any of them changes, and passes the user's clicks and choices to the components. Under Mono an auto-sized
// form whose children are all docked (the add-in's login form) is sized 0 wide, its MinimumSize ignored: the view gives
// such a form, once open, its MinimumSize width and lets it grow from there.
using System;
using System.Linq;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public class RibbonView : FlowLayoutPanel
    {
        private readonly ADXAddinModule module;
        private bool redrawPosted;

        public RibbonView(ADXAddinModule module)
        {
            this.module = module;
            Dock = DockStyle.Top;
            AutoSize = true;
            foreach (var component in module.GetContainer().Components.OfType<ADXRibbonComponent>())
            {
                component.Changed += (sender, e) => PostRedraw();
            }
            Application.Idle += (sender, e) => GiveFormsTheirMinimumWidth();
        }

        private static void GiveFormsTheirMinimumWidth()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.AutoSize && form.Width < form.MinimumSize.Width).ToList())
            {
                form.AutoSizeMode = AutoSizeMode.GrowOnly;
                form.SetBounds(form.Left - (form.MinimumSize.Width - form.Width) / 2, form.Top, form.MinimumSize.Width, form.Height);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Draw();
        }

        private void PostRedraw()
        {
            if (redrawPosted || !IsHandleCreated) return;
            redrawPosted = true;
            BeginInvoke((Action)Draw);
        }

        /// <summary>Draws each ribbon tab's groups (caption and visible controls) from the module's ribbon components.</summary>
        private void Draw()
        {
            redrawPosted = false;
            SuspendLayout();
            Controls.Clear();
            foreach (var tab in module.GetContainer().Components.OfType<ADXRibbonTab>())
            {
                Controls.Add(new Label { Text = tab.Caption, AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
                foreach (var group in tab.Controls.OfType<ADXRibbonGroup>().Where(g => g.Visible))
                {
                    var box = new GroupBox { Text = group.Caption };
                    var items = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
                    foreach (var control in group.Controls.Where(c => c.Visible))
                    {
                        items.Controls.Add(Drawn(control));
                    }
                    box.Controls.Add(items);
                    box.Size = new System.Drawing.Size(items.PreferredSize.Width + 12, items.PreferredSize.Height + 24);
                    Controls.Add(box);
                }
            }
            ResumeLayout();
        }

        private static Control Drawn(ADXRibbonComponent control)
        {
            switch (control)
            {
                case ADXRibbonButton button:
                    var drawn = new Button { Text = button.Caption, AutoSize = true, Enabled = button.Enabled };
                    drawn.Click += (sender, e) => button.PerformClick(!button.Pressed);
                    return drawn;
                case ADXRibbonCheckBox checkBox:
                    var box = new CheckBox { Text = checkBox.Caption, AutoSize = true, Enabled = checkBox.Enabled, Checked = checkBox.Pressed };
                    box.Click += (sender, e) => checkBox.PerformClick(box.Checked);
                    return box;
                case ADXRibbonDropDown dropDown:
                    var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Enabled = dropDown.Enabled };
                    combo.Items.AddRange(dropDown.Items.Select(item => item.Caption).ToArray());
                    combo.SelectedIndex = dropDown.SelectedItemIndex;
                    combo.SelectionChangeCommitted += (sender, e) => dropDown.PerformAction(dropDown.Items[combo.SelectedIndex].Id);
                    var labelled = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
                    labelled.Controls.Add(new Label { Text = dropDown.Caption, AutoSize = true, Anchor = AnchorStyles.Left });
                    labelled.Controls.Add(combo);
                    return labelled;
                case ADXRibbonSeparator _:
                    return new Label { Width = 150, Height = 2, BorderStyle = BorderStyle.Fixed3D };
                default:
                    return new Label { Text = control.Caption, AutoSize = true, Enabled = control.Enabled };
            }
        }
    }
}
