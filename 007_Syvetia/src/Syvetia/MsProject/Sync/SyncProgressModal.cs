/*
 * Fixed-size dialog with a progress bar and a hidden "Sync Complete" label, both internal so other
 * code can update them; CloseAfterDelay starts a 5000 ms timer whose first tick closes the form,
 * and Reset zeroes the bar and hides the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syvetia.MsProject.Sync
{
    public class SyncProgressModal : Form
    {
        private IContainer components;
        private Timer closeTimer;
        internal ProgressBar syncProgressBar;
        internal Label completeLabel;

        public SyncProgressModal()
        {
            InitializeComponent();
        }

        public void CloseAfterDelay()
        {
            closeTimer.Start();
        }

        public void Reset()
        {
            syncProgressBar.Value = 0;
            completeLabel.Visible = false;
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer cannot tick again while Close runs.
            closeTimer.Stop();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The timer was created inside components, so this also disposes it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.syncProgressBar = new ProgressBar();
            this.closeTimer = new Timer(this.components);
            this.completeLabel = new Label();
            this.SuspendLayout();
            // 
            // syncProgressBar
            // 
            this.syncProgressBar.Location = new Point(12, 12);
            this.syncProgressBar.Name = "syncProgressBar";
            this.syncProgressBar.Size = new Size(260, 23);
            this.syncProgressBar.Style = ProgressBarStyle.Continuous;
            this.syncProgressBar.TabIndex = 1;
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 5000;
            this.closeTimer.Tick += new EventHandler(this.closeTimer_Tick);
            // 
            // completeLabel
            // 
            this.completeLabel.Anchor = AnchorStyles.Bottom;
            this.completeLabel.AutoSize = true;
            this.completeLabel.Location = new Point(96, 42);
            this.completeLabel.Name = "completeLabel";
            this.completeLabel.Size = new Size(78, 13);
            this.completeLabel.TabIndex = 2;
            this.completeLabel.Text = "Sync Complete";
            this.completeLabel.Visible = false;
            // 
            // SyncProgressModal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 64);
            this.Controls.Add(this.completeLabel);
            this.Controls.Add(this.syncProgressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncProgressModal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Syncing to Syvetia...";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
