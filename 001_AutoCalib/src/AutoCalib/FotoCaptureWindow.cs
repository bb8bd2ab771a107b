/*
 * Runs a camera session that takes calibration photos of a projector wall. When the form is shown,
 * timerManagerInit starts the camera manager and timerCameraInit then polls nikonCamera.isPresent,
 * which cameraManager_DeviceAdded sets once a camera connects. The shared nikonCamera state is
 * filled from the camera's capabilities and drives the GUI. The three test states move from -1
 * towards enabled as each step finishes. doRecordSingleCalibImage puts a pattern on the wall,
 * waits, and captures into a picture box. The static closing flag, set in
 * FotoCaptureWindow_Closing, stops any further capture.
 */
using Nikon;
using NikonCSWrapper;
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Imaging;

namespace AutoCalib
{
    public partial class FotoCaptureWindow : Form
    {
        #region Controls

        private System.Windows.Forms.GroupBox groupBoxShutter;
        private System.Windows.Forms.ComboBox comboBoxShutterMain;
        private System.Windows.Forms.ComboBox comboBoxApertureMain;
        private System.Windows.Forms.GroupBox groupBoxAperture;
        private System.Windows.Forms.Button buttonFocusTest;
        private System.Windows.Forms.Button buttonApertureTest;
        private System.Windows.Forms.Panel panelPictureBox;
        private System.Windows.Forms.PictureBox pictureBoxOverallImage;
        private System.Windows.Forms.PictureBox pictureBoxHistogramm;
        private System.Windows.Forms.RichTextBox textBoxStatusImageRecording;
        private System.Windows.Forms.Button buttonTakePhotos;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBarImageRecording;
        private System.Windows.Forms.Button buttonZoomFull;
        /// <summary>
        /// Started from timerCameraInit_Tick once the camera is present, but only when
        /// _operationMode is above 0.
        /// </summary>
        private System.Windows.Forms.Timer timerApertureTestStart;
        private System.Windows.Forms.Timer timerStartCaputure;
        private System.Windows.Forms.Label labelFocusQuestion1;
        private System.Windows.Forms.Panel panelFocusQuestion;
        private System.Windows.Forms.Button buttonFocusTestYes;
        private System.Windows.Forms.Button buttonFocusTestNo;
        private System.Windows.Forms.GroupBox groupBoxSensitivity;
        private System.Windows.Forms.ComboBox comboBoxISOMain;
        private System.Windows.Forms.Button buttonCamera;
        private System.Windows.Forms.Button buttonLens;
        public System.Windows.Forms.Timer timerStartFocus;
        /// <summary>
        /// One-shot timer started by FotoCaptureWindow_Shown, so the camera manager is created
        /// after the form is on screen.
        /// </summary>
        private System.Windows.Forms.Timer timerManagerInit;
        private System.Windows.Forms.Panel panelCapture;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox comboBoxHDRMode;
        private System.Windows.Forms.ProgressBar progressBarBatteryLevel;
        private System.Windows.Forms.Label labelAperture;
        private System.Windows.Forms.Label labelLockCamera;
        private System.Windows.Forms.CheckBox checkBoxLockCamera;
        private System.Windows.Forms.Label labelHDR;
        private System.Windows.Forms.ComboBox comboBoxVignetteControl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelExposureStatus;
        private System.Windows.Forms.ComboBox comboBoxActive_D_Lighting;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox comboBoxShutter;
        private System.Windows.Forms.ComboBox comboBoxAutoDistortion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxAFLockOnEx;
        private System.Windows.Forms.ComboBox comboBoxISO;
        private System.Windows.Forms.ComboBox comboBoxCompressionPolicy;
        private System.Windows.Forms.ComboBox comboBoxImageSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxLiveViewAF;
        private System.Windows.Forms.ComboBox comboBoxCompressionLevel;
        private System.Windows.Forms.Label labelLiveviewAF;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxAFModeAtLiveview;
        private System.Windows.Forms.ComboBox comboBoxPictureControl;
        private System.Windows.Forms.Label labelFocusModeAtLievview;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBoxLiveView;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelLiveview;
        private System.Windows.Forms.ComboBox comboBoxAFSPriority;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxAFCPriority;
        private System.Windows.Forms.ComboBox comboBoxFocusMode;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxAFMode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBoxMeteringMode;
        private System.Windows.Forms.Label labelFocusMode;
        private System.Windows.Forms.CheckBox checkBoxShootNoCard;
        private System.Windows.Forms.Label labelAFMode;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox checkBoxISOControl;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox checkBoxNoiseReduction;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox checkBoxBracketing;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBoxFocusAreaMode;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox comboBoxFocusPrefArea;
        private System.Windows.Forms.CheckBox checkBoxFocussed;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBoxExposureMode;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox comboBoxWhiteBalanceMode;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox comboBoxShootingMode;
        private System.Windows.Forms.Panel panelTextBox;
        private System.Windows.Forms.RichTextBox richTextBoxLog;
        private System.Windows.Forms.Button buttonClearLog;
        private System.Windows.Forms.Button buttonAutoSetup;
        private System.Windows.Forms.Button buttonTestPhotos;
        private System.Windows.Forms.Button buttonFocus;
        private System.Windows.Forms.Button buttonCapture;
        private System.Windows.Forms.ComboBox comboBoxAperture;
        /// <summary>
        /// Stopped in FotoCaptureWindow_Closing together with the other timers.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdateLiveViewImage;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Panel panelExperMode;
        private System.Windows.Forms.Panel panelUserMode;
        private System.Windows.Forms.Panel panelClassicStyleControls;
        private System.Windows.Forms.Panel panelPictureBoxExpertMode;
        private System.Windows.Forms.PictureBox pictureBoxOverAllImageExpertMode;
        private System.Windows.Forms.Panel panelExpertModeControls;
        private System.Windows.Forms.Button buttonCalibPhotos;
        /// <summary>
        /// Polls for the camera after the manager is created and gives up after more than 10 ticks
        /// without one.
        /// </summary>
        private System.Windows.Forms.Timer timerCameraInit;

