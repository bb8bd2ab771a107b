using System;
using System.Drawing;
using System.Windows.Forms;
using myRepeatButton;
using NikonCSWrapper;

namespace AutoCalib
{
    partial class NewCalibrationWindow
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public VRWall aconf;
        private TabPage[] tp; //Array for Tabs
        //nikon
        public unsafe NikonCameraSpecification* nikonCamSpec;
        public Button[] camerabuttons;
        public int selectedCameraIDX;
        public int selectedCaptureMode;
        public int selectedQualityMode;
        public uint[] currentResolution;
        public bool cameraPanelWasVisible;
        private RepeatButton repeatButtonOffsetTopDec;
        private RepeatButton repeatButtonOffsetTopInc;
        private RepeatButton repeatButtonOffsetButtomInc;
        private RepeatButton repeatButtonOffsetButtomDec;
        private RepeatButton repeatButtonOffsetLeftDec;
        private RepeatButton repeatButtonOffsetLeftInc;
        private RepeatButton repeatButtonOffsetRightDec;
        private RepeatButton repeatButtonOffsetRightInc;

        public uint currentProjector;
        public bool ceilingpressed;
        public bool rearpressed;
        public bool showallpressed;
        public bool ProjectorPanelWasVisible;
        public string base_path;
        public string resdir;
        public string photodir;
        public string[] images;
        public string yellowWallPicture;
        RepeatButton buttonWallCorner_Right;
        RepeatButton buttonWallCorner_Left;
        RepeatButton buttonWallCorner_Down;
        RepeatButton buttonWallCorner_Up;
        public uint patterncnt;
        public double scalex, scaley;
        public String timestring;
        public int numValidWallCorners;
        public System.Drawing.Point[] wallCorners;
        public bool autoFinishIsEnabled;
        public int photoCaptureMode;
        public bool ManualCaptureModeSelected;
        public bool AllCornersAreDetected;
        public bool ComputationOfCalibrationWasSuccessfull;
        public bool AllPhotosAreCaptured;
        public bool showFullCornerImage;
        public bool cancelFired;
        public bool calibError;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.repeatButtonOffsetRightInc = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetLeftInc = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetButtomInc = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetRightDec = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetButtomDec = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetLeftDec = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetTopDec = new myRepeatButton.RepeatButton();
            this.repeatButtonOffsetTopInc = new myRepeatButton.RepeatButton();
            this.buttonWallCorner_Right = new myRepeatButton.RepeatButton();
            this.buttonWallCorner_Left = new myRepeatButton.RepeatButton();
            this.buttonWallCorner_Down = new myRepeatButton.RepeatButton();
            this.buttonWallCorner_Up = new myRepeatButton.RepeatButton();
            this.panelProjectedScreenArea = new System.Windows.Forms.Panel();
            this.richTextBoxComment = new System.Windows.Forms.RichTextBox();
            this.textBoxProjectorCount = new System.Windows.Forms.TextBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.labelManager = new System.Windows.Forms.Label();
            this.labelSmartVRWall = new System.Windows.Forms.Label();
            this.buttonCamera = new System.Windows.Forms.Button();
            this.buttonProjectors = new System.Windows.Forms.Button();
            this.panelProjectorParameters = new System.Windows.Forms.Panel();
            this.buttonShowAllProjectors = new System.Windows.Forms.Button();
            this.groupBoxProjectorInformation = new System.Windows.Forms.GroupBox();
            this.buttonMeasureColor = new System.Windows.Forms.Button();
            this.richTextBoxProjectorInformation = new System.Windows.Forms.RichTextBox();
            this.groupProjectedScreenArea = new System.Windows.Forms.GroupBox();
            this.groupCurrentProjector = new System.Windows.Forms.GroupBox();
            this.buttonCurrentProjector = new System.Windows.Forms.Button();
            this.buttonCurrentProjectorDec = new System.Windows.Forms.Button();
            this.buttonCurrentProjectorInc = new System.Windows.Forms.Button();
            this.labelProjectorParameters = new System.Windows.Forms.Label();
            this.panelImageRecording = new System.Windows.Forms.Panel();
            this.labelImageRecording = new System.Windows.Forms.Label();
            this.groupBoxManualCapture = new System.Windows.Forms.GroupBox();
            this.buttonStartManualRecordig = new System.Windows.Forms.Button();
            this.buttonResetPatterns = new System.Windows.Forms.Button();
            this.buttonNextPattern = new System.Windows.Forms.Button();
            this.buttonPreviousPattern = new System.Windows.Forms.Button();
            this.buttonRemoveManualPhoto = new System.Windows.Forms.Button();
            this.buttonAddManualPhoto = new System.Windows.Forms.Button();
            this.listBoxManualPhotos = new System.Windows.Forms.ListBox();
            this.groupBoxAutomaticCapture = new System.Windows.Forms.GroupBox();
            this.buttonStartAutomaticRecording = new System.Windows.Forms.Button();
            this.checkBoxColorCalibration = new System.Windows.Forms.CheckBox();
            this.checkBoxGeometryCalibration = new System.Windows.Forms.CheckBox();
            this.buttonStartRecordingAssistant = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNextFinish = new System.Windows.Forms.Button();
            this.panelCornerDetection = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBarWallCornerDetectionStatus = new System.Windows.Forms.ProgressBar();
            this.buttonStartFindWallCorners = new System.Windows.Forms.Button();
            this.panelPictureBox = new System.Windows.Forms.Panel();
            this.pictureBoxWallCorners = new System.Windows.Forms.PictureBox();
            this.groupBoxwallCorners = new System.Windows.Forms.GroupBox();
            this.buttonShowFullImageCorner = new System.Windows.Forms.Button();
            this.textBoxaswpectratio = new System.Windows.Forms.TextBox();
            this.labelCornerCoordinates = new System.Windows.Forms.Label();
            this.buttonClearCorner = new System.Windows.Forms.Button();
            this.buttonRemoveCorner = new System.Windows.Forms.Button();
            this.listBoxWallCorners = new System.Windows.Forms.ListBox();
            this.labelCornerDetection = new System.Windows.Forms.Label();
            this.panelComputation = new System.Windows.Forms.Panel();
            this.groupBoxApplycalib = new System.Windows.Forms.GroupBox();
            this.textBoxnamecalib = new System.Windows.Forms.TextBox();
            this.buttonSaveNewCalibration = new System.Windows.Forms.Button();
            this.groupBoxComputeCalibration = new System.Windows.Forms.GroupBox();
            this.buttonProgressbarRed = new System.Windows.Forms.Button();
            this.progressBarcalibrationcomputation = new System.Windows.Forms.ProgressBar();
            this.buttonstartcomputation = new System.Windows.Forms.Button();
            this.labelComputationOfCalibration = new System.Windows.Forms.Label();
            this.textBoxSystemMessage = new System.Windows.Forms.TextBox();
            this.panelCamera = new System.Windows.Forms.Panel();
            this.textBoxImageResolution = new System.Windows.Forms.RichTextBox();
            this.groupBoxQuality = new System.Windows.Forms.GroupBox();
            this.buttonCameraQualityBasic = new System.Windows.Forms.Button();
            this.buttonCameraQualityNormal = new System.Windows.Forms.Button();
            this.buttonCameraQualityFine = new System.Windows.Forms.Button();
            this.groupBoxCaptureMode = new System.Windows.Forms.GroupBox();
            this.buttonCameraResolutionSmall = new System.Windows.Forms.Button();
            this.buttonCameraResolutionMedium = new System.Windows.Forms.Button();
            this.buttonCameraResolutionLarge = new System.Windows.Forms.Button();
            this.groupBoxCameraTest = new System.Windows.Forms.GroupBox();
            this.buttonTestLiveView = new System.Windows.Forms.Button();
            this.buttonTestAperture = new System.Windows.Forms.Button();
            this.buttonTestFocus = new System.Windows.Forms.Button();
            this.groupBoxCameraSpecification = new System.Windows.Forms.GroupBox();
            this.buttonCamera_12 = new System.Windows.Forms.Button();
            this.buttonCamera_13 = new System.Windows.Forms.Button();
            this.buttonCamera_14 = new System.Windows.Forms.Button();
            this.buttonCamera_15 = new System.Windows.Forms.Button();
            this.buttonCamera_4 = new System.Windows.Forms.Button();
            this.buttonCamera_8 = new System.Windows.Forms.Button();
            this.buttonCamera_1 = new System.Windows.Forms.Button();
            this.buttonCamera_5 = new System.Windows.Forms.Button();
            this.buttonCamera_9 = new System.Windows.Forms.Button();
            this.buttonCamera_2 = new System.Windows.Forms.Button();
            this.buttonCamera_6 = new System.Windows.Forms.Button();
            this.buttonCamera_10 = new System.Windows.Forms.Button();
            this.buttonCamera_3 = new System.Windows.Forms.Button();
            this.buttonCamera_7 = new System.Windows.Forms.Button();
            this.buttonCamera_11 = new System.Windows.Forms.Button();
            this.buttonCamera_0 = new System.Windows.Forms.Button();
            this.labelCameraParameters = new System.Windows.Forms.Label();
            this.buttonAutoCalibration = new System.Windows.Forms.Button();
            this.buttonAssistedCalibration = new System.Windows.Forms.Button();
            this.timerRefreshWallCorners = new System.Windows.Forms.Timer(this.components);
            this.timerAutostartCalibrationComputation = new System.Windows.Forms.Timer(this.components);
            this.timerWallCornersAutodetect = new System.Windows.Forms.Timer(this.components);
            this.timerAutosave = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkersSendCalibData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerReceiveCalibrationData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSavecalibrationData = new System.ComponentModel.BackgroundWorker();
            this.timerClickCameraButton = new System.Windows.Forms.Timer(this.components);
            this.panelProjectedScreenArea.SuspendLayout();
            this.panelProjectorParameters.SuspendLayout();
            this.groupBoxProjectorInformation.SuspendLayout();
            this.groupProjectedScreenArea.SuspendLayout();
            this.groupCurrentProjector.SuspendLayout();
            this.panelImageRecording.SuspendLayout();
            this.groupBoxManualCapture.SuspendLayout();
            this.groupBoxAutomaticCapture.SuspendLayout();
            this.panelCornerDetection.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelPictureBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWallCorners)).BeginInit();
            this.groupBoxwallCorners.SuspendLayout();
            this.panelComputation.SuspendLayout();
            this.groupBoxApplycalib.SuspendLayout();
            this.groupBoxComputeCalibration.SuspendLayout();
            this.panelCamera.SuspendLayout();
            this.groupBoxQuality.SuspendLayout();
            this.groupBoxCaptureMode.SuspendLayout();
            this.groupBoxCameraTest.SuspendLayout();
            this.groupBoxCameraSpecification.SuspendLayout();
            this.SuspendLayout();
            // 
            // repeatButtonOffsetRightInc
            // 
            this.repeatButtonOffsetRightInc.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetRightInc.Location = new System.Drawing.Point(299, 131);
            this.repeatButtonOffsetRightInc.Name = "repeatButtonOffsetRightInc";
            this.repeatButtonOffsetRightInc.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetRightInc.TabIndex = 53;
            this.repeatButtonOffsetRightInc.TabStop = false;
            this.repeatButtonOffsetRightInc.Text = "á";
            this.repeatButtonOffsetRightInc.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetRightInc.Click += new System.EventHandler(this.repeatButtonOffsetRightInc_Click);
            // 
            // repeatButtonOffsetLeftInc
            // 
            this.repeatButtonOffsetLeftInc.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetLeftInc.Location = new System.Drawing.Point(17, 131);
            this.repeatButtonOffsetLeftInc.Name = "repeatButtonOffsetLeftInc";
            this.repeatButtonOffsetLeftInc.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetLeftInc.TabIndex = 50;
            this.repeatButtonOffsetLeftInc.TabStop = false;
            this.repeatButtonOffsetLeftInc.Text = "â";
            this.repeatButtonOffsetLeftInc.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetLeftInc.Click += new System.EventHandler(this.repeatButtonOffsetLeftInc_Click);
            // 
            // repeatButtonOffsetButtomInc
            // 
            this.repeatButtonOffsetButtomInc.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetButtomInc.Location = new System.Drawing.Point(159, 244);
            this.repeatButtonOffsetButtomInc.Name = "repeatButtonOffsetButtomInc";
            this.repeatButtonOffsetButtomInc.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetButtomInc.TabIndex = 50;
            this.repeatButtonOffsetButtomInc.TabStop = false;
            this.repeatButtonOffsetButtomInc.Text = "ã";
            this.repeatButtonOffsetButtomInc.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetButtomInc.Click += new System.EventHandler(this.repeatButtonOffsetButtomInc_Click);
            // 
            // repeatButtonOffsetRightDec
            // 
            this.repeatButtonOffsetRightDec.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetRightDec.Location = new System.Drawing.Point(171, 55);
            this.repeatButtonOffsetRightDec.Name = "repeatButtonOffsetRightDec";
            this.repeatButtonOffsetRightDec.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetRightDec.TabIndex = 52;
            this.repeatButtonOffsetRightDec.TabStop = false;
            this.repeatButtonOffsetRightDec.Text = "â";
            this.repeatButtonOffsetRightDec.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetRightDec.Click += new System.EventHandler(this.repeatButtonOffsetRightDec_Click);
            // 
            // repeatButtonOffsetButtomDec
            // 
            this.repeatButtonOffsetButtomDec.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetButtomDec.Location = new System.Drawing.Point(88, 110);
            this.repeatButtonOffsetButtomDec.Name = "repeatButtonOffsetButtomDec";
            this.repeatButtonOffsetButtomDec.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetButtomDec.TabIndex = 49;
            this.repeatButtonOffsetButtomDec.TabStop = false;
            this.repeatButtonOffsetButtomDec.Text = "ä";
            this.repeatButtonOffsetButtomDec.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetButtomDec.Click += new System.EventHandler(this.repeatButtonOffsetButtomDec_Click);
            // 
            // repeatButtonOffsetLeftDec
            // 
            this.repeatButtonOffsetLeftDec.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetLeftDec.Location = new System.Drawing.Point(3, 55);
            this.repeatButtonOffsetLeftDec.Name = "repeatButtonOffsetLeftDec";
            this.repeatButtonOffsetLeftDec.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetLeftDec.TabIndex = 51;
            this.repeatButtonOffsetLeftDec.TabStop = false;
            this.repeatButtonOffsetLeftDec.Text = "á";
            this.repeatButtonOffsetLeftDec.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetLeftDec.Click += new System.EventHandler(this.repeatButtonExtLeftDec_Click);
            // 
            // repeatButtonOffsetTopDec
            // 
            this.repeatButtonOffsetTopDec.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetTopDec.Location = new System.Drawing.Point(88, 3);
            this.repeatButtonOffsetTopDec.Name = "repeatButtonOffsetTopDec";
            this.repeatButtonOffsetTopDec.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetTopDec.TabIndex = 45;
            this.repeatButtonOffsetTopDec.TabStop = false;
            this.repeatButtonOffsetTopDec.Text = "ã";
            this.repeatButtonOffsetTopDec.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetTopDec.Click += new System.EventHandler(this.repeatButtonOffsetTopDec_Click);
            // 
            // repeatButtonOffsetTopInc
            // 
            this.repeatButtonOffsetTopInc.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.repeatButtonOffsetTopInc.Location = new System.Drawing.Point(159, 23);
            this.repeatButtonOffsetTopInc.Name = "repeatButtonOffsetTopInc";
            this.repeatButtonOffsetTopInc.Size = new System.Drawing.Size(50, 50);
            this.repeatButtonOffsetTopInc.TabIndex = 47;
            this.repeatButtonOffsetTopInc.TabStop = false;
            this.repeatButtonOffsetTopInc.Text = "ä";
            this.repeatButtonOffsetTopInc.UseVisualStyleBackColor = true;
            this.repeatButtonOffsetTopInc.Click += new System.EventHandler(this.repeatButtonOffsetTopInc_Click);
            // 
            // buttonWallCorner_Right
            // 
            this.buttonWallCorner_Right.Enabled = false;
            this.buttonWallCorner_Right.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonWallCorner_Right.Location = new System.Drawing.Point(281, 84);
            this.buttonWallCorner_Right.Name = "buttonWallCorner_Right";
            this.buttonWallCorner_Right.Size = new System.Drawing.Size(50, 50);
            this.buttonWallCorner_Right.TabIndex = 36;
            this.buttonWallCorner_Right.TabStop = false;
            this.buttonWallCorner_Right.Text = "Ú";
            this.buttonWallCorner_Right.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Right.Click += new System.EventHandler(this.buttonWallCorner_Right_Click);
            // 
            // buttonWallCorner_Left
            // 
            this.buttonWallCorner_Left.Enabled = false;
            this.buttonWallCorner_Left.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonWallCorner_Left.Location = new System.Drawing.Point(173, 84);
            this.buttonWallCorner_Left.Name = "buttonWallCorner_Left";
            this.buttonWallCorner_Left.Size = new System.Drawing.Size(50, 50);
            this.buttonWallCorner_Left.TabIndex = 35;
            this.buttonWallCorner_Left.TabStop = false;
            this.buttonWallCorner_Left.Text = "Ù";
            this.buttonWallCorner_Left.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Left.Click += new System.EventHandler(this.buttonWallCorner_Left_Click);
            // 
            // buttonWallCorner_Down
            // 
            this.buttonWallCorner_Down.Enabled = false;
            this.buttonWallCorner_Down.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonWallCorner_Down.Location = new System.Drawing.Point(228, 136);
            this.buttonWallCorner_Down.Name = "buttonWallCorner_Down";
            this.buttonWallCorner_Down.Size = new System.Drawing.Size(50, 50);
            this.buttonWallCorner_Down.TabIndex = 34;
            this.buttonWallCorner_Down.TabStop = false;
            this.buttonWallCorner_Down.Text = "Ü";
            this.buttonWallCorner_Down.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Down.Click += new System.EventHandler(this.buttonWallCorner_Down_Click);
            // 
            // buttonWallCorner_Up
            // 
            this.buttonWallCorner_Up.Enabled = false;
            this.buttonWallCorner_Up.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonWallCorner_Up.Location = new System.Drawing.Point(228, 35);
            this.buttonWallCorner_Up.Name = "buttonWallCorner_Up";
            this.buttonWallCorner_Up.Size = new System.Drawing.Size(50, 50);
            this.buttonWallCorner_Up.TabIndex = 33;
            this.buttonWallCorner_Up.TabStop = false;
            this.buttonWallCorner_Up.Text = "Û";
            this.buttonWallCorner_Up.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Up.Click += new System.EventHandler(this.buttonWallCorner_Up_Click);
            // 
            // panelProjectedScreenArea
            // 
            this.panelProjectedScreenArea.BackColor = System.Drawing.Color.LightBlue;
            this.panelProjectedScreenArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProjectedScreenArea.Controls.Add(this.repeatButtonOffsetRightDec);
            this.panelProjectedScreenArea.Controls.Add(this.repeatButtonOffsetButtomDec);
            this.panelProjectedScreenArea.Controls.Add(this.repeatButtonOffsetLeftDec);
            this.panelProjectedScreenArea.Controls.Add(this.repeatButtonOffsetTopDec);
            this.panelProjectedScreenArea.Location = new System.Drawing.Point(70, 75);
            this.panelProjectedScreenArea.Name = "panelProjectedScreenArea";
            this.panelProjectedScreenArea.Size = new System.Drawing.Size(226, 166);
            this.panelProjectedScreenArea.TabIndex = 48;
            // 
            // richTextBoxComment
            // 
            this.richTextBoxComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxComment.Location = new System.Drawing.Point(215, 131);
            this.richTextBoxComment.Name = "richTextBoxComment";
            this.richTextBoxComment.Size = new System.Drawing.Size(354, 99);
            this.richTextBoxComment.TabIndex = 5;
            this.richTextBoxComment.Text = "";
            this.richTextBoxComment.Visible = false;
            // 
            // textBoxProjectorCount
            // 
            this.textBoxProjectorCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProjectorCount.Location = new System.Drawing.Point(215, 83);
            this.textBoxProjectorCount.Name = "textBoxProjectorCount";
            this.textBoxProjectorCount.Size = new System.Drawing.Size(354, 29);
            this.textBoxProjectorCount.TabIndex = 4;
            this.textBoxProjectorCount.Visible = false;
            // 
            // buttonBack
            // 
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBack.Location = new System.Drawing.Point(10, 472);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(211, 70);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.TabStop = false;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelManager
            // 
            this.labelManager.AutoSize = true;
            this.labelManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelManager.ForeColor = System.Drawing.Color.Black;
            this.labelManager.Location = new System.Drawing.Point(33, 46);
            this.labelManager.Name = "labelManager";
            this.labelManager.Size = new System.Drawing.Size(150, 37);
            this.labelManager.TabIndex = 27;
            this.labelManager.Text = "Manager";
            // 
            // labelSmartVRWall
            // 
            this.labelSmartVRWall.AutoSize = true;
            this.labelSmartVRWall.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSmartVRWall.ForeColor = System.Drawing.Color.Black;
            this.labelSmartVRWall.Location = new System.Drawing.Point(3, 9);
            this.labelSmartVRWall.Name = "labelSmartVRWall";
            this.labelSmartVRWall.Size = new System.Drawing.Size(221, 37);
            this.labelSmartVRWall.TabIndex = 26;
            this.labelSmartVRWall.Text = "SmartVRWall";
            // 
            // buttonCamera
            // 
            this.buttonCamera.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCamera.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera.Location = new System.Drawing.Point(10, 168);
            this.buttonCamera.Name = "buttonCamera";
            this.buttonCamera.Size = new System.Drawing.Size(211, 70);
            this.buttonCamera.TabIndex = 28;
            this.buttonCamera.TabStop = false;
            this.buttonCamera.Text = "Camera";
            this.buttonCamera.UseVisualStyleBackColor = true;
            this.buttonCamera.Click += new System.EventHandler(this.buttonCamera_Click);
            // 
            // buttonProjectors
            // 
            this.buttonProjectors.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonProjectors.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProjectors.Location = new System.Drawing.Point(10, 244);
            this.buttonProjectors.Name = "buttonProjectors";
            this.buttonProjectors.Size = new System.Drawing.Size(211, 70);
            this.buttonProjectors.TabIndex = 29;
            this.buttonProjectors.TabStop = false;
            this.buttonProjectors.Text = "Projectors";
            this.buttonProjectors.UseVisualStyleBackColor = true;
            this.buttonProjectors.Click += new System.EventHandler(this.buttonProjectors_Click);
            // 
            // panelProjectorParameters
            // 
            this.panelProjectorParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelProjectorParameters.Controls.Add(this.buttonShowAllProjectors);
            this.panelProjectorParameters.Controls.Add(this.groupBoxProjectorInformation);
            this.panelProjectorParameters.Controls.Add(this.groupProjectedScreenArea);
            this.panelProjectorParameters.Controls.Add(this.groupCurrentProjector);
            this.panelProjectorParameters.Controls.Add(this.labelProjectorParameters);
            this.panelProjectorParameters.Location = new System.Drawing.Point(230, 2);
            this.panelProjectorParameters.Name = "panelProjectorParameters";
            this.panelProjectorParameters.Size = new System.Drawing.Size(755, 499);
            this.panelProjectorParameters.TabIndex = 30;
            this.panelProjectorParameters.Visible = false;
            this.panelProjectorParameters.VisibleChanged += new System.EventHandler(this.panelProjectorParameters_Visiblechanged);
            // 
            // buttonShowAllProjectors
            // 
            this.buttonShowAllProjectors.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonShowAllProjectors.Location = new System.Drawing.Point(234, 134);
            this.buttonShowAllProjectors.Name = "buttonShowAllProjectors";
            this.buttonShowAllProjectors.Size = new System.Drawing.Size(134, 40);
            this.buttonShowAllProjectors.TabIndex = 14;
            this.buttonShowAllProjectors.TabStop = false;
            this.buttonShowAllProjectors.Text = "Show All";
            this.buttonShowAllProjectors.UseVisualStyleBackColor = true;
            this.buttonShowAllProjectors.Click += new System.EventHandler(this.buttonShowAllProjectors_Click);
            // 
            // groupBoxProjectorInformation
            // 
            this.groupBoxProjectorInformation.Controls.Add(this.buttonMeasureColor);
            this.groupBoxProjectorInformation.Controls.Add(this.richTextBoxProjectorInformation);
            this.groupBoxProjectorInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxProjectorInformation.Location = new System.Drawing.Point(384, 112);
            this.groupBoxProjectorInformation.Name = "groupBoxProjectorInformation";
            this.groupBoxProjectorInformation.Size = new System.Drawing.Size(363, 375);
            this.groupBoxProjectorInformation.TabIndex = 31;
            this.groupBoxProjectorInformation.TabStop = false;
            this.groupBoxProjectorInformation.Text = "Projector Informations";
            // 
            // buttonMeasureColor
            // 
            this.buttonMeasureColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMeasureColor.Location = new System.Drawing.Point(6, 326);
            this.buttonMeasureColor.Name = "buttonMeasureColor";
            this.buttonMeasureColor.Size = new System.Drawing.Size(350, 40);
            this.buttonMeasureColor.TabIndex = 50;
            this.buttonMeasureColor.TabStop = false;
            this.buttonMeasureColor.Text = "Color Measurement";
            this.buttonMeasureColor.UseVisualStyleBackColor = true;
            this.buttonMeasureColor.Visible = false;
            this.buttonMeasureColor.Click += new System.EventHandler(this.buttonMeasureColor_Click);
            // 
            // richTextBoxProjectorInformation
            // 
            this.richTextBoxProjectorInformation.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxProjectorInformation.Location = new System.Drawing.Point(7, 21);
            this.richTextBoxProjectorInformation.Name = "richTextBoxProjectorInformation";
            this.richTextBoxProjectorInformation.Size = new System.Drawing.Size(349, 292);
            this.richTextBoxProjectorInformation.TabIndex = 0;
            this.richTextBoxProjectorInformation.TabStop = false;
            this.richTextBoxProjectorInformation.Text = "";
            // 
            // groupProjectedScreenArea
            // 
            this.groupProjectedScreenArea.Controls.Add(this.repeatButtonOffsetRightInc);
            this.groupProjectedScreenArea.Controls.Add(this.repeatButtonOffsetLeftInc);
            this.groupProjectedScreenArea.Controls.Add(this.repeatButtonOffsetButtomInc);
            this.groupProjectedScreenArea.Controls.Add(this.panelProjectedScreenArea);
            this.groupProjectedScreenArea.Controls.Add(this.repeatButtonOffsetTopInc);
            this.groupProjectedScreenArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.groupProjectedScreenArea.Location = new System.Drawing.Point(8, 184);
            this.groupProjectedScreenArea.Name = "groupProjectedScreenArea";
            this.groupProjectedScreenArea.Size = new System.Drawing.Size(367, 303);
            this.groupProjectedScreenArea.TabIndex = 49;
            this.groupProjectedScreenArea.TabStop = false;
            this.groupProjectedScreenArea.Text = "Screen Space Borders";
            // 
            // groupCurrentProjector
            // 
            this.groupCurrentProjector.Controls.Add(this.buttonCurrentProjector);
            this.groupCurrentProjector.Controls.Add(this.buttonCurrentProjectorDec);
            this.groupCurrentProjector.Controls.Add(this.buttonCurrentProjectorInc);
            this.groupCurrentProjector.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupCurrentProjector.Location = new System.Drawing.Point(9, 112);
            this.groupCurrentProjector.Name = "groupCurrentProjector";
            this.groupCurrentProjector.Size = new System.Drawing.Size(213, 68);
            this.groupCurrentProjector.TabIndex = 46;
            this.groupCurrentProjector.TabStop = false;
            this.groupCurrentProjector.Text = "Current Projector";
            // 
            // buttonCurrentProjector
            // 
            this.buttonCurrentProjector.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCurrentProjector.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCurrentProjector.Location = new System.Drawing.Point(66, 21);
            this.buttonCurrentProjector.Name = "buttonCurrentProjector";
            this.buttonCurrentProjector.Size = new System.Drawing.Size(81, 40);
            this.buttonCurrentProjector.TabIndex = 13;
            this.buttonCurrentProjector.Text = "1";
            this.buttonCurrentProjector.UseVisualStyleBackColor = true;
            // 
            // buttonCurrentProjectorDec
            // 
            this.buttonCurrentProjectorDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCurrentProjectorDec.Location = new System.Drawing.Point(6, 21);
            this.buttonCurrentProjectorDec.Name = "buttonCurrentProjectorDec";
            this.buttonCurrentProjectorDec.Size = new System.Drawing.Size(54, 40);
            this.buttonCurrentProjectorDec.TabIndex = 11;
            this.buttonCurrentProjectorDec.TabStop = false;
            this.buttonCurrentProjectorDec.Text = "-";
            this.buttonCurrentProjectorDec.UseVisualStyleBackColor = true;
            this.buttonCurrentProjectorDec.Click += new System.EventHandler(this.buttonCurrentProjectorDec_Click);
            // 
            // buttonCurrentProjectorInc
            // 
            this.buttonCurrentProjectorInc.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCurrentProjectorInc.Location = new System.Drawing.Point(153, 21);
            this.buttonCurrentProjectorInc.Name = "buttonCurrentProjectorInc";
            this.buttonCurrentProjectorInc.Size = new System.Drawing.Size(54, 40);
            this.buttonCurrentProjectorInc.TabIndex = 9;
            this.buttonCurrentProjectorInc.TabStop = false;
            this.buttonCurrentProjectorInc.Text = "+";
            this.buttonCurrentProjectorInc.UseVisualStyleBackColor = true;
            this.buttonCurrentProjectorInc.Click += new System.EventHandler(this.buttonCurrentProjectorInc_Click);
            // 
            // labelProjectorParameters
            // 
            this.labelProjectorParameters.AutoSize = true;
            this.labelProjectorParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProjectorParameters.Location = new System.Drawing.Point(216, 33);
            this.labelProjectorParameters.Name = "labelProjectorParameters";
            this.labelProjectorParameters.Size = new System.Drawing.Size(319, 37);
            this.labelProjectorParameters.TabIndex = 12;
            this.labelProjectorParameters.Text = "Projector Parameters";
            // 
            // panelImageRecording
            // 
            this.panelImageRecording.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelImageRecording.Controls.Add(this.labelImageRecording);
            this.panelImageRecording.Controls.Add(this.groupBoxManualCapture);
            this.panelImageRecording.Controls.Add(this.groupBoxAutomaticCapture);
            this.panelImageRecording.Location = new System.Drawing.Point(230, 2);
            this.panelImageRecording.Name = "panelImageRecording";
            this.panelImageRecording.Size = new System.Drawing.Size(755, 499);
            this.panelImageRecording.TabIndex = 52;
            this.panelImageRecording.Visible = false;
            this.panelImageRecording.VisibleChanged += new System.EventHandler(this.panelImageRecordingVisibilityChanged);
            // 
            // labelImageRecording
            // 
            this.labelImageRecording.AutoSize = true;
            this.labelImageRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelImageRecording.Location = new System.Drawing.Point(246, 33);
            this.labelImageRecording.Name = "labelImageRecording";
            this.labelImageRecording.Size = new System.Drawing.Size(259, 37);
            this.labelImageRecording.TabIndex = 35;
            this.labelImageRecording.Text = "Image Recording";
            // 
            // groupBoxManualCapture
            // 
            this.groupBoxManualCapture.Controls.Add(this.buttonStartManualRecordig);
            this.groupBoxManualCapture.Controls.Add(this.buttonResetPatterns);
            this.groupBoxManualCapture.Controls.Add(this.buttonNextPattern);
            this.groupBoxManualCapture.Controls.Add(this.buttonPreviousPattern);
            this.groupBoxManualCapture.Controls.Add(this.buttonRemoveManualPhoto);
            this.groupBoxManualCapture.Controls.Add(this.buttonAddManualPhoto);
            this.groupBoxManualCapture.Controls.Add(this.listBoxManualPhotos);
            this.groupBoxManualCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxManualCapture.Location = new System.Drawing.Point(6, 211);
            this.groupBoxManualCapture.Name = "groupBoxManualCapture";
            this.groupBoxManualCapture.Size = new System.Drawing.Size(739, 278);
            this.groupBoxManualCapture.TabIndex = 34;
            this.groupBoxManualCapture.TabStop = false;
            this.groupBoxManualCapture.Text = "Manual Image Recording Mode (Geometry Calibration)";
            // 
            // buttonStartManualRecordig
            // 
            this.buttonStartManualRecordig.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartManualRecordig.Location = new System.Drawing.Point(583, 25);
            this.buttonStartManualRecordig.Name = "buttonStartManualRecordig";
            this.buttonStartManualRecordig.Size = new System.Drawing.Size(150, 35);
            this.buttonStartManualRecordig.TabIndex = 29;
            this.buttonStartManualRecordig.TabStop = false;
            this.buttonStartManualRecordig.Text = "Manual Recording";
            this.buttonStartManualRecordig.UseVisualStyleBackColor = true;
            this.buttonStartManualRecordig.Click += new System.EventHandler(this.buttonStartManualRecording_Click);
            // 
            // buttonResetPatterns
            // 
            this.buttonResetPatterns.Enabled = false;
            this.buttonResetPatterns.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonResetPatterns.Location = new System.Drawing.Point(583, 229);
            this.buttonResetPatterns.Name = "buttonResetPatterns";
            this.buttonResetPatterns.Size = new System.Drawing.Size(150, 35);
            this.buttonResetPatterns.TabIndex = 28;
            this.buttonResetPatterns.TabStop = false;
            this.buttonResetPatterns.Text = "Reset";
            this.buttonResetPatterns.UseVisualStyleBackColor = true;
            this.buttonResetPatterns.Click += new System.EventHandler(this.buttonResetPatterns_Click);
            // 
            // buttonNextPattern
            // 
            this.buttonNextPattern.Enabled = false;
            this.buttonNextPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNextPattern.Location = new System.Drawing.Point(583, 107);
            this.buttonNextPattern.Name = "buttonNextPattern";
            this.buttonNextPattern.Size = new System.Drawing.Size(150, 35);
            this.buttonNextPattern.TabIndex = 27;
            this.buttonNextPattern.TabStop = false;
            this.buttonNextPattern.Text = "Next Pattern";
            this.buttonNextPattern.UseVisualStyleBackColor = true;
            this.buttonNextPattern.Click += new System.EventHandler(this.buttonNextPattern_Click);
            // 
            // buttonPreviousPattern
            // 
            this.buttonPreviousPattern.Enabled = false;
            this.buttonPreviousPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPreviousPattern.Location = new System.Drawing.Point(583, 66);
            this.buttonPreviousPattern.Name = "buttonPreviousPattern";
            this.buttonPreviousPattern.Size = new System.Drawing.Size(150, 35);
            this.buttonPreviousPattern.TabIndex = 26;
            this.buttonPreviousPattern.TabStop = false;
            this.buttonPreviousPattern.Text = "Previous Pattern";
            this.buttonPreviousPattern.UseVisualStyleBackColor = true;
            this.buttonPreviousPattern.Click += new System.EventHandler(this.buttonPreviousPattern_Click);
            // 
            // buttonRemoveManualPhoto
            // 
            this.buttonRemoveManualPhoto.Enabled = false;
            this.buttonRemoveManualPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveManualPhoto.Location = new System.Drawing.Point(583, 189);
            this.buttonRemoveManualPhoto.Name = "buttonRemoveManualPhoto";
            this.buttonRemoveManualPhoto.Size = new System.Drawing.Size(150, 35);
            this.buttonRemoveManualPhoto.TabIndex = 24;
            this.buttonRemoveManualPhoto.TabStop = false;
            this.buttonRemoveManualPhoto.Text = "Remove Photo";
            this.buttonRemoveManualPhoto.UseVisualStyleBackColor = true;
            this.buttonRemoveManualPhoto.Click += new System.EventHandler(this.buttonRemoveManualPhoto_Click);
            // 
            // buttonAddManualPhoto
            // 
            this.buttonAddManualPhoto.Enabled = false;
            this.buttonAddManualPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddManualPhoto.Location = new System.Drawing.Point(583, 148);
            this.buttonAddManualPhoto.Name = "buttonAddManualPhoto";
            this.buttonAddManualPhoto.Size = new System.Drawing.Size(150, 35);
            this.buttonAddManualPhoto.TabIndex = 23;
            this.buttonAddManualPhoto.TabStop = false;
            this.buttonAddManualPhoto.Text = "Add Photo";
            this.buttonAddManualPhoto.UseVisualStyleBackColor = true;
            this.buttonAddManualPhoto.Click += new System.EventHandler(this.buttonAddManualPhoto_Click);
            // 
            // listBoxManualPhotos
            // 
            this.listBoxManualPhotos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxManualPhotos.FormattingEnabled = true;
            this.listBoxManualPhotos.ItemHeight = 18;
            this.listBoxManualPhotos.Location = new System.Drawing.Point(6, 25);
            this.listBoxManualPhotos.Name = "listBoxManualPhotos";
            this.listBoxManualPhotos.Size = new System.Drawing.Size(571, 184);
            this.listBoxManualPhotos.TabIndex = 0;
            this.listBoxManualPhotos.SelectedIndexChanged += new System.EventHandler(this.listBoxManualPhotosIndexChanged);
            // 
            // groupBoxAutomaticCapture
            // 
            this.groupBoxAutomaticCapture.Controls.Add(this.buttonStartAutomaticRecording);
            this.groupBoxAutomaticCapture.Controls.Add(this.checkBoxColorCalibration);
            this.groupBoxAutomaticCapture.Controls.Add(this.checkBoxGeometryCalibration);
            this.groupBoxAutomaticCapture.Controls.Add(this.buttonStartRecordingAssistant);
            this.groupBoxAutomaticCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAutomaticCapture.Location = new System.Drawing.Point(6, 94);
            this.groupBoxAutomaticCapture.Name = "groupBoxAutomaticCapture";
            this.groupBoxAutomaticCapture.Size = new System.Drawing.Size(739, 103);
            this.groupBoxAutomaticCapture.TabIndex = 7;
            this.groupBoxAutomaticCapture.TabStop = false;
            this.groupBoxAutomaticCapture.Text = "Automatic Image Recording";
            // 
            // buttonStartAutomaticRecording
            // 
            this.buttonStartAutomaticRecording.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStartAutomaticRecording.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStartAutomaticRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartAutomaticRecording.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStartAutomaticRecording.Location = new System.Drawing.Point(305, 26);
            this.buttonStartAutomaticRecording.Name = "buttonStartAutomaticRecording";
            this.buttonStartAutomaticRecording.Size = new System.Drawing.Size(211, 70);
            this.buttonStartAutomaticRecording.TabIndex = 4;
            this.buttonStartAutomaticRecording.TabStop = false;
            this.buttonStartAutomaticRecording.Text = "Automatic Recording ";
            this.buttonStartAutomaticRecording.UseMnemonic = false;
            this.buttonStartAutomaticRecording.UseVisualStyleBackColor = false;
            this.buttonStartAutomaticRecording.Click += new System.EventHandler(this.buttonStartAutomaticRecording_Click);
            // 
            // checkBoxColorCalibration
            // 
            this.checkBoxColorCalibration.AutoSize = true;
            this.checkBoxColorCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxColorCalibration.Location = new System.Drawing.Point(12, 62);
            this.checkBoxColorCalibration.Name = "checkBoxColorCalibration";
            this.checkBoxColorCalibration.Size = new System.Drawing.Size(144, 24);
            this.checkBoxColorCalibration.TabIndex = 2;
            this.checkBoxColorCalibration.TabStop = false;
            this.checkBoxColorCalibration.Text = "Color Calibration";
            this.checkBoxColorCalibration.UseVisualStyleBackColor = true;
            this.checkBoxColorCalibration.Visible = false;
            // 
            // checkBoxGeometryCalibration
            // 
            this.checkBoxGeometryCalibration.AutoSize = true;
            this.checkBoxGeometryCalibration.Checked = true;
            this.checkBoxGeometryCalibration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGeometryCalibration.Enabled = false;
            this.checkBoxGeometryCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxGeometryCalibration.Location = new System.Drawing.Point(12, 28);
            this.checkBoxGeometryCalibration.Name = "checkBoxGeometryCalibration";
            this.checkBoxGeometryCalibration.Size = new System.Drawing.Size(177, 24);
            this.checkBoxGeometryCalibration.TabIndex = 1;
            this.checkBoxGeometryCalibration.TabStop = false;
            this.checkBoxGeometryCalibration.Text = "Geometry Calibration";
            this.checkBoxGeometryCalibration.UseVisualStyleBackColor = true;
            // 
            // buttonStartRecordingAssistant
            // 
            this.buttonStartRecordingAssistant.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStartRecordingAssistant.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStartRecordingAssistant.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartRecordingAssistant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStartRecordingAssistant.Location = new System.Drawing.Point(522, 26);
            this.buttonStartRecordingAssistant.Name = "buttonStartRecordingAssistant";
            this.buttonStartRecordingAssistant.Size = new System.Drawing.Size(211, 70);
            this.buttonStartRecordingAssistant.TabIndex = 0;
            this.buttonStartRecordingAssistant.TabStop = false;
            this.buttonStartRecordingAssistant.Text = "Image Recording Assistant";
            this.buttonStartRecordingAssistant.UseMnemonic = false;
            this.buttonStartRecordingAssistant.UseVisualStyleBackColor = false;
            this.buttonStartRecordingAssistant.Click += new System.EventHandler(this.buttonStartRecordingAssistant_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(230, 507);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 35);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNextFinish
            // 
            this.buttonNextFinish.Enabled = false;
            this.buttonNextFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNextFinish.Location = new System.Drawing.Point(835, 507);
            this.buttonNextFinish.Name = "buttonNextFinish";
            this.buttonNextFinish.Size = new System.Drawing.Size(150, 35);
            this.buttonNextFinish.TabIndex = 6;
            this.buttonNextFinish.TabStop = false;
            this.buttonNextFinish.Text = "Next Step";
            this.buttonNextFinish.UseVisualStyleBackColor = true;
            this.buttonNextFinish.Click += new System.EventHandler(this.buttonNextFinish_Click);
            // 
            // panelCornerDetection
            // 
            this.panelCornerDetection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCornerDetection.Controls.Add(this.groupBox1);
            this.panelCornerDetection.Controls.Add(this.panelPictureBox);
            this.panelCornerDetection.Controls.Add(this.groupBoxwallCorners);
            this.panelCornerDetection.Controls.Add(this.labelCornerDetection);
            this.panelCornerDetection.Location = new System.Drawing.Point(230, 2);
            this.panelCornerDetection.Name = "panelCornerDetection";
            this.panelCornerDetection.Size = new System.Drawing.Size(755, 499);
            this.panelCornerDetection.TabIndex = 53;
            this.panelCornerDetection.Visible = false;
            this.panelCornerDetection.VisibleChanged += new System.EventHandler(this.panelCornerDetectionVisibilityChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBarWallCornerDetectionStatus);
            this.groupBox1.Controls.Add(this.buttonStartFindWallCorners);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(3, 102);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(338, 132);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Automatic corner detection";
            // 
            // progressBarWallCornerDetectionStatus
            // 
            this.progressBarWallCornerDetectionStatus.Location = new System.Drawing.Point(12, 97);
            this.progressBarWallCornerDetectionStatus.Name = "progressBarWallCornerDetectionStatus";
            this.progressBarWallCornerDetectionStatus.Size = new System.Drawing.Size(319, 27);
            this.progressBarWallCornerDetectionStatus.TabIndex = 40;
            // 
            // buttonStartFindWallCorners
            // 
            this.buttonStartFindWallCorners.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStartFindWallCorners.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStartFindWallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartFindWallCorners.Location = new System.Drawing.Point(11, 21);
            this.buttonStartFindWallCorners.Name = "buttonStartFindWallCorners";
            this.buttonStartFindWallCorners.Size = new System.Drawing.Size(158, 70);
            this.buttonStartFindWallCorners.TabIndex = 43;
            this.buttonStartFindWallCorners.TabStop = false;
            this.buttonStartFindWallCorners.Text = "Screen Corner  Autodetection";
            this.buttonStartFindWallCorners.UseVisualStyleBackColor = false;
            this.buttonStartFindWallCorners.Click += new System.EventHandler(this.buttonStartFindWallCorners_Click);
            // 
            // panelPictureBox
            // 
            this.panelPictureBox.AutoScroll = true;
            this.panelPictureBox.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panelPictureBox.Controls.Add(this.pictureBoxWallCorners);
            this.panelPictureBox.Location = new System.Drawing.Point(347, 110);
            this.panelPictureBox.Name = "panelPictureBox";
            this.panelPictureBox.Size = new System.Drawing.Size(401, 382);
            this.panelPictureBox.TabIndex = 5;
            this.panelPictureBox.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelPictureBox_scroll);
            // 
            // pictureBoxWallCorners
            // 
            this.pictureBoxWallCorners.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxWallCorners.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxWallCorners.Name = "pictureBoxWallCorners";
            this.pictureBoxWallCorners.Size = new System.Drawing.Size(2203, 1017);
            this.pictureBoxWallCorners.TabIndex = 42;
            this.pictureBoxWallCorners.TabStop = false;
            this.pictureBoxWallCorners.Click += new System.EventHandler(this.pictureBoxWallCorners_Click);
            // 
            // groupBoxwallCorners
            // 
            this.groupBoxwallCorners.Controls.Add(this.buttonShowFullImageCorner);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Right);
            this.groupBoxwallCorners.Controls.Add(this.textBoxaswpectratio);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Left);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Down);
            this.groupBoxwallCorners.Controls.Add(this.labelCornerCoordinates);
            this.groupBoxwallCorners.Controls.Add(this.buttonClearCorner);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Up);
            this.groupBoxwallCorners.Controls.Add(this.buttonRemoveCorner);
            this.groupBoxwallCorners.Controls.Add(this.listBoxWallCorners);
            this.groupBoxwallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxwallCorners.Location = new System.Drawing.Point(3, 246);
            this.groupBoxwallCorners.Name = "groupBoxwallCorners";
            this.groupBoxwallCorners.Size = new System.Drawing.Size(338, 246);
            this.groupBoxwallCorners.TabIndex = 36;
            this.groupBoxwallCorners.TabStop = false;
            this.groupBoxwallCorners.Text = "Corner Adjustment";
            // 
            // buttonShowFullImageCorner
            // 
            this.buttonShowFullImageCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonShowFullImageCorner.Location = new System.Drawing.Point(174, 204);
            this.buttonShowFullImageCorner.Name = "buttonShowFullImageCorner";
            this.buttonShowFullImageCorner.Size = new System.Drawing.Size(158, 35);
            this.buttonShowFullImageCorner.TabIndex = 7;
            this.buttonShowFullImageCorner.TabStop = false;
            this.buttonShowFullImageCorner.Text = "Show Full Image";
            this.buttonShowFullImageCorner.UseVisualStyleBackColor = true;
            this.buttonShowFullImageCorner.Click += new System.EventHandler(this.buttonShowFullImageCorner_Click);
            // 
            // textBoxaswpectratio
            // 
            this.textBoxaswpectratio.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxaswpectratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxaswpectratio.Location = new System.Drawing.Point(12, 22);
            this.textBoxaswpectratio.MaxLength = 5;
            this.textBoxaswpectratio.Name = "textBoxaswpectratio";
            this.textBoxaswpectratio.Size = new System.Drawing.Size(157, 22);
            this.textBoxaswpectratio.TabIndex = 12;
            this.textBoxaswpectratio.TabStop = false;
            this.textBoxaswpectratio.Text = "Screen aspect: ";
            // 
            // labelCornerCoordinates
            // 
            this.labelCornerCoordinates.AutoSize = true;
            this.labelCornerCoordinates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCornerCoordinates.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelCornerCoordinates.Location = new System.Drawing.Point(12, 55);
            this.labelCornerCoordinates.Name = "labelCornerCoordinates";
            this.labelCornerCoordinates.Size = new System.Drawing.Size(123, 16);
            this.labelCornerCoordinates.TabIndex = 6;
            this.labelCornerCoordinates.Text = "Corner Coordinates";
            this.labelCornerCoordinates.Visible = false;
            // 
            // buttonClearCorner
            // 
            this.buttonClearCorner.Enabled = false;
            this.buttonClearCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearCorner.Location = new System.Drawing.Point(92, 204);
            this.buttonClearCorner.Name = "buttonClearCorner";
            this.buttonClearCorner.Size = new System.Drawing.Size(75, 35);
            this.buttonClearCorner.TabIndex = 3;
            this.buttonClearCorner.TabStop = false;
            this.buttonClearCorner.Text = "Clear";
            this.buttonClearCorner.UseVisualStyleBackColor = true;
            this.buttonClearCorner.Click += new System.EventHandler(this.buttonClearCorner_Click);
            // 
            // buttonRemoveCorner
            // 
            this.buttonRemoveCorner.Enabled = false;
            this.buttonRemoveCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveCorner.Location = new System.Drawing.Point(10, 204);
            this.buttonRemoveCorner.Name = "buttonRemoveCorner";
            this.buttonRemoveCorner.Size = new System.Drawing.Size(75, 35);
            this.buttonRemoveCorner.TabIndex = 9;
            this.buttonRemoveCorner.TabStop = false;
            this.buttonRemoveCorner.Text = "Delete";
            this.buttonRemoveCorner.UseVisualStyleBackColor = true;
            this.buttonRemoveCorner.Click += new System.EventHandler(this.buttonRemoveCorner_Click);
            // 
            // listBoxWallCorners
            // 
            this.listBoxWallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.74545F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxWallCorners.FormattingEnabled = true;
            this.listBoxWallCorners.ItemHeight = 22;
            this.listBoxWallCorners.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.listBoxWallCorners.Location = new System.Drawing.Point(11, 72);
            this.listBoxWallCorners.Name = "listBoxWallCorners";
            this.listBoxWallCorners.Size = new System.Drawing.Size(156, 70);
            this.listBoxWallCorners.TabIndex = 7;
            this.listBoxWallCorners.TabStop = false;
            this.listBoxWallCorners.SelectedIndexChanged += new System.EventHandler(this.listBoxWallCorners_SelectedIndexChanged);
            // 
            // labelCornerDetection
            // 
            this.labelCornerDetection.AutoSize = true;
            this.labelCornerDetection.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCornerDetection.Location = new System.Drawing.Point(192, 33);
            this.labelCornerDetection.Name = "labelCornerDetection";
            this.labelCornerDetection.Size = new System.Drawing.Size(367, 37);
            this.labelCornerDetection.TabIndex = 35;
            this.labelCornerDetection.Text = "Screen Corner Detection";
            // 
            // panelComputation
            // 
            this.panelComputation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelComputation.Controls.Add(this.groupBoxApplycalib);
            this.panelComputation.Controls.Add(this.groupBoxComputeCalibration);
            this.panelComputation.Controls.Add(this.labelComputationOfCalibration);
            this.panelComputation.Location = new System.Drawing.Point(230, 2);
            this.panelComputation.Name = "panelComputation";
            this.panelComputation.Size = new System.Drawing.Size(755, 499);
            this.panelComputation.TabIndex = 54;
            this.panelComputation.Visible = false;
            this.panelComputation.VisibleChanged += new System.EventHandler(this.panelComputationVisibilityChanged);
            // 
            // groupBoxApplycalib
            // 
            this.groupBoxApplycalib.Controls.Add(this.textBoxnamecalib);
            this.groupBoxApplycalib.Controls.Add(this.buttonSaveNewCalibration);
            this.groupBoxApplycalib.Enabled = false;
            this.groupBoxApplycalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxApplycalib.Location = new System.Drawing.Point(6, 359);
            this.groupBoxApplycalib.Name = "groupBoxApplycalib";
            this.groupBoxApplycalib.Size = new System.Drawing.Size(739, 105);
            this.groupBoxApplycalib.TabIndex = 37;
            this.groupBoxApplycalib.TabStop = false;
            this.groupBoxApplycalib.Text = "Storage of Calibration Data";
            // 
            // textBoxnamecalib
            // 
            this.textBoxnamecalib.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxnamecalib.Enabled = false;
            this.textBoxnamecalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxnamecalib.Location = new System.Drawing.Point(222, 48);
            this.textBoxnamecalib.MaxLength = 120;
            this.textBoxnamecalib.Name = "textBoxnamecalib";
            this.textBoxnamecalib.Size = new System.Drawing.Size(508, 29);
            this.textBoxnamecalib.TabIndex = 4;
            this.textBoxnamecalib.TabStop = false;
            this.textBoxnamecalib.Text = " Calibration Name";
            // 
            // buttonSaveNewCalibration
            // 
            this.buttonSaveNewCalibration.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSaveNewCalibration.Enabled = false;
            this.buttonSaveNewCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSaveNewCalibration.Location = new System.Drawing.Point(8, 25);
            this.buttonSaveNewCalibration.Name = "buttonSaveNewCalibration";
            this.buttonSaveNewCalibration.Size = new System.Drawing.Size(211, 70);
            this.buttonSaveNewCalibration.TabIndex = 1;
            this.buttonSaveNewCalibration.TabStop = false;
            this.buttonSaveNewCalibration.Text = "Save new Calibration";
            this.buttonSaveNewCalibration.UseVisualStyleBackColor = true;
            this.buttonSaveNewCalibration.Click += new System.EventHandler(this.buttonSaveNewCalibration_Click);
            // 
            // groupBoxComputeCalibration
            // 
            this.groupBoxComputeCalibration.Controls.Add(this.buttonProgressbarRed);
            this.groupBoxComputeCalibration.Controls.Add(this.progressBarcalibrationcomputation);
            this.groupBoxComputeCalibration.Controls.Add(this.buttonstartcomputation);
            this.groupBoxComputeCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxComputeCalibration.Location = new System.Drawing.Point(3, 215);
            this.groupBoxComputeCalibration.Name = "groupBoxComputeCalibration";
            this.groupBoxComputeCalibration.Size = new System.Drawing.Size(739, 102);
            this.groupBoxComputeCalibration.TabIndex = 36;
            this.groupBoxComputeCalibration.TabStop = false;
            this.groupBoxComputeCalibration.Text = "Computation of Calibration Paramaters";
            // 
            // buttonProgressbarRed
            // 
            this.buttonProgressbarRed.BackColor = System.Drawing.Color.Red;
            this.buttonProgressbarRed.Enabled = false;
            this.buttonProgressbarRed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProgressbarRed.ForeColor = System.Drawing.SystemColors.Control;
            this.buttonProgressbarRed.Location = new System.Drawing.Point(223, 25);
            this.buttonProgressbarRed.Name = "buttonProgressbarRed";
            this.buttonProgressbarRed.Size = new System.Drawing.Size(510, 69);
            this.buttonProgressbarRed.TabIndex = 3;
            this.buttonProgressbarRed.TabStop = false;
            this.buttonProgressbarRed.Text = "Calibration   F A I L E D";
            this.buttonProgressbarRed.UseVisualStyleBackColor = false;
            this.buttonProgressbarRed.Visible = false;
            // 
            // progressBarcalibrationcomputation
            // 
            this.progressBarcalibrationcomputation.Location = new System.Drawing.Point(224, 25);
            this.progressBarcalibrationcomputation.Name = "progressBarcalibrationcomputation";
            this.progressBarcalibrationcomputation.Size = new System.Drawing.Size(509, 69);
            this.progressBarcalibrationcomputation.Step = 1;
            this.progressBarcalibrationcomputation.TabIndex = 1;
            this.progressBarcalibrationcomputation.UseWaitCursor = true;
            // 
            // buttonstartcomputation
            // 
            this.buttonstartcomputation.BackColor = System.Drawing.SystemColors.Control;
            this.buttonstartcomputation.Enabled = false;
            this.buttonstartcomputation.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonstartcomputation.Location = new System.Drawing.Point(8, 24);
            this.buttonstartcomputation.Name = "buttonstartcomputation";
            this.buttonstartcomputation.Size = new System.Drawing.Size(211, 70);
            this.buttonstartcomputation.TabIndex = 0;
            this.buttonstartcomputation.TabStop = false;
            this.buttonstartcomputation.Text = "Start Computation";
            this.buttonstartcomputation.UseVisualStyleBackColor = true;
            this.buttonstartcomputation.Click += new System.EventHandler(this.buttonstartcomputation_Click);
            // 
            // labelComputationOfCalibration
            // 
            this.labelComputationOfCalibration.AutoSize = true;
            this.labelComputationOfCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComputationOfCalibration.Location = new System.Drawing.Point(176, 33);
            this.labelComputationOfCalibration.Name = "labelComputationOfCalibration";
            this.labelComputationOfCalibration.Size = new System.Drawing.Size(399, 37);
            this.labelComputationOfCalibration.TabIndex = 35;
            this.labelComputationOfCalibration.Text = "Computation of Calibration";
            // 
            // textBoxSystemMessage
            // 
            this.textBoxSystemMessage.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxSystemMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSystemMessage.Location = new System.Drawing.Point(386, 515);
            this.textBoxSystemMessage.Name = "textBoxSystemMessage";
            this.textBoxSystemMessage.Size = new System.Drawing.Size(443, 22);
            this.textBoxSystemMessage.TabIndex = 38;
            this.textBoxSystemMessage.TabStop = false;
            // 
            // panelCamera
            // 
            this.panelCamera.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCamera.Controls.Add(this.textBoxImageResolution);
            this.panelCamera.Controls.Add(this.groupBoxQuality);
            this.panelCamera.Controls.Add(this.groupBoxCaptureMode);
            this.panelCamera.Controls.Add(this.groupBoxCameraTest);
            this.panelCamera.Controls.Add(this.groupBoxCameraSpecification);
            this.panelCamera.Controls.Add(this.labelCameraParameters);
            this.panelCamera.Location = new System.Drawing.Point(230, 2);
            this.panelCamera.Name = "panelCamera";
            this.panelCamera.Size = new System.Drawing.Size(755, 499);
            this.panelCamera.TabIndex = 31;
            this.panelCamera.Visible = false;
            this.panelCamera.VisibleChanged += new System.EventHandler(this.panelCameraVisibilityChanged);
            // 
            // textBoxImageResolution
            // 
            this.textBoxImageResolution.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxImageResolution.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxImageResolution.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxImageResolution.Location = new System.Drawing.Point(492, 284);
            this.textBoxImageResolution.Name = "textBoxImageResolution";
            this.textBoxImageResolution.ReadOnly = true;
            this.textBoxImageResolution.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textBoxImageResolution.Size = new System.Drawing.Size(253, 40);
            this.textBoxImageResolution.TabIndex = 65;
            this.textBoxImageResolution.TabStop = false;
            this.textBoxImageResolution.Text = "Resulting Image Size\n8888 x 8888 Pixels\n";
            // 
            // groupBoxQuality
            // 
            this.groupBoxQuality.Controls.Add(this.buttonCameraQualityBasic);
            this.groupBoxQuality.Controls.Add(this.buttonCameraQualityNormal);
            this.groupBoxQuality.Controls.Add(this.buttonCameraQualityFine);
            this.groupBoxQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxQuality.Location = new System.Drawing.Point(620, 142);
            this.groupBoxQuality.Name = "groupBoxQuality";
            this.groupBoxQuality.Size = new System.Drawing.Size(125, 142);
            this.groupBoxQuality.TabIndex = 66;
            this.groupBoxQuality.TabStop = false;
            this.groupBoxQuality.Text = "Quality";
            // 
            // buttonCameraQualityBasic
            // 
            this.buttonCameraQualityBasic.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraQualityBasic.Location = new System.Drawing.Point(7, 103);
            this.buttonCameraQualityBasic.Name = "buttonCameraQualityBasic";
            this.buttonCameraQualityBasic.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraQualityBasic.TabIndex = 64;
            this.buttonCameraQualityBasic.TabStop = false;
            this.buttonCameraQualityBasic.Text = "Basic";
            this.buttonCameraQualityBasic.UseVisualStyleBackColor = true;
            this.buttonCameraQualityBasic.Click += new System.EventHandler(this.buttonCameraQualityBasic_Click);
            // 
            // buttonCameraQualityNormal
            // 
            this.buttonCameraQualityNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraQualityNormal.Location = new System.Drawing.Point(7, 62);
            this.buttonCameraQualityNormal.Name = "buttonCameraQualityNormal";
            this.buttonCameraQualityNormal.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraQualityNormal.TabIndex = 63;
            this.buttonCameraQualityNormal.TabStop = false;
            this.buttonCameraQualityNormal.Text = "Normal";
            this.buttonCameraQualityNormal.UseVisualStyleBackColor = true;
            this.buttonCameraQualityNormal.Click += new System.EventHandler(this.buttonCameraQualityNormal_Click);
            // 
            // buttonCameraQualityFine
            // 
            this.buttonCameraQualityFine.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraQualityFine.Location = new System.Drawing.Point(7, 21);
            this.buttonCameraQualityFine.Name = "buttonCameraQualityFine";
            this.buttonCameraQualityFine.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraQualityFine.TabIndex = 62;
            this.buttonCameraQualityFine.TabStop = false;
            this.buttonCameraQualityFine.Text = "Fine";
            this.buttonCameraQualityFine.UseVisualStyleBackColor = true;
            this.buttonCameraQualityFine.Click += new System.EventHandler(this.buttonCameraQualityFine_Click);
            // 
            // groupBoxCaptureMode
            // 
            this.groupBoxCaptureMode.Controls.Add(this.buttonCameraResolutionSmall);
            this.groupBoxCaptureMode.Controls.Add(this.buttonCameraResolutionMedium);
            this.groupBoxCaptureMode.Controls.Add(this.buttonCameraResolutionLarge);
            this.groupBoxCaptureMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCaptureMode.Location = new System.Drawing.Point(492, 142);
            this.groupBoxCaptureMode.Name = "groupBoxCaptureMode";
            this.groupBoxCaptureMode.Size = new System.Drawing.Size(125, 143);
            this.groupBoxCaptureMode.TabIndex = 33;
            this.groupBoxCaptureMode.TabStop = false;
            this.groupBoxCaptureMode.Text = "Image Size";
            // 
            // buttonCameraResolutionSmall
            // 
            this.buttonCameraResolutionSmall.Enabled = false;
            this.buttonCameraResolutionSmall.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraResolutionSmall.Location = new System.Drawing.Point(6, 103);
            this.buttonCameraResolutionSmall.Name = "buttonCameraResolutionSmall";
            this.buttonCameraResolutionSmall.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraResolutionSmall.TabIndex = 64;
            this.buttonCameraResolutionSmall.TabStop = false;
            this.buttonCameraResolutionSmall.Text = "Small";
            this.buttonCameraResolutionSmall.UseVisualStyleBackColor = true;
            this.buttonCameraResolutionSmall.Click += new System.EventHandler(this.buttonCameraResolutionSmall_Click);
            // 
            // buttonCameraResolutionMedium
            // 
            this.buttonCameraResolutionMedium.Enabled = false;
            this.buttonCameraResolutionMedium.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraResolutionMedium.Location = new System.Drawing.Point(6, 62);
            this.buttonCameraResolutionMedium.Name = "buttonCameraResolutionMedium";
            this.buttonCameraResolutionMedium.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraResolutionMedium.TabIndex = 63;
            this.buttonCameraResolutionMedium.TabStop = false;
            this.buttonCameraResolutionMedium.Text = "Medium";
            this.buttonCameraResolutionMedium.UseVisualStyleBackColor = true;
            this.buttonCameraResolutionMedium.Click += new System.EventHandler(this.buttonCameraResolutionMedium_Click);
            // 
            // buttonCameraResolutionLarge
            // 
            this.buttonCameraResolutionLarge.Enabled = false;
            this.buttonCameraResolutionLarge.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCameraResolutionLarge.Location = new System.Drawing.Point(6, 21);
            this.buttonCameraResolutionLarge.Name = "buttonCameraResolutionLarge";
            this.buttonCameraResolutionLarge.Size = new System.Drawing.Size(110, 35);
            this.buttonCameraResolutionLarge.TabIndex = 62;
            this.buttonCameraResolutionLarge.TabStop = false;
            this.buttonCameraResolutionLarge.Text = "Large";
            this.buttonCameraResolutionLarge.UseVisualStyleBackColor = true;
            this.buttonCameraResolutionLarge.Click += new System.EventHandler(this.buttonCameraResolutionLarge_Click);
            // 
            // groupBoxCameraTest
            // 
            this.groupBoxCameraTest.Controls.Add(this.buttonTestLiveView);
            this.groupBoxCameraTest.Controls.Add(this.buttonTestAperture);
            this.groupBoxCameraTest.Controls.Add(this.buttonTestFocus);
            this.groupBoxCameraTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCameraTest.Location = new System.Drawing.Point(8, 337);
            this.groupBoxCameraTest.Name = "groupBoxCameraTest";
            this.groupBoxCameraTest.Size = new System.Drawing.Size(190, 155);
            this.groupBoxCameraTest.TabIndex = 66;
            this.groupBoxCameraTest.TabStop = false;
            this.groupBoxCameraTest.Text = "Function Test";
            this.groupBoxCameraTest.Visible = false;
            // 
            // buttonTestLiveView
            // 
            this.buttonTestLiveView.Enabled = false;
            this.buttonTestLiveView.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestLiveView.Location = new System.Drawing.Point(6, 109);
            this.buttonTestLiveView.Name = "buttonTestLiveView";
            this.buttonTestLiveView.Size = new System.Drawing.Size(179, 40);
            this.buttonTestLiveView.TabIndex = 64;
            this.buttonTestLiveView.TabStop = false;
            this.buttonTestLiveView.Text = "Live View";
            this.buttonTestLiveView.UseVisualStyleBackColor = true;
            // 
            // buttonTestAperture
            // 
            this.buttonTestAperture.Enabled = false;
            this.buttonTestAperture.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestAperture.Location = new System.Drawing.Point(6, 65);
            this.buttonTestAperture.Name = "buttonTestAperture";
            this.buttonTestAperture.Size = new System.Drawing.Size(179, 40);
            this.buttonTestAperture.TabIndex = 63;
            this.buttonTestAperture.TabStop = false;
            this.buttonTestAperture.Text = "Aperture";
            this.buttonTestAperture.UseVisualStyleBackColor = true;
            // 
            // buttonTestFocus
            // 
            this.buttonTestFocus.Enabled = false;
            this.buttonTestFocus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestFocus.Location = new System.Drawing.Point(6, 19);
            this.buttonTestFocus.Name = "buttonTestFocus";
            this.buttonTestFocus.Size = new System.Drawing.Size(179, 40);
            this.buttonTestFocus.TabIndex = 62;
            this.buttonTestFocus.TabStop = false;
            this.buttonTestFocus.Text = "Focus";
            this.buttonTestFocus.UseVisualStyleBackColor = true;
            // 
            // groupBoxCameraSpecification
            // 
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_12);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_13);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_14);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_15);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_4);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_8);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_1);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_5);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_9);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_2);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_6);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_10);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_3);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_7);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_11);
            this.groupBoxCameraSpecification.Controls.Add(this.buttonCamera_0);
            this.groupBoxCameraSpecification.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCameraSpecification.Location = new System.Drawing.Point(8, 142);
            this.groupBoxCameraSpecification.Name = "groupBoxCameraSpecification";
            this.groupBoxCameraSpecification.Size = new System.Drawing.Size(471, 184);
            this.groupBoxCameraSpecification.TabIndex = 32;
            this.groupBoxCameraSpecification.TabStop = false;
            this.groupBoxCameraSpecification.Text = "Nikon SLR Model";
            // 
            // buttonCamera_12
            // 
            this.buttonCamera_12.Enabled = false;
            this.buttonCamera_12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_12.Location = new System.Drawing.Point(6, 144);
            this.buttonCamera_12.Name = "buttonCamera_12";
            this.buttonCamera_12.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_12.TabIndex = 66;
            this.buttonCamera_12.TabStop = false;
            this.buttonCamera_12.Text = "DXXXX";
            this.buttonCamera_12.UseVisualStyleBackColor = true;
            this.buttonCamera_12.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_13
            // 
            this.buttonCamera_13.Enabled = false;
            this.buttonCamera_13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_13.Location = new System.Drawing.Point(122, 144);
            this.buttonCamera_13.Name = "buttonCamera_13";
            this.buttonCamera_13.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_13.TabIndex = 65;
            this.buttonCamera_13.TabStop = false;
            this.buttonCamera_13.Text = "DXXXX";
            this.buttonCamera_13.UseVisualStyleBackColor = true;
            this.buttonCamera_13.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_14
            // 
            this.buttonCamera_14.Enabled = false;
            this.buttonCamera_14.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_14.Location = new System.Drawing.Point(238, 144);
            this.buttonCamera_14.Name = "buttonCamera_14";
            this.buttonCamera_14.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_14.TabIndex = 64;
            this.buttonCamera_14.TabStop = false;
            this.buttonCamera_14.Text = "DXXXX";
            this.buttonCamera_14.UseVisualStyleBackColor = true;
            this.buttonCamera_14.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_15
            // 
            this.buttonCamera_15.Enabled = false;
            this.buttonCamera_15.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_15.Location = new System.Drawing.Point(354, 144);
            this.buttonCamera_15.Name = "buttonCamera_15";
            this.buttonCamera_15.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_15.TabIndex = 63;
            this.buttonCamera_15.TabStop = false;
            this.buttonCamera_15.Text = "DXXXX";
            this.buttonCamera_15.UseVisualStyleBackColor = true;
            this.buttonCamera_15.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_4
            // 
            this.buttonCamera_4.Enabled = false;
            this.buttonCamera_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_4.Location = new System.Drawing.Point(6, 62);
            this.buttonCamera_4.Name = "buttonCamera_4";
            this.buttonCamera_4.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_4.TabIndex = 62;
            this.buttonCamera_4.TabStop = false;
            this.buttonCamera_4.Text = "DXXXX";
            this.buttonCamera_4.UseVisualStyleBackColor = true;
            this.buttonCamera_4.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_8
            // 
            this.buttonCamera_8.Enabled = false;
            this.buttonCamera_8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_8.Location = new System.Drawing.Point(6, 103);
            this.buttonCamera_8.Name = "buttonCamera_8";
            this.buttonCamera_8.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_8.TabIndex = 61;
            this.buttonCamera_8.TabStop = false;
            this.buttonCamera_8.Text = "DXXXX";
            this.buttonCamera_8.UseVisualStyleBackColor = true;
            this.buttonCamera_8.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_1
            // 
            this.buttonCamera_1.Enabled = false;
            this.buttonCamera_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_1.Location = new System.Drawing.Point(122, 21);
            this.buttonCamera_1.Name = "buttonCamera_1";
            this.buttonCamera_1.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_1.TabIndex = 60;
            this.buttonCamera_1.TabStop = false;
            this.buttonCamera_1.Text = "DXXXX";
            this.buttonCamera_1.UseVisualStyleBackColor = true;
            this.buttonCamera_1.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_5
            // 
            this.buttonCamera_5.Enabled = false;
            this.buttonCamera_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_5.Location = new System.Drawing.Point(122, 62);
            this.buttonCamera_5.Name = "buttonCamera_5";
            this.buttonCamera_5.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_5.TabIndex = 59;
            this.buttonCamera_5.TabStop = false;
            this.buttonCamera_5.Text = "DXXXX";
            this.buttonCamera_5.UseVisualStyleBackColor = true;
            this.buttonCamera_5.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_9
            // 
            this.buttonCamera_9.Enabled = false;
            this.buttonCamera_9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_9.Location = new System.Drawing.Point(122, 103);
            this.buttonCamera_9.Name = "buttonCamera_9";
            this.buttonCamera_9.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_9.TabIndex = 58;
            this.buttonCamera_9.TabStop = false;
            this.buttonCamera_9.Text = "DXXXX";
            this.buttonCamera_9.UseVisualStyleBackColor = true;
            this.buttonCamera_9.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_2
            // 
            this.buttonCamera_2.Enabled = false;
            this.buttonCamera_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_2.Location = new System.Drawing.Point(238, 21);
            this.buttonCamera_2.Name = "buttonCamera_2";
            this.buttonCamera_2.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_2.TabIndex = 57;
            this.buttonCamera_2.TabStop = false;
            this.buttonCamera_2.Text = "DXXXX";
            this.buttonCamera_2.UseVisualStyleBackColor = true;
            this.buttonCamera_2.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_6
            // 
            this.buttonCamera_6.Enabled = false;
            this.buttonCamera_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_6.Location = new System.Drawing.Point(238, 62);
            this.buttonCamera_6.Name = "buttonCamera_6";
            this.buttonCamera_6.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_6.TabIndex = 56;
            this.buttonCamera_6.TabStop = false;
            this.buttonCamera_6.Text = "DXXXX";
            this.buttonCamera_6.UseVisualStyleBackColor = true;
            this.buttonCamera_6.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_10
            // 
            this.buttonCamera_10.Enabled = false;
            this.buttonCamera_10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_10.Location = new System.Drawing.Point(238, 103);
            this.buttonCamera_10.Name = "buttonCamera_10";
            this.buttonCamera_10.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_10.TabIndex = 55;
            this.buttonCamera_10.TabStop = false;
            this.buttonCamera_10.Text = "DXXXX";
            this.buttonCamera_10.UseVisualStyleBackColor = true;
            this.buttonCamera_10.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_3
            // 
            this.buttonCamera_3.Enabled = false;
            this.buttonCamera_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_3.Location = new System.Drawing.Point(354, 21);
            this.buttonCamera_3.Name = "buttonCamera_3";
            this.buttonCamera_3.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_3.TabIndex = 54;
            this.buttonCamera_3.TabStop = false;
            this.buttonCamera_3.Text = "DXXXX";
            this.buttonCamera_3.UseVisualStyleBackColor = true;
            this.buttonCamera_3.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_7
            // 
            this.buttonCamera_7.Enabled = false;
            this.buttonCamera_7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_7.Location = new System.Drawing.Point(354, 62);
            this.buttonCamera_7.Name = "buttonCamera_7";
            this.buttonCamera_7.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_7.TabIndex = 53;
            this.buttonCamera_7.TabStop = false;
            this.buttonCamera_7.Text = "DXXXX";
            this.buttonCamera_7.UseVisualStyleBackColor = true;
            this.buttonCamera_7.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_11
            // 
            this.buttonCamera_11.Enabled = false;
            this.buttonCamera_11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_11.Location = new System.Drawing.Point(354, 103);
            this.buttonCamera_11.Name = "buttonCamera_11";
            this.buttonCamera_11.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_11.TabIndex = 52;
            this.buttonCamera_11.TabStop = false;
            this.buttonCamera_11.Text = "DXXXX";
            this.buttonCamera_11.UseVisualStyleBackColor = true;
            this.buttonCamera_11.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // buttonCamera_0
            // 
            this.buttonCamera_0.Enabled = false;
            this.buttonCamera_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCamera_0.Location = new System.Drawing.Point(6, 21);
            this.buttonCamera_0.Name = "buttonCamera_0";
            this.buttonCamera_0.Size = new System.Drawing.Size(110, 35);
            this.buttonCamera_0.TabIndex = 51;
            this.buttonCamera_0.TabStop = false;
            this.buttonCamera_0.Text = "DXXXX";
            this.buttonCamera_0.UseVisualStyleBackColor = true;
            this.buttonCamera_0.Click += new System.EventHandler(this.buttonCamera_i_Click);
            // 
            // labelCameraParameters
            // 
            this.labelCameraParameters.AutoSize = true;
            this.labelCameraParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCameraParameters.Location = new System.Drawing.Point(264, 19);
            this.labelCameraParameters.Name = "labelCameraParameters";
            this.labelCameraParameters.Size = new System.Drawing.Size(223, 37);
            this.labelCameraParameters.TabIndex = 32;
            this.labelCameraParameters.Text = "Camera Setup";
            // 
            // buttonAutoCalibration
            // 
            this.buttonAutoCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAutoCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAutoCalibration.Location = new System.Drawing.Point(10, 396);
            this.buttonAutoCalibration.Name = "buttonAutoCalibration";
            this.buttonAutoCalibration.Size = new System.Drawing.Size(211, 70);
            this.buttonAutoCalibration.TabIndex = 32;
            this.buttonAutoCalibration.TabStop = false;
            this.buttonAutoCalibration.Text = "Auto-Calibration";
            this.buttonAutoCalibration.UseVisualStyleBackColor = true;
            this.buttonAutoCalibration.Click += new System.EventHandler(this.buttonAutoCalibration_Click);
            // 
            // buttonAssistedCalibration
            // 
            this.buttonAssistedCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAssistedCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAssistedCalibration.Location = new System.Drawing.Point(10, 320);
            this.buttonAssistedCalibration.Name = "buttonAssistedCalibration";
            this.buttonAssistedCalibration.Size = new System.Drawing.Size(211, 70);
            this.buttonAssistedCalibration.TabIndex = 33;
            this.buttonAssistedCalibration.TabStop = false;
            this.buttonAssistedCalibration.Text = "Calibration";
            this.buttonAssistedCalibration.UseVisualStyleBackColor = true;
            this.buttonAssistedCalibration.Click += new System.EventHandler(this.buttonAssistedCalibration_Click);
            // 
            // timerRefreshWallCorners
            // 
            this.timerRefreshWallCorners.Tick += new System.EventHandler(this.timerRefreshWallCorners_Tick);
            // 
            // timerAutostartCalibrationComputation
            // 
            this.timerAutostartCalibrationComputation.Tick += new System.EventHandler(this.timerAutostartCalibrationComputation_Tick);
            // 
            // timerWallCornersAutodetect
            // 
            this.timerWallCornersAutodetect.Tick += new System.EventHandler(this.timerWallCornersAutodetect_Tick);
            // 
            // timerAutosave
            // 
            this.timerAutosave.Tick += new System.EventHandler(this.timerAutosave_Tick);
            // 
            // backgroundWorkersSendCalibData
            // 
            this.backgroundWorkersSendCalibData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkersSendCalibData_DoWork);
            // 
            // backgroundWorkerReceiveCalibrationData
            // 
            this.backgroundWorkerReceiveCalibrationData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerReceiveCalibrationData_DoWork);
            // 
            // backgroundWorkerSavecalibrationData
            // 
            this.backgroundWorkerSavecalibrationData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSavecalibrationData_DoWork);
            // 
            // timerClickCameraButton
            // 
            this.timerClickCameraButton.Tick += new System.EventHandler(this.timerClickCameraButton_Tick);
            // 
            // NewCalibrationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 554);
            this.Controls.Add(this.panelProjectorParameters);
            this.Controls.Add(this.panelCornerDetection);
            this.Controls.Add(this.textBoxSystemMessage);
            this.Controls.Add(this.buttonNextFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAssistedCalibration);
            this.Controls.Add(this.buttonAutoCalibration);
            this.Controls.Add(this.buttonProjectors);
            this.Controls.Add(this.buttonCamera);
            this.Controls.Add(this.labelManager);
            this.Controls.Add(this.labelSmartVRWall);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelComputation);
            this.Controls.Add(this.panelImageRecording);
            this.Controls.Add(this.panelCamera);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCalibrationWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "belteTro Smart VR-Wall Service Menu";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewCalibrationWindow_Closed);
            this.panelProjectedScreenArea.ResumeLayout(false);
            this.panelProjectorParameters.ResumeLayout(false);
            this.panelProjectorParameters.PerformLayout();
            this.groupBoxProjectorInformation.ResumeLayout(false);
            this.groupProjectedScreenArea.ResumeLayout(false);
            this.groupCurrentProjector.ResumeLayout(false);
            this.panelImageRecording.ResumeLayout(false);
            this.panelImageRecording.PerformLayout();
            this.groupBoxManualCapture.ResumeLayout(false);
            this.groupBoxAutomaticCapture.ResumeLayout(false);
            this.groupBoxAutomaticCapture.PerformLayout();
            this.panelCornerDetection.ResumeLayout(false);
            this.panelCornerDetection.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panelPictureBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWallCorners)).EndInit();
            this.groupBoxwallCorners.ResumeLayout(false);
            this.groupBoxwallCorners.PerformLayout();
            this.panelComputation.ResumeLayout(false);
            this.panelComputation.PerformLayout();
            this.groupBoxApplycalib.ResumeLayout(false);
            this.groupBoxApplycalib.PerformLayout();
            this.groupBoxComputeCalibration.ResumeLayout(false);
            this.panelCamera.ResumeLayout(false);
            this.panelCamera.PerformLayout();
            this.groupBoxQuality.ResumeLayout(false);
            this.groupBoxCaptureMode.ResumeLayout(false);
            this.groupBoxCameraTest.ResumeLayout(false);
            this.groupBoxCameraSpecification.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelCameraParameters;
        private System.Windows.Forms.GroupBox groupBoxCameraSpecification;
        private System.Windows.Forms.Panel panelProjectorParameters;
        private System.Windows.Forms.Panel panelCamera;
        private System.Windows.Forms.Label labelProjectorParameters;
        private System.Windows.Forms.Panel panelProjectedScreenArea;
        private System.Windows.Forms.GroupBox groupCurrentProjector;
        private System.Windows.Forms.GroupBox groupProjectedScreenArea;
        private System.Windows.Forms.Button buttonCurrentProjector;
        private System.Windows.Forms.Button buttonCurrentProjectorDec;
        private System.Windows.Forms.Button buttonCurrentProjectorInc;
        private System.Windows.Forms.Button buttonShowAllProjectors;
        private System.Windows.Forms.Label labelManager;
        private System.Windows.Forms.Label labelSmartVRWall;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.RichTextBox richTextBoxComment;
        private System.Windows.Forms.TextBox textBoxProjectorCount;
        private System.Windows.Forms.Button buttonCamera;
        private System.Windows.Forms.Button buttonCamera_0;
        private System.Windows.Forms.Button buttonCamera_1;
        private System.Windows.Forms.Button buttonCamera_2;
        private System.Windows.Forms.Button buttonCamera_3;
        private System.Windows.Forms.Button buttonCamera_4;
        private System.Windows.Forms.Button buttonCamera_5;
        private System.Windows.Forms.Button buttonCamera_6;
        private System.Windows.Forms.Button buttonCamera_7;
        private System.Windows.Forms.Button buttonCamera_8;
        private System.Windows.Forms.Button buttonCamera_9;
        private System.Windows.Forms.Button buttonCamera_10;
        private System.Windows.Forms.Button buttonCamera_11;
        private System.Windows.Forms.Button buttonCamera_12;
        private System.Windows.Forms.Button buttonCamera_13;
        private System.Windows.Forms.Button buttonCamera_14;
        private System.Windows.Forms.Button buttonCamera_15;
        private System.Windows.Forms.GroupBox groupBoxCaptureMode;
        private System.Windows.Forms.Button buttonCameraResolutionSmall;
        private System.Windows.Forms.Button buttonCameraResolutionMedium;
        private System.Windows.Forms.Button buttonCameraResolutionLarge;
        private System.Windows.Forms.RichTextBox textBoxImageResolution;
        private System.Windows.Forms.Button buttonAutoCalibration;
        private System.Windows.Forms.Button buttonAssistedCalibration;
        private System.Windows.Forms.GroupBox groupBoxCameraTest;
        private System.Windows.Forms.Button buttonTestLiveView;
        private System.Windows.Forms.Button buttonTestAperture;
        private System.Windows.Forms.Button buttonTestFocus;
        private System.Windows.Forms.GroupBox groupBoxQuality;
        private System.Windows.Forms.Button buttonCameraQualityBasic;
        private System.Windows.Forms.Button buttonCameraQualityNormal;
        private System.Windows.Forms.Button buttonCameraQualityFine;
        private System.Windows.Forms.Panel panelImageRecording;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNextFinish;
        private System.Windows.Forms.GroupBox groupBoxAutomaticCapture;
        private System.Windows.Forms.Button buttonStartAutomaticRecording;
        private System.Windows.Forms.Button buttonStartRecordingAssistant;
        private System.Windows.Forms.CheckBox checkBoxColorCalibration;
        private System.Windows.Forms.CheckBox checkBoxGeometryCalibration;
        private System.Windows.Forms.GroupBox groupBoxManualCapture;
        private System.Windows.Forms.Button buttonStartManualRecordig;
        private System.Windows.Forms.Button buttonResetPatterns;
        private System.Windows.Forms.Button buttonNextPattern;
        private System.Windows.Forms.Button buttonPreviousPattern;
        private System.Windows.Forms.Button buttonRemoveManualPhoto;
        private System.Windows.Forms.Button buttonAddManualPhoto;
        private System.Windows.Forms.ListBox listBoxManualPhotos;
        private System.Windows.Forms.Label labelImageRecording;
        private System.Windows.Forms.Panel panelCornerDetection;
        private System.Windows.Forms.ProgressBar progressBarWallCornerDetectionStatus;
        private System.Windows.Forms.GroupBox groupBoxwallCorners;
        private System.Windows.Forms.Button buttonShowFullImageCorner;
        private System.Windows.Forms.TextBox textBoxaswpectratio;
        private System.Windows.Forms.Button buttonRemoveCorner;
        private System.Windows.Forms.Button buttonClearCorner;
        private System.Windows.Forms.ListBox listBoxWallCorners;
        private System.Windows.Forms.Label labelCornerCoordinates;
        private System.Windows.Forms.Label labelCornerDetection;
        private System.Windows.Forms.Panel panelPictureBox;
        private System.Windows.Forms.PictureBox pictureBoxWallCorners;
        private System.Windows.Forms.Button buttonStartFindWallCorners;
        private System.Windows.Forms.Panel panelComputation;
        private System.Windows.Forms.GroupBox groupBoxComputeCalibration;
        private System.Windows.Forms.Button buttonProgressbarRed;
        private System.Windows.Forms.ProgressBar progressBarcalibrationcomputation;
        private System.Windows.Forms.Button buttonstartcomputation;
        private System.Windows.Forms.GroupBox groupBoxApplycalib;
        private System.Windows.Forms.TextBox textBoxnamecalib;
        private System.Windows.Forms.Button buttonSaveNewCalibration;
        private System.Windows.Forms.TextBox textBoxSystemMessage;
        private System.Windows.Forms.Label labelComputationOfCalibration;
        private System.Windows.Forms.GroupBox groupBoxProjectorInformation;
        private System.Windows.Forms.RichTextBox richTextBoxProjectorInformation;
        private System.Windows.Forms.Timer timerRefreshWallCorners;
        private System.Windows.Forms.Timer timerAutostartCalibrationComputation;
        private System.Windows.Forms.Timer timerWallCornersAutodetect;
        private System.Windows.Forms.Timer timerAutosave;
        private System.ComponentModel.BackgroundWorker backgroundWorkersSendCalibData;
        private System.ComponentModel.BackgroundWorker backgroundWorkerReceiveCalibrationData;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSavecalibrationData;
        private System.Windows.Forms.Timer timerClickCameraButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonProjectors;
        private System.Windows.Forms.Button buttonMeasureColor;

        /// <summary>
        /// Verhindert das Verschieben des Fensters über die Titelleiste
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MOVE_BY_CAPTION = 0xF012;
            if (m.Msg == WM_SYSCOMMAND && m.WParam == (IntPtr)SC_MOVE_BY_CAPTION)
                return;
            base.WndProc(ref m);
        }

        /// <summary>
        /// Erfängt das Schließen des Setup-Fensters
        /// </summary>
        private void NewCalibrationWindow_Closed(object sender, FormClosedEventArgs e)
        {
            aconf.netCommands.disConnect(ConnectionType.TCP_CONNECTION);
            // temporäre Photoverzeichnisse löschen
            try
            {
                if (System.IO.Directory.Exists(photodir))
                    System.IO.Directory.Delete(photodir, true);
            }
            catch (Exception) { }
        }

        private void timerClickCameraButton_Tick(object sender, EventArgs e)
        {
            this.timerClickCameraButton.Stop();
            updateMainButtons(1, 0, 0, 0, 0, -1, 0);
            updateMainPanels(1, 0, 0, 0, 0);
        }

        private void updateMainButtons(int stateCamera, int stateProjector, int stateAutocalib, int stateAssistant, int stateBack, int stateCancel, int stateNextFinish)
        {
            Module1.updateButton(buttonCamera, stateCamera);
            Module1.updateButton(buttonProjectors, stateProjector);
            Module1.updateButton(buttonAutoCalibration, stateAutocalib);
            Module1.updateButton(buttonAssistedCalibration, stateAssistant);
            Module1.updateButton(buttonBack, stateBack);
            Module1.updateButton(buttonCancel, stateCancel);
            Module1.updateButton(buttonNextFinish, stateNextFinish);
        }

        private void updateMainPanels(int stateCamera, int stateProjector, int stateImageRecording, int stateCornerDetection, int stateComputation)
        {
            panelCamera.Visible = false;
            panelProjectorParameters.Visible = false;
            panelImageRecording.Visible = false;
            panelCornerDetection.Visible = false;
            panelComputation.Visible = false;
            if (stateCamera != 0)
                panelCamera.Visible = true;
            if (stateProjector != 0)
                panelProjectorParameters.Visible = true;
            if (stateImageRecording != 0)
                panelImageRecording.Visible = true;
            if (stateCornerDetection != 0)
                panelCornerDetection.Visible = true;
            if (stateComputation != 0)
                panelComputation.Visible = true;
        }

        private void buttonCamera_Click(object sender, EventArgs e)
        {
            if (!panelCamera.Visible)
            {
                updateMainButtons(1, 0, 0, 0, 1, -1, 0);
                updateMainPanels(1, 0, 0, 0, 0);
            }
        }

        private void buttonProjectors_Click(object sender, EventArgs e)
        {
            if (!panelProjectorParameters.Visible)
            {
                updateMainButtons(0, 1, 0, 0, 0, -1, 0);
                updateMainPanels(0, 1, 0, 0, 0);
            }
        }

        private void buttonAssistedCalibration_Click(object sender, EventArgs e)
        {
            this.photoCaptureMode = 0;
            updateMainButtons(-1, -1, -1, 1, 0, 0, -1);
            updateMainPanels(0, 0, 1, 0, 0);
        }

        private void buttonAutoCalibration_Click(object sender, EventArgs e)
        {
            this.photoCaptureMode = 2;
            buttonAddManualPhoto.Enabled = false;
            buttonStartRecordingAssistant.Enabled = false;
            buttonStartAutomaticRecording.Enabled = false;
            buttonStartAutomaticRecording.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonStartAutomaticRecording.BackColor = Color.MediumSeaGreen;
            updateMainButtons(-1, -1, 1, -1, 0, 0, -1);
            updateMainPanels(0, 0, 1, 0, 0);
            buttonStartAutomaticRecording.FlatStyle = System.Windows.Forms.FlatStyle.System;
            buttonStartAutomaticRecording.BackColor = System.Drawing.SystemColors.Control;
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            updateMainButtons(1, 0, 0, 0, 0, 0, -1);
            updateMainPanels(1, 0, 0, 0, 0);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (panelImageRecording.Visible || panelCornerDetection.Visible || panelComputation.Visible) 
            {
                if ((this.photoCaptureMode == 0 && DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Cancel the calibration process?", "Cancel", MessageBoxButtons.YesNo)) || this.photoCaptureMode>0)
                {
                    cancelFired = true;
                    this.Close();
                }
            }
            else
            {
                updateMainButtons(1, 0, 0, 0, 0, 0, -1);
                updateMainPanels(1, 0, 0, 0, 0);
            }
        }

        private void panelCameraVisibilityChanged(object sender, EventArgs e)
        {
            if (panelCamera.Visible)
            {
                cameraPanelWasVisible = true;
                initCameraGUI();
                textBoxSystemMessage.Text = "Please set up the camera and take a test picture.";
            }
            else
            {
                if (cameraPanelWasVisible)
                {
                    saveCameraSettings();
                    cameraPanelWasVisible = false;
                }
            }
        }
        
        private unsafe void updateCameraPanel(uint idxCamera)
        {
            if ((idxCamera >= 16u) || (idxCamera > Module1.getCameraCount(nikonCamSpec)))
                return;

            for (uint i = 0u; i < Module1.getCameraCount(nikonCamSpec); i++)
            {
                if (i == idxCamera)
                {
                    camerabuttons[i].BackColor = Color.MediumSeaGreen;
                    camerabuttons[i].FlatStyle = FlatStyle.Flat;

                    currentResolution = Module1.getCameraResolution(nikonCamSpec,
                        Module1.getCameraModel(nikonCamSpec, (int)idxCamera), selectedCaptureMode);
                }
                else
                {
                    camerabuttons[i].BackColor = System.Drawing.SystemColors.Control;
                    camerabuttons[i].FlatStyle = FlatStyle.System;
                }

                textBoxImageResolution.Text = String.Format("Resulting image size:\n{0} x {1} pixel",
                    (Int64)currentResolution[0], (Int64)currentResolution[1]);
                textBoxImageResolution.SelectAll();
                textBoxImageResolution.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            }

            switch (selectedCaptureMode)
            {
                case 0:
                    Module1.updateButton(buttonCameraResolutionLarge, 2);
                    Module1.updateButton(buttonCameraResolutionMedium, 0);
                    Module1.updateButton(buttonCameraResolutionSmall, 0);
                    break;

                case 1:
                    Module1.updateButton(buttonCameraResolutionLarge, 0);
                    Module1.updateButton(buttonCameraResolutionMedium, 2);
                    Module1.updateButton(buttonCameraResolutionSmall, 0);
                    break;

                case 2:
                    Module1.updateButton(buttonCameraResolutionLarge, 0);
                    Module1.updateButton(buttonCameraResolutionMedium, 0);
                    Module1.updateButton(buttonCameraResolutionSmall, 2);
                    break;
            }

            switch (selectedQualityMode)
            {
                case 0:
                    Module1.updateButton(buttonCameraQualityFine, 2);
                    Module1.updateButton(buttonCameraQualityNormal, 0);
                    Module1.updateButton(buttonCameraQualityBasic, 0);
                    break;

                case 1:
                    Module1.updateButton(buttonCameraQualityFine, 0);
                    Module1.updateButton(buttonCameraQualityNormal, 2);
                    Module1.updateButton(buttonCameraQualityBasic, 0);
                    break;

                case 2:
                    Module1.updateButton(buttonCameraQualityFine, 0);
                    Module1.updateButton(buttonCameraQualityNormal, 0);
                    Module1.updateButton(buttonCameraQualityBasic, 2);
                    break;
            }

            textBoxImageResolution.Text = String.Format("Resulting image size:\n{0} x {1} pixel",
                    (Int64)currentResolution[0], (Int64)currentResolution[1]);
            textBoxImageResolution.SelectAll();
            textBoxImageResolution.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
        }

        private unsafe void initCameraGUI()
        {
            if ((Module1.getCameraCount(nikonCamSpec) > 0) && (Module1.getCameraCount(nikonCamSpec) <= 16))
            {
                camerabuttons = new Button[16];
                camerabuttons[0] = buttonCamera_0;
                camerabuttons[1] = buttonCamera_1;
                camerabuttons[2] = buttonCamera_2;
                camerabuttons[3] = buttonCamera_3;
                camerabuttons[4] = buttonCamera_4;
                camerabuttons[5] = buttonCamera_5;
                camerabuttons[6] = buttonCamera_6;
                camerabuttons[7] = buttonCamera_7;
                camerabuttons[8] = buttonCamera_8;
                camerabuttons[9] = buttonCamera_9;
                camerabuttons[10] = buttonCamera_10;
                camerabuttons[11] = buttonCamera_11;
                camerabuttons[12] = buttonCamera_12;
                camerabuttons[13] = buttonCamera_13;
                camerabuttons[14] = buttonCamera_14;
                camerabuttons[15] = buttonCamera_15;

                string modelName = null;
                selectedCameraIDX = -1;
                for (int i = 0; i < 16; i++)
                {
                    modelName = Module1.getCameraModel(nikonCamSpec, i);
                    if (modelName.Length > 0)
                    {
                        bool isSelected = modelName.Equals(aconf.CamModel);
                        camerabuttons[i].Text = modelName;
                        camerabuttons[i].Enabled = true;
                        camerabuttons[i].Visible = true;
                        if (isSelected)
                        {
                            camerabuttons[i].BackColor = Color.MediumSeaGreen;
                            camerabuttons[i].FlatStyle = FlatStyle.Flat;
                            selectedCameraIDX = i;
                        }
                        else
                        {
                            camerabuttons[i].BackColor = System.Drawing.SystemColors.Control;
                            camerabuttons[i].FlatStyle = FlatStyle.System;
                        }
                    }
                    else
                    {
                        camerabuttons[i].Text = "N/A";
                        camerabuttons[i].Enabled = false;
                        camerabuttons[i].Visible = true;
                    }
                }
                
                currentResolution = aconf.CamResolution;
                selectedCaptureMode = aconf.CamCaptureMode;
                selectedQualityMode = aconf.CamQualityMode;
                updateCameraPanel((UInt32)selectedCameraIDX);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Configuration error!\n\nInvalid camera configuration!", "Configuration Error (Number of cameras)");
                this.Close();
            }
        }

        private unsafe void buttonCamera_i_Click(object sender, EventArgs e)
        {
            Button currentButton = (Button)sender;
            selectedCameraIDX = Module1.getCameraIndex(nikonCamSpec, currentButton.Text);
            currentResolution = Module1.getCameraResolution(nikonCamSpec, currentButton.Text, selectedCaptureMode);
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraResolutionLarge_Click(object sender, EventArgs e)
        {
            selectedCaptureMode = 0;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraResolutionMedium_Click(object sender, EventArgs e)
        {
            selectedCaptureMode = 1;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraResolutionSmall_Click(object sender, EventArgs e)
        {
            selectedCaptureMode = 2;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraQualityFine_Click(object sender, EventArgs e)
        {
            selectedQualityMode = 0;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraQualityNormal_Click(object sender, EventArgs e)
        {
            selectedQualityMode = 1;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void buttonCameraQualityBasic_Click(object sender, EventArgs e)
        {
            selectedQualityMode = 2;
            updateCameraPanel((UInt32)selectedCameraIDX);
        }

        private void updateProjectorPanel(int currentProjector)
        {
            richTextBoxProjectorInformation.Clear();
            richTextBoxProjectorInformation.SelectionFont = new Font("Microsoft Sans Serif", 11, FontStyle.Regular);
            richTextBoxProjectorInformation.AppendText(String.Format("Projector {0}: Basic settings\n\n", currentProjector + 1));
            richTextBoxProjectorInformation.SelectionFont = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular);
            richTextBoxProjectorInformation.AppendText(String.Format("   Resolution: \t {0} x {1} Pixel\n",
                        aconf.projectors[currentProjector].get_Resolution(0), aconf.projectors[currentProjector].get_Resolution(1)));
            
            switch (aconf.projectors[currentProjector].get_Orientation())
            {
                case 0: // normal
                    richTextBoxProjectorInformation.AppendText(String.Format("   Orientation:\t Normal\n"));
                    break;

                case 1: // ceiling
                    richTextBoxProjectorInformation.AppendText(String.Format("   Orientation:\t Ceiling\n"));
                    break;

                case 2: // rear
                    richTextBoxProjectorInformation.AppendText(String.Format("   Orientation:\t Rear\n"));
                    break;

                case 3: // ceiling + rear
                    richTextBoxProjectorInformation.AppendText(String.Format("   Orientation:\t Ceiling + Rear\n"));
                    break;
            }
            richTextBoxProjectorInformation.AppendText(String.Format("\n   IP address:\t {0}\n\n",
                        aconf.projectorIPs[currentProjector]));

            if (aconf.has_ARM > 0)
            {
                richTextBoxProjectorInformation.AppendText(String.Format("   AVR ID:\t {0}\n",
                        aconf.projectors[currentProjector].get_ID()));
                richTextBoxProjectorInformation.AppendText(String.Format("   Measurements\n", new Object[0 ]));
                richTextBoxProjectorInformation.AppendText(String.Format("       \tRed:\t {0}\n",
                        aconf.projectors[currentProjector].get_Red()));
                richTextBoxProjectorInformation.AppendText(String.Format("       \tGreen:\t {0}\n",
                        aconf.projectors[currentProjector].get_Green()));
                richTextBoxProjectorInformation.AppendText(String.Format("       \tBlue:\t {0}\n",
                        aconf.projectors[currentProjector].get_Blue()));
                richTextBoxProjectorInformation.AppendText(String.Format("       \tWhite:\t {0}\n",
                        aconf.projectors[currentProjector].get_White()));
            }

            buttonCurrentProjector.Text = String.Format("{0}", currentProjector + 1);

            if (showallpressed)
            {
                buttonShowAllProjectors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                buttonShowAllProjectors.BackColor = System.Drawing.SystemColors.ControlDark;

            }
            else
            {
                buttonShowAllProjectors.FlatStyle = System.Windows.Forms.FlatStyle.System;
                buttonShowAllProjectors.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        private void buttonCurrentProjectorInc_Click(object sender, EventArgs e)
        {
            if (currentProjector < aconf.numProjs - 1)
                currentProjector++;
            else
                currentProjector = 0;

            showallpressed = false;
            aconf.setSingleProjectorPatternNet((int)currentProjector, 2, 0, NikonCSWrapper.PatternColors.Gray128);

            updateProjectorPanel((int)currentProjector);
        }

        private void buttonCurrentProjectorDec_Click(object sender, EventArgs e)
        {
            if (currentProjector > 0)
                currentProjector--;
            else
                currentProjector = aconf.numProjs - 1;

            showallpressed = false;
            aconf.setSingleProjectorPatternNet((int)currentProjector, 2, 0, NikonCSWrapper.PatternColors.Gray128);

            updateProjectorPanel((int)currentProjector);
        }

        private void buttonShowAllProjectors_Click(object sender, EventArgs e)
        {
            showallpressed = !showallpressed;
            updateProjectorPanel((int)currentProjector);
            if (showallpressed)
                aconf.showAllCalibrationPatternsNet();
            else
                aconf.setSingleProjectorPatternNet((int)currentProjector, 2, 0, NikonCSWrapper.PatternColors.Gray128);
        }                       

        private void repeatButtonOffsetLeftInc_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 0, 1);
        }

        private void repeatButtonExtLeftDec_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 0, -1);
        }

        private void repeatButtonOffsetTopInc_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 1, 1);
        }

        private void repeatButtonOffsetTopDec_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 1, -1);
        }

        private void repeatButtonOffsetRightInc_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 2, 1);
        }

        private void repeatButtonOffsetRightDec_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 2, -1);
        }

        private void repeatButtonOffsetButtomDec_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 3, -1);
        }

        private void repeatButtonOffsetButtomInc_Click(object sender, EventArgs e)
        {
            showallpressed = false;
            updateProjectorPanel((int)currentProjector);
            aconf.setOffsetNet(currentProjector, 3, 1);
        }

        private void buttonMeasureColor_Click(object sender, EventArgs e)
        {
            
        }

        private void panelImageRecordingVisibilityChanged(object sender, EventArgs e)
        {
            if (panelImageRecording.Visible)
            {
                buttonNextFinish.Text = "Next step";
                if (listBoxManualPhotos.Items.Count > 0)
                    buttonRemoveManualPhoto.Enabled = true;
                if ((ManualCaptureModeSelected && listBoxManualPhotos.Items.Count != aconf.numProjs * 2 + 2) || (!ManualCaptureModeSelected && !AllPhotosAreCaptured))
                    buttonNextFinish.Enabled = false;
                else
                    buttonNextFinish.Enabled = true;

                aconf.netCommands.switchToCalibHelperDIRECTMode();
                aconf.setScreenColor(NikonCSWrapper.PatternColors.Black);
                patterncnt = UInt32.MaxValue;
                if (photoCaptureMode == 0)
                    textBoxSystemMessage.Text = String.Format("Start the automatic recording sequence or add {0} images manually.", (aconf.numProjs * 2 + 2).ToString());
                else
                {
                    textBoxSystemMessage.Text = String.Format("System is starting the automatic recording sequence of {0} images.", (aconf.numProjs * 2 + 2).ToString());
                    buttonStartRecordingAssistant_Click(sender, e);
                }
            }
            else
            {
                aconf.netCommands.switchToCalibratedViewMode();
            }
        }

        private void buttonStartAutomaticRecording_Click(object sender, EventArgs e)
        {
            Module1.updateButton(buttonStartAutomaticRecording, 1);
            if (photoCaptureMode == 0)
                photoCaptureMode = 1;
            buttonStartRecordingAssistant_Click(sender, e);
            Module1.updateButton(buttonStartAutomaticRecording, 0);
        }

        private void buttonStartRecordingAssistant_Click(object sender, EventArgs e)
        {
            if (photoCaptureMode > 0)
                Module1.updateButton(buttonStartRecordingAssistant, 2);
            groupBoxAutomaticCapture.Enabled = true;
            groupBoxManualCapture.Enabled = false;
            buttonStartManualRecordig.Enabled = false;
            patterncnt = UInt32.MaxValue;
            aconf.setScreenColor(NikonCSWrapper.PatternColors.Black);
            if (photoCaptureMode == 0 || photoCaptureMode==1)
            System.Windows.Forms.MessageBox.Show("Instructions:\n" +
                "   1. Make sure that the camera captures the entire screen.\n" +
                "   2. Connect the camera to the USB port of the tablet PC.\n" +
                "   3. Switch on the camera.\n" +
                "   4. Set the autofocus switch to [M/A] position.\n\n" +
                "Please note: Initializing the camera can take up to one minute.", "Instructuions");

            bool canceledByUser = false;
            bool cameraError = false;
            try
            {
                using (FotoCaptureWindow cw = new FotoCaptureWindow(aconf, photodir, photoCaptureMode))
                {
                    try
                    {
                        cw.ShowDialog();
                    }
                    finally
                    {
                        cameraError = cw.cameraError;
                        canceledByUser = cw.canceledByUser;
                    }
                }
            }
            catch (Exception) { cameraError = true; }
            if (!cameraError)
            {
                if (!canceledByUser)
                {
                    string[] jpgphotos = System.IO.Directory.GetFiles(photodir);
                    for (int i = 0; i < jpgphotos.Length; i++)
                    {
                        for (int j = 0; j < (aconf.numProjs * 2 + 1); j++)
                        {
                            string pfad = string.Format("{0}.jpg", ((uint)j).ToString("D8"));
                            if (jpgphotos[i].ToLower().Contains(pfad))
                                images[j] = jpgphotos[i];
                        }
                        if (jpgphotos[i].ToLower().Contains(string.Format("{0}.jpg", ((uint)(aconf.numProjs * 2 + 1)).ToString("D8"))))
                                images[aconf.numProjs * 2 + 1] = jpgphotos[i];
                    }
                    if (jpgphotos.Length != (aconf.numProjs * 2 + 2))
                    {
                        buttonNextFinish.Enabled = false;
                        textBoxSystemMessage.Text = string.Format("The recording sequence is not yet complete - {0} more photos to record.", (aconf.numProjs * 2 + 2).ToString());
                    }
                    else
                    {
                        buttonNextFinish.Enabled = true;
                        textBoxSystemMessage.Text = string.Format("All required photos have been taken. Proceed to the next step.", (aconf.numProjs * 2 + 2).ToString());
                        this.AllPhotosAreCaptured = true;
                        updateMainPanels(0, 0, 0, 1, 0);
                    }
                }
                else
                {
                    buttonNextFinish.Enabled = false;
                    textBoxSystemMessage.Text = string.Format("The recording sequence is not yet complete - {0} more photos to record.", (aconf.numProjs * 2 + 2).ToString());

                }
            }
            else
            {
                textBoxSystemMessage.Text = "The automatic recording sequence has failed. Please check the camera.";
                System.Windows.Forms.MessageBox.Show("Camera error.\n\nPlease check the connection to the camera.\n\nPlease check the charge status of the battery.\n\nTry to perform the automatic calibration again.");
            }
            Module1.updateButton(buttonStartRecordingAssistant, 0);
        }


        private void buttonStartManualRecording_Click(object sender, EventArgs e)
        {
            Module1.updateButton(buttonStartManualRecordig, 2);
            buttonStartManualRecordig.Enabled = false;
            ManualCaptureModeSelected = true;
            groupBoxAutomaticCapture.Enabled = false;
            groupBoxManualCapture.Enabled = true;
            buttonAddManualPhoto.Enabled = true;
            buttonResetPatterns.Enabled = true;
            buttonPreviousPattern.Enabled = false;
            buttonNextPattern.Enabled = true;
            patterncnt = UInt32.MaxValue;
            aconf.setScreenColor(NikonCSWrapper.PatternColors.Black);
        }

        private void listBoxManualPhotosIndexChanged(object sender, EventArgs e)
        {
            if (-1 == listBoxManualPhotos.SelectedIndex)
                buttonRemoveManualPhoto.Enabled = false;
            else
                buttonRemoveManualPhoto.Enabled = true;
        }

        private void buttonPreviousPattern_Click(object sender, EventArgs e)
        {
            if (patterncnt > 0 && patterncnt != UInt32.MaxValue)
            {
                patterncnt--;
                aconf.setSingleProjectorPatternNet((int)(patterncnt / 2), patterncnt % 2 + 1, 0, PatternColors.Gray128);
                buttonNextPattern.Enabled = true;
                if (0 == patterncnt)
                    buttonPreviousPattern.Enabled = false;
            }
        }

        private void buttonNextPattern_Click(object sender, EventArgs e)
        {
            if (patterncnt == UInt32.MaxValue || patterncnt < aconf.numProjs * 2 - 1)
            {
                ++patterncnt;
                aconf.setSingleProjectorPatternNet((int)(patterncnt / 2), patterncnt % 2 + 1, 0, PatternColors.Gray128);
            }
            else if (patterncnt == (aconf.numProjs * 2 - 1))
            {
                for (uint i = 0; i < aconf.numProjs; i++)
                {
                    aconf.setSingleProjectorPatternNet((int)i, 3, 0, PatternColors.Gray128);
                }
                ++patterncnt;
                buttonNextPattern.Enabled = false;
            }
            buttonPreviousPattern.Enabled = true;
        }

        private void buttonResetPatterns_Click(object sender, EventArgs e)
        {
            listBoxManualPhotos.Items.Clear();
            buttonRemoveManualPhoto.Enabled = false;
            patterncnt = UInt32.MaxValue;
            buttonPreviousPattern.Enabled = false;
            buttonNextPattern.Enabled = true;
            aconf.setScreenColor(NikonCSWrapper.PatternColors.Black);
        }

        private void buttonAddManualPhoto_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Images (*.jpg) | *.JPG";
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                int j;
                int freeListBoxSpaces = (int)aconf.numProjs * 2 + 2 - listBoxManualPhotos.Items.Count;
                int lastIndex = 0;
                if (openFileDialog.FileNames.Length < freeListBoxSpaces)
                    lastIndex = openFileDialog.FileNames.Length;
                else
                    lastIndex = freeListBoxSpaces;
                for (j = 0; j < lastIndex; ++j)
                {
                    listBoxManualPhotos.Items.Add(openFileDialog.FileNames[j]);
                }
                images = null;
                images = new string[listBoxManualPhotos.Items.Count];
                listBoxManualPhotos.Items.CopyTo(images, 0);
                if (listBoxManualPhotos.Items.Count != (aconf.numProjs * 2 + 2))
                {
                    buttonNextFinish.Enabled = false;
                    textBoxSystemMessage.Text = string.Format("Please complete data set by adding {0} more photos!", (aconf.numProjs * 2 + 2 - listBoxManualPhotos.Items.Count).ToString());
                }
                else
                {
                    textBoxSystemMessage.Text = string.Format("The data set is complete. Please make next step.");
                    buttonNextFinish.Enabled = true;
                    buttonAddManualPhoto.Enabled = false;
                    buttonPreviousPattern.Enabled = false;
                    buttonNextPattern.Enabled = false;
                }
                listBoxManualPhotos.SelectedIndex = listBoxManualPhotos.Items.Count - 1;
            }

        }

        private void buttonRemoveManualPhoto_Click(object sender, EventArgs e)
        {
            if (listBoxManualPhotos.SelectedIndex != -1)
            {
                listBoxManualPhotos.Items.RemoveAt(listBoxManualPhotos.SelectedIndex);
                images = null;
                images = new string[listBoxManualPhotos.Items.Count];
                listBoxManualPhotos.Items.CopyTo(images, 0);
                if (listBoxManualPhotos.Items.Count != (aconf.numProjs * 2 + 2))
                {
                    buttonNextFinish.Enabled = false;
                    buttonAddManualPhoto.Enabled = true;
                    buttonPreviousPattern.Enabled = true;
                    buttonNextPattern.Enabled = true;
                    textBoxSystemMessage.Text = string.Format("Please complete the data set by adding {0} more photos.", (aconf.numProjs * 2 + 2 - listBoxManualPhotos.Items.Count).ToString());

                }

            }
            if (listBoxManualPhotos.Items.Count == 0)
                buttonRemoveManualPhoto.Enabled = false;
        }

        private void panelCornerDetectionVisibilityChanged(object sender, EventArgs e)
        {
            string[] jpgphotos = null;
            int i;
            if (panelCornerDetection.Visible)
            {
                buttonNextFinish.Text = "Next Step";
                if (AllCornersAreDetected)
                {
                    buttonNextFinish.Enabled = true;
                    buttonWallCorner_Down.Enabled = true;
                    buttonWallCorner_Up.Enabled = true;
                    buttonWallCorner_Left.Enabled = true;
                    buttonWallCorner_Right.Enabled = true;
                    buttonShowFullImageCorner.Enabled = true;
                    buttonRemoveCorner.Enabled = true;
                    buttonClearCorner.Enabled = true;
                }
                else
                    buttonNextFinish.Enabled = false;

                aconf.netCommands.switchToCalibratedViewMode();
                if (ManualCaptureModeSelected) // choosing photos from disk for manual capture mode
                {
                    //clear directory before adding photos from directory
                    jpgphotos = System.IO.Directory.GetFiles(photodir);
                    for (i = 0; i < jpgphotos.Length; i++)
                    {
                        System.IO.File.Delete(jpgphotos[i]);
                    }

                    char[] splitChar = new char[1];
                    splitChar[0] = '.';
                    string targetPath, extension;
                    for (i = 0; i < images.Length; ++i)
                    {
                        string[] nameParts = images[i].Split(splitChar);
                        extension = nameParts[nameParts.Length - 1].ToUpper();
                        targetPath = string.Format("{0}\\{1}.{2}", photodir, ((uint)i).ToString("D8"), extension);
                        System.IO.File.Copy(images[i], targetPath, true);
                    }
                    if (listBoxManualPhotos.Items.Count > 0)
                        yellowWallPicture = images[listBoxManualPhotos.Items.Count - 1];

                }
                else // automatic mode
                {
                    jpgphotos = System.IO.Directory.GetFiles(photodir);
                    Array.Sort(jpgphotos);
                    if (jpgphotos.Length > 0)
                        yellowWallPicture = jpgphotos[jpgphotos.Length - 1];
                }

                if (null != yellowWallPicture)
                {
                    System.Drawing.Image image;
                    using (System.IO.Stream imageStream = System.IO.File.Open(yellowWallPicture, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(imageStream))
                        image = new System.Drawing.Bitmap(decoded);
                    pictureBoxWallCorners.Size = image.Size;
                    pictureBoxWallCorners.Image = image;
                    panelPictureBox.HorizontalScroll.Maximum = image.Size.Width;
                    panelPictureBox.VerticalScroll.Maximum = image.Size.Height;
                }

                if (AllPhotosAreCaptured)
                {
                    if (numValidWallCorners < 4)
                    {
                        textBoxSystemMessage.Text = String.Format("Please mark {0} additional corners.", 4 - numValidWallCorners);
                    }
                    else
                    {
                        textBoxSystemMessage.Text = "Please check the corners and continue if they are correct.";
                        AllCornersAreDetected = true;
                    }
                }
                if (AllCornersAreDetected)
                {
                    this.timerRefreshWallCorners.Start();
                }
                else
                {
                    Array.Clear(wallCorners, 0, 4);
                    numValidWallCorners = 0;
                    listBoxWallCorners.Items.Clear();
                    if (System.IO.File.Exists(yellowWallPicture))
                        this.timerWallCornersAutodetect.Start();
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Please take all calibration photos first!", "Incomplete calibration data");
                        updateMainPanels(0, 0, 1, 0, 0);
                    }
                }
            }
            else
            {
                if (numValidWallCorners == 4)
                {
                    AllCornersAreDetected = true;
                    double[] outerScreenBorders = new double[8];
                    if (numValidWallCorners == 4)
                    {
                        for (i = 0; i < 4; i++)
                        {
                            if (wallCorners[i].X < pictureBoxWallCorners.Image.Size.Width / 2 && (wallCorners[i].Y < pictureBoxWallCorners.Image.Size.Height / 2))
                            {
                                outerScreenBorders[0] = wallCorners[i].X;
                                outerScreenBorders[1] = wallCorners[i].Y;
                                continue;
                            }
                            if (wallCorners[i].X > pictureBoxWallCorners.Image.Size.Width / 2 && (wallCorners[i].Y < pictureBoxWallCorners.Image.Size.Height / 2))
                            {
                                outerScreenBorders[2] = wallCorners[i].X;
                                outerScreenBorders[3] = wallCorners[i].Y;
                                continue;
                            }
                            if (wallCorners[i].X < pictureBoxWallCorners.Image.Size.Width / 2 && (wallCorners[i].Y > pictureBoxWallCorners.Image.Size.Height / 2))
                            {
                                outerScreenBorders[6] = wallCorners[i].X;
                                outerScreenBorders[7] = wallCorners[i].Y;
                                continue;
                            }
                            if (wallCorners[i].X > pictureBoxWallCorners.Image.Size.Width / 2 && (wallCorners[i].Y > pictureBoxWallCorners.Image.Size.Height / 2))
                            {
                                outerScreenBorders[4] = wallCorners[i].X;
                                outerScreenBorders[5] = wallCorners[i].Y;
                            }
                        }
                        aconf.updateAlignmentBlock(outerScreenBorders);
                    }
                }
            }
        }
        
        private void timerWallCornersAutodetect_Tick(object sender, System.EventArgs e)
        {
            this.timerWallCornersAutodetect.Stop();
            if ((this.photoCaptureMode == 0 && DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Should the corners be searched for automatically?", "Automatic corner detection", MessageBoxButtons.YesNo)) || this.photoCaptureMode > 0)
                buttonStartFindWallCorners_Click(sender, e);
        }

        private void timerRefreshWallCorners_Tick(object sender, EventArgs e)
        {
            this.timerRefreshWallCorners.Stop();
            redrawWallCorners();
        }

        private void panelPictureBox_scroll(Object sender, ScrollEventArgs e)
        {
            redrawWallCorners();
        }

        private void pictureBoxWallCorners_Click(object sender, EventArgs e)
        {
            int mx, my;
            MouseEventArgs me = null;
            if (pictureBoxWallCorners.Image != null)
            {

                buttonWallCorner_Down.Enabled = true;
                buttonWallCorner_Up.Enabled = true;
                buttonWallCorner_Left.Enabled = true;
                buttonWallCorner_Right.Enabled = true;

                buttonShowFullImageCorner.Enabled = true;
                buttonRemoveCorner.Enabled = true;
                buttonClearCorner.Enabled = true;

                me = (MouseEventArgs)e;
                my = 0;
                if (showFullCornerImage)
                {
                    mx = me.Location.X*pictureBoxWallCorners.Image.Size.Width/pictureBoxWallCorners.Size.Width;
                    my = me.Location.Y * pictureBoxWallCorners.Image.Size.Height / pictureBoxWallCorners.Size.Height;
                }
                else
                {
                    mx = me.Location.X;
                    my = me.Location.Y;
                }

                if (listBoxWallCorners.Items.Count < 4)
                {
                    this.wallCorners[numValidWallCorners].X = mx;
                    this.wallCorners[numValidWallCorners].Y = my;
                    this.numValidWallCorners++;
                    refreshListboxWallCornersAndAspectBox();
                    redrawWallCorners();
                    this.listBoxWallCorners.SelectedIndex = this.numValidWallCorners - 1;
                }
                else
                {
                    int mindist = pictureBoxWallCorners.Image.Size.Width * pictureBoxWallCorners.Image.Size.Width +
                                  pictureBoxWallCorners.Image.Size.Height * pictureBoxWallCorners.Image.Size.Height;
                    int dist = 0, minidx = 0;
                    for (int i = 0; i < numValidWallCorners; i++)
                    {
                        System.Drawing.Point p = new Point();
                        p.X = wallCorners[i].X - mx;
                        p.Y = wallCorners[i].Y - my;
                        dist = p.X * p.X + p.Y * p.Y;
                        if (dist < mindist)
                        {
                            mindist = dist;
                            minidx = i;
                        }
                    }
                    this.wallCorners[minidx].X = mx;
                    this.wallCorners[minidx].Y = my;
                    refreshListboxWallCornersAndAspectBox();
                    this.listBoxWallCorners.SelectedIndex = minidx;
                    redrawWallCorners();
                }

                if (numValidWallCorners < 4)
                {
                    this.textBoxSystemMessage.Text = String.Format("Please mark {0} additional corners!!!", 4 - numValidWallCorners);
                }
                else
                {
                    this.textBoxSystemMessage.Text = "Please check the corners and continue if they are correct.";
                }
            }
        }

        private void buttonRemoveCorner_Click(object sender, EventArgs e)
        {
            int idx = this.listBoxWallCorners.SelectedIndex;

            if (-1 != idx)
            {
                for (int i = idx; i < this.listBoxWallCorners.Items.Count - 1; i++)
                {
                    this.wallCorners[i] = this.wallCorners[i + 1];
                }
                this.numValidWallCorners--;
                this.refreshListboxWallCornersAndAspectBox();
                this.buttonNextFinish.Enabled = false;
                this.textBoxSystemMessage.Text = "Start the automatic search for the corners or mark them in the image.";
                this.progressBarWallCornerDetectionStatus.Value = 0;
            }
        }

        private void buttonClearCorner_Click(object sender, EventArgs e)
        {
            Image image = null;
            Array.Clear(this.wallCorners, 0, 4);
            this.numValidWallCorners = 0;
            listBoxWallCorners.Items.Clear();
            if (yellowWallPicture.Length > 0)
            {
                using (System.IO.Stream imageStream = System.IO.File.Open(yellowWallPicture, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                using (Image decoded = System.Drawing.Image.FromStream(imageStream))
                    image = new Bitmap(decoded);
                pictureBoxWallCorners.Size = image.Size;
                pictureBoxWallCorners.Image = image;
            }
            textBoxaswpectratio.Text = "--";
            this.buttonNextFinish.Enabled = false;
            this.textBoxSystemMessage.Text = "Start the automatic search for the corners or mark them in the image.";
            progressBarWallCornerDetectionStatus.Value = 0;
            buttonWallCorner_Down.Enabled = false;
            buttonWallCorner_Up.Enabled = false;
            buttonWallCorner_Left.Enabled = false;
            buttonWallCorner_Right.Enabled = false;
            buttonRemoveCorner.Enabled = false;
            buttonClearCorner.Enabled = false;
        }

        private void buttonStartFindWallCorners_Click(object sender, EventArgs e)
        {
            Snakes.ImageHandling.SnakeInitializationByRegionGrowing snakein;
            System.Drawing.Bitmap colorBitmap = null;
            System.Drawing.Bitmap greyBitmap = null;

            if (pictureBoxWallCorners.Image != null)
            {

                Module1.updateButton(buttonStartFindWallCorners, 2);
                this.progressBarWallCornerDetectionStatus.Value = 0;
                this.progressBarWallCornerDetectionStatus.Increment(33);
                this.textBoxSystemMessage.Text = "Pre-processing of image data...";
                System.Windows.Forms.Application.DoEvents();
                colorBitmap = new System.Drawing.Bitmap(pictureBoxWallCorners.Image);
                greyBitmap = Module1.ConvertColorBitmapToGrayscaleBitmap(colorBitmap);
                colorBitmap.Dispose();

                this.progressBarWallCornerDetectionStatus.Increment(33);
                this.textBoxSystemMessage.Text = "Search for the contour of the image...";
                System.Windows.Forms.Application.DoEvents();
                snakein = new Snakes.ImageHandling.SnakeInitializationByRegionGrowing();
                snakein.AssignBitmap(greyBitmap, 1f);
                snakein.Tolerance = 120;
                snakein.AutoDeletePercentalLength = 100;
                snakein.AutoThinOut = false;

                snakein.PerformMorphologicalOperations = true;
                snakein.StartRegionGrowing(greyBitmap.Width / 2, greyBitmap.Height / 2);
                snakein.IdleEvent.WaitOne(-1, false);

                if (0 != snakein.c_outer.numpoints)
                {
                    this.progressBarWallCornerDetectionStatus.Increment(33);
                    this.textBoxSystemMessage.Text = "Finding the screen corners...";
                    System.Windows.Forms.Application.DoEvents();
                    double distcur = 0;
                    this.numValidWallCorners = 0;

                    snakein.c_outer.midpointX = snakein.c_outer.midpointX / snakein.c_outer.numpoints;
                    snakein.c_outer.midpointY = snakein.c_outer.midpointY / snakein.c_outer.numpoints;
                    double minLL, minLR, minRL, minRR;
                    minLL = minLR = minRL = minRR = 0.0;
                    double cutoffWidth, cutoffHeight;
                    cutoffHeight = pictureBoxWallCorners.Image.Height / 2.0;
                    cutoffWidth = pictureBoxWallCorners.Image.Width / 2.0;

                    int[] idxArr = new int[4];
                    for (int i = 0; i < snakein.c_outer.numpoints; i++)
                    {
                        // Calculate distance from Midpoint
                        distcur = Module1.sqrt(Module1.pow(snakein.c_outer.points[i].X - snakein.c_outer.midpointX, 2.0) + Module1.pow(snakein.c_outer.points[i].Y - snakein.c_outer.midpointY, 2.0));

                        if (snakein.c_outer.points[i].X < cutoffWidth && snakein.c_outer.points[i].Y < cutoffHeight)
                        // upper left corner
                        {
                            if (distcur > minLL)
                            { 
                                idxArr[0] = i;
                                minLL = distcur;
                            }
                            continue;

                        }
                        if (snakein.c_outer.points[i].X > cutoffWidth  && snakein.c_outer.points[i].Y <  cutoffHeight)
                        // upper right corner
                        {
                            if (distcur > minRL)
                            {
                                idxArr[1] = i;
                                minRL = distcur;
                            }
                            continue;

                        }
                        if (snakein.c_outer.points[i].X < cutoffWidth && snakein.c_outer.points[i].Y > cutoffHeight)
                        // down left corner
                        {
                            if (distcur > minLR)
                            {
                                idxArr[2] =i;
                                minLR = distcur;
                            }
                            continue;

                        }
                        if (snakein.c_outer.points[i].X > cutoffWidth && snakein.c_outer.points[i].Y > cutoffHeight)
                        // down right corner
                        {
                            if (distcur  > minRR)
                            {
                                idxArr[3] = i;
                                minRR = distcur;
                            }

                        }

                    }
                    this.numValidWallCorners = 4;
                    Array.Resize(ref wallCorners, this.numValidWallCorners);
                    for (int i = 0; i < this.numValidWallCorners; ++i)
                    {
                        this.wallCorners[i] = snakein.c_outer.points[idxArr[i]];
                    }

                    this.progressBarWallCornerDetectionStatus.Increment(33);
                    if (this.numValidWallCorners < 4)
                        this.textBoxSystemMessage.Text = "The corners were not found. Please check the setup of the camera.";
                    else
                    {
                        this.textBoxSystemMessage.Text = "Please check the corners and continue if they are correct.";
                        this.buttonNextFinish.Enabled = true;
                        buttonWallCorner_Down.Enabled = true;
                        buttonWallCorner_Up.Enabled = true;
                        buttonWallCorner_Left.Enabled = true;
                        buttonWallCorner_Right.Enabled = true;
                        buttonShowFullImageCorner.Enabled = true;
                        buttonRemoveCorner.Enabled = true;
                        buttonClearCorner.Enabled = true;
                    }
                    this.redrawWallCorners();
                    this.refreshListboxWallCornersAndAspectBox();
                    buttonNextFinish.Enabled = true;
                    RefreshWallCornersImageBox();//Refresh image box
                }
                else
                {
                    this.textBoxSystemMessage.Text = "The corners were not found. Please check the setup of the camera.";
                    System.Windows.Forms.MessageBox.Show("The corners were not found.\n\nPlease check the calibration images.\n\nPlease re-check camera and wall setup.", "Error");
                    numValidWallCorners = 0;
                    Array.Clear(wallCorners, 0, 4);
                    refreshListboxWallCornersAndAspectBox();
                    progressBarWallCornerDetectionStatus.Value = 0;
                }
                
                snakein.Dispose();
                greyBitmap.Dispose();
            }

            Module1.updateButton(buttonStartFindWallCorners, 0);
        }

        private void redrawWallCorners()
        {
            int i, d;
            float penWidth;
            System.Drawing.Pen pen = null;
            System.Drawing.Graphics g = null;
            if (null != pictureBoxWallCorners)
            {

                pictureBoxWallCorners.Refresh();
                g = pictureBoxWallCorners.CreateGraphics();
                if (showFullCornerImage)
                {
                    d = 5;
                    penWidth = 1;
                }
                else
                {
                    d = 20;
                    penWidth = 3;
                }
                for (i = 0; i < this.numValidWallCorners; i++)
                {
                    if (i == listBoxWallCorners.SelectedIndex)
                    {
                        pen = new System.Drawing.Pen(Color.Blue, penWidth);
                    }
                    else
                    {
                        pen = new System.Drawing.Pen(Color.Red, penWidth);
                    }
                    g.DrawLine(pen,
                        (float)(this.scalex * wallCorners[i].X - d),
                        (float)(this.scaley * wallCorners[i].Y - d),
                        (float)(this.scalex * wallCorners[i].X + d),
                        (float)(this.scaley * wallCorners[i].Y + d));

                    g.DrawLine(pen,
                        (float)(this.scalex * wallCorners[i].X + d),
                        (float)(this.scaley * wallCorners[i].Y - d),
                        (float)(this.scalex * wallCorners[i].X - d),
                        (float)(this.scaley * wallCorners[i].Y + d));
                    pen.Dispose();
                }
                g.Dispose();
            }
        }

        private void listBoxWallCorners_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshWallCornersImageBox();
        }

        private void refreshListboxWallCornersAndAspectBox()
        {
            int i, idx;
            double aspectRatio;
            if (this.numValidWallCorners > 0)
            {
                idx = listBoxWallCorners.SelectedIndex;
                if (idx < 0)
                    idx = 0;
                listBoxWallCorners.Items.Clear();
                for (i = 0; i < this.numValidWallCorners; i++)
                {
                    listBoxWallCorners.Items.Add(string.Format("({0},{1})", this.wallCorners[i].X.ToString(), this.wallCorners[i].Y.ToString()));
                }
                if (listBoxWallCorners.Items.Count > idx)
                    listBoxWallCorners.SelectedIndex = idx;
                else
                    listBoxWallCorners.SelectedIndex = listBoxWallCorners.Items.Count - 1;
                redrawWallCorners();
                if (numValidWallCorners > 2)
                {
                    int minX, maxX;
                    int minY, maxY;
                    minX = maxX = this.wallCorners[0].X;
                    minY = maxY = this.wallCorners[0].Y;
                    for (i = 1; i < this.numValidWallCorners; i++)
                    {
                        if (wallCorners[i].X < minX)
                            minX = wallCorners[i].X;
                        if (wallCorners[i].X > maxX)
                            maxX = wallCorners[i].X;
                        if (wallCorners[i].Y < minY)
                            minY = wallCorners[i].Y;
                        if (wallCorners[i].Y > maxY)
                            maxY = wallCorners[i].Y;
                    }
                    aspectRatio = (double)(maxX - minX) / (double)(maxY - minY);
                    textBoxaswpectratio.Text = "Aspect ratio: " + aspectRatio.ToString("#.##") + ": 1";
                }
                else
                {
                    textBoxaswpectratio.Text = "";
                }
                if (this.numValidWallCorners == 4)
                {
                    buttonNextFinish.Enabled = true;
                    AllCornersAreDetected = true;
                }
                else
                {
                    buttonNextFinish.Enabled = false;
                    if (listBoxWallCorners.SelectedIndex < 0)
                    {
                        this.buttonWallCorner_Down.Enabled = false;
                        this.buttonWallCorner_Up.Enabled = false;
                        this.buttonWallCorner_Left.Enabled = false;
                        this.buttonWallCorner_Right.Enabled = false;
                        this.buttonRemoveCorner.Enabled = false;
                        this.buttonClearCorner.Enabled = false;
                    }
                }
            }
        }

        private void buttonWallCorner_Left_Click(object sender, EventArgs e)
        {
            int idx, val;

            idx = this.listBoxWallCorners.SelectedIndex;
            if (-1 == idx)
            {
                return;
            }
            val = this.wallCorners[idx].X;
            val--;
            this.wallCorners[idx].X = val;
            refreshListboxWallCornersAndAspectBox();
            this.redrawWallCorners();
        }

        private void buttonWallCorner_Right_Click(object sender, EventArgs e)
        {
            int idx, val;

            idx = this.listBoxWallCorners.SelectedIndex;
            if (-1 == idx)
            {
                return;
            }
            val = this.wallCorners[idx].X;
            val++;
            this.wallCorners[idx].X = val;
            refreshListboxWallCornersAndAspectBox();

            this.redrawWallCorners();
        }

        private void buttonWallCorner_Up_Click(object sender, EventArgs e)
        {
            int idx, val;

            idx = this.listBoxWallCorners.SelectedIndex;
            if (-1 == idx)
            {
                return;
            }
            val = this.wallCorners[idx].Y;
            val--;
            this.wallCorners[idx].Y = val;
            refreshListboxWallCornersAndAspectBox();
            this.redrawWallCorners();
        }

        private void buttonWallCorner_Down_Click(object sender, EventArgs e)
        {
            int idx, val;

            idx = this.listBoxWallCorners.SelectedIndex;
            if (-1 == idx)
            {
                return;
            }
            val = this.wallCorners[idx].Y;
            val++;
            this.wallCorners[idx].Y = val;
            refreshListboxWallCornersAndAspectBox();
            this.redrawWallCorners();
        }

        private void pictureBoxWallCorners_Paint(object sender, PaintEventArgs e)
        {
            if (this.numValidWallCorners > 0)
                this.RefreshWallCornersImageBox();
        }

        private void buttonShowFullImageCorner_Click(object sender, EventArgs e)
        {
            if (showFullCornerImage)
            {
                pictureBoxWallCorners.SizeMode = PictureBoxSizeMode.Normal;
                pictureBoxWallCorners.Size = pictureBoxWallCorners.Image.Size;
                this.panelPictureBox.AutoScroll = true;
                scalex = 1;
                scaley = 1;
                buttonClearCorner.Enabled = true;
                buttonStartFindWallCorners.Enabled = true;
                buttonRemoveCorner.Enabled = true;
                buttonWallCorner_Down.Enabled = true;
                buttonWallCorner_Left.Enabled = true;
                buttonWallCorner_Right.Enabled = true;
                buttonWallCorner_Up.Enabled = true;
                showFullCornerImage = false;
                buttonShowFullImageCorner.Text = "Whole Image";
            }
            else
            {
                pictureBoxWallCorners.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBoxWallCorners.Size = panelPictureBox.Size;
                this.panelPictureBox.AutoScroll = false;
                scalex = (double)(panelPictureBox.Size.Width) / pictureBoxWallCorners.Image.Size.Width;
                scaley = (double)(panelPictureBox.Size.Height) / pictureBoxWallCorners.Image.Size.Height;
                redrawWallCorners();
                buttonClearCorner.Enabled = false;
                buttonStartFindWallCorners.Enabled = false;
                buttonRemoveCorner.Enabled = false;
                buttonWallCorner_Down.Enabled = false;
                buttonWallCorner_Left.Enabled = false;
                buttonWallCorner_Right.Enabled = false;
                buttonWallCorner_Up.Enabled = false;
                showFullCornerImage = true;
                buttonShowFullImageCorner.Text = "Zoom";

            }
            RefreshWallCornersImageBox();
        }

        private void RefreshWallCornersImageBox()
        {
            if (listBoxWallCorners.SelectedIndex != -1)
            {
                int selectedx, selectedy;
                System.Drawing.Point selectedCorner = wallCorners[listBoxWallCorners.SelectedIndex];
                if (!showFullCornerImage)
                {
                    selectedx = selectedCorner.X - 300;
                    selectedy = selectedCorner.Y - 100;
                    if (selectedx < panelPictureBox.HorizontalScroll.Minimum)
                        selectedx = panelPictureBox.HorizontalScroll.Minimum;
                    if (selectedy < panelPictureBox.VerticalScroll.Minimum)
                        selectedy = panelPictureBox.VerticalScroll.Minimum;
                    if (selectedx > panelPictureBox.HorizontalScroll.Maximum)
                        selectedx = panelPictureBox.HorizontalScroll.Maximum;
                    if (selectedy > panelPictureBox.VerticalScroll.Maximum)
                        selectedy = panelPictureBox.VerticalScroll.Maximum;
                    panelPictureBox.HorizontalScroll.Value = selectedx;
                    panelPictureBox.VerticalScroll.Value = selectedy;


                }
                redrawWallCorners();

            }
        }

        private void panelComputationVisibilityChanged(object sender, EventArgs e)
        {
            if (this.panelComputation.Visible)
            {
                if (this.numValidWallCorners != 4 ||(ManualCaptureModeSelected && listBoxManualPhotos.Items.Count != aconf.numProjs * 2 + 2) || (!ManualCaptureModeSelected && !AllPhotosAreCaptured))
                {
                    if (System.IO.File.Exists(yellowWallPicture) && numValidWallCorners != 4)
                    {
                        System.Windows.Forms.MessageBox.Show("Please mark the screen corners first.", "Calibration requirements incomplete");
                        this.panelComputation.Visible = false;
                        this.panelCornerDetection.Visible = true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Please take or add all calibration photos first.", "Calibration requirements incomplete");
                        this.panelComputation.Visible = false;
                        this.panelImageRecording.Visible = true;
                    }
                    buttonstartcomputation.Enabled = false;
                    buttonSaveNewCalibration.Enabled = false;
                }

                else
                {
                    buttonstartcomputation.Enabled = true;

                    if (ComputationOfCalibrationWasSuccessfull)
                    {
                        buttonSaveNewCalibration.Enabled = true;
                        buttonNextFinish.Text = "Finish";
                        buttonNextFinish.Enabled = true;
                    }
                    else
                    {
                        buttonSaveNewCalibration.Enabled = false;
                        buttonNextFinish.Text = "Finish";
                        buttonNextFinish.Enabled = false;
                    }
                    aconf.netCommands.switchToCalibratedViewMode();
                    this.timerAutostartCalibrationComputation.Start();
                }
            }
        }

        private void timerAutostartCalibrationComputation_Tick(object sender, EventArgs e)
        {
            this.timerAutostartCalibrationComputation.Stop();
            if (photoCaptureMode == 0 && DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Would you like to start the computation of the calibration data?", "Start the computation?", MessageBoxButtons.YesNo ) || this.photoCaptureMode > 0) 
            {
                this.textBoxSystemMessage.Text = "Starting the computation of the calibration data. Please wait.";
                buttonstartcomputation_Click(this, e);
            }
            else
            this.textBoxSystemMessage.Text = "Ready to start the computation of the calibration data...";
        }

        private void timerAutosave_Tick(object sender, EventArgs e)
        {
            this.timerAutosave.Stop();
            if ((photoCaptureMode == 0 && DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Do you want to apply the new calibration??", "Apply the calibration", MessageBoxButtons.YesNo)) || this.photoCaptureMode > 0)
            {
                autoFinishIsEnabled = true;
                buttonSaveNewCalibration_Click(this, e);
            }
        }

        private void buttonSaveNewCalibration_Click(object sender, EventArgs e)
        {
            progressBarcalibrationcomputation.Value = 0;
            buttonCancel.Enabled = false;
            backgroundWorkerSavecalibrationData.RunWorkerAsync();
            while (backgroundWorkerSavecalibrationData.IsBusy)
            {
                Module1.mySleep(50);
                if (progressBarcalibrationcomputation.Value < 90)
                    progressBarcalibrationcomputation.Increment(1);
            }
            progressBarcalibrationcomputation.Value = 100;
            if (!calibError)
            {
                textBoxSystemMessage.Text = "New calibration data has been saved successfully.";
                buttonCancel.Enabled = true;
                buttonNextFinish.Text = "Finish";
                buttonNextFinish.Enabled = true;
                buttonNextFinish.BackColor = Color.Green;

                if (autoFinishIsEnabled)
                {
                this.textBoxSystemMessage.Text = this.textBoxSystemMessage.Text + " The window closes automatically.";
                System.Windows.Forms.Application.DoEvents();
                Module1.mySleep(200);
                this.Close();
                }
            }
            else
            {
                this.textBoxSystemMessage.Text = "Calibration was completed with errors :-(";
                System.Windows.Forms.MessageBox.Show("Calibration has terminated with errors.\n\nPlease check calibration requirements and try again:\n\n  - Quality and number of the calibration images\n\n  - Position of the wall corners\n\n  - Network connection.", "Calibration error");
            }
            autoFinishIsEnabled = false;
        }

        private void backgroundWorkersSendCalibData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            aconf.netCommands.sendCalibrationData(aconf.chunkFile, aconf.configFileName, photodir);
        }
    }
}
