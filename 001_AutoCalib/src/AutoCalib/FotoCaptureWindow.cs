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

        /// <summary>
        /// The control types are fully qualified because both System.Timers and
        /// System.Windows.Forms are imported, so a bare Timer would be ambiguous.
        /// </summary>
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
        /// These are Windows Forms timers, which raise Tick on the UI thread, so their handlers can
        /// touch controls directly. A System.Timers.Timer would fire on a pool thread instead.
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
        private System.Windows.Forms.Timer timerUpdateLiveViewImage;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Panel panelExperMode;
        private System.Windows.Forms.Panel panelUserMode;
        private System.Windows.Forms.Panel panelClassicStyleControls;
        private System.Windows.Forms.Panel panelPictureBoxExpertMode;
        private System.Windows.Forms.PictureBox pictureBoxOverAllImageExpertMode;
        private System.Windows.Forms.Panel panelExpertModeControls;
        private System.Windows.Forms.Button buttonCalibPhotos;
        private System.Windows.Forms.Timer timerCameraInit;

        #endregion Controls

        #region Properties

        public VRWall aconf;

        public string photodir;

        public int _operationMode;

        public bool zoomenabled;

        /// <summary>
        /// This is a raw pointer, so the class must be compiled with unsafe code enabled. The
        /// garbage collector neither tracks nor moves what it points to. The target must stay fixed
        /// or unmanaged, and valid, for as long as this field is dereferenced.
        /// </summary>
        public unsafe NikonCameraSpecification* nikonCamSpec;

        public Nikon.NikonManager cameraManager;

        public NikonCamState nikonCamera;

        public int cameraInitRetryCount;

        public bool cameraError;

        public bool saveTheFile;

        public PictureBox currentPictureBox;

        public string currentFile;

        public int imageState;

        public bool canceledByUser;

        public bool captureInProgress;

        public int apertureTestState;

        public int focusTestState;

        public int takePhotosState;

        public int focusOKQuestionButtonState;

        public bool buttonCameraPressed;

        #endregion Properties
        #region Fotocaptwindow stuff

        public ChangeConfigNotice ViewConfigPopUp;

        /// <summary>
        /// This flag and the two below it are static, so they are shared by every FotoCaptureWindow
        /// in the process rather than held per window. A second open window reads and overwrites
        /// the same values.
        /// </summary>
        public static bool updateGUIinProgress;

        public static bool closing;

        public static bool starting;

        #endregion Fotocaptwindow stuff

        #region Dispose
        /// Releases the designer components.
        private void ReleaseComponents()
        {
            // The container is disposed once, and that disposes every component that was added to
            // it. The field stays null if it was never assigned, so the check avoids a
            // NullReferenceException.
            if (components != null)
            {
                components.Dispose();
            }
            // This keeps the form reachable until this point. Without it, the form could become
            // eligible for finalization while its components are still being disposed.
            GC.KeepAlive(this);
        }

        #endregion Dispose

        public FotoCaptureWindow(VRWall aconf, string photodir, int operationMode) { throw new NotImplementedException("issue 7: FotoCaptureWindow"); }
        private void timerManagerInit_Tick(object sender, EventArgs e) { throw new NotImplementedException("issue 7"); }
        private void timerCameraInit_Tick(object sender, EventArgs e) { throw new NotImplementedException("issue 7"); }
        private void FotoCaptureWindow_Shown(object sender, EventArgs e) { throw new NotImplementedException("issue 7"); }
        private void FotoCaptureWindow_Closing(object sender, FormClosingEventArgs e) { throw new NotImplementedException("issue 7"); }
        private bool doRecordSingleCalibImage(int projectorIndex, int pattern, PatternColors color, System.Windows.Forms.PictureBox pictureBox, string toFile, string textMessage) { throw new NotImplementedException("issue 7"); }
    }
}
