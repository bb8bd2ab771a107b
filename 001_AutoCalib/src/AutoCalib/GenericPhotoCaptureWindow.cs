/*
 * A Windows Forms dialog that drives a Canon camera through the EOSDigital SDK to take an exposure
 * test photo, a focus test photo and then a numbered set of calibration photos while the
 * projection wall shows matching patterns. Shown starts timerManagerInit, which loads the SDK and
 * queues _RefreshCamera; that opens a session on the first camera and fills the Av, Tv and ISO
 * combo boxes, while timerCameraInit polls cameraIsPresent. In a positive operation mode, timers
 * then chain doApertureTestPhoto, doFocusCamera and doCaptureCalibPhotos. Each shot goes through
 * doCapture, which sets currentFile and captureInProgress and then polls until the SDK's
 * MainCamera_DownloadReady saves the file and clears the flag. The step-state integers drive
 * button styles, and cross-thread UI changes are marshalled through BeginInvoke setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EOSDigital;
using EOSDigital.API;
using EOSDigital.SDK;
using NikonCSWrapper;

namespace AutoCalib
{
    public partial class GenericPhotoCaptureWindow : System.Windows.Forms.Form
    {
        #region Constructors and destructors

        /// <summary>
        /// Empty static constructor. The static flags closing and starting get their values in the
        /// Shown and FormClosing handlers instead, and updateGUIinProgress is raised and lowered in
        /// OpenSessionToCamera.
        /// </summary>
        static GenericPhotoCaptureWindow() 
        {
            
        }

        /// <summary>
        /// operationMode as FotoCaptureWindow's: 0 the steps start on the buttons, above 0 the
        /// aperture test starts once the camera is open and focus and capture follow after a
        /// question. The image quality follows the camera settings: tens L/M/S, units
        /// Fine/Normal/Basic.
        /// </summary>
        public GenericPhotoCaptureWindow(VRWall aconf, string photodir, int operationMode)
        {
            // The designer controls must exist before anything else is set up, because later code
            // such as setButton and setComboBox reaches them through these fields.
            InitializeComponent();
            this.aconf = aconf;
            this.photodir = photodir;
            _operationMode = operationMode;
            // Worked example: CamCaptureMode 2 with CamQualityMode 1 gives 21, one of the cases
            // OpenSessionToCamera maps to an SDK quality code. A pair with no matching case, such
            // as 1 and 3 (13), leaves the quality code at 0, and that 0 is still sent to the
            // camera.
            _qualityMode = aconf.CamCaptureMode * 10 + aconf.CamQualityMode;
            // ErrLock guards ErrCount in ReportError. currentFileLock guards currentFile between
            // doCapture and MainCamera_DownloadReady. inProgressLock guards the captureInProgress
            // and imageState handshake. cameraPresentLock keeps _RefreshCamera and
            // MainCameraRemoved from overlapping.
            ErrLock = new object();
            LvLock = new object();
            currentFileLock = new object();
            inProgressLock = new object();
            cameraPresentLock = new object();
            // -1 keeps the three steps disabled until the camera session is open.
            apertureTestState = -1;
            focusTestState = -1;
            takePhotosState = -1;
        }

        /// <summary>
        /// With disposing true, the designer container is released first, and the finally makes
        /// sure base.Dispose(true) still runs if that throws. With disposing false, only the base
        /// class is called, so no managed components are touched.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // This path only forwards to the base class and touches no components.
                base.Dispose(false);
            }
        }

        #endregion

        #region Public fields

        public VRWall aconf;
        public string photodir;
        /// <summary>
        /// Zero runs every step from the buttons without confirmation questions. A positive value
        /// chains the steps through timers and MessageBox questions. A negative value matches
        /// neither test in the timer handlers, so it ends in their cancel branches.
        /// </summary>
        public int _operationMode;
        public int _qualityMode;
        /// <summary>
        /// Toggled by buttonZoomFull_Click and read by doFocusCamera to decide between a stretched
        /// view and a native-size view that scrolls. doFocusCamera resets it to false when the
        /// focus test ends.
        /// </summary>
        public bool zoomenabled;
        /// <summary>
        /// Set by the Cancel button and by the Cancel answers in doFocusCamera. The capture and
        /// focus loops check it to stop early, and doCapture checks it to swallow the cancel
        /// exception.
        /// </summary>
        public bool canceledByUser;
        /// <summary>
        /// Answer channel for the focus question: doFocusCamera sets it to -1 and waits, and the
        /// Yes and No click handlers write 1 and 0.
        /// </summary>
        public int focusOKQuestionButtonState;
        /// <summary>
        /// The three step states are passed to Module1.updateButton to style the step buttons. The
        /// values written here are -1 before the session opens, 0 when a step becomes available, 2
        /// while it runs, 1 when it succeeded and 5 when the aperture test rejected the exposure.
        /// enableGUI leaves a button disabled while its state is -1.
        /// </summary>
        public int apertureTestState;
        public int focusTestState;
        public int takePhotosState;
        public CanonAPI APIHandler;
        public Camera MainCamera;
        /// <summary>
        /// Filled by OpenSessionToCamera from GetSettingsList. The entries are cast to string to
        /// fill the matching combo boxes, so combo index i corresponds to list entry i.
        /// </summary>
        public CameraValue[] AvList;
        public CameraValue[] TvList;
        public CameraValue[] ISOList;
        public List<Camera> CamList;
        /// <summary>
        /// Set true once the SDK loaded and the camera list query was queued, and reset to false at
        /// the start of camera shutdown in unloadModule.
        /// </summary>
        public bool IsInit;
        /// <summary>
        /// Counts the error message boxes currently open. ReportError raises it before showing a
        /// box and lowers it after the box is closed.
        /// </summary>
        public int ErrCount;
        public object ErrLock;
        public object LvLock;
        public object currentFileLock;
        public object inProgressLock;
        public object cameraPresentLock;
        /// <summary>
        /// Set by _RefreshCamera after a session was opened. timerCameraInit_Tick polls it to
        /// finish the start-up phase.
        /// </summary>
        public bool cameraIsPresent;
        /// <summary>
        /// Set true only when the operator confirms the focus photo or accepts manual focusing.
        /// doApertureTestPhoto uses it to unlock the photo step at once on a repeated exposure
        /// test.
        /// </summary>
        public bool isFocussed;
        public int cameraInitRetryCount;
        /// <summary>
        /// Handshake flag: doCapture raises it before triggering the shutter and busy-waits on it.
        /// MainCamera_DownloadReady, the non-severe SDK error handler or a failed last trigger
        /// attempt lower it.
        /// </summary>
        public bool captureInProgress;
        /// <summary>
        /// -1 while a shot is pending or after it failed, 1 after MainCamera_DownloadReady
        /// downloaded the file. doCapture reports success only for 1.
        /// </summary>
        public int imageState;
        public bool cameraError;
        public bool saveTheFile;
        /// <summary>
        /// The target name for the next downloaded image. MainCamera_DownloadReady reads it under
        /// currentFileLock and writes the camera's file under this name.
        /// </summary>
        public string currentFile;
        /// <summary>
        /// Start-up progress window created in timerManagerInit_Tick. Its error state is also read
        /// by OpenSessionToCamera, and FormClosing closes it if it is still open.
        /// </summary>
        public ChangeConfigNotice ViewConfigPopUp;
        /// <summary>
        /// While true, GUICallback ignores combo box changes, so filling the boxes from code does
        /// not send settings back to the camera.
        /// </summary>
        public static bool updateGUIinProgress;
        /// <summary>
        /// Static, so it is shared by every instance and must be reset in Shown. While true, the
        /// error handlers stay silent and the focus question loop stops waiting.
        /// </summary>
        public static bool closing;
        public static bool starting;

        #endregion


        #region Delegates

        /// <summary>
        /// Delegate types used with BeginInvoke; each one matches the signature of one UI setter or
        /// UI action below, so calls from SDK threads run on the form's thread.
        /// </summary>
        private delegate void RefreshCameraDelegate();

        private delegate void SetStringDelegate(RichTextBox textBox, string text, [MarshalAs(UnmanagedType.U1)] bool clearBefore);

        private delegate void setButtonDelegate(Button button, string text, [MarshalAs(UnmanagedType.U1)] bool enabled);

        private delegate void setVisibilityDelegate(Panel panel, [MarshalAs(UnmanagedType.U1)] bool visibility);

        private delegate void updateButtonStyleDelegate(Button button, int state);

        private delegate void setPictureBoxDelegate(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, Size size);

        private delegate void setComboBoxDelegate(ComboBox _box, string[] _items, int _selectedIndex, [MarshalAs(UnmanagedType.U1)] bool _enabled);

        private delegate void WindowCloseDelagate();

        #endregion

        /// <summary>
        /// Releases the designer container, which owns the timers created with it, so they stop
        /// raising Tick once the form is disposed.
        /// </summary>
        private void DisposeComponents()
        {
            IContainer container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        #region Form Designer content

        private ProgressBar progressBarImageRecording;

        private Button buttonZoomFull;

        /// <summary>
        /// timerManagerInit, timerApertureTestStart, timerStartFocus and timerStartCaputure stop
        /// themselves in their first tick, so each Start gives a single delayed call.
        /// timerCameraInit keeps ticking every 400 ms until the camera shows up or the retry limit
        /// is hit.
        /// </summary>
        private Timer timerApertureTestStart;

        private Timer timerStartCaputure;

        private Label labelFocusQuestion1;

        private Panel panelFocusQuestion;

        private Button buttonFocusTestYes;

        private Button buttonFocusTestNo;

        private GroupBox groupBoxShutter;

        private ComboBox comboBoxShutterMain;

        private ComboBox comboBoxApertureMain;

        private GroupBox groupBoxAperture;

        private Button buttonFocusTest;

        private Button buttonApertureTest;

        private Panel panelPictureBox;

        private PictureBox pictureBoxOverallImage;

        private GroupBox groupBoxSensitivity;

        private ComboBox comboBoxISOMain;

        private PictureBox pictureBoxHistogramm;

        private RichTextBox textBoxStatusImageRecording;

        private Button buttonTakePhotos;

        private Button buttonCancel;

        private IContainer components;

        private Button buttonCamera;

        private Button buttonLens;

        private Timer timerStartFocus;

        private Timer timerManagerInit;

        private Panel panelCapture;

        private Panel panelUserMode;

        private Panel panelClassicStyleControls;

        private Timer timerCameraInit;

        /// <summary>
        /// Designer-built layout. The three combo boxes share GUICallback, each step button is
        /// wired to its click handler, and FormClosing and Shown are wired to the handlers that
        /// stop and start the camera work. The step buttons and combo boxes start disabled until
        /// the camera session is open.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonTakePhotos = new System.Windows.Forms.Button();
            this.groupBoxShutter = new System.Windows.Forms.GroupBox();
            this.comboBoxShutterMain = new System.Windows.Forms.ComboBox();
            this.groupBoxAperture = new System.Windows.Forms.GroupBox();
            this.comboBoxApertureMain = new System.Windows.Forms.ComboBox();
            this.buttonFocusTest = new System.Windows.Forms.Button();
            this.buttonApertureTest = new System.Windows.Forms.Button();
            this.panelPictureBox = new System.Windows.Forms.Panel();
            this.pictureBoxOverallImage = new System.Windows.Forms.PictureBox();
            this.pictureBoxHistogramm = new System.Windows.Forms.PictureBox();
            this.textBoxStatusImageRecording = new System.Windows.Forms.RichTextBox();
            this.progressBarImageRecording = new System.Windows.Forms.ProgressBar();
            this.buttonZoomFull = new System.Windows.Forms.Button();
            this.timerStartFocus = new System.Windows.Forms.Timer(this.components);
            this.timerApertureTestStart = new System.Windows.Forms.Timer(this.components);
            this.timerStartCaputure = new System.Windows.Forms.Timer(this.components);
            this.labelFocusQuestion1 = new System.Windows.Forms.Label();
            this.panelFocusQuestion = new System.Windows.Forms.Panel();
            this.buttonFocusTestYes = new System.Windows.Forms.Button();
            this.buttonFocusTestNo = new System.Windows.Forms.Button();
            this.timerCameraInit = new System.Windows.Forms.Timer(this.components);
            this.groupBoxSensitivity = new System.Windows.Forms.GroupBox();
            this.comboBoxISOMain = new System.Windows.Forms.ComboBox();
            this.buttonCamera = new System.Windows.Forms.Button();
            this.buttonLens = new System.Windows.Forms.Button();
            this.timerManagerInit = new System.Windows.Forms.Timer(this.components);
            this.panelCapture = new System.Windows.Forms.Panel();
            this.panelUserMode = new System.Windows.Forms.Panel();
            this.panelClassicStyleControls = new System.Windows.Forms.Panel();
            this.groupBoxShutter.SuspendLayout();
            this.groupBoxAperture.SuspendLayout();
            this.panelPictureBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverallImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogramm)).BeginInit();
            this.panelFocusQuestion.SuspendLayout();
            this.groupBoxSensitivity.SuspendLayout();
            this.panelCapture.SuspendLayout();
            this.panelUserMode.SuspendLayout();
            this.panelClassicStyleControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(12, 501);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(152, 41);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonTakePhotos
            // 
            this.buttonTakePhotos.Enabled = false;
            this.buttonTakePhotos.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTakePhotos.Location = new System.Drawing.Point(8, 332);
            this.buttonTakePhotos.Name = "buttonTakePhotos";
            this.buttonTakePhotos.Size = new System.Drawing.Size(152, 42);
            this.buttonTakePhotos.TabIndex = 4;
            this.buttonTakePhotos.TabStop = false;
            this.buttonTakePhotos.Text = "Take Photos";
            this.buttonTakePhotos.UseVisualStyleBackColor = true;
            this.buttonTakePhotos.Click += new System.EventHandler(this.buttonTakePhotos_Click);
            // 
            // groupBoxShutter
            // 
            this.groupBoxShutter.Controls.Add(this.comboBoxShutterMain);
            this.groupBoxShutter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxShutter.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBoxShutter.Location = new System.Drawing.Point(8, 70);
            this.groupBoxShutter.Name = "groupBoxShutter";
            this.groupBoxShutter.Size = new System.Drawing.Size(152, 60);
            this.groupBoxShutter.TabIndex = 5;
            this.groupBoxShutter.TabStop = false;
            this.groupBoxShutter.Text = "Shutter";
            // 
            // comboBoxShutterMain
            // 
            this.comboBoxShutterMain.Enabled = false;
            this.comboBoxShutterMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxShutterMain.FormattingEnabled = true;
            this.comboBoxShutterMain.Location = new System.Drawing.Point(6, 21);
            this.comboBoxShutterMain.Name = "comboBoxShutterMain";
            this.comboBoxShutterMain.Size = new System.Drawing.Size(138, 28);
            this.comboBoxShutterMain.TabIndex = 0;
            this.comboBoxShutterMain.TabStop = false;
            this.comboBoxShutterMain.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // groupBoxAperture
            // 
            this.groupBoxAperture.Controls.Add(this.comboBoxApertureMain);
            this.groupBoxAperture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAperture.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBoxAperture.Location = new System.Drawing.Point(8, 5);
            this.groupBoxAperture.Name = "groupBoxAperture";
            this.groupBoxAperture.Size = new System.Drawing.Size(152, 60);
            this.groupBoxAperture.TabIndex = 6;
            this.groupBoxAperture.TabStop = false;
            this.groupBoxAperture.Text = "Aperture";
            // 
            // comboBoxApertureMain
            // 
            this.comboBoxApertureMain.Enabled = false;
            this.comboBoxApertureMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxApertureMain.FormattingEnabled = true;
            this.comboBoxApertureMain.Location = new System.Drawing.Point(6, 21);
            this.comboBoxApertureMain.Name = "comboBoxApertureMain";
            this.comboBoxApertureMain.Size = new System.Drawing.Size(138, 28);
            this.comboBoxApertureMain.TabIndex = 0;
            this.comboBoxApertureMain.TabStop = false;
            this.comboBoxApertureMain.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // buttonFocusTest
            // 
            this.buttonFocusTest.Enabled = false;
            this.buttonFocusTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFocusTest.Location = new System.Drawing.Point(8, 282);
            this.buttonFocusTest.Name = "buttonFocusTest";
            this.buttonFocusTest.Size = new System.Drawing.Size(152, 44);
            this.buttonFocusTest.TabIndex = 7;
            this.buttonFocusTest.TabStop = false;
            this.buttonFocusTest.Text = "Focus Test";
            this.buttonFocusTest.UseVisualStyleBackColor = true;
            this.buttonFocusTest.Click += new System.EventHandler(this.buttonFocusTest_Click);
            // 
            // buttonApertureTest
            // 
            this.buttonApertureTest.Enabled = false;
            this.buttonApertureTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApertureTest.Location = new System.Drawing.Point(8, 232);
            this.buttonApertureTest.Name = "buttonApertureTest";
            this.buttonApertureTest.Size = new System.Drawing.Size(152, 44);
            this.buttonApertureTest.TabIndex = 8;
            this.buttonApertureTest.TabStop = false;
            this.buttonApertureTest.Text = "Aperture Test";
            this.buttonApertureTest.UseVisualStyleBackColor = true;
            this.buttonApertureTest.Click += new System.EventHandler(this.buttonApertureTest_Click);
            // 
            // panelPictureBox
            // 
            this.panelPictureBox.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panelPictureBox.Controls.Add(this.pictureBoxOverallImage);
            this.panelPictureBox.Location = new System.Drawing.Point(0, 0);
            this.panelPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.panelPictureBox.Name = "panelPictureBox";
            this.panelPictureBox.Size = new System.Drawing.Size(788, 343);
            this.panelPictureBox.TabIndex = 9;
            // 
            // pictureBoxOverallImage
            // 
            this.pictureBoxOverallImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxOverallImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxOverallImage.Name = "pictureBoxOverallImage";
            this.pictureBoxOverallImage.Size = new System.Drawing.Size(786, 341);
            this.pictureBoxOverallImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOverallImage.TabIndex = 2;
            this.pictureBoxOverallImage.TabStop = false;
            // 
            // pictureBoxHistogramm
            // 
            this.pictureBoxHistogramm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxHistogramm.Location = new System.Drawing.Point(0, 349);
            this.pictureBoxHistogramm.Name = "pictureBoxHistogramm";
            this.pictureBoxHistogramm.Size = new System.Drawing.Size(789, 126);
            this.pictureBoxHistogramm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxHistogramm.TabIndex = 11;
            this.pictureBoxHistogramm.TabStop = false;
            // 
            // textBoxStatusImageRecording
            // 
            this.textBoxStatusImageRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxStatusImageRecording.Location = new System.Drawing.Point(1, 494);
            this.textBoxStatusImageRecording.Name = "textBoxStatusImageRecording";
            this.textBoxStatusImageRecording.ReadOnly = true;
            this.textBoxStatusImageRecording.Size = new System.Drawing.Size(788, 32);
            this.textBoxStatusImageRecording.TabIndex = 28;
            this.textBoxStatusImageRecording.TabStop = false;
            this.textBoxStatusImageRecording.Text = "Camera initialization started.";
            // 
            // progressBarImageRecording
            // 
            this.progressBarImageRecording.Location = new System.Drawing.Point(3, 440);
            this.progressBarImageRecording.Name = "progressBarImageRecording";
            this.progressBarImageRecording.Size = new System.Drawing.Size(784, 30);
            this.progressBarImageRecording.Step = 1;
            this.progressBarImageRecording.TabIndex = 37;
            this.progressBarImageRecording.Visible = false;
            // 
            // buttonZoomFull
            // 
            this.buttonZoomFull.Enabled = false;
            this.buttonZoomFull.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonZoomFull.Location = new System.Drawing.Point(318, 56);
            this.buttonZoomFull.Name = "buttonZoomFull";
            this.buttonZoomFull.Size = new System.Drawing.Size(152, 51);
            this.buttonZoomFull.TabIndex = 38;
            this.buttonZoomFull.TabStop = false;
            this.buttonZoomFull.Text = "Zoom";
            this.buttonZoomFull.UseVisualStyleBackColor = true;
            this.buttonZoomFull.Click += new System.EventHandler(this.buttonZoomFull_Click);
            // 
            // timerStartFocus
            // 
            this.timerStartFocus.Interval = 200;
            this.timerStartFocus.Tick += new System.EventHandler(this.timerStartFocus_Tick);
            // 
            // timerApertureTestStart
            // 
            this.timerApertureTestStart.Interval = 1000;
            this.timerApertureTestStart.Tick += new System.EventHandler(this.timerApertureTestStart_Tick);
            // 
            // timerStartCaputure
            // 
            this.timerStartCaputure.Interval = 1000;
            this.timerStartCaputure.Tick += new System.EventHandler(this.timerStartCaputure_Tick);
            // 
            // labelFocusQuestion1
            // 
            this.labelFocusQuestion1.AutoSize = true;
            this.labelFocusQuestion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFocusQuestion1.Location = new System.Drawing.Point(220, 29);
            this.labelFocusQuestion1.Name = "labelFocusQuestion1";
            this.labelFocusQuestion1.Size = new System.Drawing.Size(349, 24);
            this.labelFocusQuestion1.TabIndex = 39;
            this.labelFocusQuestion1.Text = "Does the image look focussed correctly?";
            // 
            // panelFocusQuestion
            // 
            this.panelFocusQuestion.Controls.Add(this.buttonFocusTestYes);
            this.panelFocusQuestion.Controls.Add(this.buttonFocusTestNo);
            this.panelFocusQuestion.Controls.Add(this.labelFocusQuestion1);
            this.panelFocusQuestion.Controls.Add(this.buttonZoomFull);
            this.panelFocusQuestion.Location = new System.Drawing.Point(1, 349);
            this.panelFocusQuestion.Name = "panelFocusQuestion";
            this.panelFocusQuestion.Size = new System.Drawing.Size(788, 126);
            this.panelFocusQuestion.TabIndex = 38;
            this.panelFocusQuestion.Visible = false;
            // 
            // buttonFocusTestYes
            // 
            this.buttonFocusTestYes.Enabled = false;
            this.buttonFocusTestYes.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFocusTestYes.Location = new System.Drawing.Point(476, 56);
            this.buttonFocusTestYes.Name = "buttonFocusTestYes";
            this.buttonFocusTestYes.Size = new System.Drawing.Size(152, 51);
            this.buttonFocusTestYes.TabIndex = 41;
            this.buttonFocusTestYes.TabStop = false;
            this.buttonFocusTestYes.Text = "Yes";
            this.buttonFocusTestYes.UseVisualStyleBackColor = true;
            this.buttonFocusTestYes.Click += new System.EventHandler(this.buttonFocusTestYes_Click);
            // 
            // buttonFocusTestNo
            // 
            this.buttonFocusTestNo.Enabled = false;
            this.buttonFocusTestNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFocusTestNo.Location = new System.Drawing.Point(160, 56);
            this.buttonFocusTestNo.Name = "buttonFocusTestNo";
            this.buttonFocusTestNo.Size = new System.Drawing.Size(152, 51);
            this.buttonFocusTestNo.TabIndex = 40;
            this.buttonFocusTestNo.TabStop = false;
            this.buttonFocusTestNo.Text = "No";
            this.buttonFocusTestNo.UseVisualStyleBackColor = true;
            this.buttonFocusTestNo.Click += new System.EventHandler(this.buttonFocusTestNo_Click);
            // 
            // timerCameraInit
            // 
            this.timerCameraInit.Interval = 400;
            this.timerCameraInit.Tick += new System.EventHandler(this.timerCameraInit_Tick);
            // 
            // groupBoxSensitivity
            // 
            this.groupBoxSensitivity.Controls.Add(this.comboBoxISOMain);
            this.groupBoxSensitivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSensitivity.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBoxSensitivity.Location = new System.Drawing.Point(8, 136);
            this.groupBoxSensitivity.Name = "groupBoxSensitivity";
            this.groupBoxSensitivity.Size = new System.Drawing.Size(152, 60);
            this.groupBoxSensitivity.TabIndex = 6;
            this.groupBoxSensitivity.TabStop = false;
            this.groupBoxSensitivity.Text = "ISO Sensitivity";
            // 
            // comboBoxISOMain
            // 
            this.comboBoxISOMain.Enabled = false;
            this.comboBoxISOMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxISOMain.FormattingEnabled = true;
            this.comboBoxISOMain.Location = new System.Drawing.Point(6, 21);
            this.comboBoxISOMain.Name = "comboBoxISOMain";
            this.comboBoxISOMain.Size = new System.Drawing.Size(138, 28);
            this.comboBoxISOMain.TabIndex = 0;
            this.comboBoxISOMain.TabStop = false;
            this.comboBoxISOMain.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // buttonCamera
            // 
            this.buttonCamera.FlatAppearance.BorderSize = 0;
            this.buttonCamera.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCamera.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.buttonCamera.Location = new System.Drawing.Point(15, 14);
            this.buttonCamera.Name = "buttonCamera";
            this.buttonCamera.Size = new System.Drawing.Size(152, 44);
            this.buttonCamera.TabIndex = 39;
            this.buttonCamera.TabStop = false;
            this.buttonCamera.Text = "No Camera";
            this.buttonCamera.UseVisualStyleBackColor = true;
            // 
            // buttonLens
            // 
            this.buttonLens.Enabled = false;
            this.buttonLens.FlatAppearance.BorderSize = 0;
            this.buttonLens.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLens.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.buttonLens.Location = new System.Drawing.Point(15, 48);
            this.buttonLens.Name = "buttonLens";
            this.buttonLens.Size = new System.Drawing.Size(152, 44);
            this.buttonLens.TabIndex = 40;
            this.buttonLens.TabStop = false;
            this.buttonLens.Text = "No Lens";
            this.buttonLens.UseVisualStyleBackColor = true;
            // 
            // timerManagerInit
            // 
            this.timerManagerInit.Interval = 250;
            this.timerManagerInit.Tick += new System.EventHandler(this.timerManagerInit_Tick);
            // 
            // panelCapture
            // 
            this.panelCapture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCapture.Controls.Add(this.pictureBoxHistogramm);
            this.panelCapture.Controls.Add(this.panelPictureBox);
            this.panelCapture.Controls.Add(this.panelFocusQuestion);
            this.panelCapture.Controls.Add(this.progressBarImageRecording);
            this.panelCapture.Location = new System.Drawing.Point(0, 0);
            this.panelCapture.Name = "panelCapture";
            this.panelCapture.Size = new System.Drawing.Size(789, 475);
            this.panelCapture.TabIndex = 41;
            // 
            // panelUserMode
            // 
            this.panelUserMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUserMode.Controls.Add(this.panelCapture);
            this.panelUserMode.Controls.Add(this.textBoxStatusImageRecording);
            this.panelUserMode.Location = new System.Drawing.Point(181, 12);
            this.panelUserMode.Name = "panelUserMode";
            this.panelUserMode.Size = new System.Drawing.Size(799, 536);
            this.panelUserMode.TabIndex = 131;
            // 
            // panelClassicStyleControls
            // 
            this.panelClassicStyleControls.Controls.Add(this.groupBoxAperture);
            this.panelClassicStyleControls.Controls.Add(this.buttonTakePhotos);
            this.panelClassicStyleControls.Controls.Add(this.groupBoxShutter);
            this.panelClassicStyleControls.Controls.Add(this.buttonFocusTest);
            this.panelClassicStyleControls.Controls.Add(this.groupBoxSensitivity);
            this.panelClassicStyleControls.Controls.Add(this.buttonApertureTest);
            this.panelClassicStyleControls.Location = new System.Drawing.Point(4, 101);
            this.panelClassicStyleControls.Name = "panelClassicStyleControls";
            this.panelClassicStyleControls.Size = new System.Drawing.Size(170, 386);
            this.panelClassicStyleControls.TabIndex = 132;
            // 
            // GenericPhotoCaptureWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(992, 554);
            this.Controls.Add(this.panelUserMode);
            this.Controls.Add(this.panelClassicStyleControls);
            this.Controls.Add(this.buttonLens);
            this.Controls.Add(this.buttonCamera);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenericPhotoCaptureWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Photo Capture";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GenericPhotoCaptureWindow_Closing);
            this.Shown += new System.EventHandler(this.GenericPhotoCaptureWindow_Shown);
            this.groupBoxShutter.ResumeLayout(false);
            this.groupBoxAperture.ResumeLayout(false);
            this.panelPictureBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverallImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogramm)).EndInit();
            this.panelFocusQuestion.ResumeLayout(false);
            this.panelFocusQuestion.PerformLayout();
            this.groupBoxSensitivity.ResumeLayout(false);
            this.panelCapture.ResumeLayout(false);
            this.panelUserMode.ResumeLayout(false);
            this.panelClassicStyleControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region GUI Management

        /// <summary>
        /// Only restyles the three step buttons from their state fields. updateButtonStyle marshals
        /// to the UI thread when needed, so this can be called from any thread.
        /// </summary>
        private void updateGUI()
        {
            updateButtonStyle(buttonTakePhotos, takePhotosState);
            updateButtonStyle(buttonApertureTest, apertureTestState);
            updateButtonStyle(buttonFocusTest, focusTestState);
        }

        /// <summary>
        /// A state of -1 keeps its button disabled, so only steps that have been unlocked become
        /// clickable again. The combo boxes get null items, which keeps their lists and selections
        /// and only changes Enabled.
        /// </summary>
        private void enableGUI()
        {
            if (-1 != takePhotosState)
                setButton(buttonTakePhotos, buttonTakePhotos.Text, true);
            if (-1 != focusTestState)
                setButton(buttonFocusTest, buttonFocusTest.Text, true);
            if (-1 != apertureTestState)
                setButton(buttonApertureTest, buttonApertureTest.Text, true);
            // A null item list tells comboBoxSetter to keep the current entries. Setting the same
            // SelectedIndex again still runs through GUICallback unless updateGUIinProgress is
            // set.
            this.setComboBox(comboBoxApertureMain, null, comboBoxApertureMain.SelectedIndex, true);
            this.setComboBox(comboBoxShutterMain, null, comboBoxShutterMain.SelectedIndex, true);
            this.setComboBox(comboBoxISOMain, null, comboBoxISOMain.SelectedIndex, true);
            updateGUI();
        }

        /// <summary>
        /// Disables every step button and combo box whatever its state, so the operator cannot
        /// start a second step or change exposure while a step runs.
        /// </summary>
        private void disableGUI()
        {
            setButton(buttonTakePhotos, buttonTakePhotos.Text, false);
            setButton(buttonFocusTest, buttonFocusTest.Text, false);
            setButton(buttonApertureTest, buttonApertureTest.Text, false);
            this.setComboBox(comboBoxApertureMain, null, comboBoxApertureMain.SelectedIndex, false);
            this.setComboBox(comboBoxShutterMain, null, comboBoxShutterMain.SelectedIndex, false);
            this.setComboBox(comboBoxISOMain, null, comboBoxISOMain.SelectedIndex, false);
            updateGUI();
        }
        #endregion

        #region Basic stuff

        /// <summary>
        /// Writes to the log file only when CamLog is set in the configuration, but always passes
        /// the text on to Module1.crDebug after converting it to a native string.
        /// </summary>
        public unsafe void LOG(string s)
        {
            VRWall conf = this.aconf;
            if (conf.CamLog)
                Module1.WriteLogfile(conf.CamLogfile, s);
            Module1.crDebug(Module1.SystemStringToCharString(s));
        }

        /// <summary>
        /// Swallows one specific system-command message and its parameter before base handling.
        /// Every other message goes to the normal Form processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 274 && (long)m.WParam == 61458)
            {
                return;
            }
            base.WndProc(ref m);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Target of WindowCloseDelagate, so a camera callback on another thread can queue Close
        /// onto the UI thread.
        /// </summary>
        private void CloseForm()
        {
            Close();
        }

        private void GenericPhotoCaptureWindow_Closed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Resets the shared static flags, which may still hold values from an earlier window, and
        /// defers SDK loading by 250 ms via timerManagerInit, so the form is on screen before the
        /// blocking start-up work begins.
        /// </summary>
        private void GenericPhotoCaptureWindow_Shown(object sender, EventArgs e)
        {
            closing = false;
            starting = true;
            timerManagerInit.Start();
        }

        /// <summary>
        /// Stops the timers, closes the start-up notice and releases the camera and the SDK.
        /// </summary>
        private void GenericPhotoCaptureWindow_Closing(object sender, FormClosingEventArgs e)
        {
            // Raising the flag first silences ReportError and the SDK error handlers during
            // shutdown, so errors raised while unloading produce no message boxes.
            closing = true;
            timerManagerInit.Stop();
            timerCameraInit.Stop();
            timerApertureTestStart.Stop();
            timerStartFocus.Stop();
            timerStartCaputure.Stop();
            if (ViewConfigPopUp != null && !ViewConfigPopUp.IsDisposed)
            {
                ViewConfigPopUp.Close();
            }
            unloadModule();
        }

        /// <summary>
        /// Keeps the dialog above other windows when this handler is attached to Load.
        /// </summary>
        private void GenericPhotoCaptureWindow_Load(object sender, EventArgs e)
        {
            TopMost = true;
            TopLevel = true;
        }
        #endregion

        #region Form Setter Getter Methods

        /// <summary>
        /// Worked example: items ["2.8","4.0"] with index 1 selects "4.0". Index 5 with only two
        /// items clears the selection to -1. Null items keep the old list. Setting SelectedIndex
        /// raises SelectedIndexChanged, which reaches GUICallback. An ObjectDisposedException from
        /// a call still queued while the form closes is ignored.
        /// </summary>
        private void comboBoxSetter(ComboBox _box, string[] _items, int _selectedIndex, [MarshalAs(UnmanagedType.U1)] bool _enabled)
        {
            try
            {
                _box.BeginUpdate();
                _box.SuspendLayout();
                if (_items != null)
                {
                    _box.Items.Clear();
                    if (_items.Length > 0)
                        _box.Items.AddRange(_items);
                }
                if (_selectedIndex < _box.Items.Count)
                    _box.SelectedIndex = _selectedIndex;
                else
                    _box.SelectedIndex = -1;
                _box.Enabled = _enabled;
                _box.ResumeLayout();
                _box.EndUpdate();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// BeginInvoke queues the change and returns at once, so a caller on another thread cannot
        /// rely on the box being updated yet. Calls on the UI thread are applied immediately.
        /// </summary>
        private void setComboBox(ComboBox _box, string[] _items, int _selectedIndex, [MarshalAs(UnmanagedType.U1)] bool _enabled)
        {
            if (_box.InvokeRequired)
            {
                object[] args = new object[]
                {
                    _box,
                    _items,
                    _selectedIndex,
                    _enabled
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.setComboBoxDelegate(this.comboBoxSetter), args);
                return;
            }
            this.comboBoxSetter(_box, _items, _selectedIndex, _enabled);
        }

        /// <summary>
        /// The items must not be null here, because their Length decides Enabled: an empty list
        /// leaves the box disabled.
        /// </summary>
        private void updateComboBox(ComboBox box, string[] _items, int selectedIndex)
        {
            this.setComboBox(box, _items, selectedIndex, _items.Length > 0);
        }

        /// <summary>
        /// With a bitmap, the previous image is disposed, the bitmap is shown and the box takes the
        /// bitmap's pixel size, ignoring sizeMode and size. With null, the image is kept and only
        /// the size mode and box size change. doFocusCamera uses the null form to switch between
        /// stretched and native-size views.
        /// </summary>
        private void pictureBoxSetter(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, Size size)
        {
            try
            {
                box.SuspendLayout();
                if (bitmap != null)
                {
                    if (box.Image != null)
                    {
                        Image oldImage = box.Image;
                        IDisposable disposable = oldImage;
                        if (oldImage != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    box.Image = bitmap;
                    box.Size = bitmap.Size;
                }
                else
                {
                    box.SizeMode = sizeMode;
                    box.Size = size;
                }
                box.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed. After the call, the bitmap belongs to the picture
        /// box, which disposes it when the next bitmap replaces it.
        /// </summary>
        private void setPictureBox(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, Size size)
        {
            if (box.InvokeRequired)
            {
                object[] args = new object[]
                {
                    box,
                    bitmap,
                    sizeMode,
                    size
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.setPictureBoxDelegate(this.pictureBoxSetter), args);
                return;
            }
            this.pictureBoxSetter(box, bitmap, sizeMode, size);
        }

        /// <summary>
        /// Returns false without touching the box when the file does not exist. Exceptions from
        /// opening or decoding the file reach the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool updatePictureBoxFromFile(PictureBox pictureBox, string fileName, [MarshalAs(UnmanagedType.U1)] bool deleteFile)
        {
            bool result;
            if (File.Exists(fileName))
            {
                // A bitmap read from a stream needs it as long as it is used, so a copy is kept. The
                // stream is closed before the optional delete, so the file is no longer held open
                // when File.Delete runs.
                Stream stream = File.Open(fileName, FileMode.Open);
                Bitmap loaded = new Bitmap(stream);
                Bitmap bitmap = new Bitmap(loaded);
                loaded.Dispose();
                stream.Close();
                if (deleteFile)
                {
                    File.Delete(fileName);
                }
                Size size = bitmap.Size;
                this.setPictureBox(pictureBox, bitmap, PictureBoxSizeMode.StretchImage, size);
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Focus moves keyboard focus into the status box. Scrolling to the caret and the forced
        /// repaint happen only while the box is visible. clearBefore decides between replacing and
        /// appending text.
        /// </summary>
        private void textappender(RichTextBox textBox, string text, [MarshalAs(UnmanagedType.U1)] bool clearBefore)
        {
            try
            {
                textBox.SuspendLayout();
                textBox.Focus();
                if (clearBefore)
                    textBox.Clear();
                textBox.AppendText(text);
                if (textBox.Visible)
                {
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.ScrollToCaret();
                    textBox.Refresh();
                }
                textBox.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
        }


        /// <summary>
        /// Appends without clearing, so consecutive messages accumulate in the status box.
        /// </summary>
        private void appendMessageToTextBox(RichTextBox textBox, string text)
        {
            if (textBox.InvokeRequired)
            {
                object[] args = new object[]
                {
                    textBox,
                    text,
                    false
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.SetStringDelegate(this.textappender), args);
                return;
            }
            this.textappender(textBox, text, false);
        }

        /// <summary>
        /// Same path as appendMessageToTextBox, but with the clear flag set, so the status box
        /// shows only the new text.
        /// </summary>
        private void setMessageBoxText(RichTextBox textBox, string text)
        {
            if (textBox.InvokeRequired)
            {
                object[] args = new object[]
                {
                    textBox,
                    text,
                    true
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.SetStringDelegate(this.textappender), args);
                return;
            }
            this.textappender(textBox, text, true);
        }

        /// <summary>
        /// Not marshalled, so it must only be called on the UI thread.
        /// </summary>
        private void scrollTextBoxtoEnd(RichTextBox textBox)
        {
            textBox.SuspendLayout();
            textBox.Focus();
            if (textBox.Visible)
            {
                textBox.SelectionStart = textBox.Text.Length;
                textBox.ScrollToCaret();
                textBox.Refresh();
            }
            textBox.ResumeLayout();
        }

        /// <summary>
        /// An ObjectDisposedException from a change that was queued while the form closed is
        /// ignored.
        /// </summary>
        private void PanelVisibilitySetter(Panel panel, [MarshalAs(UnmanagedType.U1)] bool visibility)
        {
            try
            {
                panel.SuspendLayout();
                panel.Visible = visibility;
                panel.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed, in the same way as the other setters.
        /// </summary>
        private void setPanelVisibility(Panel panel, [MarshalAs(UnmanagedType.U1)] bool visibility)
        {
            if (panel.InvokeRequired)
            {
                object[] args = new object[]
                {
                    panel,
                    visibility
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.setVisibilityDelegate(this.PanelVisibilitySetter), args);
                return;
            }
            this.PanelVisibilitySetter(panel, visibility);
        }

        /// <summary>
        /// Enabled is set before Text. A button disposed before a queued call runs is skipped
        /// through the ObjectDisposedException catch.
        /// </summary>
        private void buttonSetter(Button button, string text, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            try
            {
                button.SuspendLayout();
                button.Enabled = enabled;
                button.Text = text;
                button.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Keeps the current caption. When called off the UI thread, the caption is read on the
        /// calling thread and passed along with the call.
        /// </summary>
        private void setButton(Button button, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            if (button.InvokeRequired)
            {
                object[] args = new object[]
                {
                    button,
                    button.Text,
                    enabled
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.setButtonDelegate(this.buttonSetter), args);
                return;
            }
            this.buttonSetter(button, button.Text, enabled);
        }

        /// <summary>
        /// Sets a new caption together with the enabled flag. enableGUI and disableGUI pass the
        /// current Text to keep it unchanged.
        /// </summary>
        private void setButton(Button button, string text, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            if (button.InvokeRequired)
            {
                object[] args = new object[]
                {
                    button,
                    text,
                    enabled
                };
                base.BeginInvoke(new GenericPhotoCaptureWindow.setButtonDelegate(this.buttonSetter), args);
                return;
            }
            this.buttonSetter(button, text, enabled);
        }

        /// <summary>
        /// A null button is ignored. Otherwise the state goes to Module1.updateButton on the UI
        /// thread.
        /// </summary>
        private void updateButtonStyle(Button button, int state)
        {
            if (button != null)
            {
                if (button.InvokeRequired)
                {
                    object[] args = new object[]
                    {
                        button,
                        state
                    };
                    base.BeginInvoke(new GenericPhotoCaptureWindow.updateButtonStyleDelegate(this.ButtonStyleSetter), args);
                    return;
                }
                this.ButtonStyleSetter(button, state);
            }
        }

        /// <summary>
        /// The mapping from a state number to a visual style lives in Module1.updateButton.
        /// </summary>
        private void ButtonStyleSetter(Button button, int state)
        {
            Module1.updateButton(button, state);
        }
        #endregion

        #region Histogram

        /// <summary>
        /// Builds a 256-bin luminance histogram scaled so the tallest bin is 1.0. Worked example:
        /// 1000 pixels at gray 128 and 250 at gray 200 give bins of 1.0 and 0.25. A zero-size
        /// bitmap leaves maxCount at 0, so every bin becomes 0/0, which is NaN.
        /// </summary>
        private unsafe double[] computeHistogram(Bitmap sourceBMP)
        {
            const double greenWeight = 0.587f;
            const double blueWeight = 0.114f;
            const double redWeight = 0.299f;
            uint width = (uint)sourceBMP.Width;
            uint height = (uint)sourceBMP.Height;
            double[] histogram = new double[256];
            Array.Clear(histogram, 0, histogram.Length);

            uint bytesPerPixel;
            // Only 8-bit indexed and 24 or 32-bit RGB layouts are read. Any other format throws
            // before the bits are locked, so no unlock is needed on that path.
            switch (sourceBMP.PixelFormat)
            {
                case PixelFormat.Format8bppIndexed:
                    bytesPerPixel = 1u;
                    break;
                case PixelFormat.Format24bppRgb:
                    bytesPerPixel = 3u;
                    break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                    bytesPerPixel = 4u;
                    break;
                default:
                    throw new InvalidOperationException("computeHistogram: Image format not supported");
            }

            Rectangle rectangle = new Rectangle(0, 0, (int)width, (int)height);
            BitmapData bitmapData = sourceBMP.LockBits(rectangle, ImageLockMode.ReadOnly, sourceBMP.PixelFormat);
            int stride = bitmapData.Stride;
            byte* row = (byte*)bitmapData.Scan0.ToPointer();
            double maxCount = 0.0;
            for (uint y = 0u; y < height; y++)
            {
                uint offset = 0u;
                for (uint x = 0u; x < width; x++)
                {
                    byte gray;
                    if (bytesPerPixel == 1u)
                    {
                        // For indexed images, the gray value is the lowest byte of the palette
                        // entry's ARGB integer, which is its blue component.
                        Color color = sourceBMP.Palette.Entries[row[offset]];
                        gray = (byte)color.ToArgb();
                    }
                    else
                    {
                        // GDI+ stores these pixels in blue, green, red order, so offset is blue,
                        // offset+1 green and offset+2 red. Example: B=0, G=255, R=0 gives 255 ×
                        // 0.587 = 149.685, which truncates to bin 149.
                        gray = (byte)((uint)(row[offset + 1] * greenWeight + row[offset] * blueWeight + row[offset + 2] * redWeight) & 255u);
                        if (4u == bytesPerPixel)
                        {
                            // a/255.0 truncates to 1 only for alpha 255. A fully opaque pixel
                            // keeps its gray value, and any lower alpha sends the pixel to bin 0.
                            gray = (byte)(((uint)(row[offset + 3] / 255.0) & 255u) * gray);
                        }
                    }
                    // The running maximum is updated as bins fill, so no second pass is needed
                    // before normalising.
                    histogram[gray] += 1.0;
                    double count = histogram[gray];
                    if (count > maxCount)
                    {
                        maxCount = count;
                    }
                    offset += bytesPerPixel;
                }
                // Stride can exceed width × bytesPerPixel because of row padding, so rows advance
                // by stride while offset restarts at 0.
                row += stride;
            }
            for (int i = 0; i < 256; i++)
            {
                histogram[i] /= maxCount;
            }
            sourceBMP.UnlockBits(bitmapData);
            return histogram;
        }


        /// <summary>
        /// Draws one vertical line per bin on a 256 × 256 bitmap, where a bin value of 1.0 reaches
        /// the top. Worked example: 0.25 gives barTop = 256 − 64 = 192, a 64-pixel bar. The caller
        /// owns the returned bitmap.
        /// </summary>
        private Bitmap renderHistorgramBitmap(double[] histogram, uint idxMin, uint idxMax)
        {
            Bitmap image = new Bitmap(256, 256);
            Graphics graphic = Graphics.FromImage(image);

            Pen whitePen = new Pen(Color.DarkGray, 1);
            int i = 0;
            do
            {
                // A value above 1.0 would give a negative top, which is clamped to row 0.
                int barTop = 256 - (int)(histogram[i] * 256.0);
                int clampedTop;
                if (barTop >= 0)
                {
                    clampedTop = barTop;
                }
                else
                {
                    clampedTop = 0;
                }
                barTop = clampedTop;
                graphic.DrawLine(whitePen, (float)i, 256f, (float)i, (float)barTop);
                i++;
            } while (i < 256);
            whitePen.Dispose();
            // The dashed min and max markers are drawn only when idxMax is above 0, so a histogram
            // whose only significant bin is 0 shows no markers.
            if (idxMax > 0u)
            {
                Pen dashedPen = new Pen(Color.Blue, 1f);
                float[] dashValues = new float[]
                {
                    1f,
                    1f,
                    1f,
                    1f
                };
                dashedPen.DashPattern = dashValues;
                graphic.DrawLine(dashedPen, (float)idxMin, 256f, (float)idxMin, 0f);
                graphic.DrawLine(dashedPen, (float)idxMax, 256f, (float)idxMax, 0f);
                dashedPen.Dispose();
            }
            graphic.Dispose();
            return image;
        }
        #endregion

        #region Control flow
        /// <summary>
        /// Shutdown order: the picture is released, the test photos are deleted, the camera is
        /// unlocked and its session closed with retries, the camera object is disposed, and then
        /// the SDK handler is disposed. Errors go to ReportError, which stays silent while closing
        /// is set, so during FormClosing they reach only the log.
        /// </summary>
        private void unloadModule()
        {
            bool retryOnFailure = true;
            this.LOG("Unloading camera control module...");
            try
            {
                // Clears the displayed image before the test files in the working directory are
                // deleted. These are the same relative names that the aperture and focus tests
                // download to.
                this.pictureBoxOverallImage.ImageLocation = null;
                Module1.mySleep(25u);
                try
                {
                    // Deletion errors are logged and do not stop the camera shutdown that follows.
                    if (System.IO.File.Exists("AFTest.jpg"))
                    {
                        this.LOG("\tDeleting AFTestPhoto...");
                        System.IO.File.Delete("AFTest.jpg");
                        this.LOG("\tAFTestPhoto deleted...");
                    }
                    if (System.IO.File.Exists("AVTest.jpg"))
                    {
                        this.LOG("\tDeleting AVTestPhoto...");
                        System.IO.File.Delete("AVTest.jpg");
                        this.LOG("\tAFTestPhoto deleted...");
                    }
                }
                catch (Exception ex)
                {
                    this.LOG(string.Format("\tException {0}: ", ex.Message));
                }
                this.LOG("\tShutting down camera...");
                // Cleared before the shutdown calls, so the flag is already false if they throw.
                IsInit = false;
                if (MainCamera != null)
                {
                    if (!MainCamera.IsDisposed)
                    {
                        bool closeFailed = false;
                        int attempt = 0;
                        // retryOnFailure is always true, so the loop repeats only while UILock or
                        // CloseSession throws. Example: success on the first try ends after one
                        // pass. Twenty failures give up after about one second, and the camera
                        // object is still disposed.
                        do
                        {
                            try
                            {
                                this.LOG("\tUnlocking camera...");
                                MainCamera.UILock(false);
                                this.LOG("\tCamera unlocked.");
                                this.LOG("\tClosing camera session...");
                                MainCamera.CloseSession();
                                this.LOG("\tCamera session closed.");
                                closeFailed = false;
                            }
                            catch (Exception ex)
                            {
                                this.LOG(string.Format("\tException {0}: ", ex.Message));
                                closeFailed = true;
                            }
                            // The 50 ms pause also follows a successful attempt, before the loop
                            // condition is checked.
                            attempt += 1;
                            Module1.mySleep(50u);
                        }
                        while (closeFailed == retryOnFailure && attempt < 20);
                        this.LOG("\tDeleting camera object...");
                        MainCamera.Dispose();
                        this.LOG("\tCamera object deleted.");
                    }
                }
                if (APIHandler != null)
                {
                    this.LOG("\tDeleting SDK handler...");
                    APIHandler.Dispose();
                    this.LOG("\tSDK handler deleted.");
                }
            }
            catch (Exception ex)
            {
                this.ReportError(ex.Message, false);
            }
            this.LOG("Unloading of camera control module finished.");
        }

        private void timerManagerInit_Tick(object sender, EventArgs e)
        {
            string model = "Generic";
            // Stopping first makes this a one-shot start-up task, even though the work below can
            // block for a while.
            timerManagerInit.Stop();

            LOG("Initializing Camera SDK...");

            // The notice advances its progress bar over time on its own. OpenSessionToCamera
            // advances it again, and timerCameraInit closes it or marks it as an error.
            ViewConfigPopUp = new ChangeConfigNotice("Initializing Camera ...");
            ViewConfigPopUp.Show();
            ViewConfigPopUp.StepProgress(1);
            ViewConfigPopUp.Refresh();
            ViewConfigPopUp.StepProgressOverTime(15, 100);

            this.LOG("\tSwitching to DIRECT CALIBRATION MODE.");
            // The wall is switched before the SDK is loaded, so it can show test patterns as soon
            // as a camera is ready.
            this.aconf.netCommands.switchToCalibHelperDIRECTMode();

            this.LOG(string.Format("Model = {0}", model));
            // model is the constant "Generic", so the SDK path below is taken.
            if (model.Length > 0)
            {
                try
                {
                    this.LOG("\tLoading Canon SDK libraries...");
                    // CameraAdded calls back when a camera is plugged in later. The camera list is
                    // queried once directly as well, to catch a camera that is already connected.
                    APIHandler = new CanonAPI();
                    APIHandler.CameraAdded += new CameraAddedHandler(cameraManager_DeviceConnected);
                    // These are static SDK events. Severe errors go to ReportError with GUI
                    // lockdown, and non-severe ones release a waiting doCapture.
                    ErrorHandler.SevereErrorHappened += new GeneralExceptionHandler(this.ErrorHandler_SevereErrorHappened);
                    ErrorHandler.NonSevereErrorHappened += new SDKExceptionHandler(ErrorHandler_NonSevereErrorHappened);
                    this.LOG("\tCanon SDK libraries loaded.");
                    this.LOG("Refreshing the list of connected cameras...");
                    // Only queues _RefreshCamera onto the UI thread. The actual query runs after
                    // this tick handler returns, so IsInit is set before any camera is opened.
                    RefreshCamera();
                    this.LOG("List of connected cameras received.");
                    IsInit = true;
                }
                catch (DllNotFoundException)
                {
                    ReportError("Error initializing the Canon SDK since the Canon DLLs were not found.", true);
                }
                catch (Exception ex)
                {
                    ReportError(ex.Message, true);
                }
                // Both catch branches fall through to here as well. After a failed load,
                // timerCameraInit still starts and ends in its retry question, because no camera
                // ever becomes present.
                this.LOG(string.Format("Module loaded successfully: {0}", model));
                cameraError = false;
                this.LOG(string.Format("Starting camera initialization: {0}...", model));
                this.timerCameraInit.Start();
            }
            else
            {
                cameraError = true;
                this.LOG("Camera Error, Aborting...");
                this.ViewConfigPopUp.SetError();
                Module1.mySleep(3000u);
                this.ViewConfigPopUp.Close();
                Close();
            }
            this.LOG("SDK initialization finished.");
        }

        private void RefreshCamera()
        {
            // BeginInvoke puts _RefreshCamera on the UI thread, both from the timer and from the
            // SDK's CameraAdded callback thread. The call never runs inside the caller.
            base.BeginInvoke(new GenericPhotoCaptureWindow.RefreshCameraDelegate(this._RefreshCamera));
        }

        private void _RefreshCamera()
        {
            // Serialised with MainCameraRemoved, so a disconnect cannot be handled halfway through
            // opening a session.
            lock (cameraPresentLock)
            {
                LOG("Query list of connected camera devices...");
                // The list replaces CamList. Only entry 0 is used, so with several cameras
                // attached, the first one the SDK reports is the one opened.
                var cameras = APIHandler.GetCameraList();
                CamList = cameras;
                // An empty list sets MainCamera to null but leaves cameraIsPresent untouched, so
                // timerCameraInit keeps counting retries.
                if (cameras.Count > 0)
                {
                    LOG("\tList of connected camera devices received...");
                    Camera firstCamera = cameras[0];
                    MainCamera = firstCamera;
                    LOG(string.Format("Opening session to camera device: {0}", firstCamera.DeviceName));
                    // cameraIsPresent is set only after this returns. An exception here leaves it
                    // false, so timerCameraInit keeps retrying.
                    OpenSessionToCamera();
                    LOG(string.Format("\tSession to camera device is open: {0}", MainCamera.DeviceName));
                    cameraIsPresent = true;
                }
                else
                {
                    LOG("\tList of camera devices is EMPTY");
                    MainCamera = null;
                }
            }
        }

        #endregion
        #region Camera Events

        /// <summary>
        /// The try covers only the queuing of the refresh. Errors inside _RefreshCamera occur later
        /// on the UI thread and are not caught here.
        /// </summary>
        private void cameraManager_DeviceConnected(EOSDigital.API.CanonAPI sender)
        {
            this.LOG("DeviceConnected callback started");
            try
            {
                RefreshCamera();
            }
            catch (Exception ex)
            {
                ReportError(ex.Message, false);
            }

            this.LOG("DeviceConnected callback finished");
        }

        /// <summary>
        /// Clearing captureInProgress while imageState is still -1 makes doCapture's wait end with
        /// a false result instead of waiting for a download that will not come.
        /// </summary>
        private void ErrorHandler_NonSevereErrorHappened(object sender, EOSDigital.SDK.ErrorCode ex)
        {
            if (!closing)
            {
                captureInProgress = false;
            }
        }

        /// <summary>
        /// During shutdown, severe errors are dropped. Otherwise they go to ReportError with
        /// lockdown, which disables all step controls.
        /// </summary>
        private void ErrorHandler_SevereErrorHappened(object sender, Exception ex)
        {
            if (!closing)
            {
                ReportError(ex.Message, true);
            }
        }

        /// <summary>
        /// Worked example: with three boxes already open, a fourth error shows "Many errors
        /// happened!", and a fifth is only logged. Each counter decrement happens after its modal
        /// box closes, so the count drops as the operator dismisses boxes. MessageBox.Show blocks
        /// the calling thread until the box is closed.
        /// </summary>
        private void ReportError(string message, [MarshalAs(UnmanagedType.U1)] bool lockdown)
        {
            if (!closing)
            {
                LOG(string.Format("\tException {0}: ", message));
                int openReports;
                lock (ErrLock)
                {
                    this.ErrCount++;
                    openReports = ErrCount;
                }
                if (lockdown)
                {
                    this.disableGUI();
                }
                if (openReports < 4)
                {
                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (openReports == 4)
                {
                    MessageBox.Show("Many errors happened!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                lock (ErrLock)
                {
                    this.ErrCount--;
                }
            }
        }

        #endregion
        #region timer event management

        /// <summary>
        /// Runs every 400 ms until a session is open. Example: with no camera, the eleventh tick
        /// (about 4.4 s) stops the timer and asks whether to retry. Yes resets the count and
        /// restarts the timer, No closes the window unless a camera appeared while the box was
        /// open.
        /// </summary>
        private void timerCameraInit_Tick(object sender, EventArgs e)
        {
            bool retry = true;
            this.LOG("Starting the camera initialization handler...");
            if (cameraIsPresent == retry)
            {
                this.LOG("\tCamera initialization handler: got MainCamera");
                this.LOG("\tCamera initialization handler: closing the PopUp Window...");
                this.timerCameraInit.Stop();
                starting = false;
                this.ViewConfigPopUp.SetProgressTo(100);
                this.ViewConfigPopUp.Close();
                // Only positive operation modes start the aperture test by themselves, one second
                // later.
                if (_operationMode > 0)
                {
                    this.LOG("\tCamera initialization handler : starting the aperture test...");
                    this.timerApertureTestStart.Start();
                }
            }
            else
            {
                LOG("\tCamera initialization handler : camera not ready yet.");
                int retryCount = cameraInitRetryCount + 1;
                cameraInitRetryCount = retryCount;
                if (retryCount > 10)
                {
                    LOG(string.Format("\tThe camera was not ready for initialization after {0} retries. Aborting...", retryCount - 1));
                    this.timerCameraInit.Stop();
                    this.ViewConfigPopUp.SetError();
                    Module1.mySleep(1000u);
                    if (DialogResult.Yes == MessageBox.Show("The camera could not be initialized!\n\nRetry?", "Camera Error", MessageBoxButtons.YesNo))
                    {
                        cameraInitRetryCount = 0;
                        timerCameraInit.Start();
                        this.ViewConfigPopUp.SetProgressTo(15);
                    }
                    else
                    {
                        if (cameraIsPresent)
                        {
                            LOG("\tCamera initialization handler : Camera detected while Retry Messagebox was open.");
                        }
                        else
                        {
                            LOG("\tCamera initialization handler : The user aborted the camera initialization since permanent error occoured.");
                            this.ViewConfigPopUp.Close();
                            Close();
                        }
                    }
                }
                else
                {
                    LOG(string.Format("\tCamera initialization handler : The camera is not yet ready for initialization - retry count: {0}", retryCount));
                }
            }
            this.LOG("\tCamera initialization handler : finished.");
        }

        #endregion
        #region Camera Capture

        /// <summary>
        /// Runs on the UI thread through _RefreshCamera. It opens the session, attaches the SDK
        /// callbacks, routes images to the host, sets the image quality, picks default Av, Tv and
        /// ISO values and fills the combo boxes. It then unlocks the aperture test step.
        /// </summary>
        private void OpenSessionToCamera()
        {
            Camera camera = MainCamera;
            if (camera != null)
            {
                if (!camera.SessionOpen)
                {
                    LOG("OpenSessionToCamera: starting...");
                    // An error state here means timerCameraInit may have its Retry question open.
                    // Two keyboard events are sent to dismiss that box, because the camera has now
                    // appeared.
                    if (ViewConfigPopUp.GetError())
                    {
                        LOG("\tOpenSessionToCamera: Closing Messagebox...");
                        Module1.keybd_event(13, 0, 1u, 0u);
                        Module1.keybd_event(13, 0, 3u, 0u);
                    }

                    LOG("\tOpenSessionToCamera: opening session to connected camera device...");
                    MainCamera.OpenSession();
                    LOG("\tOpenSessionToCamera: session is open.");
                    LOG("\tOpenSessionToCamera: locking camera device...");
                    LOG("\tOpenSessionToCamera: camera device is locked.");

                    // Splitting with an empty separator array splits on whitespace. Example:
                    // "Canon EOS 5D" shows "Canon" on the camera button and "EOS5D" on the lens
                    // button, because parts 1 and 2 are joined without a space.
                    string[] camModel = MainCamera.DeviceName.Split(new char[0]);
                    if (camModel.Length > 0)
                    {
                        setButton(buttonCamera, camModel[0], true);
                    }

                    if (camModel.Length > 2)
                    {
                        setButton(buttonLens, camModel[1] + camModel[2], true);
                    }

                    LOG("\tOpenSessionToCamera: assigning callbacks");
                    // DownloadReady is the handler that saves each photo, and CameraHasShutdown
                    // closes the whole window through MainCameraRemoved.
                    MainCamera.ProgressChanged += new ProgressHandler(MainCamera_ProgressChanged);
                    MainCamera.StateChanged += new StateChangeHandler(MainCamera_StateChanged);
                    MainCamera.DownloadReady += new DownloadHandler(MainCamera_DownloadReady);
                    MainCamera.CameraHasShutdown += new CameraUpdateHandler(MainCameraRemoved);
                    LOG("\tOpenSessionToCamera: callbacks assigned.");
                    LOG("\tOpenSessionToCamera: setting image destination to host...");
                    // As the log lines state, this setting sends photos to the host. Reporting the
                    // largest possible host capacity keeps space checks from stopping captures.
                    MainCamera.SetSetting(PropertyID.SaveTo, 2, 0);
                    MainCamera.SetCapacity(int.MaxValue, int.MaxValue);
                    LOG("\tOpenSessionToCamera: image destination set to host.");

                    int imageQuality = 0;
                    // Maps the combined mode from the constructor to an SDK quality code. The
                    // codes are used as they stand. Cases without a code, and any value not
                    // listed, keep 0.
                    switch (_qualityMode)
                    {
                        case 0:
                            imageQuality = 1310479;
                            break;
                        case 1:
                            imageQuality = 1244943;
                            break;
                        case 2:
                            imageQuality = 1244943;
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                        case 6:
                            break;
                        case 7:
                            break;
                        case 8:
                            break;
                        case 9:
                            break;
                        case 10:
                            imageQuality = 18087695;
                            break;
                        case 11:
                            imageQuality = 18022159;
                            break;
                        case 12:
                            imageQuality = 18022159;
                            break;
                        case 13:
                            break;
                        case 14:
                            break;
                        case 15:
                            break;
                        case 16:
                            break;
                        case 17:
                            break;
                        case 18:
                            break;
                        case 19:
                            break;
                        case 20:
                            imageQuality = 34864911;
                            break;
                        case 21:
                            imageQuality = 34799375;
                            break;
                        case 22:
                            imageQuality = 34799375;
                            break;
                    }

                    // A rejected quality setting is only logged, so a session still opens with the
                    // camera's current quality.
                    try
                    {
                        LOG(string.Format("\tOpenSessionToCamera: setting the image quality to mode: {0}", imageQuality));
                        MainCamera.SetSetting(PropertyID.ImageQuality, imageQuality, 0);
                        Module1.mySleep(250u);
                    }
                    catch (Exception ex)
                    {
                        LOG(string.Format("\tException {0}: ", ex.Message));
                    }
                    LOG("\tOpenSessionToCamera: image quality set...");

                    // Set before the combo boxes are filled here on the UI thread. The
                    // SelectedIndexChanged events they raise then reach GUICallback while the flag
                    // is true and are ignored.
                    GenericPhotoCaptureWindow.updateGUIinProgress = true;
                    ViewConfigPopUp.StepProgressOverTime(15, 100);

                    LOG("\tOpenSessionToCamera: Receiving camera properties...");
                    int avDefaultIndex = -1;
                    int tvDefaultIndex = -1;
                    int isoDefaultIndex = -1;

                    LOG("\t\tOpenSessionToCamera: Receiving AV list...");
                    // The camera's current Av is queried once per list entry to find its index.
                    // The "4.0" or "4" entry is remembered as the preferred default. Example: for
                    // ["2.8", "4.0", "5.6"], the default index is 1.
                    AvList = MainCamera.GetSettingsList(PropertyID.Av);
                    string[] avNames = new string[AvList.Length];
                    int avSelected = -1;
                    for (int i = 0; i < avNames.Length; i++)
                    {
                        avNames[i] = (string)AvList[i];
                        LOG(string.Format("\t\t\tAVList[{0}]:{1}", i, avNames[i]));
                        if (avNames[i].Equals("4.0") || avNames[i].Equals("4"))
                        {
                            avDefaultIndex = i;
                        }
                        if (AvValues.GetValue(MainCamera.GetInt32Setting(PropertyID.Av, 0)).StringValue == avNames[i])
                        {
                            avSelected = i;
                        }
                    }

                    LOG("\t\tOpenSessionToCamera: Receiving TV list...");
                    // Same pattern for shutter times, with "1/40" as the preferred default.
                    TvList = MainCamera.GetSettingsList(PropertyID.Tv);
                    string[] tvNames = new string[TvList.Length];
                    int tvSelected = -1;
                    for (int i = 0; i < TvList.Length; i++)
                    {
                        tvNames[i] = (string)TvList[i];
                        LOG(string.Format("\t\t\tTVList[{0}]:{1}", i, tvNames[i]));
                        if (tvNames[i].Equals("1/40"))
                        {
                            tvDefaultIndex = i;
                        }
                        if (TvValues.GetValue(MainCamera.GetInt32Setting(PropertyID.Tv, 0)).StringValue == tvNames[i])
                        {
                            tvSelected = i;
                        }
                    }

                    LOG("\t\tOpenSessionToCamera: Receiving ISO list...");
                    // Same pattern for ISO, with "ISO 200" as the preferred default.
                    ISOList = MainCamera.GetSettingsList(PropertyID.ISO);
                    string[] isoNames = new string[ISOList.Length];
                    int isoSelected = -1;
                    for (int i = 0; i < ISOList.Length; i++)
                    {
                        isoNames[i] = (string)ISOList[i];
                        LOG(string.Format("\t\t\tISOList[{0}]:{1}", i, isoNames[i]));
                        if (isoNames[i].Equals("ISO 200"))
                        {
                            isoDefaultIndex = i;
                        }
                        if (ISOValues.GetValue(MainCamera.GetInt32Setting(PropertyID.ISO, 0)).StringValue == isoNames[i])
                        {
                            isoSelected = i;
                        }
                    }

                    this.LOG("\tOpenSessionToCamera: received camera properties.");
                    this.LOG("\tOpenSessionToCamera: setting default values for AV, TV, ISO...");
                    // Av and ISO fall back to their first list entry when the preferred value is
                    // missing. Tv has no fallback: without "1/40", the camera keeps its current
                    // shutter time, and the box shows the matched entry, or no selection if none
                    // matched.
                    if (avDefaultIndex >= 0)
                    {
                        MainCamera.SetSetting(PropertyID.Av, AvValues.GetValue(avNames[avDefaultIndex]).IntValue, 0);
                        avSelected = avDefaultIndex;
                    }
                    else
                    {
                        if (avNames.Length > 0)
                        {
                            MainCamera.SetSetting(PropertyID.Av, AvValues.GetValue(avNames[0]).IntValue, 0);
                            avSelected = 0;
                        }
                    }
                    if (tvDefaultIndex >= 0)
                    {
                        MainCamera.SetSetting(PropertyID.Tv, TvValues.GetValue(tvNames[tvDefaultIndex]).IntValue, 0);
                        tvSelected = tvDefaultIndex;
                    }
                    if (isoDefaultIndex >= 0)
                    {
                        MainCamera.SetSetting(PropertyID.ISO, ISOValues.GetValue(isoNames[isoDefaultIndex]).IntValue, 0);
                        isoSelected = isoDefaultIndex;
                    }
                    else
                    {
                        if (isoNames.Length > 0)
                        {
                            MainCamera.SetSetting(PropertyID.ISO, ISOValues.GetValue(isoNames[0]).IntValue, 0);
                            isoSelected = 0;
                        }
                    }
                    // Because this runs on the UI thread, the combo boxes are filled
                    // synchronously, before updateGUIinProgress is reset below.
                    setComboBox(comboBoxApertureMain, avNames, avSelected, true);
                    setComboBox(comboBoxShutterMain, tvNames, tvSelected, true);
                    setComboBox(comboBoxISOMain, isoNames, isoSelected, true);
                    this.LOG("\tOpenSessionToCamera: default values set.");
                    this.LOG("\tOpenSessionToCamera: enabling GUI...");
                    enableGUI();
                    // State 0 marks the aperture test as the first available step. focusTestState
                    // and takePhotosState stay at -1 until the exposure is accepted.
                    this.apertureTestState = 0;
                    this.updateGUI();
                    updateGUIinProgress = false;
                    this.LOG("\tOpenSessionToCamera: GUI enabled.");
                }
                else
                {
                    this.LOG("cameraManager_OpenSessionToCamera: session with camera is already open. This should not happen.");
                }
            }
            else
            {
                this.LOG("cameraManager_OpenSessionToCamera: no camera specified. This should not happen.");
            }
            this.LOG("cameraManager_OpenSessionToCamera: finished.");
        }

        private void MainCameraRemoved(Camera sender)
        {
            // The lock keeps this from running in the middle of _RefreshCamera. The message box
            // blocks inside the lock until the operator confirms.
            lock (this.cameraPresentLock)
            {
                this.LOG("MainCameraRemoved: starting...");
                this.LOG("The camera has disconnected. Aborting...");
                MessageBox.Show("The camera has disconnected. Aborting...", "Camera disconnected", MessageBoxButtons.OK);
                // The two network connections are dropped and opened again before the window
                // closes.
                this.aconf.netCommands.disConnect(ConnectionType.CALVIEW);
                this.aconf.netCommands.disConnect(ConnectionType.CALUTIL);
                this.aconf.netCommands.connections.connect(ConnectionType.CALVIEW);
                this.aconf.netCommands.connections.connect(ConnectionType.CALUTIL);
            }
            this.LOG("cameraManager_DeviceRemoved: finished");
            // This callback can come from an SDK thread, so Close is queued onto the UI thread.
            this.BeginInvoke(new GenericPhotoCaptureWindow.WindowCloseDelagate(this.CloseForm));
        }

        private void MainCamera_StateChanged(Camera sender, StateEventID eventID, int parameter)
        {
            this.LOG("MainCameraStateChanged: starting...");
            try
            {
            }
            catch (Exception ex)
            {
                ReportError(ex.Message, false);
            }
            this.LOG("MainCameraStateChanged: finished.");
        }
        private void MainCamera_ProgressChanged(object sender, int progress)
        {
            this.LOG("MainCameraProgressChanged: starting...");
            try
            {
            }
            catch (Exception ex)
            {
                ReportError(ex.Message, false);
            }
            this.LOG("MainCameraProgressChanged: finished.");
        }

        private void MainCamera_DownloadReady(Camera sender, DownloadInfo Info)
        {
            this.LOG("MainCameraDownloadReady: starting...");
            try
            {
                this.LOG("\tMainCameraDownloadReady: locking thread...");
                // Both locks are nested in this order here. doCapture takes each one on its own
                // and never nested, so they cannot be taken in the opposite order.
                lock (this.inProgressLock)
                {
                    lock (this.currentFileLock)
                    {
                        this.LOG("\tMainCameraDownloadReady: thread ready.");
                        try
                        {
                            // Any older file under the target name is removed first, so the
                            // download writes a fresh file. A failed delete is only logged.
                            if (File.Exists(this.currentFile))
                            {
                                this.LOG(string.Format("\tMainCameraDownloadReady: deleting existing file {0}...", this.currentFile));
                                File.Delete(this.currentFile);
                            }
                        }
                        catch (Exception deleteException)
                        {
                            this.LOG(string.Format("\tMainCameraDownloadReady: Exception {0}: ", deleteException.Message));
                        }
                        // The check is a case-insensitive substring test: "IMG_0001.JPG" passes, a
                        // raw-only name throws, and the catch below then marks the shot as failed.
                        if (!Info.FileName.ToLower().Contains("jpg"))
                        {
                            this.LOG("\tMainCameraDownloadReady: aborting due to an invalid filename exception (not jpg)!");
                            throw new Exception("The camera did not deliver a JPEG image.");
                        }
                        this.imageState = -1;
                        this.LOG(string.Format("\tMainCameraDownloadReady: downloading {0}: ", this.currentFile));
                        // Replacing the name makes the SDK save the image under the file name that
                        // doCapture set.
                        Info.FileName = this.currentFile;
                        sender.DownloadFile(Info, ".");
                        this.LOG(string.Format("\tMainCameraDownloadReady: download of file {0} finished: ", this.currentFile));
                        // imageState is set to 1 before captureInProgress is cleared, so the
                        // waiting doCapture sees the success as soon as its loop ends.
                        this.imageState = 1;
                        this.captureInProgress = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportError(ex.Message, false);
                imageState = -1;
                // No file arrives for this shot, so doCapture stops waiting and reports the failure.
                captureInProgress = false;
            }
            this.LOG("MainCameraDownloadReady: finished.");
        }
        #endregion
        #region UI Events
        private void buttonZoomFull_Click(object sender, EventArgs e)
        {
            // Zoom requires an image in the picture box, because the zoomed view sizes the box
            // from Image.Size. The zoom button is enabled only after a focus photo has been shown.
            this.zoomenabled = !this.zoomenabled;
            this.panelPictureBox.TabStop = false;
            if (!this.zoomenabled)
            {
                this.pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pictureBoxOverallImage.Size = this.panelPictureBox.Size;
                this.updateButtonStyle(this.buttonZoomFull, 0);
                this.panelPictureBox.AutoScroll = false;
            }
            else
            {
                // The native-size view lets the panel scroll. Example: a 788 × 343 panel sets
                // scroll maxima of 788 and 343 and starts at (394, 171), near the middle of the
                // photo.
                this.pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.Normal;
                this.pictureBoxOverallImage.Size = this.pictureBoxOverallImage.Image.Size;
                this.updateButtonStyle(this.buttonZoomFull, 2);
                this.panelPictureBox.AutoScroll = true;
                this.panelPictureBox.HorizontalScroll.Maximum = this.panelPictureBox.Size.Width;
                this.panelPictureBox.VerticalScroll.Maximum = this.panelPictureBox.Size.Height;
                Point autoScrollPosition = new Point(this.panelPictureBox.HorizontalScroll.Maximum / 2, this.panelPictureBox.VerticalScroll.Maximum / 2);
                this.panelPictureBox.AutoScrollPosition = autoScrollPosition;
            }
            this.panelPictureBox.Refresh();
        }

        /// <summary>
        /// The exception text "Cancel_by_User" is matched literally in doCaptureCalibPhotos to
        /// return quietly. Both places must keep the same string. It is thrown only while doCapture
        /// waits for a photo, whose catch ends the capture; at other times nothing would catch it,
        /// and the steps stop on canceledByUser alone.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            canceledByUser = true;
            if (captureInProgress)
                throw new Exception("Cancel_by_User");
        }

        /// <summary>
        /// Polled by the wait loop in doFocusCamera. The No answer leads to the refocus question
        /// there.
        /// </summary>
        private void buttonFocusTestNo_Click(object sender, EventArgs e)
        {
            this.focusOKQuestionButtonState = 0;
        }

        /// <summary>
        /// Polled by doFocusCamera. The Yes answer marks the focus as confirmed and starts the
        /// capture timer.
        /// </summary>
        private void buttonFocusTestYes_Click(object sender, EventArgs e)
        {
            this.focusOKQuestionButtonState = 1;
        }

        private void buttonFocusTest_Click(object sender, EventArgs e)
        {
            this.doFocusCamera();
        }

        private void buttonApertureTest_Click(object sender, EventArgs e)
        {
            this.doApertureTestPhoto();
        }

        private void buttonTakePhotos_Click(object sender, EventArgs e)
        {
            this.doCaptureCalibPhotos();
        }

        /// <summary>
        /// Pushes a combo box change made by the operator to the camera. The displayed text is
        /// mapped back to the SDK value through the matching value table. Example: choosing "5.6"
        /// in the aperture box sends AvValues.GetValue("5.6").IntValue. Changes made from code
        /// while updateGUIinProgress is set are skipped.
        /// </summary>
        private void GUICallback(object sender, EventArgs e)
        {
            if (updateGUIinProgress == false)
            {
                if (sender == this.comboBoxApertureMain)
                {
                    string avText = this.comboBoxApertureMain.Items[this.comboBoxApertureMain.SelectedIndex].ToString();
                    MainCamera.SetSetting(PropertyID.Av, AvValues.GetValue(avText).IntValue, 0);
                }
                if (sender == this.comboBoxShutterMain)
                {
                    string tvText = this.comboBoxShutterMain.Items[this.comboBoxShutterMain.SelectedIndex].ToString();
                    MainCamera.SetSetting(PropertyID.Tv, TvValues.GetValue(tvText).IntValue, 0);
                }
                if (sender == this.comboBoxISOMain)
                {
                    string isoText = this.comboBoxISOMain.Items[this.comboBoxISOMain.SelectedIndex].ToString();
                    MainCamera.SetSetting(PropertyID.ISO, ISOValues.GetValue(isoText).IntValue, 0);
                }
                // The 400 ms pause blocks the UI thread after each change made by the operator.
                Module1.mySleep(400u);
            }
        }

        private void timerApertureTestStart_Tick(object sender, EventArgs e)
        {
            timerApertureTestStart.Stop();
            LOG(string.Format("Autostarting the aperture test: retry count: {0}", cameraInitRetryCount));
            // The mode is checked again, although only positive modes start this timer.
            if (_operationMode > 0)
            {
                this.doApertureTestPhoto();
            }
        }

        private void timerStartFocus_Tick(object sender, EventArgs e)
        {
            timerStartFocus.Stop();
            // Mode 0 starts the focus test without asking. A positive mode starts it only on a Yes
            // answer, and any other answer clears the status text and re-enables the GUI.
            if (
                 (_operationMode > 0 &&
                 System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Should the system try to focus the camera automatically?", "Automatic Foucs Start", System.Windows.Forms.MessageBoxButtons.YesNo))
                 || _operationMode == 0)
            {
                LOG(string.Format("Autostarting the camera focus: retry count: {0}", cameraInitRetryCount));
                doFocusCamera();

            }
            else
            {
                this.setMessageBoxText(textBoxStatusImageRecording, "");
                LOG(string.Format("User canceled the focus test: retry count: {0}", cameraInitRetryCount));
                enableGUI();
            }
        }

        private void timerStartCaputure_Tick(object sender, EventArgs e)
        {
            timerStartCaputure.Stop();
            // Same decision as the focus timer. Here the photo step starts by calling the Take
            // Photos click handler directly.
            if ((_operationMode > 0 &&
                 System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Should the automatic recording of the calibration data be started?", "Automatic Capturing Process",
                                                                                                     System.Windows.Forms.MessageBoxButtons.YesNo))
                 || _operationMode == 0)
            {
                LOG(string.Format("Autostarting the capturing of the calibration set.: retry count: {0}", cameraInitRetryCount));
                buttonTakePhotos_Click(sender, e);
            }
            else
            {
                this.setMessageBoxText(textBoxStatusImageRecording, "");
                LOG(string.Format("User canceled the capture process of the calibration set.: retry count: {0}", cameraInitRetryCount));
                enableGUI();
            }
        }
        #endregion

        #region Control logic

        /// <summary>
        /// Takes one photo into toFile and returns true only when MainCamera_DownloadReady saved
        /// it. The shutter trigger is tried up to ten times, 250 ms apart. A cancel exception while
        /// waiting returns false, and any other exception is rethrown.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool doCapture(string toFile)
        {
            LOG(string.Format("doCapture: starting taking image {0}...", toFile));
            // currentFile must be set before the trigger, because MainCamera_DownloadReady reads
            // it to name the download.
            lock (currentFileLock)
            {
                currentFile = toFile;
            }
            int attempt = 0;
            try
            {
                bool retry;
                do
                {
                    LOG(string.Format("\tdoCapture: attempt {0} to capture file {1} ...", attempt, toFile));
                    retry = false;
                    try
                    {
                        // The flag and imageState are reset together, so a result left over from
                        // an earlier shot cannot count for this one.
                        lock (inProgressLock)
                        {
                            captureInProgress = true;
                            imageState = -1;
                        }
                        // The non-autofocus shutter command is used unless the configuration
                        // forces legacy focus mode or the camera reports itself as an older model.
                        // In those cases the plain capture command is sent.
                        if (!aconf.CamLegacyFocusMode && !MainCamera.IsOldCanon())
                        {
                            LOG("\tdoCapture: triggering modern command...");
                            MainCamera.TakePhotoShutterNonAFAsync();
                        }
                        else
                        {
                            LOG("\tdoCapture: triggering legacy command...");
                            MainCamera.TakePhotoAsync();
                        }
                        LOG("\tdoCapture: command started.");
                        // A successful trigger leaves the retry loop at once. Only exceptions from
                        // the trigger calls lead to another attempt.
                        break;
                    }
                    catch (Exception ex)
                    {
                        LOG(string.Format("\tdoCapture: Exception {0}", ex.Message));
                        System.Threading.Thread.Sleep(250);
                        attempt++;
                        // Example: the tenth failure sets attempt to 10, so retry and
                        // captureInProgress become false. The wait below is skipped, and
                        // imageState -1 makes the method return false.
                        retry = (attempt < 10);
                        // No download follows the last failed attempt, so nothing is waited for.
                        captureInProgress = retry;
                    }
                }
                while (retry);
                LOG(string.Format("\tdoCapture: waiting for the download of {0}...", this.currentFile));
                // This loop returns only after MainCamera_DownloadReady, or a non-severe SDK
                // error, clears captureInProgress (or at once when all ten attempts failed).
                // imageState then tells the cases apart: 1 means a file of this shot was
                // downloaded.
                while (captureInProgress)
                {
                    Module1.mySleep(50u);
                }
                LOG(string.Format("\tdoCapture: download of {0} finished.", this.currentFile));
                // A wait that ended through a non-severe error or a rejected file leaves
                // imageState at -1, and the method falls through to false.
                if (this.imageState == 1)
                {
                    LOG(string.Format("\tdoCapture: finished successfully.", this.currentFile));
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The cancel path ends quietly with false. Every other error goes up to the step
                // that called.
                if (!canceledByUser)
                {
                    LOG(string.Format("\tdoCapture: finished with exception {0}.", ex.Message));
                    throw;
                }
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool doCaptureAndUpdatePictureBoxFromFile(string fileName)
        {
            LOG("doCaptureAndUpdatePictureBoxFromFile: starting...");
            try
            {
                while (true)
                {
                    bool restart = false;
                    // Only the aperture test photo is preceded by an autofocus command, and only
                    // on cameras that support it. An autofocus error is logged, and the photo is
                    // taken anyway.
                    if (fileName.Equals("AVTest.jpg"))
                    {
                        if (!aconf.CamLegacyFocusMode)
                        {
                            if (!MainCamera.IsOldCanon())
                            {
                                LOG("doCaptureAndUpdatePictureBoxFromFile: starting autofocus ...");
                                try
                                {
                                    MainCamera.AutoFocus();
                                    LOG("doCaptureAndUpdatePictureBoxFromFile: autofocus done.");
                                }
                                catch (Exception ex)
                                {
                                    LOG(string.Format("doCaptureAndUpdatePictureBoxFromFile: autofocus exception {0}.", ex.Message));
                                }
                            }
                        }
                    }
                    // Each pass takes a completely new photo, including the autofocus step for the
                    // aperture photo.
                    if (doCapture(fileName))
                    {
                        LOG("doCaptureAndUpdatePictureBoxFromFile: image recorded successfully.");
                        LOG("doCaptureAndUpdatePictureBoxFromFile: updating picturebox...");
                        lock (this.inProgressLock)
                        {
                            // Showing the file through ImageLocation loads it from currentFile,
                            // which is read under the same lock that MainCamera_DownloadReady
                            // holds while writing.
                            this.pictureBoxOverallImage.ImageLocation = currentFile;
                        }
                        LOG("doCaptureAndUpdatePictureBoxFromFile: PictureBox update done.");
                        LOG("doCaptureAndUpdatePictureBoxFromFile: PictureBox finished successfully.");
                        return true;
                    }
                    LOG("doCaptureAndUpdatePictureBoxFromFile: recording failed. Displaying 'Retry' question.");
                    // The retry question is skipped once the operator has cancelled. Yes runs the
                    // loop again, and No ends it with a false result.
                    if (!canceledByUser && DialogResult.Yes == MessageBox.Show("The camera didn't deliver a usable image.\n\nRetry?\n\nIf so, please check the camera settings!", "Recording Error", MessageBoxButtons.YesNo))
                    {
                        LOG("doCaptureAndUpdatePictureBoxFromFile: restarting.");
                        restart = true;
                    }
                    else
                    {
                        LOG("doCaptureAndUpdatePictureBoxFromFile: cancelling.");
                        if (!restart)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Shows the requested wall pattern, waits for it to settle and then takes the photo.
        /// Example: pattern 3 with PatternColors.Yellow only colours the screen, while pattern 1 or
        /// 2 also sends that projector's pattern. A pattern of 0 or less leaves the wall as it is.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool doRecordSingleCalibImage(int projectorIndex, int pattern, PatternColors patternColor, string toFile, string textMessage)
        {
            bool recorded;
            try
            {
                if (pattern > 0)
                {
                    // Pattern 5 shows the focus grid instead of a screen colour.
                    if (pattern == 5)
                    {
                        aconf.showFocusGrid();
                    }
                    else
                    {
                        aconf.setScreenColor(patternColor);
                    }
                    // Pattern 3 is a plain screen colour, so no projector-specific pattern is
                    // sent.
                    if (pattern != 3)
                    {
                        aconf.setSingleProjectorPatternNet(projectorIndex, (uint)pattern, 0u, patternColor);
                    }
                    // The flush pushes the pattern commands to the wall, and the one-second pause
                    // gives the projectors time to show them before the shutter fires.
                    aconf.netCommands.doCalviewFlush();
                    Module1.mySleep(1000u);
                }
                if (doCaptureAndUpdatePictureBoxFromFile(toFile))
                {
                    recorded = true;
                }
                else
                {
                    if (!canceledByUser)
                    {
                        LOG("The system did not receive a valid photo!");
                    }
                    recorded = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return recorded;
        }

        private void doApertureTestPhoto()
        {
            // Runs on the UI thread and blocks it until the photo is downloaded and judged. The
            // wall is set to white for the exposure photo and back to black at the end of the
            // method.
            this.apertureTestState = 2;
            this.disableGUI();
            this.pictureBoxHistogramm.Visible = true;
            aconf.setScreenColor(PatternColors.White);
            this.setMessageBoxText(this.textBoxStatusImageRecording, "System is taking an aperture test photo. Please check the histogram.");
            this.LOG("Starting the aperture test.");
            try
            {
                // The test photo goes to the working directory, the same place unloadModule
                // deletes it from.
                string toFile = "AVTest.jpg";
                currentFile = toFile;
                if (this.doCaptureAndUpdatePictureBoxFromFile(toFile))
                {
                    this.setMessageBoxText(this.textBoxStatusImageRecording, "The aperture test photo has been recorded. Please check the historgram.");
                    this.LOG("\tThe aperture test photo has been recorded. Computing the histogram...");
                    // The bitmap is copied out of the loaded image before the histogram is
                    // computed from it; both are released, so the file is free for the next test.
                    Image photo = Bitmap.FromFile(this.currentFile);
                    Bitmap bitmap = new Bitmap(photo);
                    photo.Dispose();
                    // The histogram is scaled to its tallest bin, so the 0.001 threshold below
                    // means at least 0.1 % of the most common brightness.
                    double[] histogram = this.computeHistogram(bitmap);
                    bitmap.Dispose();
                    // 9999 marks that no significant bin has been found yet. The loop then records
                    // the lowest and highest bins that reach the threshold.
                    uint minIndex = 0u;
                    uint maxIndex = 9999u;
                    int index = 0;
                    while (index < 256)
                    {
                        if (histogram[index] >= 0.001)
                        {
                            // The first significant bin sets both ends, and later ones move only
                            // the upper end.
                            if (9999u == maxIndex)
                            {
                                maxIndex = (minIndex = (uint)index);
                            }
                            else
                            {
                                maxIndex = (uint)index;
                            }
                        }
                        index++;
                    }
                    // The markers are drawn only when at least one bin reached the threshold. The
                    // previous histogram image is disposed before it is replaced.
                    if (maxIndex != 9999u)
                    {
                        Bitmap image = this.renderHistorgramBitmap(histogram, minIndex, maxIndex);
                        if (this.pictureBoxHistogramm.Image != null)
                            this.pictureBoxHistogramm.Image.Dispose();
                        this.pictureBoxHistogramm.Image = image;
                    }
                    else
                    {
                        // A histogram with no significant bin ends with maxIndex 0, so it is
                        // judged too dark.
                        maxIndex = 0u;
                    }
                    this.LOG("\tHistorgram shown.");
                    // Worked examples: a spread from 20 to 240 is accepted. 20 to 255 and 60 to
                    // 230 both fail the second test and are reported as too bright. Any photo
                    // whose brightest significant bin is below 180 is too dark. State 5 marks the
                    // rejection, and the operator retries after changing the settings.
                    if (maxIndex < 180u)
                    {
                        this.setMessageBoxText(this.textBoxStatusImageRecording, "The image is too dark. Please choose a longer exposure time or increase the ISO value!");
                        this.LOG("\tImage too dark.");
                        this.apertureTestState = 5;
                        this.enableGUI();
                    }
                    else if (minIndex <= 50u && maxIndex <= 250u)
                    {
                        this.setMessageBoxText(this.textBoxStatusImageRecording, "The image looks very good. Please proceed with the focus test.");
                        this.LOG("\tImage OK.");
                        // The focus step becomes available. If focus was confirmed in an earlier
                        // round, the photo step is unlocked at once too.
                        this.apertureTestState = 1;
                        this.focusTestState = 0;
                        if (this.isFocussed)
                        {
                            this.takePhotosState = 0;
                        }
                        this.updateGUI();
                        Module1.mySleep(10u);
                        this.LOG("Autostarting the focus test...");
                        // Starts the focus step 200 ms later, after this method has returned.
                        this.timerStartFocus.Start();
                    }
                    else
                    {
                        this.setMessageBoxText(this.textBoxStatusImageRecording, "The image is too bright. Please choose a smaller aperture or decrease the ISO value!");
                        this.LOG("\tImage too bright.");
                        this.apertureTestState = 5;
                        this.enableGUI();
                    }
                }
                else
                {
                    this.LOG("Error during the recording of the aperture test image!");
                    // The failure goes to the catch below, which shows the camera error and closes
                    // the window.
                    throw new Exception("System did not receive a valid photo!");
                }
            }
            catch (Exception ex)
            {
                this.LOG(string.Format("Error during the recording of the aperture test image!, Message: {0}", ex.Message));
                MessageBox.Show("Communication problem with the camera.\n\nPlease check the camera settings!", "Camera error");
                this.setMessageBoxText(this.textBoxStatusImageRecording, "Unknown image recording error: Please check the camera!");
                // Close runs while this method is still on the stack, so the black screen command
                // below is sent during or after shutdown.
                Close();
            }
            aconf.setScreenColor(PatternColors.Black);
        }

        private void doFocusCamera()
        {
            // Runs entirely on the UI thread. Each pass focuses, photographs the focus grid and
            // waits for the operator's verdict. Confirmed or manually accepted focus starts the
            // capture timer, and a cancel ends the loop.
            this.focusTestState = 2;
            this.disableGUI();
            this.pictureBoxHistogramm.Visible = false;
            this.setPanelVisibility(this.panelFocusQuestion, true);
            aconf.showFocusGrid();
            LOG("Starting the camera autofocus, Focus grid is visible.");
            // The loop repeats until the operator either confirms focus or accepts manual
            // focusing, or cancels. Each pass takes a new AFTest.jpg.
            do
            {
                // Reset at the start of every pass, so the loop condition depends only on the
                // answer given in this pass.
                this.isFocussed = false;
                bool focusReady = false;
                this.setMessageBoxText(this.textBoxStatusImageRecording, "Starting the camera autofocus.");
                this.LOG("Starting the autofocus adjustment.");
                // Remote autofocus is used only where doCapture would also use the modern shutter
                // command. Legacy mode and older models go to manual focusing.
                if (!aconf.CamLegacyFocusMode && !MainCamera.IsOldCanon())
                {
                    LOG("Message: The system is trying to autofocus the camera, please wait.");
                    this.setMessageBoxText(this.textBoxStatusImageRecording, "The system is trying to autofocus the camera, please wait.");
                    if (DialogResult.OK == MessageBox.Show("Please set the focus mode to AF.\n\nThe AF-Switches must be in the [A] position.\n", "Autofocus", MessageBoxButtons.OKCancel))
                    {
                        try
                        {
                            LOG("Modern Canon camera: starting the AF command.");
                            MainCamera.AutoFocus();
                            LOG("Modern Canon camera: AF command done.");
                            focusReady = true;
                        }
                        catch (Exception ex)
                        {
                            LOG(string.Format("\tModern Canon camera: AF Exception {0}: ", ex.Message));
                            // An autofocus error offers manual focusing. Cancel on that box leaves
                            // focusReady false without setting canceledByUser, so the loop starts
                            // over with the autofocus question.
                            focusReady = (DialogResult.OK == MessageBox.Show("Please focus the camera manually.\n\nPress OK to when finished.\n", "Autofocus", MessageBoxButtons.OKCancel));
                        }
                    }
                    else
                    {
                        // Declining the AF question counts as a user cancel and ends the focus
                        // test after this pass.
                        canceledByUser = true;
                    }
                }
                else
                {
                    if (DialogResult.OK == MessageBox.Show("The older Canon DSLR does not support remote driven Autofocus.\nSo, Please focus the camera manually and then press OK to continue.\n", "Manual focus", MessageBoxButtons.OKCancel))
                    {
                        LOG("Legacy Canon camera: user pressed OK to proceed with manual focus.");
                        focusReady = true;
                    }
                    else
                    {
                        LOG("Legacy Canon camera: user pressed CANCEL.");
                        canceledByUser = true;
                    }
                }
                // continue in a do-while jumps to the loop condition. Without a cancel it starts a
                // new pass, and after a cancel it leaves the loop.
                if (!focusReady)
                {
                    this.updateGUI();
                    continue;
                }
                LOG("Start recording of the autofocus test image.");
                string toFile = "AFTest.jpg";
                currentFile = toFile;
                // A failed photo, including one the operator chose not to retry, leaves the loop
                // at once through the break below.
                if (this.doCaptureAndUpdatePictureBoxFromFile(toFile))
                {
                    LOG("The focus test image was recorded successfully.");
                    if (!zoomenabled)
                    {
                        // A null bitmap changes only the size mode and size of the picture box.
                        // The stretched view fits the panel, while the zoomed view uses the
                        // photo's own size with scrolling.
                        this.setPictureBox(this.pictureBoxOverallImage, null, PictureBoxSizeMode.StretchImage, panelPictureBox.Size);
                        panelPictureBox.AutoScroll = false;
                    }
                    else
                    {
                        setPictureBox(pictureBoxOverallImage, null, PictureBoxSizeMode.Normal, pictureBoxOverallImage.Image.Size);
                        panelPictureBox.AutoScroll = true;
                        panelPictureBox.HorizontalScroll.Maximum = panelPictureBox.Size.Width;
                        panelPictureBox.VerticalScroll.Maximum = panelPictureBox.Size.Height;
                        Point point = new Point(panelPictureBox.HorizontalScroll.Maximum / 2, panelPictureBox.VerticalScroll.Maximum / 2);
                        panelPictureBox.AutoScrollPosition = point;
                        updateButtonStyle(this.buttonZoomFull, 2);
                    }
                    this.panelPictureBox.Refresh();
                }
                else
                {
                    this.LOG("Error durring the recording of the focus test image.");
                    break;
                }
                this.LOG("Message: Please check the image : Use the Zoom button to enlarge the image.");
                this.setMessageBoxText(this.textBoxStatusImageRecording, "Please check the image: Use the Zoom button to enlarge the image.");
                // Yes, No, Zoom and Cancel are enabled only while the verdict is pending, and the
                // first three are disabled again once it arrives.
                this.setButton(this.buttonFocusTestNo, true);
                this.setButton(this.buttonFocusTestYes, true);
                this.setButton(this.buttonZoomFull, true);
                this.setButton(this.buttonCancel, true);
                // -1 means "no answer yet". The Yes and No buttons set 1 and 0, and the loop below
                // polls every 10 ms until one is clicked, Cancel is clicked or the form starts
                // closing.
                this.focusOKQuestionButtonState = -1;
                if (!GenericPhotoCaptureWindow.closing)
                {
                    while (this.focusOKQuestionButtonState == -1)
                    {
                        Module1.mySleep(10u);
                        if (GenericPhotoCaptureWindow.closing || canceledByUser)
                        {
                            break;
                        }
                    }
                }
                // A cancel during the question ends the focus test here, so the capture timer is
                // never started.
                if (canceledByUser)
                {
                    break;
                }
                this.setButton(this.buttonZoomFull, false);
                this.setButton(this.buttonFocusTestNo, false);
                this.setButton(this.buttonFocusTestYes, false);
                // A Yes answer moves the wall to black and enlarges the picture panel. Example:
                // 475 − 15 − 30 = 430 pixels high for the designer sizes. It then starts the
                // capture timer, which fires one second later.
                if (this.focusOKQuestionButtonState == 1)
                {
                    this.LOG("User answer: Focussed YES.");
                    this.isFocussed = true;
                    this.setMessageBoxText(this.textBoxStatusImageRecording, "The system will continue to capture the calibration images.");
                    aconf.setScreenColor(PatternColors.Black);
                    this.focusTestState = 1;
                    this.pictureBoxHistogramm.Visible = false;
                    this.panelPictureBox.Size = new Size(this.panelPictureBox.Size.Width, this.panelCapture.Size.Height - 15 - this.progressBarImageRecording.Size.Height);
                    this.panelPictureBox.Refresh();
                    this.pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.pictureBoxOverallImage.Size = this.panelPictureBox.Size;
                    this.timerStartCaputure.Start();
                }
                else
                {
                    this.LOG("User answer: Retry NO --> Message: Should the system try to refocus the camera?");
                    // Yes starts another autofocus pass. No asks the operator to focus by hand and
                    // treats that as confirmed, which ends the loop without starting the capture
                    // timer.
                    if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Should the system try to refocus the camera?\n\n If so, please check the camera autofocus settings!\n\n  AF-Switches must be in the [A] or [A/M] position.\n", "Check AF Settings", MessageBoxButtons.YesNo))
                    {
                        this.LOG("User answer: Retry YES.");
                        this.isFocussed = false;
                        this.focusTestState = 2;
                    }
                    else
                    {
                        this.LOG("User answer: Retry NO --> Message: Please focus the camera manualy NOW and proceed with the recording of the calibration image set.");
                        MessageBox.Show("Please focus the camera manualy NOW and proceed with the recording of the calibration image set.", "Manual Focus");
                        this.setMessageBoxText(this.textBoxStatusImageRecording, "Autofocus failed! Please adjust camera focus manualy.");
                        this.focusTestState = 1;
                        this.isFocussed = true;
                    }
                }
                this.updateGUI();
            }
            while (!this.isFocussed && !canceledByUser);
            // Runs for every way out of the loop: it restores the stretched, non-zoomed view and
            // re-enables the unlocked steps.
            this.setPanelVisibility(this.panelFocusQuestion, false);

            this.panelPictureBox.AutoScroll = false;
            this.zoomenabled = false;
            this.pictureBoxHistogramm.Visible = false;
            this.panelPictureBox.Size = new Size(this.panelPictureBox.Size.Width, this.panelCapture.Size.Height - 15 - this.progressBarImageRecording.Size.Height);
            this.panelPictureBox.Refresh();
            this.pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxOverallImage.Size = this.panelPictureBox.Size;
            this.enableGUI();
        }

        /// <summary>
        /// Records the calibration set into photodir in this order: a black frame as 00000000.jpg,
        /// two line patterns per projector and a yellow frame. Example: numProjs 3 gives files
        /// 00000001 to 00000006 for projectors 1 to 3 (pattern 1 then 2), the yellow frame as
        /// 00000007, and 8 photos in all.
        /// </summary>
        private void doCaptureCalibPhotos()
        {
            int pixelprocessorIndex = 0;
            int recordedImages = 0;
            this.takePhotosState = 2;
            this.disableGUI();
            // The flat style marks the running step. It is restored to the system style only after
            // a full pass through the set.
            this.buttonTakePhotos.FlatStyle = FlatStyle.Flat;
            pictureBoxHistogramm.Visible = false;
            // The picture panel grows over the hidden histogram area while the photos are taken,
            // and returns to 343 pixels at the end.
            this.panelPictureBox.Size = new Size(this.panelPictureBox.Size.Width, this.panelCapture.Size.Height - 15 - this.progressBarImageRecording.Size.Height);
            this.panelPictureBox.Refresh();
            this.pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxOverallImage.Size = this.panelPictureBox.Size;
            this.progressBarImageRecording.Visible = true;
            this.progressBarImageRecording.Value = 0;
            VRWall cam = this.aconf;
            // The maximum is deliberately larger than the number of steps performed. With numProjs
            // = 3 and one pixel processor (the Vision Engine) it is (3 + 2) * 1 * 2 + 1 = 11, while
            // only 8 images step the bar. The bar is forced to Maximum once the set finishes.
            this.progressBarImageRecording.Maximum = (int)(cam.numProjs + 2) * 1 * 2 + 1;
            this.progressBarImageRecording.Refresh();
            setMessageBoxText(textBoxStatusImageRecording, "The calibration images are taken. PLEASE DO NOT TOUCH THE CAMERA!");
            try
            {
                LOG(string.Format("Start recording the calibration set of {0} images.", progressBarImageRecording.Maximum));
                int pixelprocessorNumber = 1;
                int blackImageNumber = 0;
                int imageNumber = 1;
                // Pattern 3 with black shows a plain black wall, and -1 means no
                // projector-specific pattern. D8 pads the number to eight digits.
                if (doRecordSingleCalibImage(-1, 3, PatternColors.Black, string.Format("{0}\\{1}.jpg", this.photodir, blackImageNumber.ToString("D8")), string.Format("Recording the black image on Pixelprocessor {0}", pixelprocessorNumber)))
                {
                    recordedImages = 1;
                    progressBarImageRecording.PerformStep();
                    LOG(string.Format("Black image was successfully taken, image number: {0}.", 1));
                }
                // A cancel returns at once. The progress bar, the disabled controls and the flat
                // button style are left as they are.
                if (canceledByUser)
                {
                    return;
                }
                int patternIndex = 0;
                // numProjs << 1 is two photos per projector. Example: 3 projectors give
                // patternIndex 0 to 5.
                while (patternIndex < aconf.numProjs << 1)
                {
                    int processorNumber = pixelprocessorIndex + 1;
                    // Integer division pairs the indices: 0 and 1 go to projector 0, 2 and 3 to
                    // projector 1, and so on.
                    int projectorIndex = patternIndex / 2;
                    int projectorNumber = projectorIndex + 1;
                    // The pattern alternates 1, 2, 1, 2 across consecutive indices.
                    int pattern = patternIndex % 2 + 1;
                    // Post-increment: this photo gets the current number, and imageNumber moves on
                    // to the next one.
                    int fileNumber = imageNumber++;
                    if (doRecordSingleCalibImage(projectorIndex, pattern, PatternColors.Black, string.Format("{0}\\{1}.jpg", this.photodir, fileNumber.ToString("D8")), string.Format("Recording the calibration image {0} of projector {1} on Pixelprocessor {2}", pattern, projectorNumber, processorNumber)))
                    {
                        recordedImages++;
                        progressBarImageRecording.PerformStep();
                        LOG(string.Format("Line pattern image was successfully taken, image number: {0}.", imageNumber));
                    }
                    if (canceledByUser)
                    {
                        return;
                    }
                    patternIndex++;
                }
                int pixelprocessorCount = pixelprocessorIndex + 1;
                int yellowProcessorNumber = pixelprocessorCount;
                int yellowFileNumber = imageNumber++;
                // The yellow frame is taken after all projector patterns, with the next free file
                // number.
                if (doRecordSingleCalibImage(-1, 3, PatternColors.Yellow, string.Format("{0}\\{1}.jpg", this.photodir, yellowFileNumber.ToString("D8")), string.Format("Recording the yellow frame on Pixelprocessor {0}", yellowProcessorNumber)))
                {
                    recordedImages++;
                    progressBarImageRecording.PerformStep();
                    LOG(string.Format("Yellow image was successfully taken, image number: {0}.", imageNumber));
                }
                if (canceledByUser)
                {
                    return;
                }
                // The wall is set to black and flushed before the window closes.
                aconf.setScreenColor(PatternColors.Black);
                aconf.netCommands.doCalviewFlush();
                // The bar is filled completely here because its Maximum is larger than the number
                // of steps.
                progressBarImageRecording.Value = progressBarImageRecording.Maximum;
                progressBarImageRecording.Visible = false;
                buttonTakePhotos.FlatStyle = FlatStyle.System;
                this.panelPictureBox.Size = new Size(this.panelPictureBox.Size.Width, 343);
                this.panelPictureBox.Refresh();
                this.enableGUI();
                // * binds tighter than <<, so the target is ((numProjs + 1) × 1) × 2. Example: 3
                // projectors give 8, which equals 1 black + 6 patterns + 1 yellow. Both outcomes
                // close the window, and the success path first shows a message and pauses 200 ms.
                if (recordedImages == (aconf.numProjs + 1) * pixelprocessorCount << 1)
                {
                    this.setMessageBoxText(this.textBoxStatusImageRecording, "Success. The window will be closed automatically...");
                    this.LOG(string.Format("Successfully recorded the calibration set of {0} images.", imageNumber));
                    Module1.mySleep(200u);
                    this.Close();
                }
                else
                {
                    LOG(string.Format("Recording of the calibration set was cancelled after {0} images.", imageNumber));
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any other error is reported and then rethrown to the click or timer handler that
                // started the capture.
                if (ex.Message == "Cancel_by_User")
                {
                    return;
                }
                LOG(string.Format("Error during the recording of the calibration image set, Message: {0}", ex.Message));
                MessageBox.Show("Communication error with the camera.\n\nPlease check the camera settings!", "Camera error");
                this.setMessageBoxText(this.textBoxStatusImageRecording, "Communication error with the camera device - Please check the camera!");
                throw;
            }
        }

        #endregion
    }
}
