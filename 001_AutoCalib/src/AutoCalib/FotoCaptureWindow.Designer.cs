using AutoCalib;
using myRepeatButton;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AutoCalib
{
    public partial class FotoCaptureWindow : Form
    {
        /// <summary>
        /// Timers join components, so disposing the form stops them; capture buttons start
        /// disabled.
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
            this.panelStatus = new System.Windows.Forms.Panel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBoxHDRMode = new System.Windows.Forms.ComboBox();
            this.progressBarBatteryLevel = new System.Windows.Forms.ProgressBar();
            this.labelAperture = new System.Windows.Forms.Label();
            this.buttonCapture = new System.Windows.Forms.Button();
            this.labelLockCamera = new System.Windows.Forms.Label();
            this.checkBoxLockCamera = new System.Windows.Forms.CheckBox();
            this.labelHDR = new System.Windows.Forms.Label();
            this.comboBoxAperture = new System.Windows.Forms.ComboBox();
            this.comboBoxVignetteControl = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelExposureStatus = new System.Windows.Forms.Label();
            this.comboBoxActive_D_Lighting = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.comboBoxShutter = new System.Windows.Forms.ComboBox();
            this.comboBoxAutoDistortion = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxAFLockOnEx = new System.Windows.Forms.ComboBox();
            this.comboBoxISO = new System.Windows.Forms.ComboBox();
            this.comboBoxCompressionPolicy = new System.Windows.Forms.ComboBox();
            this.comboBoxImageSize = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxLiveViewAF = new System.Windows.Forms.ComboBox();
            this.comboBoxCompressionLevel = new System.Windows.Forms.ComboBox();
            this.labelLiveviewAF = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxAFModeAtLiveview = new System.Windows.Forms.ComboBox();
            this.comboBoxPictureControl = new System.Windows.Forms.ComboBox();
            this.labelFocusModeAtLievview = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxLiveView = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.labelLiveview = new System.Windows.Forms.Label();
            this.comboBoxAFSPriority = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxAFCPriority = new System.Windows.Forms.ComboBox();
            this.comboBoxFocusMode = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxAFMode = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxMeteringMode = new System.Windows.Forms.ComboBox();
            this.labelFocusMode = new System.Windows.Forms.Label();
            this.checkBoxShootNoCard = new System.Windows.Forms.CheckBox();
            this.labelAFMode = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBoxISOControl = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.checkBoxNoiseReduction = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.checkBoxBracketing = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxFocusAreaMode = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxFocusPrefArea = new System.Windows.Forms.ComboBox();
            this.checkBoxFocussed = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBoxExposureMode = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.comboBoxWhiteBalanceMode = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBoxShootingMode = new System.Windows.Forms.ComboBox();
            this.panelTextBox = new System.Windows.Forms.Panel();
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.buttonClearLog = new System.Windows.Forms.Button();
            this.buttonAutoSetup = new System.Windows.Forms.Button();
            this.buttonTestPhotos = new System.Windows.Forms.Button();
            this.buttonFocus = new System.Windows.Forms.Button();
            this.timerUpdateLiveViewImage = new System.Windows.Forms.Timer(this.components);
            this.buttonReset = new System.Windows.Forms.Button();
            this.panelExperMode = new System.Windows.Forms.Panel();
            this.panelPictureBoxExpertMode = new System.Windows.Forms.Panel();
            this.pictureBoxOverAllImageExpertMode = new System.Windows.Forms.PictureBox();
            this.panelUserMode = new System.Windows.Forms.Panel();
            this.panelClassicStyleControls = new System.Windows.Forms.Panel();
            this.panelExpertModeControls = new System.Windows.Forms.Panel();
            this.buttonCalibPhotos = new System.Windows.Forms.Button();
            this.groupBoxShutter.SuspendLayout();
            this.groupBoxAperture.SuspendLayout();
            this.panelPictureBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverallImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogramm)).BeginInit();
            this.panelFocusQuestion.SuspendLayout();
            this.groupBoxSensitivity.SuspendLayout();
            this.panelCapture.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.panelTextBox.SuspendLayout();
            this.panelExperMode.SuspendLayout();
            this.panelPictureBoxExpertMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverAllImageExpertMode)).BeginInit();
            this.panelUserMode.SuspendLayout();
            this.panelClassicStyleControls.SuspendLayout();
            this.panelExpertModeControls.SuspendLayout();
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
            this.panelPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPictureBox.Controls.Add(this.pictureBoxOverallImage);
            this.panelPictureBox.Location = new System.Drawing.Point(0, 0);
            this.panelPictureBox.Name = "panelPictureBox";
            this.panelPictureBox.Size = new System.Drawing.Size(788, 343);
            this.panelPictureBox.TabIndex = 9;
            // 
            // pictureBoxOverallImage
            // 
            this.pictureBoxOverallImage.Location = new System.Drawing.Point(0, 0);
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
            this.progressBarImageRecording.Location = new System.Drawing.Point(3, 445);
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
            this.timerApertureTestStart.Interval = 200;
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
            this.buttonCamera.Click += new System.EventHandler(this.buttonCamera_Click);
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
            this.panelCapture.Controls.Add(this.pictureBoxHistogramm);
            this.panelCapture.Controls.Add(this.panelPictureBox);
            this.panelCapture.Controls.Add(this.panelFocusQuestion);
            this.panelCapture.Location = new System.Drawing.Point(0, 0);
            this.panelCapture.Name = "panelCapture";
            this.panelCapture.Size = new System.Drawing.Size(789, 475);
            this.panelCapture.TabIndex = 41;
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.buttonRefresh);
            this.panelStatus.Controls.Add(this.label21);
            this.panelStatus.Controls.Add(this.comboBoxHDRMode);
            this.panelStatus.Controls.Add(this.progressBarBatteryLevel);
            this.panelStatus.Controls.Add(this.labelAperture);
            this.panelStatus.Controls.Add(this.buttonCapture);
            this.panelStatus.Controls.Add(this.labelLockCamera);
            this.panelStatus.Controls.Add(this.checkBoxLockCamera);
            this.panelStatus.Controls.Add(this.labelHDR);
            this.panelStatus.Controls.Add(this.comboBoxAperture);
            this.panelStatus.Controls.Add(this.comboBoxVignetteControl);
            this.panelStatus.Controls.Add(this.label2);
            this.panelStatus.Controls.Add(this.labelExposureStatus);
            this.panelStatus.Controls.Add(this.comboBoxActive_D_Lighting);
            this.panelStatus.Controls.Add(this.label20);
            this.panelStatus.Controls.Add(this.comboBoxShutter);
            this.panelStatus.Controls.Add(this.comboBoxAutoDistortion);
            this.panelStatus.Controls.Add(this.label3);
            this.panelStatus.Controls.Add(this.comboBoxAFLockOnEx);
            this.panelStatus.Controls.Add(this.comboBoxISO);
            this.panelStatus.Controls.Add(this.comboBoxCompressionPolicy);
            this.panelStatus.Controls.Add(this.comboBoxImageSize);
            this.panelStatus.Controls.Add(this.label4);
            this.panelStatus.Controls.Add(this.comboBoxLiveViewAF);
            this.panelStatus.Controls.Add(this.comboBoxCompressionLevel);
            this.panelStatus.Controls.Add(this.labelLiveviewAF);
            this.panelStatus.Controls.Add(this.label5);
            this.panelStatus.Controls.Add(this.comboBoxAFModeAtLiveview);
            this.panelStatus.Controls.Add(this.comboBoxPictureControl);
            this.panelStatus.Controls.Add(this.labelFocusModeAtLievview);
            this.panelStatus.Controls.Add(this.label6);
            this.panelStatus.Controls.Add(this.checkBoxLiveView);
            this.panelStatus.Controls.Add(this.label7);
            this.panelStatus.Controls.Add(this.labelLiveview);
            this.panelStatus.Controls.Add(this.comboBoxAFSPriority);
            this.panelStatus.Controls.Add(this.label8);
            this.panelStatus.Controls.Add(this.comboBoxAFCPriority);
            this.panelStatus.Controls.Add(this.comboBoxFocusMode);
            this.panelStatus.Controls.Add(this.label9);
            this.panelStatus.Controls.Add(this.comboBoxAFMode);
            this.panelStatus.Controls.Add(this.label11);
            this.panelStatus.Controls.Add(this.comboBoxMeteringMode);
            this.panelStatus.Controls.Add(this.labelFocusMode);
            this.panelStatus.Controls.Add(this.checkBoxShootNoCard);
            this.panelStatus.Controls.Add(this.labelAFMode);
            this.panelStatus.Controls.Add(this.label12);
            this.panelStatus.Controls.Add(this.checkBoxISOControl);
            this.panelStatus.Controls.Add(this.label28);
            this.panelStatus.Controls.Add(this.label13);
            this.panelStatus.Controls.Add(this.checkBoxNoiseReduction);
            this.panelStatus.Controls.Add(this.label27);
            this.panelStatus.Controls.Add(this.label14);
            this.panelStatus.Controls.Add(this.checkBoxBracketing);
            this.panelStatus.Controls.Add(this.label26);
            this.panelStatus.Controls.Add(this.label15);
            this.panelStatus.Controls.Add(this.comboBoxFocusAreaMode);
            this.panelStatus.Controls.Add(this.label16);
            this.panelStatus.Controls.Add(this.label25);
            this.panelStatus.Controls.Add(this.label17);
            this.panelStatus.Controls.Add(this.comboBoxFocusPrefArea);
            this.panelStatus.Controls.Add(this.checkBoxFocussed);
            this.panelStatus.Controls.Add(this.label18);
            this.panelStatus.Controls.Add(this.comboBoxExposureMode);
            this.panelStatus.Controls.Add(this.label19);
            this.panelStatus.Controls.Add(this.label24);
            this.panelStatus.Controls.Add(this.comboBoxWhiteBalanceMode);
            this.panelStatus.Controls.Add(this.label22);
            this.panelStatus.Controls.Add(this.comboBoxShootingMode);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelStatus.Location = new System.Drawing.Point(348, 0);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(441, 536);
            this.panelStatus.TabIndex = 42;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRefresh.Location = new System.Drawing.Point(315, 474);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(121, 30);
            this.buttonRefresh.TabIndex = 87;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(5, 493);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(69, 13);
            this.label21.TabIndex = 77;
            this.label21.Text = "Battery Level";
            // 
            // comboBoxHDRMode
            // 
            this.comboBoxHDRMode.FormattingEnabled = true;
            this.comboBoxHDRMode.Location = new System.Drawing.Point(94, 31);
            this.comboBoxHDRMode.Name = "comboBoxHDRMode";
            this.comboBoxHDRMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxHDRMode.TabIndex = 123;
            this.comboBoxHDRMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // progressBarBatteryLevel
            // 
            this.progressBarBatteryLevel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.progressBarBatteryLevel.Location = new System.Drawing.Point(8, 510);
            this.progressBarBatteryLevel.Name = "progressBarBatteryLevel";
            this.progressBarBatteryLevel.Size = new System.Drawing.Size(428, 23);
            this.progressBarBatteryLevel.Step = 1;
            this.progressBarBatteryLevel.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarBatteryLevel.TabIndex = 90;
            // 
            // labelAperture
            // 
            this.labelAperture.AutoSize = true;
            this.labelAperture.Location = new System.Drawing.Point(229, 34);
            this.labelAperture.Name = "labelAperture";
            this.labelAperture.Size = new System.Drawing.Size(47, 13);
            this.labelAperture.TabIndex = 33;
            this.labelAperture.Text = "Aperture";
            // 
            // buttonCapture
            // 
            this.buttonCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCapture.Location = new System.Drawing.Point(188, 474);
            this.buttonCapture.Name = "buttonCapture";
            this.buttonCapture.Size = new System.Drawing.Size(121, 30);
            this.buttonCapture.TabIndex = 127;
            this.buttonCapture.Text = "Capture";
            this.buttonCapture.UseVisualStyleBackColor = true;
            this.buttonCapture.Click += new System.EventHandler(this.buttonCapture_Click);
            // 
            // labelLockCamera
            // 
            this.labelLockCamera.AutoSize = true;
            this.labelLockCamera.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLockCamera.Location = new System.Drawing.Point(6, 429);
            this.labelLockCamera.Name = "labelLockCamera";
            this.labelLockCamera.Size = new System.Drawing.Size(67, 13);
            this.labelLockCamera.TabIndex = 109;
            this.labelLockCamera.Text = "LockCamera";
            // 
            // checkBoxLockCamera
            // 
            this.checkBoxLockCamera.AutoSize = true;
            this.checkBoxLockCamera.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxLockCamera.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxLockCamera.Location = new System.Drawing.Point(200, 428);
            this.checkBoxLockCamera.Name = "checkBoxLockCamera";
            this.checkBoxLockCamera.Size = new System.Drawing.Size(15, 14);
            this.checkBoxLockCamera.TabIndex = 108;
            this.checkBoxLockCamera.UseVisualStyleBackColor = true;
            this.checkBoxLockCamera.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // labelHDR
            // 
            this.labelHDR.AutoSize = true;
            this.labelHDR.Location = new System.Drawing.Point(6, 34);
            this.labelHDR.Name = "labelHDR";
            this.labelHDR.Size = new System.Drawing.Size(61, 13);
            this.labelHDR.TabIndex = 122;
            this.labelHDR.Text = "HDR Mode";
            // 
            // comboBoxAperture
            // 
            this.comboBoxAperture.FormattingEnabled = true;
            this.comboBoxAperture.Location = new System.Drawing.Point(315, 31);
            this.comboBoxAperture.Name = "comboBoxAperture";
            this.comboBoxAperture.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAperture.TabIndex = 34;
            this.comboBoxAperture.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxVignetteControl
            // 
            this.comboBoxVignetteControl.FormattingEnabled = true;
            this.comboBoxVignetteControl.Location = new System.Drawing.Point(315, 279);
            this.comboBoxVignetteControl.Name = "comboBoxVignetteControl";
            this.comboBoxVignetteControl.Size = new System.Drawing.Size(121, 21);
            this.comboBoxVignetteControl.TabIndex = 121;
            this.comboBoxVignetteControl.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(229, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Shutter";
            // 
            // labelExposureStatus
            // 
            this.labelExposureStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelExposureStatus.AutoSize = true;
            this.labelExposureStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExposureStatus.Location = new System.Drawing.Point(100, 465);
            this.labelExposureStatus.Name = "labelExposureStatus";
            this.labelExposureStatus.Size = new System.Drawing.Size(13, 13);
            this.labelExposureStatus.TabIndex = 83;
            this.labelExposureStatus.Text = "--";
            // 
            // comboBoxActive_D_Lighting
            // 
            this.comboBoxActive_D_Lighting.FormattingEnabled = true;
            this.comboBoxActive_D_Lighting.Location = new System.Drawing.Point(315, 198);
            this.comboBoxActive_D_Lighting.Name = "comboBoxActive_D_Lighting";
            this.comboBoxActive_D_Lighting.Size = new System.Drawing.Size(121, 21);
            this.comboBoxActive_D_Lighting.TabIndex = 120;
            this.comboBoxActive_D_Lighting.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(5, 465);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(87, 13);
            this.label20.TabIndex = 75;
            this.label20.Text = "Exposure Status:";
            // 
            // comboBoxShutter
            // 
            this.comboBoxShutter.FormattingEnabled = true;
            this.comboBoxShutter.Location = new System.Drawing.Point(315, 58);
            this.comboBoxShutter.Name = "comboBoxShutter";
            this.comboBoxShutter.Size = new System.Drawing.Size(121, 21);
            this.comboBoxShutter.TabIndex = 36;
            this.comboBoxShutter.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxAutoDistortion
            // 
            this.comboBoxAutoDistortion.FormattingEnabled = true;
            this.comboBoxAutoDistortion.Location = new System.Drawing.Point(315, 252);
            this.comboBoxAutoDistortion.Name = "comboBoxAutoDistortion";
            this.comboBoxAutoDistortion.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAutoDistortion.TabIndex = 119;
            this.comboBoxAutoDistortion.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(229, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 37;
            this.label3.Text = "Sensitivity";
            // 
            // comboBoxAFLockOnEx
            // 
            this.comboBoxAFLockOnEx.FormattingEnabled = true;
            this.comboBoxAFLockOnEx.Location = new System.Drawing.Point(94, 306);
            this.comboBoxAFLockOnEx.Name = "comboBoxAFLockOnEx";
            this.comboBoxAFLockOnEx.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAFLockOnEx.TabIndex = 118;
            this.comboBoxAFLockOnEx.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxISO
            // 
            this.comboBoxISO.FormattingEnabled = true;
            this.comboBoxISO.Location = new System.Drawing.Point(315, 85);
            this.comboBoxISO.Name = "comboBoxISO";
            this.comboBoxISO.Size = new System.Drawing.Size(121, 21);
            this.comboBoxISO.TabIndex = 38;
            this.comboBoxISO.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxCompressionPolicy
            // 
            this.comboBoxCompressionPolicy.FormattingEnabled = true;
            this.comboBoxCompressionPolicy.Location = new System.Drawing.Point(315, 360);
            this.comboBoxCompressionPolicy.Name = "comboBoxCompressionPolicy";
            this.comboBoxCompressionPolicy.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCompressionPolicy.TabIndex = 117;
            this.comboBoxCompressionPolicy.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxImageSize
            // 
            this.comboBoxImageSize.FormattingEnabled = true;
            this.comboBoxImageSize.Location = new System.Drawing.Point(315, 306);
            this.comboBoxImageSize.Name = "comboBoxImageSize";
            this.comboBoxImageSize.Size = new System.Drawing.Size(121, 21);
            this.comboBoxImageSize.TabIndex = 41;
            this.comboBoxImageSize.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 309);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 42;
            this.label4.Text = "Image Size";
            // 
            // comboBoxLiveViewAF
            // 
            this.comboBoxLiveViewAF.FormattingEnabled = true;
            this.comboBoxLiveViewAF.Location = new System.Drawing.Point(94, 360);
            this.comboBoxLiveViewAF.Name = "comboBoxLiveViewAF";
            this.comboBoxLiveViewAF.Size = new System.Drawing.Size(121, 21);
            this.comboBoxLiveViewAF.TabIndex = 115;
            this.comboBoxLiveViewAF.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxCompressionLevel
            // 
            this.comboBoxCompressionLevel.FormattingEnabled = true;
            this.comboBoxCompressionLevel.Location = new System.Drawing.Point(315, 333);
            this.comboBoxCompressionLevel.Name = "comboBoxCompressionLevel";
            this.comboBoxCompressionLevel.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCompressionLevel.TabIndex = 43;
            this.comboBoxCompressionLevel.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // labelLiveviewAF
            // 
            this.labelLiveviewAF.AutoSize = true;
            this.labelLiveviewAF.Location = new System.Drawing.Point(6, 363);
            this.labelLiveviewAF.Name = "labelLiveviewAF";
            this.labelLiveviewAF.Size = new System.Drawing.Size(66, 13);
            this.labelLiveviewAF.TabIndex = 114;
            this.labelLiveviewAF.Text = "LiveView AF";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(229, 335);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 13);
            this.label5.TabIndex = 44;
            this.label5.Text = "Compression";
            // 
            // comboBoxAFModeAtLiveview
            // 
            this.comboBoxAFModeAtLiveview.FormattingEnabled = true;
            this.comboBoxAFModeAtLiveview.Location = new System.Drawing.Point(94, 333);
            this.comboBoxAFModeAtLiveview.Name = "comboBoxAFModeAtLiveview";
            this.comboBoxAFModeAtLiveview.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAFModeAtLiveview.TabIndex = 113;
            this.comboBoxAFModeAtLiveview.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxPictureControl
            // 
            this.comboBoxPictureControl.FormattingEnabled = true;
            this.comboBoxPictureControl.Location = new System.Drawing.Point(315, 171);
            this.comboBoxPictureControl.Name = "comboBoxPictureControl";
            this.comboBoxPictureControl.Size = new System.Drawing.Size(121, 21);
            this.comboBoxPictureControl.TabIndex = 45;
            this.comboBoxPictureControl.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // labelFocusModeAtLievview
            // 
            this.labelFocusModeAtLievview.AutoSize = true;
            this.labelFocusModeAtLievview.Location = new System.Drawing.Point(6, 336);
            this.labelFocusModeAtLievview.Name = "labelFocusModeAtLievview";
            this.labelFocusModeAtLievview.Size = new System.Drawing.Size(88, 13);
            this.labelFocusModeAtLievview.TabIndex = 112;
            this.labelFocusModeAtLievview.Text = "Focus Mode (LV)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(229, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 46;
            this.label6.Text = "Picture Control";
            // 
            // checkBoxLiveView
            // 
            this.checkBoxLiveView.AutoSize = true;
            this.checkBoxLiveView.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxLiveView.Location = new System.Drawing.Point(200, 78);
            this.checkBoxLiveView.Name = "checkBoxLiveView";
            this.checkBoxLiveView.Size = new System.Drawing.Size(15, 14);
            this.checkBoxLiveView.TabIndex = 111;
            this.checkBoxLiveView.UseVisualStyleBackColor = true;
            this.checkBoxLiveView.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 13);
            this.label7.TabIndex = 48;
            this.label7.Text = "Shooting Mode";
            // 
            // labelLiveview
            // 
            this.labelLiveview.AutoSize = true;
            this.labelLiveview.Location = new System.Drawing.Point(6, 78);
            this.labelLiveview.Name = "labelLiveview";
            this.labelLiveview.Size = new System.Drawing.Size(50, 13);
            this.labelLiveview.TabIndex = 110;
            this.labelLiveview.Text = "LiveView";
            // 
            // comboBoxAFSPriority
            // 
            this.comboBoxAFSPriority.FormattingEnabled = true;
            this.comboBoxAFSPriority.Location = new System.Drawing.Point(94, 252);
            this.comboBoxAFSPriority.Name = "comboBoxAFSPriority";
            this.comboBoxAFSPriority.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAFSPriority.TabIndex = 49;
            this.comboBoxAFSPriority.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 255);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 13);
            this.label8.TabIndex = 50;
            this.label8.Text = "AF-S Priority";
            // 
            // comboBoxAFCPriority
            // 
            this.comboBoxAFCPriority.FormattingEnabled = true;
            this.comboBoxAFCPriority.Location = new System.Drawing.Point(94, 279);
            this.comboBoxAFCPriority.Name = "comboBoxAFCPriority";
            this.comboBoxAFCPriority.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAFCPriority.TabIndex = 51;
            this.comboBoxAFCPriority.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // comboBoxFocusMode
            // 
            this.comboBoxFocusMode.FormattingEnabled = true;
            this.comboBoxFocusMode.Location = new System.Drawing.Point(94, 144);
            this.comboBoxFocusMode.Name = "comboBoxFocusMode";
            this.comboBoxFocusMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFocusMode.TabIndex = 107;
            this.comboBoxFocusMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 282);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 13);
            this.label9.TabIndex = 52;
            this.label9.Text = "AF-C Priority";
            // 
            // comboBoxAFMode
            // 
            this.comboBoxAFMode.FormattingEnabled = true;
            this.comboBoxAFMode.Location = new System.Drawing.Point(94, 171);
            this.comboBoxAFMode.Name = "comboBoxAFMode";
            this.comboBoxAFMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAFMode.TabIndex = 106;
            this.comboBoxAFMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(229, 282);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(82, 13);
            this.label11.TabIndex = 56;
            this.label11.Text = "Vignette Control";
            // 
            // comboBoxMeteringMode
            // 
            this.comboBoxMeteringMode.FormattingEnabled = true;
            this.comboBoxMeteringMode.Location = new System.Drawing.Point(315, 144);
            this.comboBoxMeteringMode.Name = "comboBoxMeteringMode";
            this.comboBoxMeteringMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxMeteringMode.TabIndex = 105;
            this.comboBoxMeteringMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // labelFocusMode
            // 
            this.labelFocusMode.AutoSize = true;
            this.labelFocusMode.Location = new System.Drawing.Point(6, 147);
            this.labelFocusMode.Name = "labelFocusMode";
            this.labelFocusMode.Size = new System.Drawing.Size(66, 13);
            this.labelFocusMode.TabIndex = 54;
            this.labelFocusMode.Text = "Focus Mode";
            // 
            // checkBoxShootNoCard
            // 
            this.checkBoxShootNoCard.AutoSize = true;
            this.checkBoxShootNoCard.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxShootNoCard.Location = new System.Drawing.Point(200, 408);
            this.checkBoxShootNoCard.Name = "checkBoxShootNoCard";
            this.checkBoxShootNoCard.Size = new System.Drawing.Size(15, 14);
            this.checkBoxShootNoCard.TabIndex = 59;
            this.checkBoxShootNoCard.UseVisualStyleBackColor = true;
            this.checkBoxShootNoCard.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // labelAFMode
            // 
            this.labelAFMode.AutoSize = true;
            this.labelAFMode.Location = new System.Drawing.Point(6, 174);
            this.labelAFMode.Name = "labelAFMode";
            this.labelAFMode.Size = new System.Drawing.Size(50, 13);
            this.labelAFMode.TabIndex = 103;
            this.labelAFMode.Text = "AF Mode";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 409);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 13);
            this.label12.TabIndex = 60;
            this.label12.Text = "ShootNoCard";
            // 
            // checkBoxISOControl
            // 
            this.checkBoxISOControl.AutoSize = true;
            this.checkBoxISOControl.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxISOControl.Location = new System.Drawing.Point(422, 112);
            this.checkBoxISOControl.Name = "checkBoxISOControl";
            this.checkBoxISOControl.Size = new System.Drawing.Size(15, 14);
            this.checkBoxISOControl.TabIndex = 61;
            this.checkBoxISOControl.UseVisualStyleBackColor = true;
            this.checkBoxISOControl.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(229, 147);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(78, 13);
            this.label28.TabIndex = 99;
            this.label28.Text = "Metering Mode";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(229, 113);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 62;
            this.label13.Text = "ISO Control";
            // 
            // checkBoxNoiseReduction
            // 
            this.checkBoxNoiseReduction.AutoSize = true;
            this.checkBoxNoiseReduction.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNoiseReduction.Location = new System.Drawing.Point(422, 388);
            this.checkBoxNoiseReduction.Name = "checkBoxNoiseReduction";
            this.checkBoxNoiseReduction.Size = new System.Drawing.Size(15, 14);
            this.checkBoxNoiseReduction.TabIndex = 63;
            this.checkBoxNoiseReduction.UseVisualStyleBackColor = true;
            this.checkBoxNoiseReduction.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(229, 255);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(73, 13);
            this.label27.TabIndex = 96;
            this.label27.Text = "AutoDistortion";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(229, 388);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(83, 13);
            this.label14.TabIndex = 64;
            this.label14.Text = "NoiseReduction";
            // 
            // checkBoxBracketing
            // 
            this.checkBoxBracketing.AutoSize = true;
            this.checkBoxBracketing.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxBracketing.Location = new System.Drawing.Point(200, 58);
            this.checkBoxBracketing.Name = "checkBoxBracketing";
            this.checkBoxBracketing.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBracketing.TabIndex = 65;
            this.checkBoxBracketing.UseVisualStyleBackColor = true;
            this.checkBoxBracketing.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 201);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(85, 13);
            this.label26.TabIndex = 94;
            this.label26.Text = "FocusAreaMode";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 58);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(58, 13);
            this.label15.TabIndex = 66;
            this.label15.Text = "Bracketing";
            // 
            // comboBoxFocusAreaMode
            // 
            this.comboBoxFocusAreaMode.FormattingEnabled = true;
            this.comboBoxFocusAreaMode.Location = new System.Drawing.Point(94, 198);
            this.comboBoxFocusAreaMode.Name = "comboBoxFocusAreaMode";
            this.comboBoxFocusAreaMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFocusAreaMode.TabIndex = 93;
            this.comboBoxFocusAreaMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(229, 363);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(71, 13);
            this.label16.TabIndex = 67;
            this.label16.Text = "Compr. Policy";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 228);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(77, 13);
            this.label25.TabIndex = 92;
            this.label25.Text = "FocusPrefArea";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 388);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 13);
            this.label17.TabIndex = 69;
            this.label17.Text = "Focussed";
            // 
            // comboBoxFocusPrefArea
            // 
            this.comboBoxFocusPrefArea.FormattingEnabled = true;
            this.comboBoxFocusPrefArea.Location = new System.Drawing.Point(94, 225);
            this.comboBoxFocusPrefArea.Name = "comboBoxFocusPrefArea";
            this.comboBoxFocusPrefArea.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFocusPrefArea.TabIndex = 91;
            this.comboBoxFocusPrefArea.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // checkBoxFocussed
            // 
            this.checkBoxFocussed.AutoSize = true;
            this.checkBoxFocussed.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxFocussed.Location = new System.Drawing.Point(200, 388);
            this.checkBoxFocussed.Name = "checkBoxFocussed";
            this.checkBoxFocussed.Size = new System.Drawing.Size(15, 14);
            this.checkBoxFocussed.TabIndex = 70;
            this.checkBoxFocussed.UseVisualStyleBackColor = true;
            this.checkBoxFocussed.CheckedChanged += new System.EventHandler(this.GUICallback);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 309);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(79, 13);
            this.label18.TabIndex = 71;
            this.label18.Text = "AF Lock on EX";
            // 
            // comboBoxExposureMode
            // 
            this.comboBoxExposureMode.FormattingEnabled = true;
            this.comboBoxExposureMode.Location = new System.Drawing.Point(315, 4);
            this.comboBoxExposureMode.Name = "comboBoxExposureMode";
            this.comboBoxExposureMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxExposureMode.TabIndex = 89;
            this.comboBoxExposureMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(229, 201);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 13);
            this.label19.TabIndex = 73;
            this.label19.Text = "ActiveLighting";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(229, 7);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(58, 13);
            this.label24.TabIndex = 88;
            this.label24.Text = "Exp. Mode";
            // 
            // comboBoxWhiteBalanceMode
            // 
            this.comboBoxWhiteBalanceMode.FormattingEnabled = true;
            this.comboBoxWhiteBalanceMode.Location = new System.Drawing.Point(315, 225);
            this.comboBoxWhiteBalanceMode.Name = "comboBoxWhiteBalanceMode";
            this.comboBoxWhiteBalanceMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxWhiteBalanceMode.TabIndex = 79;
            this.comboBoxWhiteBalanceMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(229, 228);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(77, 13);
            this.label22.TabIndex = 80;
            this.label22.Text = "White Balance";
            // 
            // comboBoxShootingMode
            // 
            this.comboBoxShootingMode.FormattingEnabled = true;
            this.comboBoxShootingMode.Location = new System.Drawing.Point(94, 4);
            this.comboBoxShootingMode.Name = "comboBoxShootingMode";
            this.comboBoxShootingMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxShootingMode.TabIndex = 86;
            this.comboBoxShootingMode.SelectedIndexChanged += new System.EventHandler(this.GUICallback);
            // 
            // panelTextBox
            // 
            this.panelTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTextBox.AutoScroll = true;
            this.panelTextBox.Controls.Add(this.richTextBoxLog);
            this.panelTextBox.Location = new System.Drawing.Point(5, 202);
            this.panelTextBox.Name = "panelTextBox";
            this.panelTextBox.Size = new System.Drawing.Size(334, 292);
            this.panelTextBox.TabIndex = 103;
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.DetectUrls = false;
            this.richTextBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxLog.Font = new System.Drawing.Font("Consolas", 8F);
            this.richTextBoxLog.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.ReadOnly = true;
            this.richTextBoxLog.ShortcutsEnabled = false;
            this.richTextBoxLog.Size = new System.Drawing.Size(334, 292);
            this.richTextBoxLog.TabIndex = 32;
            this.richTextBoxLog.Text = "";
            this.richTextBoxLog.WordWrap = false;
            // 
            // buttonClearLog
            // 
            this.buttonClearLog.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonClearLog.AutoSize = true;
            this.buttonClearLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearLog.Location = new System.Drawing.Point(185, 500);
            this.buttonClearLog.Name = "buttonClearLog";
            this.buttonClearLog.Size = new System.Drawing.Size(152, 30);
            this.buttonClearLog.TabIndex = 95;
            this.buttonClearLog.Text = "Clear Log";
            this.buttonClearLog.UseVisualStyleBackColor = true;
            this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
            // 
            // buttonAutoSetup
            // 
            this.buttonAutoSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAutoSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAutoSetup.Location = new System.Drawing.Point(8, 11);
            this.buttonAutoSetup.Name = "buttonAutoSetup";
            this.buttonAutoSetup.Size = new System.Drawing.Size(152, 41);
            this.buttonAutoSetup.TabIndex = 125;
            this.buttonAutoSetup.Text = "Auto Setup";
            this.buttonAutoSetup.UseVisualStyleBackColor = true;
            this.buttonAutoSetup.Click += new System.EventHandler(this.buttonAutoSetup_Click);
            // 
            // buttonTestPhotos
            // 
            this.buttonTestPhotos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonTestPhotos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTestPhotos.Location = new System.Drawing.Point(8, 334);
            this.buttonTestPhotos.Name = "buttonTestPhotos";
            this.buttonTestPhotos.Size = new System.Drawing.Size(152, 41);
            this.buttonTestPhotos.TabIndex = 126;
            this.buttonTestPhotos.Text = "QS Photos";
            this.buttonTestPhotos.UseVisualStyleBackColor = true;
            this.buttonTestPhotos.Click += new System.EventHandler(this.buttonTestPhotos_Click);
            // 
            // buttonFocus
            // 
            this.buttonFocus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFocus.Location = new System.Drawing.Point(8, 58);
            this.buttonFocus.Name = "buttonFocus";
            this.buttonFocus.Size = new System.Drawing.Size(152, 41);
            this.buttonFocus.TabIndex = 128;
            this.buttonFocus.Text = "Re Focus";
            this.buttonFocus.UseVisualStyleBackColor = true;
            this.buttonFocus.Click += new System.EventHandler(this.buttonFocus_Click);
            // 
            // timerUpdateLiveViewImage
            // 
            this.timerUpdateLiveViewImage.Interval = 33;
            this.timerUpdateLiveViewImage.Tick += new System.EventHandler(this.timerUpdateLiveViewImage_Tick);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReset.Location = new System.Drawing.Point(6, 500);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(152, 30);
            this.buttonReset.TabIndex = 129;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.GUICallback);
            // 
            // panelExperMode
            // 
            this.panelExperMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelExperMode.Controls.Add(this.panelPictureBoxExpertMode);
            this.panelExperMode.Controls.Add(this.panelStatus);
            this.panelExperMode.Controls.Add(this.buttonClearLog);
            this.panelExperMode.Controls.Add(this.buttonReset);
            this.panelExperMode.Controls.Add(this.panelTextBox);
            this.panelExperMode.Location = new System.Drawing.Point(181, 12);
            this.panelExperMode.Name = "panelExperMode";
            this.panelExperMode.Size = new System.Drawing.Size(789, 536);
            this.panelExperMode.TabIndex = 130;
            this.panelExperMode.Visible = false;
            // 
            // panelPictureBoxExpertMode
            // 
            this.panelPictureBoxExpertMode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPictureBoxExpertMode.Controls.Add(this.pictureBoxOverAllImageExpertMode);
            this.panelPictureBoxExpertMode.Location = new System.Drawing.Point(5, 4);
            this.panelPictureBoxExpertMode.Name = "panelPictureBoxExpertMode";
            this.panelPictureBoxExpertMode.Size = new System.Drawing.Size(333, 192);
            this.panelPictureBoxExpertMode.TabIndex = 130;
            // 
            // pictureBoxOverAllImageExpertMode
            // 
            this.pictureBoxOverAllImageExpertMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxOverAllImageExpertMode.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxOverAllImageExpertMode.Name = "pictureBoxOverAllImageExpertMode";
            this.pictureBoxOverAllImageExpertMode.Size = new System.Drawing.Size(331, 190);
            this.pictureBoxOverAllImageExpertMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOverAllImageExpertMode.TabIndex = 0;
            this.pictureBoxOverAllImageExpertMode.TabStop = false;
            // 
            // panelUserMode
            // 
            this.panelUserMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUserMode.Controls.Add(this.progressBarImageRecording);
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
            // panelExpertModeControls
            // 
            this.panelExpertModeControls.Controls.Add(this.buttonCalibPhotos);
            this.panelExpertModeControls.Controls.Add(this.buttonAutoSetup);
            this.panelExpertModeControls.Controls.Add(this.buttonTestPhotos);
            this.panelExpertModeControls.Controls.Add(this.buttonFocus);
            this.panelExpertModeControls.Location = new System.Drawing.Point(4, 101);
            this.panelExpertModeControls.Name = "panelExpertModeControls";
            this.panelExpertModeControls.Size = new System.Drawing.Size(170, 386);
            this.panelExpertModeControls.TabIndex = 133;
            this.panelExpertModeControls.Visible = false;
            // 
            // buttonCalibPhotos
            // 
            this.buttonCalibPhotos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCalibPhotos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCalibPhotos.Location = new System.Drawing.Point(8, 105);
            this.buttonCalibPhotos.Name = "buttonCalibPhotos";
            this.buttonCalibPhotos.Size = new System.Drawing.Size(152, 41);
            this.buttonCalibPhotos.TabIndex = 127;
            this.buttonCalibPhotos.Text = "Calib Photos";
            this.buttonCalibPhotos.UseVisualStyleBackColor = true;
            // 
            // FotoCaptureWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(992, 554);
            this.Controls.Add(this.panelClassicStyleControls);
            this.Controls.Add(this.buttonLens);
            this.Controls.Add(this.buttonCamera);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelUserMode);
            this.Controls.Add(this.panelExpertModeControls);
            this.Controls.Add(this.panelExperMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FotoCaptureWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Photo Capture";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FotoCaptureWindow_Closing);
            this.Shown += new System.EventHandler(this.FotoCaptureWindow_Shown);
            this.Load += new System.EventHandler(this.FotoCaptureWindow_Load);
            this.groupBoxShutter.ResumeLayout(false);
            this.groupBoxAperture.ResumeLayout(false);
            this.panelPictureBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverallImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHistogramm)).EndInit();
            this.panelFocusQuestion.ResumeLayout(false);
            this.panelFocusQuestion.PerformLayout();
            this.groupBoxSensitivity.ResumeLayout(false);
            this.panelCapture.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.panelTextBox.ResumeLayout(false);
            this.panelExperMode.ResumeLayout(false);
            this.panelExperMode.PerformLayout();
            this.panelPictureBoxExpertMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOverAllImageExpertMode)).EndInit();
            this.panelUserMode.ResumeLayout(false);
            this.panelClassicStyleControls.ResumeLayout(false);
            this.panelExpertModeControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
