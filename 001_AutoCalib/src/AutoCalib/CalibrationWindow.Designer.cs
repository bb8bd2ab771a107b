namespace AutoCalib
{
    partial class CalibrationWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNextFinish = new System.Windows.Forms.Button();
            this.tabPageComputation = new System.Windows.Forms.TabPage();
            this.groupBoxApplycalib = new System.Windows.Forms.GroupBox();
            this.richTextBoxCalComment = new System.Windows.Forms.RichTextBox();
            this.textBoxnamecalib = new System.Windows.Forms.TextBox();
            this.buttonSaveNewCalibration = new System.Windows.Forms.Button();
            this.groupBoxComputeCalibration = new System.Windows.Forms.GroupBox();
            this.buttonProgressbarRed = new System.Windows.Forms.Button();
            this.textBoxstateofcomp = new System.Windows.Forms.TextBox();
            this.progressBarcalibrationcomputation = new System.Windows.Forms.ProgressBar();
            this.buttonstartcomputation = new System.Windows.Forms.Button();
            this.tabPageWallCorners = new System.Windows.Forms.TabPage();
            this.labelAutodetectionStatus = new System.Windows.Forms.Label();
            this.textBoxdetectionstatus = new System.Windows.Forms.TextBox();
            this.groupBoxwallCorners = new System.Windows.Forms.GroupBox();
            this.buttonShowFullImageCorner = new System.Windows.Forms.Button();
            this.labelWallAspect = new System.Windows.Forms.Label();
            this.buttonWallCorner_Right = new myRepeatButton.RepeatButton();
            this.textBoxaswpectratio = new System.Windows.Forms.TextBox();
            this.buttonRemoveCorner = new System.Windows.Forms.Button();
            this.buttonClearCorner = new System.Windows.Forms.Button();
            this.buttonWallCorner_Left = new myRepeatButton.RepeatButton();
            this.labelCornerFineTuning = new System.Windows.Forms.Label();
            this.listBoxWallCorners = new System.Windows.Forms.ListBox();
            this.labelCornerDetection = new System.Windows.Forms.Label();
            this.buttonWallCorner_Down = new myRepeatButton.RepeatButton();
            this.buttonWallCorner_Up = new myRepeatButton.RepeatButton();
            this.buttonStartFindWallCorners = new System.Windows.Forms.Button();
            this.progressBarWallCornerDetectionStatus = new System.Windows.Forms.ProgressBar();
            this.panelPictureBox = new System.Windows.Forms.Panel();
            this.pictureBoxWallCorners = new System.Windows.Forms.PictureBox();
            this.tabPageFoto = new System.Windows.Forms.TabPage();
            this.groupBoxManualCapture = new System.Windows.Forms.GroupBox();
            this.buttonStartManualRecordig = new System.Windows.Forms.Button();
            this.buttonresetpatterns = new System.Windows.Forms.Button();
            this.buttonnextpattern1 = new System.Windows.Forms.Button();
            this.buttonlastpattern = new System.Windows.Forms.Button();
            this.buttonRemoveManualPhoto = new System.Windows.Forms.Button();
            this.buttonAddManualPhoto = new System.Windows.Forms.Button();
            this.listBoxManualPhotos = new System.Windows.Forms.ListBox();
            this.groupBoxAutomaticCapture = new System.Windows.Forms.GroupBox();
            this.buttonStartAutomaticRecording = new System.Windows.Forms.Button();
            this.checkBoxColorCalibration = new System.Windows.Forms.CheckBox();
            this.checkBoxGeometryCalibration = new System.Windows.Forms.CheckBox();
            this.buttonStartautomaticcapture = new System.Windows.Forms.Button();
            this.tabControlWizzard = new System.Windows.Forms.TabControl();
            this.labelSystemMessage = new System.Windows.Forms.Label();
            this.textBoxSystemMessage = new System.Windows.Forms.TextBox();
            this.timerWallCornersAutodetect = new System.Windows.Forms.Timer(this.components);
            this.timerAutostartCalibrationComputation = new System.Windows.Forms.Timer(this.components);
            this.timerTabPageIndexSelect = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshWallCorners = new System.Windows.Forms.Timer(this.components);
            this.timerAutosave = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkersSendCalibData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerReceiveCalibrationData = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSavecalibrationData = new System.ComponentModel.BackgroundWorker();
            this.tabPageComputation.SuspendLayout();
            this.groupBoxApplycalib.SuspendLayout();
            this.groupBoxComputeCalibration.SuspendLayout();
            this.tabPageWallCorners.SuspendLayout();
            this.groupBoxwallCorners.SuspendLayout();
            this.panelPictureBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWallCorners)).BeginInit();
            this.tabPageFoto.SuspendLayout();
            this.groupBoxManualCapture.SuspendLayout();
            this.groupBoxAutomaticCapture.SuspendLayout();
            this.tabControlWizzard.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.buttonCancel.Location = new System.Drawing.Point(8, 513);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(200, 35);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNextFinish
            // 
            this.buttonNextFinish.Enabled = false;
            this.buttonNextFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.buttonNextFinish.Location = new System.Drawing.Point(785, 513);
            this.buttonNextFinish.Name = "buttonNextFinish";
            this.buttonNextFinish.Size = new System.Drawing.Size(200, 35);
            this.buttonNextFinish.TabIndex = 4;
            this.buttonNextFinish.TabStop = false;
            this.buttonNextFinish.Text = "Next Step";
            this.buttonNextFinish.UseVisualStyleBackColor = true;
            this.buttonNextFinish.Click += new System.EventHandler(this.buttonNextFinish_Click);
            // 
            // tabPageComputation
            // 
            this.tabPageComputation.Controls.Add(this.groupBoxApplycalib);
            this.tabPageComputation.Controls.Add(this.groupBoxComputeCalibration);
            this.tabPageComputation.Location = new System.Drawing.Point(4, 29);
            this.tabPageComputation.Name = "tabPageComputation";
            this.tabPageComputation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageComputation.Size = new System.Drawing.Size(977, 452);
            this.tabPageComputation.TabIndex = 4;
            this.tabPageComputation.Text = "Computation";
            this.tabPageComputation.UseVisualStyleBackColor = true;
            this.tabPageComputation.Enter += new System.EventHandler(this.tabPageComputation_Enter);
            // 
            // groupBoxApplycalib
            // 
            this.groupBoxApplycalib.Controls.Add(this.richTextBoxCalComment);
            this.groupBoxApplycalib.Controls.Add(this.textBoxnamecalib);
            this.groupBoxApplycalib.Controls.Add(this.buttonSaveNewCalibration);
            this.groupBoxApplycalib.Enabled = false;
            this.groupBoxApplycalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.groupBoxApplycalib.Location = new System.Drawing.Point(8, 188);
            this.groupBoxApplycalib.Name = "groupBoxApplycalib";
            this.groupBoxApplycalib.Size = new System.Drawing.Size(925, 254);
            this.groupBoxApplycalib.TabIndex = 3;
            this.groupBoxApplycalib.TabStop = false;
            this.groupBoxApplycalib.Text = "Storage of Calibration Data";
            // 
            // richTextBoxCalComment
            // 
            this.richTextBoxCalComment.Enabled = false;
            this.richTextBoxCalComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.75F);
            this.richTextBoxCalComment.Location = new System.Drawing.Point(315, 89);
            this.richTextBoxCalComment.MaxLength = 512;
            this.richTextBoxCalComment.Name = "richTextBoxCalComment";
            this.richTextBoxCalComment.ReadOnly = true;
            this.richTextBoxCalComment.Size = new System.Drawing.Size(603, 90);
            this.richTextBoxCalComment.TabIndex = 6;
            this.richTextBoxCalComment.TabStop = false;
            this.richTextBoxCalComment.Text = "Comment";
            // 
            // textBoxnamecalib
            // 
            this.textBoxnamecalib.Enabled = false;
            this.textBoxnamecalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.74545F);
            this.textBoxnamecalib.Location = new System.Drawing.Point(315, 49);
            this.textBoxnamecalib.MaxLength = 120;
            this.textBoxnamecalib.Name = "textBoxnamecalib";
            this.textBoxnamecalib.ReadOnly = true;
            this.textBoxnamecalib.Size = new System.Drawing.Size(603, 28);
            this.textBoxnamecalib.TabIndex = 4;
            this.textBoxnamecalib.TabStop = false;
            this.textBoxnamecalib.Text = "Calibration Name";
            // 
            // buttonSaveNewCalibration
            // 

            this.buttonSaveNewCalibration.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSaveNewCalibration.Enabled = false;
            this.buttonSaveNewCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold);
            this.buttonSaveNewCalibration.Location = new System.Drawing.Point(19, 49);
            this.buttonSaveNewCalibration.Name = "buttonSaveNewCalibration";
            this.buttonSaveNewCalibration.Size = new System.Drawing.Size(244, 130);
            this.buttonSaveNewCalibration.TabIndex = 1;
            this.buttonSaveNewCalibration.TabStop = false;
            this.buttonSaveNewCalibration.Text = "Save new Calibration";
            buttonSaveNewCalibration.UseVisualStyleBackColor = true;
            this.buttonSaveNewCalibration.Click += new System.EventHandler(this.buttonSaveNewCalibration_Click);
            // 
            // groupBoxComputeCalibration
            // 
            this.groupBoxComputeCalibration.Controls.Add(this.buttonProgressbarRed);
            this.groupBoxComputeCalibration.Controls.Add(this.textBoxstateofcomp);
            this.groupBoxComputeCalibration.Controls.Add(this.progressBarcalibrationcomputation);
            this.groupBoxComputeCalibration.Controls.Add(this.buttonstartcomputation);
            this.groupBoxComputeCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.groupBoxComputeCalibration.Location = new System.Drawing.Point(8, 9);
            this.groupBoxComputeCalibration.Name = "groupBoxComputeCalibration";
            this.groupBoxComputeCalibration.Size = new System.Drawing.Size(925, 158);
            this.groupBoxComputeCalibration.TabIndex = 2;
            this.groupBoxComputeCalibration.TabStop = false;
            this.groupBoxComputeCalibration.Text = "Computation of Calibration Paramaters";
            // 
            // buttonProgressbarRed
            // 
            this.buttonProgressbarRed.BackColor = System.Drawing.Color.Red;
            this.buttonProgressbarRed.Enabled = false;
            this.buttonProgressbarRed.ForeColor = System.Drawing.SystemColors.Control;
            this.buttonProgressbarRed.Location = new System.Drawing.Point(315, 39);
            this.buttonProgressbarRed.Name = "buttonProgressbarRed";
            this.buttonProgressbarRed.Size = new System.Drawing.Size(603, 36);
            this.buttonProgressbarRed.TabIndex = 3;
            this.buttonProgressbarRed.TabStop = false;
            this.buttonProgressbarRed.Text = "Calibration   F A I L E D";
            this.buttonProgressbarRed.UseVisualStyleBackColor = false;
            this.buttonProgressbarRed.Visible = false;
            // 
            // textBoxstateofcomp
            // 
            this.textBoxstateofcomp.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.textBoxstateofcomp.Location = new System.Drawing.Point(315, 95);
            this.textBoxstateofcomp.MaxLength = 1024;
            this.textBoxstateofcomp.Name = "textBoxstateofcomp";
            this.textBoxstateofcomp.ReadOnly = true;
            this.textBoxstateofcomp.Size = new System.Drawing.Size(603, 32);
            this.textBoxstateofcomp.TabIndex = 2;
            this.textBoxstateofcomp.TabStop = false;
            // 
            // progressBarcalibrationcomputation
            // 
            this.progressBarcalibrationcomputation.Location = new System.Drawing.Point(315, 39);
            this.progressBarcalibrationcomputation.Name = "progressBarcalibrationcomputation";
            this.progressBarcalibrationcomputation.Size = new System.Drawing.Size(603, 36);
            this.progressBarcalibrationcomputation.Step = 1;
            this.progressBarcalibrationcomputation.TabIndex = 1;
            this.progressBarcalibrationcomputation.UseWaitCursor = true;
            // 
            // buttonstartcomputation
            // 
            this.buttonstartcomputation.BackColor = System.Drawing.SystemColors.Control;
            this.buttonstartcomputation.Enabled = false;
            this.buttonstartcomputation.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold);
            this.buttonstartcomputation.Location = new System.Drawing.Point(19, 39);
            this.buttonstartcomputation.Name = "buttonstartcomputation";
            this.buttonstartcomputation.Size = new System.Drawing.Size(244, 90);
            this.buttonstartcomputation.TabIndex = 0;
            this.buttonstartcomputation.TabStop = false;
            this.buttonstartcomputation.Text = "Start Computation";
            this.buttonstartcomputation.UseVisualStyleBackColor = true;
            this.buttonstartcomputation.Click += new System.EventHandler(this.buttonstartcomputation_Click);
            // 
            // tabPageWallCorners
            // 
            this.tabPageWallCorners.Controls.Add(this.labelAutodetectionStatus);
            this.tabPageWallCorners.Controls.Add(this.textBoxdetectionstatus);
            this.tabPageWallCorners.Controls.Add(this.groupBoxwallCorners);
            this.tabPageWallCorners.Controls.Add(this.buttonStartFindWallCorners);
            this.tabPageWallCorners.Controls.Add(this.progressBarWallCornerDetectionStatus);
            this.tabPageWallCorners.Controls.Add(this.panelPictureBox);
            this.tabPageWallCorners.Location = new System.Drawing.Point(4, 29);
            this.tabPageWallCorners.Name = "tabPageWallCorners";
            this.tabPageWallCorners.Size = new System.Drawing.Size(977, 452);
            this.tabPageWallCorners.TabIndex = 6;
            this.tabPageWallCorners.Text = "Corner Detection";
            this.tabPageWallCorners.UseVisualStyleBackColor = true;
            this.tabPageWallCorners.Leave += new System.EventHandler(this.tabPageWallCorners_Leave);
            this.tabPageWallCorners.Enter += new System.EventHandler(this.tabPageWallCorners_Enter);
            // 
            // labelAutodetectionStatus
            // 
            this.labelAutodetectionStatus.AutoSize = true;
            this.labelAutodetectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelAutodetectionStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelAutodetectionStatus.Location = new System.Drawing.Point(487, 14);
            this.labelAutodetectionStatus.Name = "labelAutodetectionStatus";
            this.labelAutodetectionStatus.Size = new System.Drawing.Size(139, 17);
            this.labelAutodetectionStatus.TabIndex = 39;
            this.labelAutodetectionStatus.Text = "Autodetection Status";
            // 
            // textBoxdetectionstatus
            // 
            this.textBoxdetectionstatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.textBoxdetectionstatus.Location = new System.Drawing.Point(653, 11);
            this.textBoxdetectionstatus.Name = "textBoxdetectionstatus";
            this.textBoxdetectionstatus.Size = new System.Drawing.Size(319, 23);
            this.textBoxdetectionstatus.TabIndex = 38;
            this.textBoxdetectionstatus.TabStop = false;
            this.textBoxdetectionstatus.Text = "Click Autodetection or specify the corners manually.";
            // 
            // groupBoxwallCorners
            // 
            this.groupBoxwallCorners.Controls.Add(this.buttonShowFullImageCorner);
            this.groupBoxwallCorners.Controls.Add(this.labelWallAspect);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Right);
            this.groupBoxwallCorners.Controls.Add(this.textBoxaswpectratio);
            this.groupBoxwallCorners.Controls.Add(this.buttonRemoveCorner);
            this.groupBoxwallCorners.Controls.Add(this.buttonClearCorner);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Left);
            this.groupBoxwallCorners.Controls.Add(this.labelCornerFineTuning);
            this.groupBoxwallCorners.Controls.Add(this.listBoxWallCorners);
            this.groupBoxwallCorners.Controls.Add(this.labelCornerDetection);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Down);
            this.groupBoxwallCorners.Controls.Add(this.buttonWallCorner_Up);
            this.groupBoxwallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.groupBoxwallCorners.Location = new System.Drawing.Point(516, 67);
            this.groupBoxwallCorners.Name = "groupBoxwallCorners";
            this.groupBoxwallCorners.Size = new System.Drawing.Size(456, 378);
            this.groupBoxwallCorners.TabIndex = 11;
            this.groupBoxwallCorners.TabStop = false;
            this.groupBoxwallCorners.Text = "Manual Corner Specification";
            // 
            // buttonShowFullImageCorner
            // 
            this.buttonShowFullImageCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonShowFullImageCorner.Location = new System.Drawing.Point(10, 37);
            this.buttonShowFullImageCorner.Name = "buttonShowFullImageCorner";
            this.buttonShowFullImageCorner.Size = new System.Drawing.Size(180, 54);
            this.buttonShowFullImageCorner.TabIndex = 7;
            this.buttonShowFullImageCorner.TabStop = false;
            this.buttonShowFullImageCorner.Text = "Show Full Image";
            this.buttonShowFullImageCorner.UseVisualStyleBackColor = true;
            this.buttonShowFullImageCorner.Click += new System.EventHandler(this.buttonShowFullImageCorner_Click);
            // 
            // labelWallAspect
            // 
            this.labelWallAspect.AutoSize = true;
            this.labelWallAspect.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.labelWallAspect.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelWallAspect.Location = new System.Drawing.Point(220, 342);
            this.labelWallAspect.Name = "labelWallAspect";
            this.labelWallAspect.Size = new System.Drawing.Size(93, 20);
            this.labelWallAspect.TabIndex = 13;
            this.labelWallAspect.Text = "Wall Aspect";
            // 
            // buttonWallCorner_Right
            // 
            this.buttonWallCorner_Right.Enabled = false;
            this.buttonWallCorner_Right.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonWallCorner_Right.Location = new System.Drawing.Point(126, 254);
            this.buttonWallCorner_Right.Name = "buttonWallCorner_Right";
            this.buttonWallCorner_Right.Size = new System.Drawing.Size(69, 54);
            this.buttonWallCorner_Right.TabIndex = 36;
            this.buttonWallCorner_Right.TabStop = false;
            this.buttonWallCorner_Right.Text = "Right";
            this.buttonWallCorner_Right.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Right.Click += new System.EventHandler(this.buttonWallCorner_Right_Click);
            // 
            // textBoxaswpectratio
            // 
            this.textBoxaswpectratio.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.textBoxaswpectratio.Location = new System.Drawing.Point(335, 339);
            this.textBoxaswpectratio.MaxLength = 5;
            this.textBoxaswpectratio.Name = "textBoxaswpectratio";
            this.textBoxaswpectratio.Size = new System.Drawing.Size(110, 25);
            this.textBoxaswpectratio.TabIndex = 12;
            this.textBoxaswpectratio.TabStop = false;
            // 
            // buttonRemoveCorner
            // 
            this.buttonRemoveCorner.Enabled = false;
            this.buttonRemoveCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.buttonRemoveCorner.Location = new System.Drawing.Point(251, 260);
            this.buttonRemoveCorner.Name = "buttonRemoveCorner";
            this.buttonRemoveCorner.Size = new System.Drawing.Size(94, 65);
            this.buttonRemoveCorner.TabIndex = 9;
            this.buttonRemoveCorner.TabStop = false;
            this.buttonRemoveCorner.Text = "Delete Selected";
            this.buttonRemoveCorner.UseVisualStyleBackColor = true;
            this.buttonRemoveCorner.Click += new System.EventHandler(this.buttonRemoveCorner_Click);
            // 
            // buttonClearCorner
            // 
            this.buttonClearCorner.Enabled = false;
            this.buttonClearCorner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.buttonClearCorner.Location = new System.Drawing.Point(351, 260);
            this.buttonClearCorner.Name = "buttonClearCorner";
            this.buttonClearCorner.Size = new System.Drawing.Size(94, 66);
            this.buttonClearCorner.TabIndex = 3;
            this.buttonClearCorner.TabStop = false;
            this.buttonClearCorner.Text = "Clear";
            this.buttonClearCorner.UseVisualStyleBackColor = true;
            this.buttonClearCorner.Click += new System.EventHandler(this.buttonClearCorner_Click);
            // 
            // buttonWallCorner_Left
            // 
            this.buttonWallCorner_Left.Enabled = false;
            this.buttonWallCorner_Left.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonWallCorner_Left.Location = new System.Drawing.Point(10, 254);
            this.buttonWallCorner_Left.Name = "buttonWallCorner_Left";
            this.buttonWallCorner_Left.Size = new System.Drawing.Size(69, 54);
            this.buttonWallCorner_Left.TabIndex = 35;
            this.buttonWallCorner_Left.TabStop = false;
            this.buttonWallCorner_Left.Text = "Left";
            this.buttonWallCorner_Left.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Left.Click += new System.EventHandler(this.buttonWallCorner_Left_Click);
            // 
            // labelCornerFineTuning
            // 
            this.labelCornerFineTuning.AutoSize = true;
            this.labelCornerFineTuning.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.labelCornerFineTuning.Location = new System.Drawing.Point(10, 131);
            this.labelCornerFineTuning.Name = "labelCornerFineTuning";
            this.labelCornerFineTuning.Size = new System.Drawing.Size(180, 24);
            this.labelCornerFineTuning.TabIndex = 3;
            this.labelCornerFineTuning.Text = "Corner Finetuning";
            this.labelCornerFineTuning.Visible = false;
            // 
            // listBoxWallCorners
            // 
            this.listBoxWallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.74545F);
            this.listBoxWallCorners.FormattingEnabled = true;
            this.listBoxWallCorners.ItemHeight = 22;
            this.listBoxWallCorners.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.listBoxWallCorners.Location = new System.Drawing.Point(251, 131);
            this.listBoxWallCorners.Name = "listBoxWallCorners";
            this.listBoxWallCorners.Size = new System.Drawing.Size(194, 114);
            this.listBoxWallCorners.TabIndex = 7;
            this.listBoxWallCorners.TabStop = false;
            this.listBoxWallCorners.SelectedIndexChanged += new System.EventHandler(this.listBoxWallCorners_SelectedIndexChanged);
            // 
            // labelCornerDetection
            // 
            this.labelCornerDetection.AutoSize = true;
            this.labelCornerDetection.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.labelCornerDetection.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelCornerDetection.Location = new System.Drawing.Point(246, 102);
            this.labelCornerDetection.Name = "labelCornerDetection";
            this.labelCornerDetection.Size = new System.Drawing.Size(174, 24);
            this.labelCornerDetection.TabIndex = 6;
            this.labelCornerDetection.Text = "Corner Coordinates";
            this.labelCornerDetection.Visible = false;
            // 
            // buttonWallCorner_Down
            // 
            this.buttonWallCorner_Down.Enabled = false;
            this.buttonWallCorner_Down.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonWallCorner_Down.Location = new System.Drawing.Point(67, 314);
            this.buttonWallCorner_Down.Name = "buttonWallCorner_Down";
            this.buttonWallCorner_Down.Size = new System.Drawing.Size(69, 54);
            this.buttonWallCorner_Down.TabIndex = 34;
            this.buttonWallCorner_Down.TabStop = false;
            this.buttonWallCorner_Down.Text = "Down";
            this.buttonWallCorner_Down.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Down.Click += new System.EventHandler(this.buttonWallCorner_Down_Click);
            // 
            // buttonWallCorner_Up
            // 
            this.buttonWallCorner_Up.Enabled = false;
            this.buttonWallCorner_Up.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonWallCorner_Up.Location = new System.Drawing.Point(67, 194);
            this.buttonWallCorner_Up.Name = "buttonWallCorner_Up";
            this.buttonWallCorner_Up.Size = new System.Drawing.Size(69, 54);
            this.buttonWallCorner_Up.TabIndex = 33;
            this.buttonWallCorner_Up.TabStop = false;
            this.buttonWallCorner_Up.Text = "Up";
            this.buttonWallCorner_Up.UseVisualStyleBackColor = true;
            this.buttonWallCorner_Up.Click += new System.EventHandler(this.buttonWallCorner_Up_Click);
            // 
            // buttonStartFindWallCorners
            // 
            this.buttonStartFindWallCorners.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.buttonStartFindWallCorners.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStartFindWallCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.buttonStartFindWallCorners.Location = new System.Drawing.Point(9, 7);
            this.buttonStartFindWallCorners.Name = "buttonStartFindWallCorners";
            this.buttonStartFindWallCorners.Size = new System.Drawing.Size(460, 54);
            this.buttonStartFindWallCorners.TabIndex = 10;
            this.buttonStartFindWallCorners.TabStop = false;
            this.buttonStartFindWallCorners.Text = "Start Wall Corner Autodetection";
            this.buttonStartFindWallCorners.UseVisualStyleBackColor = true;
            this.buttonStartFindWallCorners.Click += new System.EventHandler(this.buttonStartFindWallCorners_Click);
            // 
            // progressBarWallCornerDetectionStatus
            // 
            this.progressBarWallCornerDetectionStatus.Location = new System.Drawing.Point(490, 37);
            this.progressBarWallCornerDetectionStatus.Name = "progressBarWallCornerDetectionStatus";
            this.progressBarWallCornerDetectionStatus.Size = new System.Drawing.Size(482, 20);
            this.progressBarWallCornerDetectionStatus.TabIndex = 37;
            // 
            // panelPictureBox
            // 
            this.panelPictureBox.AutoScroll = true;
            this.panelPictureBox.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panelPictureBox.Controls.Add(this.pictureBoxWallCorners);
            this.panelPictureBox.Location = new System.Drawing.Point(9, 71);
            this.panelPictureBox.Name = "panelPictureBox";
            this.panelPictureBox.Size = new System.Drawing.Size(501, 374);
            this.panelPictureBox.TabIndex = 5;
            this.panelPictureBox.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelPictureBox_scroll);
            // 
            // pictureBoxWallCorners
            // 
            this.pictureBoxWallCorners.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxWallCorners.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxWallCorners.Name = "pictureBoxWallCorners";
            this.pictureBoxWallCorners.Size = new System.Drawing.Size(2203, 1017);
            this.pictureBoxWallCorners.TabIndex = 2;
            this.pictureBoxWallCorners.TabStop = false;
            this.pictureBoxWallCorners.Click += new System.EventHandler(this.pictureBoxWallCorners_Click);
            // 
            // tabPageFoto
            // 
            this.tabPageFoto.Controls.Add(this.groupBoxManualCapture);
            this.tabPageFoto.Controls.Add(this.groupBoxAutomaticCapture);
            this.tabPageFoto.Location = new System.Drawing.Point(4, 29);
            this.tabPageFoto.Name = "tabPageFoto";
            this.tabPageFoto.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFoto.Size = new System.Drawing.Size(977, 452);
            this.tabPageFoto.TabIndex = 2;
            this.tabPageFoto.Text = "Image Recording";
            this.tabPageFoto.UseVisualStyleBackColor = true;
            this.tabPageFoto.Leave += new System.EventHandler(this.tabPageFoto_Leave);
            this.tabPageFoto.Enter += new System.EventHandler(this.tabPageFoto_Enter);
            // 
            // groupBoxManualCapture
            // 
            this.groupBoxManualCapture.Controls.Add(this.buttonStartManualRecordig);
            this.groupBoxManualCapture.Controls.Add(this.buttonresetpatterns);
            this.groupBoxManualCapture.Controls.Add(this.buttonnextpattern1);
            this.groupBoxManualCapture.Controls.Add(this.buttonlastpattern);
            this.groupBoxManualCapture.Controls.Add(this.buttonRemoveManualPhoto);
            this.groupBoxManualCapture.Controls.Add(this.buttonAddManualPhoto);
            this.groupBoxManualCapture.Controls.Add(this.listBoxManualPhotos);
            this.groupBoxManualCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBoxManualCapture.Location = new System.Drawing.Point(347, 13);
            this.groupBoxManualCapture.Name = "groupBoxManualCapture";
            this.groupBoxManualCapture.Size = new System.Drawing.Size(612, 425);
            this.groupBoxManualCapture.TabIndex = 5;
            this.groupBoxManualCapture.TabStop = false;
            this.groupBoxManualCapture.Text = "Manual Image Recording Mode (Geometry Calibration only)";
            // 
            // buttonStartManualRecordig
            // 
            this.buttonStartManualRecordig.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonStartManualRecordig.Location = new System.Drawing.Point(6, 41);
            this.buttonStartManualRecordig.Name = "buttonStartManualRecordig";
            this.buttonStartManualRecordig.Size = new System.Drawing.Size(252, 35);
            this.buttonStartManualRecordig.TabIndex = 29;
            this.buttonStartManualRecordig.TabStop = false;
            this.buttonStartManualRecordig.Text = "Start Manual Recording";
            this.buttonStartManualRecordig.UseVisualStyleBackColor = true;
            this.buttonStartManualRecordig.Click += new System.EventHandler(this.buttonStartManualRecording_Click);
            // 
            // buttonresetpatterns
            // 
            this.buttonresetpatterns.Enabled = false;
            this.buttonresetpatterns.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonresetpatterns.Location = new System.Drawing.Point(456, 384);
            this.buttonresetpatterns.Name = "buttonresetpatterns";
            this.buttonresetpatterns.Size = new System.Drawing.Size(150, 35);
            this.buttonresetpatterns.TabIndex = 28;
            this.buttonresetpatterns.TabStop = false;
            this.buttonresetpatterns.Text = "Reset";
            this.buttonresetpatterns.UseVisualStyleBackColor = true;
            this.buttonresetpatterns.Click += new System.EventHandler(this.buttonresetpatterns_Click);
            // 
            // buttonnextpattern1
            // 
            this.buttonnextpattern1.Enabled = false;
            this.buttonnextpattern1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonnextpattern1.Location = new System.Drawing.Point(456, 41);
            this.buttonnextpattern1.Name = "buttonnextpattern1";
            this.buttonnextpattern1.Size = new System.Drawing.Size(150, 35);
            this.buttonnextpattern1.TabIndex = 27;
            this.buttonnextpattern1.TabStop = false;
            this.buttonnextpattern1.Text = "Next Pattern";
            this.buttonnextpattern1.UseVisualStyleBackColor = true;
            this.buttonnextpattern1.Click += new System.EventHandler(this.buttonnextpattern1_Click);
            // 
            // buttonlastpattern
            // 
            this.buttonlastpattern.Enabled = false;
            this.buttonlastpattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonlastpattern.Location = new System.Drawing.Point(300, 41);
            this.buttonlastpattern.Name = "buttonlastpattern";
            this.buttonlastpattern.Size = new System.Drawing.Size(150, 35);
            this.buttonlastpattern.TabIndex = 26;
            this.buttonlastpattern.TabStop = false;
            this.buttonlastpattern.Text = "Last Pattern";
            this.buttonlastpattern.UseVisualStyleBackColor = true;
            this.buttonlastpattern.Click += new System.EventHandler(this.buttonlastpattern_Click);
            // 
            // buttonRemoveManualPhoto
            // 
            this.buttonRemoveManualPhoto.Enabled = false;
            this.buttonRemoveManualPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonRemoveManualPhoto.Location = new System.Drawing.Point(162, 384);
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
            this.buttonAddManualPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.78182F);
            this.buttonAddManualPhoto.Location = new System.Drawing.Point(6, 384);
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
            this.listBoxManualPhotos.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.listBoxManualPhotos.FormattingEnabled = true;
            this.listBoxManualPhotos.ItemHeight = 24;
            this.listBoxManualPhotos.Location = new System.Drawing.Point(6, 84);
            this.listBoxManualPhotos.Name = "listBoxManualPhotos";
            this.listBoxManualPhotos.Size = new System.Drawing.Size(600, 244);
            this.listBoxManualPhotos.TabIndex = 0;
            // 
            // groupBoxAutomaticCapture
            // 
            this.groupBoxAutomaticCapture.Controls.Add(this.buttonStartAutomaticRecording);

            this.groupBoxAutomaticCapture.Controls.Add(this.checkBoxColorCalibration);
            this.groupBoxAutomaticCapture.Controls.Add(this.checkBoxGeometryCalibration);


            this.groupBoxAutomaticCapture.Controls.Add(this.buttonStartautomaticcapture);
            this.groupBoxAutomaticCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.groupBoxAutomaticCapture.Location = new System.Drawing.Point(6, 13);
            this.groupBoxAutomaticCapture.Name = "groupBoxAutomaticCapture";
            this.groupBoxAutomaticCapture.Size = new System.Drawing.Size(335, 425);
            this.groupBoxAutomaticCapture.TabIndex = 3;
            this.groupBoxAutomaticCapture.TabStop = false;
            this.groupBoxAutomaticCapture.Text = "Automatic Image Recording Mode";
            // 
            // buttonStartAutomaticRecording
            // 
            this.buttonStartAutomaticRecording.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.buttonStartAutomaticRecording.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonStartAutomaticRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.buttonStartAutomaticRecording.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStartAutomaticRecording.Location = new System.Drawing.Point(6, 163);
            this.buttonStartAutomaticRecording.Name = "buttonStartAutomaticRecording";
            this.buttonStartAutomaticRecording.Size = new System.Drawing.Size(323, 125);
            this.buttonStartAutomaticRecording.TabIndex = 4;
            this.buttonStartAutomaticRecording.TabStop = false;
            this.buttonStartAutomaticRecording.Text = "Automatic Image Recording ";
            this.buttonStartAutomaticRecording.UseMnemonic = false;
            this.buttonStartAutomaticRecording.UseVisualStyleBackColor = false;
            this.buttonStartAutomaticRecording.Click += new System.EventHandler(this.buttonStartAutomaticRecording_Click);
            // 
            // checkBoxColorCalibration
            // 
            this.checkBoxColorCalibration.AutoSize = true;
            this.checkBoxColorCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.checkBoxColorCalibration.Location = new System.Drawing.Point(6, 84);
            this.checkBoxColorCalibration.Name = "checkBoxColorCalibration";
            this.checkBoxColorCalibration.Size = new System.Drawing.Size(196, 28);
            this.checkBoxColorCalibration.TabIndex = 2;
            this.checkBoxColorCalibration.TabStop = false;
            this.checkBoxColorCalibration.Text = "Do Color Calibration";
            this.checkBoxColorCalibration.UseVisualStyleBackColor = true;
            this.checkBoxColorCalibration.Visible = false;
            // 
            // checkBoxGeometryCalibration
            // 
            this.checkBoxGeometryCalibration.AutoSize = true;
            this.checkBoxGeometryCalibration.Checked = true;
            this.checkBoxGeometryCalibration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGeometryCalibration.Enabled = false;
            this.checkBoxGeometryCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.checkBoxGeometryCalibration.Location = new System.Drawing.Point(6, 54);
            this.checkBoxGeometryCalibration.Name = "checkBoxGeometryCalibration";
            this.checkBoxGeometryCalibration.Size = new System.Drawing.Size(233, 28);
            this.checkBoxGeometryCalibration.TabIndex = 1;
            this.checkBoxGeometryCalibration.TabStop = false;
            this.checkBoxGeometryCalibration.Text = "Do Geometry Calibration";
            this.checkBoxGeometryCalibration.UseVisualStyleBackColor = true;
            // 
            // buttonStartautomaticcapture
            // 
            this.buttonStartautomaticcapture.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStartautomaticcapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStartautomaticcapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.buttonStartautomaticcapture.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonStartautomaticcapture.Location = new System.Drawing.Point(6, 294);
            this.buttonStartautomaticcapture.Name = "buttonStartautomaticcapture";
            this.buttonStartautomaticcapture.Size = new System.Drawing.Size(323, 125);
            this.buttonStartautomaticcapture.TabIndex = 0;
            this.buttonStartautomaticcapture.TabStop = false;
            this.buttonStartautomaticcapture.Text = "Image Recording Assistant";
            this.buttonStartautomaticcapture.UseMnemonic = false;
            this.buttonStartautomaticcapture.UseVisualStyleBackColor = false;
            this.buttonStartautomaticcapture.Click += new System.EventHandler(this.buttonStartautomaticcapture_Click);
            // 
            // tabControlWizzard
            // 
            this.tabControlWizzard.Controls.Add(this.tabPageFoto);
            this.tabControlWizzard.Controls.Add(this.tabPageWallCorners);
            this.tabControlWizzard.Controls.Add(this.tabPageComputation);
            this.tabControlWizzard.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.tabControlWizzard.Location = new System.Drawing.Point(4, 0);
            this.tabControlWizzard.Name = "tabControlWizzard";
            this.tabControlWizzard.SelectedIndex = 0;
            this.tabControlWizzard.Size = new System.Drawing.Size(985, 485);
            this.tabControlWizzard.TabIndex = 0;
            // 
            // labelSystemMessage
            // 
            this.labelSystemMessage.AutoSize = true;
            this.labelSystemMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labelSystemMessage.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelSystemMessage.Location = new System.Drawing.Point(4, 486);
            this.labelSystemMessage.Name = "labelSystemMessage";
            this.labelSystemMessage.Size = new System.Drawing.Size(131, 20);
            this.labelSystemMessage.TabIndex = 5;
            this.labelSystemMessage.Text = "System Message";
            // 
            // textBoxSystemMessage
            // 
            this.textBoxSystemMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.textBoxSystemMessage.Location = new System.Drawing.Point(141, 487);
            this.textBoxSystemMessage.Name = "textBoxSystemMessage";
            this.textBoxSystemMessage.Size = new System.Drawing.Size(844, 21);
            this.textBoxSystemMessage.TabIndex = 6;
            this.textBoxSystemMessage.TabStop = false;
            // 
            // timerWallCornersAutodetect
            // 
            this.timerWallCornersAutodetect.Tick += new System.EventHandler(this.timerWallCornersAutodetect_Tick);
            // 
            // timerAutostartCalibrationComputation
            // 
            this.timerAutostartCalibrationComputation.Tick += new System.EventHandler(this.timerAutostartCalibrationComputation_Tick);
            // 
            // timerTabPageIndexSelect
            // 
            this.timerTabPageIndexSelect.Tick += new System.EventHandler(this.timerTabPageIndexSelect_Tick);
            // 
            // timerRefreshWallCorners
            // 
            this.timerRefreshWallCorners.Tick += new System.EventHandler(this.timerRefreshWallCorners_Tick);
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
            // CalibrationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 554);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControlWizzard);
            this.Controls.Add(this.buttonNextFinish);
            this.Controls.Add(this.labelSystemMessage);
            this.Controls.Add(this.textBoxSystemMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Smart VR-Wall Calibration";
            // 
            // CalibrationWindow
            // 
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CalibrationWindow_Closed);
            this.tabPageComputation.ResumeLayout(false);
            this.groupBoxApplycalib.ResumeLayout(false);
            this.groupBoxApplycalib.PerformLayout();
            this.groupBoxComputeCalibration.ResumeLayout(false);
            this.groupBoxComputeCalibration.PerformLayout();
            this.tabPageWallCorners.ResumeLayout(false);
            this.tabPageWallCorners.PerformLayout();
            this.groupBoxwallCorners.ResumeLayout(false);
            this.groupBoxwallCorners.PerformLayout();
            this.panelPictureBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWallCorners)).EndInit();
            this.tabPageFoto.ResumeLayout(false);
            this.groupBoxManualCapture.ResumeLayout(false);
            this.groupBoxAutomaticCapture.ResumeLayout(false);
            this.groupBoxAutomaticCapture.PerformLayout();
            this.tabControlWizzard.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
