using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// A small notice with a progress bar, shown while the wall or the camera changes its setup.
    /// </summary>
    public class ChangeConfigNotice : Form
    {
        private Label labelText;
        private ProgressBar progressBar;
        private bool error;

        public ChangeConfigNotice(string text)
        {
            labelText = new Label();
            labelText.Text = text;
            labelText.Location = new Point(12, 12);
            labelText.Size = new Size(296, 24);
            progressBar = new ProgressBar();
            progressBar.Location = new Point(12, 44);
            progressBar.Size = new Size(296, 20);
            Controls.Add(labelText);
            Controls.Add(progressBar);
            ClientSize = new Size(320, 76);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = "Please wait";
        }

        public void SetProgressTo(int value)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
            Refresh();
        }

        public void StepProgress(int step)
        {
            SetProgressTo(progressBar.Value + step);
        }

        /// <summary>
        /// Moves the bar to percent within ms milliseconds while the message loop goes on.
        /// </summary>
        public void StepProgressOverTime(int percent, int ms)
        {
            int steps = Math.Max(1, percent - progressBar.Value);
            for (int i = 0; i < steps; i++)
            {
                StepProgress(1);
                Module1.mySleep((uint)(ms / steps));
            }
        }

        public void SetError()
        {
            error = true;
            labelText.ForeColor = Color.Red;
            Refresh();
        }

        public bool GetError()
        {
            return error;
        }
    }
}
