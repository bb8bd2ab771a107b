/*
 * Asks for the calibration PIN in a small modal dialog and records whether it matched. OK compares
 * the text with the PIN given to the constructor and then closes in either case. Cancel, or
 * closing the window, leaves the state at 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// Asks for the calibration PIN; getstate() is 1 when the right PIN was entered, else 0.
    /// </summary>
    public class PasswordWindow : Form
    {
        private string pin;
        /// <summary>
        /// Stays 0 unless OK is pressed with the right PIN.
        /// </summary>
        private int state;
        private TextBox textBoxPin;

        public PasswordWindow(string pin)
        {
            this.pin = pin;
            Label labelPin = new Label();
            labelPin.Text = "Please enter the calibration PIN:";
            labelPin.Location = new Point(12, 12);
            labelPin.Size = new Size(296, 20);
            textBoxPin = new TextBox();
            textBoxPin.PasswordChar = '*';
            textBoxPin.Location = new Point(12, 36);
            textBoxPin.Size = new Size(296, 20);
            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(152, 68);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(233, 68);
            // Cancel sets no state, so getstate returns 0.
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(labelPin);
            Controls.Add(textBoxPin);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(320, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Calibration PIN";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Empty input never counts as right, even when the stored PIN is empty. The comparison
            // is exact and case-sensitive.
            state = (textBoxPin.Text.Length > 0 && textBoxPin.Text.Equals(pin)) ? 1 : 0;
            if (state == 0)
                MessageBox.Show("Wrong PIN.", "Calibration PIN");
            // The window also closes after a wrong PIN; a new try needs a new window.
            Close();
        }

        public int getstate()
        {
            return state;
        }
    }
}
