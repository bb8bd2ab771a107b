/*
 * Shows a fixed, always-on-top dialog with a message and a progress bar that the caller drives
 * while a setup change runs. The caller sets the bar or steps it, and each change is clamped and
 * redrawn at once. The caller can also mark a failure, which turns the text red and can be read
 * back later through GetError.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// A small notice with a progress bar, shown while the wall changes its setup.
    /// </summary>
    public class ChangeConfigNotice : Form
    {
        public Label labelText;
        public ProgressBar progressBar;

        public ChangeConfigNotice(string text)
        {
            InitializeComponent();
            this.labelText.Text = text;
        }

        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Font = new Font("Microsoft Sans Serif", 12F);
            this.labelText.Location = new Point(12, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(296, 24);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 44);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(296, 20);
            // 
            // ChangeConfigNotice
            // 
            this.ClientSize = new Size(320, 76);
            this.ControlBox = false;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ChangeConfigNotice";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private bool error;

        public void SetProgressTo(int value)
        {
            // Clamps into the bar's range so an overshoot never throws; with a range of 0 to 100,
            // a value of 130 becomes 100 and -5 becomes 0.
            this.progressBar.Value = Math.Max(this.progressBar.Minimum, Math.Min(this.progressBar.Maximum, value));
            this.progressBar.Refresh();
        }

        public void StepProgress(int step)
        {
            SetProgressTo(this.progressBar.Value + step);
        }

        /// <summary>
        /// Marks the change as failed: the text turns red.
        /// </summary>
        public void SetError()
        {
            this.error = true;
            this.labelText.ForeColor = Color.Red;
            this.labelText.Refresh();
        }

        public bool GetError()
        {
            return this.error;
        }

        /// <summary>
        /// Moves the bar up to percent within ms milliseconds while the message loop goes on.
        /// </summary>
        public void StepProgressOverTime(int percent, int ms)
        {
            // Going from 20 to 50 within 3000 ms gives 30 steps of 100 ms each. When the bar is
            // already at or past percent, the loop ends before any step.
            int steps = Math.Max(1, percent - this.progressBar.Value);
            for (int i = 0; i < steps && this.progressBar.Value < percent; i++)
            {
                this.progressBar.Value++;
                this.progressBar.Refresh();
                Module1.mySleep((uint)(ms / steps));
            }
        }
    }
}
