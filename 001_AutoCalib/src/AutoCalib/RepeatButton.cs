using System;
using System.Windows.Forms;

namespace myRepeatButton
{
    /// <summary>
    /// A button that raises Click when pressed and then again and again while it is held down.
    /// </summary>
    public class RepeatButton : Button
    {
        private Timer repeatTimer = new Timer();
        private bool held;

        public RepeatButton()
        {
            repeatTimer.Tick += new EventHandler(repeatTimer_Tick);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                held = true;
                base.OnClick(EventArgs.Empty);
                repeatTimer.Interval = 400;
                repeatTimer.Start();
            }
        }

        private void repeatTimer_Tick(object sender, EventArgs e)
        {
            repeatTimer.Interval = 100;
            base.OnClick(EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            repeatTimer.Stop();
            base.OnMouseUp(e);
            held = false;
        }

        /// <summary>
        /// The click that ends a press was already raised on mouse down.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!held)
            {
                base.OnClick(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                repeatTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
