/*
 * Asks for a new calibration name and renames the calibration on the Vision Engine. Input is
 * checked in order: empty, too long, then the Vision Engine's answer. Only a successful rename
 * sets OK, which closes the modal window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// Takes a new name for a calibration and renames it on the Vision Engine.
    /// </summary>
    public class RenameWindow : Form
    {
        public Label labelName;
        public TextBox textBoxName;
        public Button buttonOK;
        public Button buttonCancel;
        private VRWall aconf;
        private string calibName;
        private uint maxLength;

        public RenameWindow(VRWall aconf, string calibName, uint maxLength)
        {
            InitializeComponent();
            this.aconf = aconf;
            this.calibName = calibName;
            this.maxLength = maxLength;
            this.labelName.Text = "New name for " + calibName + " (at most " + maxLength + " characters):";
            // Limits typing in the box; the length check in the click handler still runs on the
            // trimmed text.
            this.textBoxName.MaxLength = (int)maxLength;
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Font = new Font("Microsoft Sans Serif", 12F);
            this.labelName.Location = new Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(376, 48);
            // 
            // textBoxName
            // 
            this.textBoxName.Font = new Font("Microsoft Sans Serif", 14.25F);
            this.textBoxName.Location = new Point(12, 66);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(376, 29);
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new Font("Microsoft Sans Serif", 14F);
            this.buttonOK.Location = new Point(12, 110);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(180, 42);
            this.buttonOK.Text = "Rename";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Font = new Font("Microsoft Sans Serif", 14F);
            this.buttonCancel.Location = new Point(208, 110);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(180, 42);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // RenameWindow
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(400, 164);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rename calibration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Renames on the Vision Engine and closes; a name that is empty or too long, or one the
        /// Vision Engine refuses, leaves the window open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Spaces around the name are dropped before it is checked, so a name of only spaces
            // counts as empty.
            string newName = this.textBoxName.Text.Trim();
            if (newName.Length == 0)
            {
                MessageBox.Show("Please enter a name.", "Rename calibration");
            }
            else if (newName.Length > maxLength)
            {
                MessageBox.Show("The name may have at most " + maxLength + " characters.", "Rename calibration");
            }
            else if (aconf.netCommands.renameCalib(calibName, newName) != 0)
            {
                MessageBox.Show("The Vision Engine could not rename " + calibName + " to " + newName + ".", "Rename calibration");
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
