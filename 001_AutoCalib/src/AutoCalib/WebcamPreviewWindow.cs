/*
 * Shows a live camera preview from the Vision Engine by fetching one frame every 500 ms into a
 * temporary folder of its own and showing it. Start stops the polling, starts the automatic
 * calibration and closes with OK. Cancel, or closing the window, stops the timer, and closing also
 * deletes the folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// Shows what the camera at the Vision Engine sees until the user starts the automatic
    /// calibration there, or cancels.
    /// </summary>
    public unsafe class WebcamPreviewWindow : Form
    {
        public Label labelAddress;
        public PictureBox pictureBoxFrame;
        public Button buttonStart;
        public Button buttonCancel;
        public Timer timerFrame;
        private IContainer components;
        private VRWall aconf;
        private string frameDirectory;

        public WebcamPreviewWindow(sbyte* visionEngineIP)
        {
            InitializeComponent();
            // Only the address is handed in; the links are those of the settings the program runs on.
            this.aconf = VRWall.loaded;
            this.labelAddress.Text = "Camera at the Vision Engine " + new string(visionEngineIP);
            // A GUID in the name gives each window its own folder, so two previews never share
            // frames.
            this.frameDirectory = Path.Combine(Path.GetTempPath(), "AutoCalibWebcam_" + Guid.NewGuid().ToString("N"));
            this.timerFrame.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelAddress = new Label();
            this.pictureBoxFrame = new PictureBox();
            this.buttonStart = new Button();
            this.buttonCancel = new Button();
            this.timerFrame = new Timer(this.components);
            ((ISupportInitialize)(this.pictureBoxFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAddress
            // 
            this.labelAddress.Font = new Font("Microsoft Sans Serif", 12F);
            this.labelAddress.Location = new Point(12, 12);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new Size(480, 24);
            // 
            // pictureBoxFrame
            // 
            this.pictureBoxFrame.BackColor = Color.Black;
            this.pictureBoxFrame.Location = new Point(12, 42);
            this.pictureBoxFrame.Name = "pictureBoxFrame";
            this.pictureBoxFrame.Size = new Size(480, 360);
            this.pictureBoxFrame.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // buttonStart
            // 
            this.buttonStart.Font = new Font("Microsoft Sans Serif", 14F);
            this.buttonStart.Location = new Point(12, 414);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(232, 42);
            this.buttonStart.Text = "Start calibration";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Font = new Font("Microsoft Sans Serif", 14F);
            this.buttonCancel.Location = new Point(260, 414);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(232, 42);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // timerFrame
            // 
            this.timerFrame.Interval = 500;
            this.timerFrame.Tick += new EventHandler(this.timerFrame_Tick);
            // 
            // WebcamPreviewWindow
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(504, 468);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.pictureBoxFrame);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebcamPreviewWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Camera preview";
            this.FormClosed += new FormClosedEventHandler(this.WebcamPreviewWindow_FormClosed);
            ((ISupportInitialize)(this.pictureBoxFrame)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fetches the camera's current frame, a folder holding one JPEG, and shows it.
        /// </summary>
        private void timerFrame_Tick(object sender, EventArgs e)
        {
            // Clearing the folder before each fetch means that only the newly fetched frame lies
            // there.
            if (Directory.Exists(frameDirectory))
            {
                Directory.Delete(frameDirectory, true);
            }
            if (aconf.netCommands.getCameraFrame(frameDirectory))
            {
                string[] frames = Directory.GetFiles(frameDirectory);
                if (frames.Length > 0)
                {
                    Image lastFrame = this.pictureBoxFrame.Image;
                    // The bytes are read into memory so that the file stays unlocked and the
                    // folder can be deleted on the next tick.
                    this.pictureBoxFrame.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(frames[0])));
                    if (lastFrame != null)
                    {
                        // The old image is disposed only after the new one is shown, so the
                        // picture box never holds a disposed image.
                        lastFrame.Dispose();
                    }
                }
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // The timer is stopped first so that no frame is fetched while the calibration starts.
            this.timerFrame.Stop();
            aconf.netCommands.startAutoCalibration();
            this.DialogResult = DialogResult.OK;
        }

        private void WebcamPreviewWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing stops the polling before the folder is removed, so no tick can fill it
            // again.
            this.timerFrame.Stop();
            if (Directory.Exists(frameDirectory))
            {
                Directory.Delete(frameDirectory, true);
            }
        }
    }
}