        #endregion Controls

        #region Properties

        /// <summary>
        /// Wall configuration. It supplies the camera model and log settings, the network commands
        /// and the pattern calls used for each photo.
        /// </summary>
        public VRWall aconf;

        public string photodir;

        /// <summary>
        /// Above 0 makes the session start the exposure test without a button press.
        /// </summary>
        public int _operationMode;

        public bool zoomenabled;

        public unsafe NikonCameraSpecification* nikonCamSpec;

        /// <summary>
        /// Null until timerManagerInit_Tick creates it, which is why FotoCaptureWindow_Closing
        /// checks it before calling Shutdown.
        /// </summary>
        public Nikon.NikonManager cameraManager;

        /// <summary>
        /// Created in the constructor and shared by every handler. isPresent turns true only in
        /// cameraManager_DeviceAdded, and the camera settings shown in the GUI are read from here.
        /// </summary>
        public NikonCamState nikonCamera;

        /// <summary>
        /// Ticks of timerCameraInit without a camera. It goes back to 0 when the user chooses to
        /// retry.
        /// </summary>
        public int cameraInitRetryCount;

        /// <summary>
        /// Set when the camera module fails to load or the user gives up on the camera
        /// initialization.
        /// </summary>
        public bool cameraError;

        public bool saveTheFile;

        public PictureBox currentPictureBox;

        public string currentFile;

        public int imageState;

        /// <summary>
        /// Checked by doRecordSingleCalibImage just before each capture.
        /// </summary>
        public bool canceledByUser;

        /// <summary>
        /// Cleared in FotoCaptureWindow_Closing, because no photo arrives after the manager is shut
        /// down.
        /// </summary>
        public bool captureInProgress;

        /// <summary>
        /// -1 keeps the exposure test disabled; cameraManager_DeviceAdded sets 0 when the camera
        /// connects.
        /// </summary>
        public int apertureTestState;

