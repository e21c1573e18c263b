/*
 * Callers set the three counts and then call SetSuccess, which reads them at that moment to fill
 * both labels and show the control. Reset zeroes the counts, empties both labels and hides the
 * control; the constructor calls it only after InitializeComponent, because the labels must exist
 * first.
 */
using System.Windows.Forms;

namespace MivoRo.Controls {
    /// <summary>
    /// Shows the outcome of the last sync in a task pane: a success line and, when any record was
    /// counted, the numbers of records updated, skipped and failed.
    /// </summary>
    public class DisplaySyncResultControl : UserControl {
        // Designer controls
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.Label resultDetailsLabel;

        public DisplaySyncResultControl() {
            this.InitializeComponent();
            this.Reset();
        }

        public int RecordsUpdated { get; set; }

        public int RecordsSkipped { get; set; }

        public int RecordsFailed { get; set; }

        /// <summary>
        /// Clears the counts and hides the outcome until the next sync.
        /// </summary>
        public void Reset() {
            this.RecordsUpdated = 0;
            this.RecordsSkipped = 0;
            this.RecordsFailed = 0;
            this.resultLabel.Text = string.Empty;
            this.resultDetailsLabel.Text = string.Empty;
            this.Visible = false;
        }

        /// <summary>
        /// Shows the sync as completed, with the counts set beforehand when there are any.
        /// </summary>
        public void SetSuccess() {
            this.resultLabel.Text = this.RecordsFailed > 0 ? "Sync completed with errors." : "Sync completed successfully.";
            // Example: with 4 updated, 2 skipped and 1 failed, the details list all three counts
            // on separate lines, and the headline reads completed with errors; if all three counts
            // are zero, only the headline shows.
            this.resultDetailsLabel.Text = this.RecordsUpdated + this.RecordsSkipped + this.RecordsFailed == 0
                ? string.Empty
                : $"Records updated: {this.RecordsUpdated}\r\nRecords skipped: {this.RecordsSkipped}\r\nRecords failed: {this.RecordsFailed}";
            this.Visible = true;
        }

        #region Designer
        private void InitializeComponent() {
            this.resultLabel = new System.Windows.Forms.Label();
            this.resultDetailsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // resultLabel
            // 
            this.resultLabel.AutoSize = true;
            this.resultLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.resultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultLabel.Location = new System.Drawing.Point(10, 10);
            this.resultLabel.Margin = new System.Windows.Forms.Padding(0);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.TabIndex = 0;
            // 
            // resultDetailsLabel
            // 
            this.resultDetailsLabel.AutoSize = true;
            this.resultDetailsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.resultDetailsLabel.Location = new System.Drawing.Point(10, 30);
            this.resultDetailsLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.resultDetailsLabel.Name = "resultDetailsLabel";
            this.resultDetailsLabel.TabIndex = 1;
            // 
            // DisplaySyncResultControl
            // 
            this.Controls.Add(this.resultDetailsLabel);
            this.Controls.Add(this.resultLabel);
            this.Name = "DisplaySyncResultControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(350, 109);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // Designer
    }
}