        public int focusTestState;

        public int takePhotosState;

        public int focusOKQuestionButtonState;

        public bool buttonCameraPressed;

        #endregion Properties
        #region Fotocaptwindow stuff

        public ChangeConfigNotice ViewConfigPopUp;

        /// <summary>
        /// Raised while cameraManager_DeviceAdded fills the three main combo boxes and lowered
        /// afterwards. Being static, it is shared by all instances of this form.
        /// </summary>
        public static bool updateGUIinProgress;

        /// <summary>
        /// Static, so it outlives a closed window. FotoCaptureWindow_Shown resets it to false, and
        /// FotoCaptureWindow_Closing sets it to true.
        /// </summary>
        public static bool closing;

        /// <summary>
        /// True from FotoCaptureWindow_Shown until timerCameraInit_Tick finds the camera.
        /// </summary>
        public static bool starting;

        #endregion Fotocaptwindow stuff

        #region Dispose
        /// Releases the designer components.
        private void ReleaseComponents()
        {
            // components stays null when the designer created nothing that needs disposing.
            if (components != null)
            {
                components.Dispose();
            }
            // Keeps the form reachable until this point, so it is not collected while its
            // components are being disposed.
            GC.KeepAlive(this);
        }

        #endregion Dispose

        public FotoCaptureWindow(VRWall aconf, string photodir, int operationMode)
        {
            // Must run first so the controls and timers exist before the fields that refer to them
            // are set.
            InitializeComponent();
            this.aconf = aconf;
            this.photodir = photodir;
            _operationMode = operationMode;
            nikonCamera = new NikonCamState();
            // -1 keeps the three steps disabled; the exposure test is offered once the camera is
            // open, the focus test after the exposure test, the photos after the focus test.
            apertureTestState = -1;
            focusTestState = -1;
            takePhotosState = -1;
        }

        private void FotoCaptureWindow_Shown(object sender, EventArgs e)
        {
            // The static flags may still hold the values of an earlier window, for example closing
            // set to true, which would make every capture throw.
            closing = false;
            starting = true;
            timerManagerInit.Start();
        }

        /// <summary>
        /// One-shot: switches the wall to DIRECT mode and starts the camera manager; the camera
        /// itself arrives through DeviceAdded, which timerCameraInit waits for.
        /// </summary>
        private void timerManagerInit_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this tick run exactly once.
            timerManagerInit.Stop();

            ViewConfigPopUp = new ChangeConfigNotice("Initializing Camera ...");
            ViewConfigPopUp.Show();
            ViewConfigPopUp.StepProgress(1);
            ViewConfigPopUp.Refresh();
            ViewConfigPopUp.StepProgressOverTime(15, 100);

            // The wall is put into direct mode before the camera is loaded, so the pattern calls
            // later reach it.
            aconf.netCommands.switchToCalibHelperDIRECTMode();
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, String.Format("Loading the camera module, Model = {0}", aconf.CamModel));
            }
            try
            {
                // The module file name is built from the configured model, so a CamModel of "X"
                // loads "X.md3". Any exception here ends the window through the catch below.
                cameraManager = new NikonManager(String.Format("{0}.md3", aconf.CamModel));
                // Both handlers are attached before timerCameraInit starts, because only
                // DeviceAdded sets the flag that the timer polls for.
                cameraManager.DeviceAdded += new DeviceAddedDelegate(cameraManager_DeviceAdded);
                cameraManager.DeviceRemoved += new DeviceRemovedDelegate(cameraManager_DeviceRemoved);
                cameraError = false;
                timerCameraInit.Start();
            }
            catch (Exception ex)
            {
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera Error, Aborting... Message: {0}", ex.Message));
                }
                // On a load failure the notice shows its error state for three seconds, and then
                // both the notice and this window close.
                cameraError = true;
                ViewConfigPopUp.SetError();
                Module1.mySleep(3000);
                ViewConfigPopUp.Close();
                Close();
            }
        }

        private void timerCameraInit_Tick(object sender, EventArgs e)
        {
            // The camera arrives asynchronously through DeviceAdded, so each tick only checks the
            // flag.
            if (nikonCamera.isPresent)
            {
                timerCameraInit.Stop();
                starting = false;
                ViewConfigPopUp.SetProgressTo(100);
                ViewConfigPopUp.Close();
                // An operation mode above 0 starts the exposure test by itself; the focus test and
                // the recording follow by their timers.
                if (_operationMode > 0)
                {
                    timerApertureTestStart.Start();
                }
            }
            else
            {
                cameraInitRetryCount++;
                // The count reaches 11 on the eleventh tick without a camera, so the user is asked
                // after more than 10 polls.
                if (cameraInitRetryCount > 10)
                {
                    timerCameraInit.Stop();
                    ViewConfigPopUp.SetError();
                    Module1.mySleep(1000);
                    if (DialogResult.Yes == MessageBox.Show("The camera could not be initialized!\n\nRetry?", "Camera Error", MessageBoxButtons.YesNo))
                    {
                        // A retry starts a fresh run of up to 10 polls and puts the progress back
                        // to its starting value of 15.
                        cameraInitRetryCount = 0;
                        timerCameraInit.Start();
                        ViewConfigPopUp.SetProgressTo(15);
                    }
                    else if (!nikonCamera.isPresent)
                    {
                        if (aconf.CamLog)
                        {
                            Module1.WriteLogfile(aconf.CamLogfile, "The user aborted the camera initialization.");
                        }
                        cameraError = true;
                        ViewConfigPopUp.Close();
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// The camera is connected: its state is read and shown, and the exposure test is offered.
        /// </summary>
        private void cameraManager_DeviceAdded(NikonManager sender, NikonDevice device)
        {
            // The device is stored and marked present before its events are subscribed, so
            // handlers that fire early find it in place.
            nikonCamera.nikonDevice = device;
            nikonCamera.isPresent = true;
            device.ImageReady += new ImageReadyDelegate(nikonDevice_ImageReady);
            device.CaptureComplete += new CaptureCompleteDelegate(nikonDevice_CaptureComplete);
            device.CapabilityChanged += new CapabilityChangedDelegate(nikonDevice_CapabilityChanged);
            // The capabilities are read into nikonCamera before any GUI update, since the update
            // draws from that state.
            nikonCamera.getCaps();
            updateWholeGUI(nikonCamera);
            // The flag is raised only around the three main combo boxes, not around
            // updateWholeGUI.
            updateGUIinProgress = true;
            updateComboBox(comboBoxApertureMain, nikonCamera, nikonCamera.aperture, eNkMAIDCapability.kNkMAIDCapability_Aperture);
            updateComboBox(comboBoxShutterMain, nikonCamera, nikonCamera.shutter, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
            updateComboBox(comboBoxISOMain, nikonCamera, nikonCamera.sensitivity, eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
            updateGUIinProgress = false;
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera connected: {0}, {1}", nikonCamera.nikonDevicename, nikonCamera.lensinfo));
            }
            // 0 makes the exposure test available. enableGUI then applies the new state to the
            // controls.
            apertureTestState = 0;
            enableGUI();
        }

        private void cameraManager_DeviceRemoved(NikonManager sender, NikonDevice device)
        {
            // The capability state is cleared first, so the GUI shows no camera values before the
            // message box blocks. Close then runs the closing handler.
            nikonCamera.resetCaps();
            updateWholeGUI(nikonCamera);
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, "The camera has disconnected. Aborting...");
            }
            MessageBox.Show("The camera has disconnected. Aborting...", "Camera disconnected");
            Close();
        }

        private void nikonDevice_CapabilityChanged(NikonDevice sender, eNkMAIDCapability capability)
        {
            // Only the one changed item is refreshed, and only when nikonCapChanged reports that
            // it matters, not the whole GUI.
            if (nikonCamera.nikonCapChanged(true, capability))
            {
                updateSingleGUIItem(nikonCamera, capability);
            }
        }

        /// <summary>
        /// Live view off, camera unlocked and the camera manager shut down. The wall is left as it
        /// is: the calling page decides what it shows next.
        /// </summary>
        private void FotoCaptureWindow_Closing(object sender, FormClosingEventArgs e)
        {
            // Set first so a recording in progress sees it at its next check in
            // doRecordSingleCalibImage and ends with Cancel_by_User.
            closing = true;
            // Every timer is stopped so that none ticks into a window that is being torn down, for
            // example one that retries the camera.
            timerManagerInit.Stop();
            timerCameraInit.Stop();
            timerApertureTestStart.Stop();
            timerStartFocus.Stop();
            timerStartCaputure.Stop();
            timerUpdateLiveViewImage.Stop();
            // The notice is null if the window closes before the manager timer ran, and it may
            // already be disposed after its own Close.
            if (ViewConfigPopUp != null && !ViewConfigPopUp.IsDisposed)
            {
                ViewConfigPopUp.Close();
            }
            // Camera settings can only be reverted while the device is present. Live view is
            // switched off before the camera is unlocked.
            if (nikonCamera.isPresent)
            {
                if (nikonCamera.isLiveView != 0)
                {
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Liveview, (uint)0, null);
                }
                if (nikonCamera.isLocked)
                {
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_LockCamera, false, null);
                }
            }
            if (cameraManager != null)
            {
                // Shutdown comes after the settings are reverted, because those calls still go
                // through the device.
                cameraManager.Shutdown();
            }
            // No photo arrives after the shutdown, so a capture still waited for ends here.
            captureInProgress = false;
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, "Photo capture window closed.");
            }
        }

        /// <summary>
        /// Shows what the photo needs and takes it into toFile ("" keeps it only in the box).
        /// Pattern 0 takes what is on screen, 5 the focus grid, 3 the screen colour; 1 and 2 are
        /// the line patterns of one projector on a screen of that colour. Once the run was cancelled
        /// or the window closes, no photo is taken (none would arrive after the closing): the
        /// "Cancel_by_User" exception the callers catch ends the run.
        /// </summary>
        private bool doRecordSingleCalibImage(int projectorIndex, int pattern, PatternColors color, System.Windows.Forms.PictureBox pictureBox, string toFile, string textMessage)
        {
            // The message is shown, and logged if camera logging is on, before anything changes on
            // the wall.
            setMessageBoxText(textBoxStatusImageRecording, textMessage);
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, textMessage);
            }
            // Pattern 0 skips every wall command and the wait, so the photo is of whatever is
            // already showing.
            if (pattern > 0)
            {
                // Pattern 5 shows the focus grid, and pattern 5 is still sent to the projector
                // below. Patterns 1 to 3 first set the screen colour.
                if (pattern == 5)
                {
                    aconf.showFocusGrid();
                }
                else
                {
                    aconf.setScreenColor(color);
                }
                // Pattern 3 stops after the screen colour. Patterns 1, 2 and 5 also set the single
                // projector given by projectorIndex.
                if (pattern != 3)
                {
                    aconf.setSingleProjectorPatternNet(projectorIndex, (uint)pattern, 0, color);
                }
                // The flush sends the queued wall commands, so the wait below starts with the
                // picture on its way.
                aconf.netCommands.doCalviewFlush();
                // The wall needs a moment to show the new picture before the shutter fires.
                Module1.mySleep(1000);
            }
            // Checked after the wait, so a cancel or a close during that second still prevents the
            // photo.
            if (canceledByUser || closing)
            {
                throw new Exception("Cancel_by_User");
            }
            // True only when the capture delivered a valid photo to the picture box and, when
            // toFile is not empty, to the file.
            if (doCaptureAndUpdatePictureBoxFromFile(pictureBox, toFile))
            {
                return true;
            }
            // A failure caused by the user cancelling is not logged as a missing photo.
            if (aconf.CamLog && !canceledByUser)
            {
                Module1.WriteLogfile(aconf.CamLogfile, "The system did not receive a valid photo!");
            }
            return false;
        }
    }
}
