/*
 * A Windows Forms control window for a projector wall. From it the operator powers the remote
 * engine on or off, blanks or freezes the image, applies view presets, drives a remote picture
 * viewer and manages stored calibrations, and every remote action goes through aconf.netCommands.
 * The shared VRWall object aconf holds both configuration and live state (powerstate,
 * standbyState, freezeState, selectedVC, the toggle arrays and the alive flags), which the
 * handlers read and write. Two timers run the health loop: one starts an asynchronous ping per
 * device, the completion callback records each device as up or down, and the other turns those
 * records into icons, tooltips, the power state and the enabled buttons. Preset clicks go through
 * a double-click timer before buttonPreset_i_set applies them, and most actions call unFreeze
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace AutoCalib
{
    public unsafe partial class MainWindow: System.Windows.Forms.Form
    {
		/// <summary>
		/// Resource manager for the form. UpdateSystemState loads the "stop", "ok" and "question"
		/// status images from it by name on every refresh.
		/// </summary>
		public System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
		/// <summary>
		/// Shared configuration and runtime state. Handlers read and set its flags and send every
		/// remote command through its netCommands object.
		/// </summary>
		public VRWall aconf;

		// timers
		public System.Windows.Forms.Timer clickTimer;

		// presentation mode
		public bool Slideshowrunning = false;
		/// <summary>
		/// Mirrors the crop state last sent to the picture viewer. Reset, zoom plus and zoom minus
		/// all clear it.
		/// </summary>
		public bool isCrop = false;

		// navigation
		public System.Windows.Forms.Timer timerpictureViewerDiashow;
		public myRepeatButton.RepeatButton buttonPosUpLeft;
		public myRepeatButton.RepeatButton buttonPosUpRight;
		public myRepeatButton.RepeatButton buttonPosLeft;
		public myRepeatButton.RepeatButton buttonPosRight;
		public myRepeatButton.RepeatButton buttonPosDownLeft;
		public myRepeatButton.RepeatButton buttonPosUp;
		public myRepeatButton.RepeatButton buttonPosDown;
		public myRepeatButton.RepeatButton buttonPosDownRight;
		public myRepeatButton.RepeatButton buttonZoomMinus;
		public myRepeatButton.RepeatButton buttonZoomPlus;
		public myRepeatButton.RepeatButton repeatButtonslidetimeplus;
		public myRepeatButton.RepeatButton repeatButtonslidetimeminus;
		/// <summary>
		/// Step multiplier for the position buttons: 1 normally, 10 in turbo mode. update_pos
		/// scales every step by it.
		/// </summary>
		public int turbo=1;
		/// <summary>
		/// Slideshow interval in seconds, kept within 1..120 by the plus and minus buttons. The
		/// default of 10 matches the 10000 ms the designer gives the slideshow timer.
		/// </summary>
		public int slidetime=10;

		/// <summary>
		/// The value of aconf.selectedVC before the picture viewer replaced it with 8. The close
		/// handler restores it.
		/// </summary>
		public int selectedVCbackup;
		/// <summary>
		/// List index of the calibration last applied or adopted. It stays -1 until GetCalibs first
		/// finds the active calibration, and while it is -1 a selection change applies nothing.
		/// </summary>
		public int currentCalibSelectionIndex = -1;
		/// <summary>
		/// Zeroed by GetCalibs and not read in the code shown here.
		/// </summary>
		public int numCalibs = -1;
		/// <summary>
		/// Calibration names in list order, so a list box index indexes this array directly. It
		/// stays null until the calibration screen is first opened.
		/// </summary>
		public String[] calibnames;
		/// <summary>
		/// Set when the cleanup worker is started, so the worker runs at most once per session.
		/// </summary>
		public bool oldCalibDirectoriesWhereRemoved = false;

		/// <summary>
		/// Picture viewer display flags. Together they choose the code written to
		/// aconf.toggleViewMode[8]: stereo gives 0, otherwise dynamic gives 3 and static gives 2.
		/// </summary>
		public bool pictureViewerIsStereo;
		public bool pictureViewerIsDynamic;

		// powerstate
        public UInt32 num_ips_to_ping;
        /// <summary>
        /// Positions of the engine and of the WLAN access point in the ping arrays; the WLAN index
        /// is -1 when there is no access point. Projectors take the indices before these. Example:
        /// with 3 projectors and a WLAN AP, idx_PP is 3 and idx_WLAN_AP is 4.
        /// </summary>
        public int idx_PP;
        public int idx_WLAN_AP;
		/// <summary>
		/// Parallel per-device arrays, all num_ips_to_ping long and indexed alike: the address, the
		/// count of consecutive failed pings, the state (-1 unknown, 0 down, 1 up), the Ping
		/// object, and whether a ping is outstanding.
		/// </summary>
		public string[] ips_to_ping;
        public uint[] ping_failcounters;
        public int[] deviceButtonState;
    	public System.Net.NetworkInformation.Ping[] pingobjects;		// Now handled with async PingCompletedCallback events!
        public bool[] ping_RUNNING;
		
		// Buttons
        public Button[] vcbuttons;
		/// <summary>
		/// The preset button whose first click is waiting on the click timer to decide between a
		/// single and a double click. It is null when no click is pending.
		/// </summary>
		private Button pendingButton;

        // Checkboxes
        public CheckBox[] PPBoxes;
        /// <summary>
        /// Projector status checkboxes and labels, indexed like the first entries of the ping
        /// arrays. Only the first aconf.numProjectorIPs of them are made visible.
        /// </summary>
        public CheckBox[] ProjBoxes;
        public Label[] ProjLabels;
		
		public static unsafe DTrackSDK* dt;

		/// <summary>
		/// Container that owns the timers, the tooltip and the tray icon, so that Dispose releases
		/// them together.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Constructors

		/// <summary>
		/// Requires aconf.ViewConfigs to hold at least eight names. The first eight preset buttons
		/// take those names as their text and are enabled only when the name is non-empty. The
		/// ninth button keeps its designer text "Picture Viewer", which buttonPreset_i_set checks
		/// for to open the viewer instead of a view config.
		/// </summary>
		public MainWindow(VRWall aconf)
		{
			this.aconf = aconf;
			InitializeComponent();

			// a second click on the same preset within the double-click time is a double click
			clickTimer = new System.Windows.Forms.Timer(this.components);
			clickTimer.Interval = SystemInformation.DoubleClickTime;
			clickTimer.Tick += new EventHandler(this.ClickTimer_Tick);

			vcbuttons = new Button[] { buttonPreset1, buttonPreset2, buttonPreset3, buttonPreset4,
				buttonPreset5, buttonPreset6, buttonPreset7, buttonPreset8, buttonPreset9 };
			// Only eight entries are copied, so the ninth (picture viewer) button keeps its fixed
			// text and stays enabled.
			for (int i = 0; i < 8; i++)
			{
				vcbuttons[i].Text = aconf.ViewConfigs[i];
				vcbuttons[i].Enabled = (aconf.ViewConfigs[i].Length > 0);
			}

			// Must follow InitializeComponent, because it collects the designer-created checkboxes
			// and labels and starts the ping timers.
			InitSystemState();
		}

		/* ******************************************************************************************************
		 * 
		 * Method: "Dispose(bool disposing)"
		 *
		 * @param disposing after shutdown, do not use any member variables!
		 * 
		 * ******************************************************************************************************
		*/
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Only the disposing path releases the component container. On the finalizer path the
			// call goes straight to the base Form.
			if(disposing)
			{
				try
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// The finally makes sure the base Form is disposed even if disposing a
					// component throws.
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}

		#endregion Constructors
		
		/***********************************************************************
		 * 
		 * GUI
		 * 
		 ***********************************************************************/
		#region GUI

		// UI elements
		public System.Windows.Forms.Label labelSmartVRWALL;
		public System.Windows.Forms.Label labelManager;
		
		public System.Windows.Forms.Panel panelStartScreen;
		public System.Windows.Forms.PictureBox pictureBoxStartScreen;
		
		public System.Windows.Forms.Panel panelMediaControl;
		public System.Windows.Forms.Button buttonPreset1;
		public System.Windows.Forms.Button buttonPreset2;
		public System.Windows.Forms.Button buttonPreset3;
		public System.Windows.Forms.Button buttonPreset4;
		public System.Windows.Forms.Button buttonPreset5;
		public System.Windows.Forms.Button buttonPreset6;
		public System.Windows.Forms.Button buttonPreset7;
		public System.Windows.Forms.Button buttonPreset8;
		public System.Windows.Forms.Button buttonPreset9;
		public System.Windows.Forms.Button buttonSwapEyes;
        public System.Windows.Forms.Button buttonPosEx;
		
		public System.Windows.Forms.Panel PanelState;
		public System.Windows.Forms.Label labelSystemState;
		public System.Windows.Forms.Label labelNetConnection;
		public System.Windows.Forms.Label labelWLAN;
		public System.Windows.Forms.Label labelP1;
		public System.Windows.Forms.Label labelP2;
		public System.Windows.Forms.Label labelP3;
		public System.Windows.Forms.Label labelP4;
		public System.Windows.Forms.Label labelP5;
		public System.Windows.Forms.Label labelP6;
		public System.Windows.Forms.Label labelP7;
		public System.Windows.Forms.Label labelP8;

        public System.Windows.Forms.CheckBox checkBoxPP1;
		public System.Windows.Forms.CheckBox checkBoxWLAN;
		public System.Windows.Forms.CheckBox checkBoxP1;
		public System.Windows.Forms.CheckBox checkBoxP2;
		public System.Windows.Forms.CheckBox checkBoxP3;
		public System.Windows.Forms.CheckBox checkBoxP4;
		public System.Windows.Forms.CheckBox checkBoxP5;
		public System.Windows.Forms.CheckBox checkBoxP6;
		public System.Windows.Forms.CheckBox checkBoxP7;
		public System.Windows.Forms.CheckBox checkBoxP8;

		public System.Windows.Forms.Timer timerStateRequest;
		public System.Windows.Forms.Timer timerUpdateSystemState;

		public System.Windows.Forms.Button buttonPower;
		public System.Windows.Forms.Button buttonBlank;
		public System.Windows.Forms.Button buttonMediaControl;
		public System.Windows.Forms.ToolTip toolTipPowerButton;
        public System.Windows.Forms.Button buttonCalibrationMangement;
        public System.Windows.Forms.Button buttonFreeze;
        public System.Windows.Forms.Label labelMediaControlPresets;
        
		public System.Windows.Forms.NotifyIcon notifyIconTaskBar;

		public System.Windows.Forms.Panel panelPictureViewer;
		public System.Windows.Forms.Label labelPictureViewer;
		public System.Windows.Forms.Button buttonpictureViewerNext;
		public System.Windows.Forms.Button buttonpictureViewerLast;
		public System.Windows.Forms.Button buttonpictureViewerFirst;
		public System.Windows.Forms.Button buttonpictureViewerPrev;
		public System.Windows.Forms.GroupBox groupBoxpictureViewerNavigation;
		public System.Windows.Forms.Button buttonpictureViewerReset;
		public System.Windows.Forms.Button buttonpictureViewerCrop;
		public System.Windows.Forms.Button buttonpictureViewerSlideshow;
		public System.Windows.Forms.Button buttonpictureViewerClose;
		public System.Windows.Forms.Button buttonTurbo;
		public System.Windows.Forms.GroupBox groupBoxZoom;
		public System.Windows.Forms.GroupBox groupBoxPosition;
		public System.Windows.Forms.GroupBox groupBoxpictureViewerOptions;
		public System.Windows.Forms.Button buttonSlideShowText;
		public System.Windows.Forms.GroupBox groupBoxSlideShow;
		public System.Windows.Forms.GroupBox groupBoxControls;
		public System.Windows.Forms.GroupBox groupBoxPresets;

		public System.Windows.Forms.Panel panelBackground;
		public System.Windows.Forms.Panel panelKalibManager;
		public System.Windows.Forms.ListBox listBoxAvailableCalibs;
		public System.Windows.Forms.Label labelavailablecalibs;
		public System.Windows.Forms.Button buttonNewCalibration;
		public System.Windows.Forms.Button buttonNewQuickCalib;
		public System.Windows.Forms.Button buttonrenameconfig;
		public System.Windows.Forms.Button buttondeletecalib;
		public System.Windows.Forms.Button buttonmakedefault;
		public System.Windows.Forms.Button buttonStereoMode;
		public System.Windows.Forms.Button buttonPictureViewerDynamic;
		public System.Windows.Forms.Button buttonPictureViewer_3D;
		public System.Windows.Forms.Button buttonPictureViewer_2D;
		
		// ARM Safety timer
		public System.Windows.Forms.Timer timerARMSafety;


		// Cleanup current directoy if needed
		public System.ComponentModel.BackgroundWorker backgroundWorkerDeleteOldCalibs;

		/// <summary>
		/// Builds the whole control tree. Layout is suspended while the controls are configured and
		/// resumed at the end. Several panels share the same location and are switched by Visible:
		/// media control, picture viewer and calibration manager all sit inside panelBackground at
		/// (2,0), and panelBackground overlaps panelStartScreen. Timer defaults set here: state
		/// request and state update 500 ms (InitSystemState overrides both), slideshow 10000 ms to
		/// match slidetime, and ARM safety 180000 ms, which is three minutes. Preset buttons 1 to 8
		/// start disabled until the constructor fills them in.
		/// </summary>
		protected void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.components = new System.ComponentModel.Container();
			this.repeatButtonslidetimeminus = new myRepeatButton.RepeatButton();
			this.repeatButtonslidetimeplus = new myRepeatButton.RepeatButton();
			this.buttonPosUpLeft = new myRepeatButton.RepeatButton();
			this.buttonPosDown = new myRepeatButton.RepeatButton();
			this.buttonPosUp = new myRepeatButton.RepeatButton();
			this.buttonPosUpRight = new myRepeatButton.RepeatButton();
			this.buttonPosDownRight = new myRepeatButton.RepeatButton();
			this.buttonPosDownLeft = new myRepeatButton.RepeatButton();
			this.buttonPosLeft = new myRepeatButton.RepeatButton();
			this.buttonPosRight = new myRepeatButton.RepeatButton();
			this.buttonZoomPlus = new myRepeatButton.RepeatButton();
			this.buttonZoomMinus = new myRepeatButton.RepeatButton();
			this.groupBoxZoom = new System.Windows.Forms.GroupBox();
			this.buttonpictureViewerCrop = new System.Windows.Forms.Button();
			this.buttonpictureViewerReset = new System.Windows.Forms.Button();
			this.buttonFreeze = new System.Windows.Forms.Button();
			this.panelStartScreen = new System.Windows.Forms.Panel();
			this.pictureBoxStartScreen = new System.Windows.Forms.PictureBox();
			this.groupBoxControls = new System.Windows.Forms.GroupBox();
			this.buttonPosEx = new System.Windows.Forms.Button();
			this.buttonPictureViewerDynamic = new System.Windows.Forms.Button();
			this.buttonSwapEyes = new System.Windows.Forms.Button();
			this.buttonpictureViewerClose = new System.Windows.Forms.Button();
			this.buttonStereoMode = new System.Windows.Forms.Button();
			this.panelMediaControl = new System.Windows.Forms.Panel();
			this.labelMediaControlPresets = new System.Windows.Forms.Label();
			this.groupBoxPresets = new System.Windows.Forms.GroupBox();
			this.buttonPreset1 = new System.Windows.Forms.Button();
			this.buttonPreset2 = new System.Windows.Forms.Button();
			this.buttonPreset3 = new System.Windows.Forms.Button();
			this.buttonPreset4 = new System.Windows.Forms.Button();
			this.buttonPreset5 = new System.Windows.Forms.Button();
			this.buttonPreset6 = new System.Windows.Forms.Button();
			this.buttonPreset7 = new System.Windows.Forms.Button();
			this.buttonPreset8 = new System.Windows.Forms.Button();
			this.buttonPreset9 = new System.Windows.Forms.Button();
			this.panelPictureViewer = new System.Windows.Forms.Panel();
			this.groupBoxSlideShow = new System.Windows.Forms.GroupBox();
			this.buttonSlideShowText = new System.Windows.Forms.Button();
			this.buttonpictureViewerSlideshow = new System.Windows.Forms.Button();
			this.groupBoxpictureViewerOptions = new System.Windows.Forms.GroupBox();
			this.buttonPictureViewer_3D = new System.Windows.Forms.Button();
			this.buttonPictureViewer_2D = new System.Windows.Forms.Button();
			this.groupBoxPosition = new System.Windows.Forms.GroupBox();
			this.buttonTurbo = new System.Windows.Forms.Button();
			this.groupBoxpictureViewerNavigation = new System.Windows.Forms.GroupBox();
			this.buttonpictureViewerPrev = new System.Windows.Forms.Button();
			this.buttonpictureViewerNext = new System.Windows.Forms.Button();
			this.buttonpictureViewerFirst = new System.Windows.Forms.Button();
			this.buttonpictureViewerLast = new System.Windows.Forms.Button();
			this.labelPictureViewer = new System.Windows.Forms.Label();
			this.buttonPower = new System.Windows.Forms.Button();
			this.labelSmartVRWALL = new System.Windows.Forms.Label();
			this.buttonBlank = new System.Windows.Forms.Button();
			this.buttonMediaControl = new System.Windows.Forms.Button();
			this.PanelState = new System.Windows.Forms.Panel();
			this.labelP8 = new System.Windows.Forms.Label();
			this.labelP7 = new System.Windows.Forms.Label();
			this.labelP6 = new System.Windows.Forms.Label();
			this.labelP5 = new System.Windows.Forms.Label();
			this.labelP4 = new System.Windows.Forms.Label();
			this.labelP3 = new System.Windows.Forms.Label();
			this.labelP2 = new System.Windows.Forms.Label();
			this.labelP1 = new System.Windows.Forms.Label();
			this.labelWLAN = new System.Windows.Forms.Label();
			this.checkBoxWLAN = new System.Windows.Forms.CheckBox();
			this.checkBoxP8 = new System.Windows.Forms.CheckBox();
			this.checkBoxP7 = new System.Windows.Forms.CheckBox();
			this.checkBoxP6 = new System.Windows.Forms.CheckBox();
			this.checkBoxP5 = new System.Windows.Forms.CheckBox();
			this.checkBoxP1 = new System.Windows.Forms.CheckBox();
			this.checkBoxP4 = new System.Windows.Forms.CheckBox();
			this.checkBoxP2 = new System.Windows.Forms.CheckBox();
			this.checkBoxP3 = new System.Windows.Forms.CheckBox();
			this.labelNetConnection = new System.Windows.Forms.Label();
			this.checkBoxPP1 = new System.Windows.Forms.CheckBox();
			this.labelSystemState = new System.Windows.Forms.Label();
			this.timerStateRequest = new System.Windows.Forms.Timer(this.components);
			this.toolTipPowerButton = new System.Windows.Forms.ToolTip(this.components);
			this.buttonCalibrationMangement = new System.Windows.Forms.Button();
			this.timerUpdateSystemState = new System.Windows.Forms.Timer(this.components);
			this.labelManager = new System.Windows.Forms.Label();
			this.notifyIconTaskBar = new System.Windows.Forms.NotifyIcon(this.components);
			this.timerpictureViewerDiashow = new System.Windows.Forms.Timer(this.components);
			this.panelBackground = new System.Windows.Forms.Panel();
			this.panelKalibManager = new System.Windows.Forms.Panel();
			this.buttonrenameconfig = new System.Windows.Forms.Button();
			this.buttondeletecalib = new System.Windows.Forms.Button();
			this.buttonmakedefault = new System.Windows.Forms.Button();
			this.buttonNewCalibration = new System.Windows.Forms.Button();
			this.buttonNewQuickCalib = new System.Windows.Forms.Button();
			this.labelavailablecalibs = new System.Windows.Forms.Label();
			this.listBoxAvailableCalibs = new System.Windows.Forms.ListBox();
			this.timerARMSafety = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorkerDeleteOldCalibs = new System.ComponentModel.BackgroundWorker();

			this.groupBoxZoom.SuspendLayout();
			this.panelStartScreen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxStartScreen)).BeginInit();
			this.groupBoxControls.SuspendLayout();
			this.panelMediaControl.SuspendLayout();
			this.groupBoxPresets.SuspendLayout();
			this.panelPictureViewer.SuspendLayout();
			this.groupBoxSlideShow.SuspendLayout();
			this.groupBoxpictureViewerOptions.SuspendLayout();
			this.groupBoxPosition.SuspendLayout();
			this.groupBoxpictureViewerNavigation.SuspendLayout();
			this.PanelState.SuspendLayout();
			this.panelBackground.SuspendLayout();
			this.panelKalibManager.SuspendLayout();
			this.SuspendLayout();

		    // 
			// repeatButtonslidetimeminus
			// 
			this.repeatButtonslidetimeminus.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.repeatButtonslidetimeminus.Location = new System.Drawing.Point(14, 17);
			this.repeatButtonslidetimeminus.Name = "repeatButtonslidetimeminus";
			this.repeatButtonslidetimeminus.Size = new System.Drawing.Size(70, 49);
			this.repeatButtonslidetimeminus.TabIndex = 71;
			this.repeatButtonslidetimeminus.TabStop = false;
			this.repeatButtonslidetimeminus.Text = "-";
			this.repeatButtonslidetimeminus.UseVisualStyleBackColor = true;
			this.repeatButtonslidetimeminus.Click += new EventHandler(this.repeatButtonslidetimeminus_Click);
			// 
			// repeatButtonslidetimeplus
			// 
			this.repeatButtonslidetimeplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.repeatButtonslidetimeplus.Location = new System.Drawing.Point(268, 17);
			this.repeatButtonslidetimeplus.Name = "repeatButtonslidetimeplus";
			this.repeatButtonslidetimeplus.Size = new System.Drawing.Size(70, 49);
			this.repeatButtonslidetimeplus.TabIndex = 70;
			this.repeatButtonslidetimeplus.TabStop = false;
			this.repeatButtonslidetimeplus.Text = "+";
			this.repeatButtonslidetimeplus.UseVisualStyleBackColor = true;
			this.repeatButtonslidetimeplus.Click += new EventHandler(this.repeatButtonslidetimeplus_Click);
			// 
			// buttonPosUpLeft
			// 
			this.buttonPosUpLeft.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosUpLeft.Location = new System.Drawing.Point(12, 20);
			this.buttonPosUpLeft.Name = "buttonPosUpLeft";
			this.buttonPosUpLeft.Size = new System.Drawing.Size(50, 50);
			this.buttonPosUpLeft.TabIndex = 78;
			this.buttonPosUpLeft.TabStop = false;
			this.buttonPosUpLeft.Text = "Ý";
			this.buttonPosUpLeft.UseVisualStyleBackColor = true;
			this.buttonPosUpLeft.Click += new EventHandler(this.buttonPosUpLeft_Click);
			// 
			// buttonPosDown
			// 
			this.buttonPosDown.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosDown.Location = new System.Drawing.Point(72, 132);
			this.buttonPosDown.Name = "buttonPosDown";
			this.buttonPosDown.Size = new System.Drawing.Size(50, 50);
			this.buttonPosDown.TabIndex = 72;
			this.buttonPosDown.TabStop = false;
			this.buttonPosDown.Text = "Ü";
			this.buttonPosDown.UseVisualStyleBackColor = true;
			this.buttonPosDown.Click += new EventHandler(this.buttonPosDown_Click);
			// 
			// buttonPosUp
			// 
			this.buttonPosUp.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosUp.Location = new System.Drawing.Point(72, 20);
			this.buttonPosUp.Name = "buttonPosUp";
			this.buttonPosUp.Size = new System.Drawing.Size(50, 50);
			this.buttonPosUp.TabIndex = 70;
			this.buttonPosUp.TabStop = false;
			this.buttonPosUp.Text = "Û";
			this.buttonPosUp.UseVisualStyleBackColor = true;
			this.buttonPosUp.Click += new EventHandler(this.buttonPosUp_Click);
			// 
			// buttonPosUpRight
			// 
			this.buttonPosUpRight.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosUpRight.Location = new System.Drawing.Point(131, 20);
			this.buttonPosUpRight.Name = "buttonPosUpRight";
			this.buttonPosUpRight.Size = new System.Drawing.Size(50, 50);
			this.buttonPosUpRight.TabIndex = 77;
			this.buttonPosUpRight.TabStop = false;
			this.buttonPosUpRight.Text = "Þ";
			this.buttonPosUpRight.UseVisualStyleBackColor = true;
			this.buttonPosUpRight.Click += new EventHandler(this.buttonPosUpRight_Click);
			// 
			// buttonPosDownRight
			// 
			this.buttonPosDownRight.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosDownRight.Location = new System.Drawing.Point(131, 132);
			this.buttonPosDownRight.Name = "buttonPosDownRight";
			this.buttonPosDownRight.Size = new System.Drawing.Size(50, 50);
			this.buttonPosDownRight.TabIndex = 71;
			this.buttonPosDownRight.TabStop = false;
			this.buttonPosDownRight.Text = "à";
			this.buttonPosDownRight.UseVisualStyleBackColor = true;
			this.buttonPosDownRight.Click += new EventHandler(this.buttonPosDownRight_Click);
			// 
			// buttonPosDownLeft
			// 
			this.buttonPosDownLeft.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosDownLeft.Location = new System.Drawing.Point(12, 132);
			this.buttonPosDownLeft.Name = "buttonPosDownLeft";
			this.buttonPosDownLeft.Size = new System.Drawing.Size(50, 50);
			this.buttonPosDownLeft.TabIndex = 73;
			this.buttonPosDownLeft.TabStop = false;
			this.buttonPosDownLeft.Text = "ß";
			this.buttonPosDownLeft.UseVisualStyleBackColor = true;
			this.buttonPosDownLeft.Click += new EventHandler(this.buttonPosDownLeft_Click);
			// 
			// buttonPosLeft
			// 
			this.buttonPosLeft.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosLeft.Location = new System.Drawing.Point(12, 76);
			this.buttonPosLeft.Name = "buttonPosLeft";
			this.buttonPosLeft.Size = new System.Drawing.Size(50, 50);
			this.buttonPosLeft.TabIndex = 76;
			this.buttonPosLeft.TabStop = false;
			this.buttonPosLeft.Text = "Ù";
			this.buttonPosLeft.UseVisualStyleBackColor = true;
			this.buttonPosLeft.Click += new EventHandler(this.buttonPosLeft_Click);
			// 
			// buttonPosRight
			// 
			this.buttonPosRight.Font = new System.Drawing.Font("Wingdings 3", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonPosRight.Location = new System.Drawing.Point(132, 76);
			this.buttonPosRight.Name = "buttonPosRight";
			this.buttonPosRight.Size = new System.Drawing.Size(50, 50);
			this.buttonPosRight.TabIndex = 74;
			this.buttonPosRight.TabStop = false;
			this.buttonPosRight.Text = "Ú";
			this.buttonPosRight.UseVisualStyleBackColor = true;
			this.buttonPosRight.Click += new EventHandler(this.buttonPosRight_Click);
			// 
			// buttonZoomPlus
			// 
			this.buttonZoomPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonZoomPlus.Location = new System.Drawing.Point(248, 17);
			this.buttonZoomPlus.Name = "buttonZoomPlus";
			this.buttonZoomPlus.Size = new System.Drawing.Size(70, 50);
			this.buttonZoomPlus.TabIndex = 9;
			this.buttonZoomPlus.TabStop = false;
			this.buttonZoomPlus.Text = "+";
			this.buttonZoomPlus.UseVisualStyleBackColor = true;
			this.buttonZoomPlus.Click += new EventHandler(this.buttonZoomPlus_Click);
			// 
			// buttonZoomMinus
			// 
			this.buttonZoomMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonZoomMinus.Location = new System.Drawing.Point(10, 18);
			this.buttonZoomMinus.Name = "buttonZoomMinus";
			this.buttonZoomMinus.Size = new System.Drawing.Size(70, 49);
			this.buttonZoomMinus.TabIndex = 11;
			this.buttonZoomMinus.TabStop = false;
			this.buttonZoomMinus.Text = "-";
			this.buttonZoomMinus.UseVisualStyleBackColor = true;
			this.buttonZoomMinus.Click += new EventHandler(this.buttonZoomMinus_Click);
			// 
			// groupBoxZoom
			// 
			this.groupBoxZoom.Controls.Add(this.buttonZoomPlus);
			this.groupBoxZoom.Controls.Add(this.buttonZoomMinus);
			this.groupBoxZoom.Controls.Add(this.buttonpictureViewerCrop);
			this.groupBoxZoom.Controls.Add(this.buttonpictureViewerReset);
			this.groupBoxZoom.Location = new System.Drawing.Point(6, 17);
			this.groupBoxZoom.Name = "groupBoxZoom";
			this.groupBoxZoom.Size = new System.Drawing.Size(324, 132);
			this.groupBoxZoom.TabIndex = 79;
			this.groupBoxZoom.TabStop = false;
			this.groupBoxZoom.Text = "Zoom";
			// 
			// buttonpictureViewerCrop
			// 
			this.buttonpictureViewerCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.32727F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonpictureViewerCrop.Location = new System.Drawing.Point(86, 17);
			this.buttonpictureViewerCrop.Name = "buttonpictureViewerCrop";
			this.buttonpictureViewerCrop.Size = new System.Drawing.Size(156, 50);
			this.buttonpictureViewerCrop.TabIndex = 69;
			this.buttonpictureViewerCrop.TabStop = false;
			this.buttonpictureViewerCrop.Text = "Crop";
			this.buttonpictureViewerCrop.UseVisualStyleBackColor = true;
			this.buttonpictureViewerCrop.Click += new EventHandler(this.buttonpictureViewerCrop_Click);
			// 
			// buttonpictureViewerReset
			// 
			this.buttonpictureViewerReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.32727F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonpictureViewerReset.Location = new System.Drawing.Point(10, 73);
			this.buttonpictureViewerReset.Name = "buttonpictureViewerReset";
			this.buttonpictureViewerReset.Size = new System.Drawing.Size(308, 51);
			this.buttonpictureViewerReset.TabIndex = 68;
			this.buttonpictureViewerReset.TabStop = false;
			this.buttonpictureViewerReset.Text = "Reset";
			this.buttonpictureViewerReset.UseVisualStyleBackColor = true;
			this.buttonpictureViewerReset.Click += new EventHandler(this.buttonpictureViewerReset_Click);
			// 
			// buttonFreeze
			// 
			this.buttonFreeze.BackColor = System.Drawing.SystemColors.Control;
			this.buttonFreeze.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFreeze.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonFreeze.Location = new System.Drawing.Point(14, 312);
			this.buttonFreeze.Name = "buttonFreeze";
			this.buttonFreeze.Size = new System.Drawing.Size(200, 70);
			this.buttonFreeze.TabIndex = 2;
			this.buttonFreeze.TabStop = false;
			this.buttonFreeze.Text = "Freeze";
			this.buttonFreeze.UseVisualStyleBackColor = false;
			this.buttonFreeze.Click += new EventHandler(this.buttonFreeze_Click);
			// 
			// panelStartScreen
			// 
			this.panelStartScreen.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelStartScreen.Controls.Add(this.pictureBoxStartScreen);
			this.panelStartScreen.Enabled = false;
			this.panelStartScreen.Location = new System.Drawing.Point(230, 2);
			this.panelStartScreen.Name = "panelStartScreen";
			this.panelStartScreen.Size = new System.Drawing.Size(553, 532);
			this.panelStartScreen.TabIndex = 15;
			// 
			// pictureBoxStartScreen
			// 
			this.pictureBoxStartScreen.Image = ((System.Drawing.Image) (resources.GetObject("pictureBoxStartScreen.Image")));
			this.pictureBoxStartScreen.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxStartScreen.Name = "pictureBoxStartScreen";
			this.pictureBoxStartScreen.Size = new System.Drawing.Size(551, 530);
			this.pictureBoxStartScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxStartScreen.TabIndex = 15;
			this.pictureBoxStartScreen.TabStop = false;
			// 
			// groupBoxControls
			// 
			this.groupBoxControls.Controls.Add(this.buttonPosEx);
			this.groupBoxControls.Controls.Add(this.buttonPictureViewerDynamic);
			this.groupBoxControls.Controls.Add(this.buttonSwapEyes);
			this.groupBoxControls.Controls.Add(this.buttonpictureViewerClose);
			this.groupBoxControls.Controls.Add(this.buttonStereoMode);
			this.groupBoxControls.Location = new System.Drawing.Point(9, 429);
			this.groupBoxControls.Name = "groupBoxControls";
			this.groupBoxControls.Size = new System.Drawing.Size(531, 96);
			this.groupBoxControls.TabIndex = 28;
			this.groupBoxControls.TabStop = false;
			this.groupBoxControls.Text = "Controls";
			// 
			// buttonPosEx
			// 
			this.buttonPosEx.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPosEx.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPosEx.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPosEx.Location = new System.Drawing.Point(268, 20);
			this.buttonPosEx.Name = "buttonPosEx";
			this.buttonPosEx.Size = new System.Drawing.Size(245, 70);
			this.buttonPosEx.TabIndex = 4;
			this.buttonPosEx.TabStop = false;
			this.buttonPosEx.Text = "Edit Preset";
			this.buttonPosEx.UseVisualStyleBackColor = false;
			this.buttonPosEx.Click += new EventHandler(this.buttonPosEx_Click);
			// 
			// buttonPictureViewerDynamic
			// 
			this.buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPictureViewerDynamic.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPictureViewerDynamic.Location = new System.Drawing.Point(268, 20);
			this.buttonPictureViewerDynamic.Name = "buttonPictureViewerDynamic";
			this.buttonPictureViewerDynamic.Size = new System.Drawing.Size(120, 70);
			this.buttonPictureViewerDynamic.TabIndex = 30;
			this.buttonPictureViewerDynamic.TabStop = false;
			this.buttonPictureViewerDynamic.Text = "Bright Mode";
			this.buttonPictureViewerDynamic.UseVisualStyleBackColor = false;
			this.buttonPictureViewerDynamic.Visible = false;
			this.buttonPictureViewerDynamic.Click += new EventHandler(this.buttonPictureViewerDynamic_Click);
			// 
			// buttonSwapEyes
			// 
			this.buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSwapEyes.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonSwapEyes.Location = new System.Drawing.Point(14, 20);
			this.buttonSwapEyes.Name = "buttonSwapEyes";
			this.buttonSwapEyes.Size = new System.Drawing.Size(247, 70);
			this.buttonSwapEyes.TabIndex = 23;
			this.buttonSwapEyes.TabStop = false;
			this.buttonSwapEyes.Text = "3D Swap Eyes";
			this.buttonSwapEyes.UseVisualStyleBackColor = false;
			this.buttonSwapEyes.Click += new EventHandler(this.buttonSwapEyes_Click);
			// 
			// buttonpictureViewerClose
			// 
			this.buttonpictureViewerClose.BackColor = System.Drawing.SystemColors.Control;
			this.buttonpictureViewerClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonpictureViewerClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonpictureViewerClose.Location = new System.Drawing.Point(394, 20);
			this.buttonpictureViewerClose.Name = "buttonpictureViewerClose";
			this.buttonpictureViewerClose.Size = new System.Drawing.Size(119, 70);
			this.buttonpictureViewerClose.TabIndex = 70;
			this.buttonpictureViewerClose.TabStop = false;
			this.buttonpictureViewerClose.Text = "Close";
			this.buttonpictureViewerClose.UseVisualStyleBackColor = false;
			this.buttonpictureViewerClose.Visible = false;
			this.buttonpictureViewerClose.Click += new EventHandler(this.buttonpictureViewerClose_Click);
			// 
			// buttonStereoMode
			// 
			this.buttonStereoMode.BackColor = System.Drawing.SystemColors.Control;
			this.buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonStereoMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonStereoMode.Location = new System.Drawing.Point(141, 20);
			this.buttonStereoMode.Name = "buttonStereoMode";
			this.buttonStereoMode.Size = new System.Drawing.Size(120, 70);
			this.buttonStereoMode.TabIndex = 31;
			this.buttonStereoMode.TabStop = false;
			this.buttonStereoMode.Text = "Stereo Mode";
			this.buttonStereoMode.UseVisualStyleBackColor = false;
			this.buttonStereoMode.Visible = false;
			this.buttonStereoMode.Click += new EventHandler(this.buttonStereoMode_Click);
			// 
			// panelMediaControl
			// 
			this.panelMediaControl.Controls.Add(this.labelMediaControlPresets);
			this.panelMediaControl.Controls.Add(this.groupBoxPresets);
			this.panelMediaControl.Location = new System.Drawing.Point(2, 0);
			this.panelMediaControl.Name = "panelMediaControl";
			this.panelMediaControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panelMediaControl.Size = new System.Drawing.Size(546, 429);
			this.panelMediaControl.TabIndex = 16;
			// 
			// labelMediaControlPresets
			// 
			this.labelMediaControlPresets.AutoSize = true;
			this.labelMediaControlPresets.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelMediaControlPresets.Location = new System.Drawing.Point(185, 13);
			this.labelMediaControlPresets.Name = "labelMediaControlPresets";
			this.labelMediaControlPresets.Size = new System.Drawing.Size(177, 29);
			this.labelMediaControlPresets.TabIndex = 13;
			this.labelMediaControlPresets.Text = "Media Control";
			// 
			// groupBoxPresets
			// 
			this.groupBoxPresets.Controls.Add(this.buttonPreset1);
			this.groupBoxPresets.Controls.Add(this.buttonPreset2);
			this.groupBoxPresets.Controls.Add(this.buttonPreset3);
			this.groupBoxPresets.Controls.Add(this.buttonPreset4);
			this.groupBoxPresets.Controls.Add(this.buttonPreset5);
			this.groupBoxPresets.Controls.Add(this.buttonPreset6);
			this.groupBoxPresets.Controls.Add(this.buttonPreset7);
			this.groupBoxPresets.Controls.Add(this.buttonPreset8);
			this.groupBoxPresets.Controls.Add(this.buttonPreset9);
			this.groupBoxPresets.Location = new System.Drawing.Point(8, 45);
			this.groupBoxPresets.Name = "groupBoxPresets";
			this.groupBoxPresets.Size = new System.Drawing.Size(531, 377);
			this.groupBoxPresets.TabIndex = 27;
			this.groupBoxPresets.TabStop = false;
			this.groupBoxPresets.Text = "Presets";
			// 
			// buttonPreset1
			// 
			this.buttonPreset1.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset1.Enabled = false;
			this.buttonPreset1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset1.Location = new System.Drawing.Point(15, 20);
			this.buttonPreset1.Name = "buttonPreset1";
			this.buttonPreset1.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset1.TabIndex = 22;
			this.buttonPreset1.TabStop = false;
			this.buttonPreset1.Text = "Preset 1";
			this.buttonPreset1.UseVisualStyleBackColor = false;
			this.buttonPreset1.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset2
			// 
			this.buttonPreset2.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset2.Enabled = false;
			this.buttonPreset2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset2.Location = new System.Drawing.Point(15, 59);
			this.buttonPreset2.Name = "buttonPreset2";
			this.buttonPreset2.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset2.TabIndex = 21;
			this.buttonPreset2.TabStop = false;
			this.buttonPreset2.Text = "Preset 2";
			this.buttonPreset2.UseVisualStyleBackColor = false;
			this.buttonPreset2.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset3
			// 
			this.buttonPreset3.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset3.Enabled = false;
			this.buttonPreset3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset3.Location = new System.Drawing.Point(15, 98);
			this.buttonPreset3.Name = "buttonPreset3";
			this.buttonPreset3.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset3.TabIndex = 20;
			this.buttonPreset3.TabStop = false;
			this.buttonPreset3.Text = "Preset 3";
			this.buttonPreset3.UseVisualStyleBackColor = false;
			this.buttonPreset3.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset4
			// 
			this.buttonPreset4.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset4.Enabled = false;
			this.buttonPreset4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset4.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset4.Location = new System.Drawing.Point(15, 137);
			this.buttonPreset4.Name = "buttonPreset4";
			this.buttonPreset4.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset4.TabIndex = 19;
			this.buttonPreset4.TabStop = false;
			this.buttonPreset4.Text = "Preset 4";
			this.buttonPreset4.UseVisualStyleBackColor = false;
			this.buttonPreset4.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset5
			// 
			this.buttonPreset5.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset5.Enabled = false;
			this.buttonPreset5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset5.Location = new System.Drawing.Point(15, 176);
			this.buttonPreset5.Name = "buttonPreset5";
			this.buttonPreset5.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset5.TabIndex = 18;
			this.buttonPreset5.TabStop = false;
			this.buttonPreset5.Text = "Preset 5";
			this.buttonPreset5.UseVisualStyleBackColor = false;
			this.buttonPreset5.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset6
			// 
			this.buttonPreset6.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset6.Enabled = false;
			this.buttonPreset6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset6.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset6.Location = new System.Drawing.Point(15, 215);
			this.buttonPreset6.Name = "buttonPreset6";
			this.buttonPreset6.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset6.TabIndex = 17;
			this.buttonPreset6.TabStop = false;
			this.buttonPreset6.Text = "Preset 6";
			this.buttonPreset6.UseVisualStyleBackColor = false;
			this.buttonPreset6.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset7
			// 
			this.buttonPreset7.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset7.Enabled = false;
			this.buttonPreset7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset7.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset7.Location = new System.Drawing.Point(15, 254);
			this.buttonPreset7.Name = "buttonPreset7";
			this.buttonPreset7.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset7.TabIndex = 16;
			this.buttonPreset7.TabStop = false;
			this.buttonPreset7.Text = "Preset 7";
			this.buttonPreset7.UseVisualStyleBackColor = false;
			this.buttonPreset7.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset8
			// 
			this.buttonPreset8.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset8.Enabled = false;
			this.buttonPreset8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset8.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset8.Location = new System.Drawing.Point(15, 293);
			this.buttonPreset8.Name = "buttonPreset8";
			this.buttonPreset8.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset8.TabIndex = 15;
			this.buttonPreset8.TabStop = false;
			this.buttonPreset8.Text = "Preset 8";
			this.buttonPreset8.UseVisualStyleBackColor = false;
			this.buttonPreset8.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// buttonPreset9
			// 
			this.buttonPreset9.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPreset9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPreset9.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPreset9.Location = new System.Drawing.Point(15, 332);
			this.buttonPreset9.Name = "buttonPreset9";
			this.buttonPreset9.Size = new System.Drawing.Size(500, 33);
			this.buttonPreset9.TabIndex = 26;
			this.buttonPreset9.TabStop = false;
			this.buttonPreset9.Text = "Picture Viewer";
			this.buttonPreset9.UseVisualStyleBackColor = false;
			this.buttonPreset9.Click += new EventHandler(this.buttonPreset_i_Click);
			// 
			// panelPictureViewer
			// 
			this.panelPictureViewer.Controls.Add(this.groupBoxSlideShow);
			this.panelPictureViewer.Controls.Add(this.groupBoxpictureViewerOptions);
			this.panelPictureViewer.Controls.Add(this.groupBoxpictureViewerNavigation);
			this.panelPictureViewer.Controls.Add(this.labelPictureViewer);
			this.panelPictureViewer.Location = new System.Drawing.Point(2, 0);
			this.panelPictureViewer.Name = "panelPictureViewer";
			this.panelPictureViewer.Size = new System.Drawing.Size(542, 429);
			this.panelPictureViewer.TabIndex = 27;
			this.panelPictureViewer.Visible = false;
			// 
			// groupBoxSlideShow
			// 
			this.groupBoxSlideShow.Controls.Add(this.buttonSlideShowText);
			this.groupBoxSlideShow.Controls.Add(this.repeatButtonslidetimeminus);
			this.groupBoxSlideShow.Controls.Add(this.repeatButtonslidetimeplus);
			this.groupBoxSlideShow.Controls.Add(this.buttonpictureViewerSlideshow);
			this.groupBoxSlideShow.Location = new System.Drawing.Point(7, 269);
			this.groupBoxSlideShow.Name = "groupBoxSlideShow";
			this.groupBoxSlideShow.Size = new System.Drawing.Size(531, 72);
			this.groupBoxSlideShow.TabIndex = 80;
			this.groupBoxSlideShow.TabStop = false;
			this.groupBoxSlideShow.Text = "Slideshow";
			// 
			// buttonSlideShowText
			// 
			this.buttonSlideShowText.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSlideShowText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonSlideShowText.Location = new System.Drawing.Point(90, 17);
			this.buttonSlideShowText.Name = "buttonSlideShowText";
			this.buttonSlideShowText.Size = new System.Drawing.Size(171, 49);
			this.buttonSlideShowText.TabIndex = 70;
			this.buttonSlideShowText.TabStop = false;
			this.buttonSlideShowText.Text = "Interval 10s";
			this.buttonSlideShowText.UseVisualStyleBackColor = true;
			// 
			// buttonpictureViewerSlideshow
			// 
			this.buttonpictureViewerSlideshow.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.32727F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonpictureViewerSlideshow.Location = new System.Drawing.Point(346, 17);
			this.buttonpictureViewerSlideshow.Name = "buttonpictureViewerSlideshow";
			this.buttonpictureViewerSlideshow.Size = new System.Drawing.Size(169, 49);
			this.buttonpictureViewerSlideshow.TabIndex = 70;
			this.buttonpictureViewerSlideshow.TabStop = false;
			this.buttonpictureViewerSlideshow.Text = "Slideshow";
			this.buttonpictureViewerSlideshow.UseVisualStyleBackColor = true;
			this.buttonpictureViewerSlideshow.Click += new EventHandler(this.buttonpictureViewerSlideshow_Click);
			// 
			// groupBoxpictureViewerOptions
			// 
			this.groupBoxpictureViewerOptions.Controls.Add(this.buttonPictureViewer_3D);
			this.groupBoxpictureViewerOptions.Controls.Add(this.buttonPictureViewer_2D);
			this.groupBoxpictureViewerOptions.Controls.Add(this.groupBoxPosition);
			this.groupBoxpictureViewerOptions.Controls.Add(this.groupBoxZoom);
			this.groupBoxpictureViewerOptions.Location = new System.Drawing.Point(5, 37);
			this.groupBoxpictureViewerOptions.Name = "groupBoxpictureViewerOptions";
			this.groupBoxpictureViewerOptions.Size = new System.Drawing.Size(533, 226);
			this.groupBoxpictureViewerOptions.TabIndex = 80;
			this.groupBoxpictureViewerOptions.TabStop = false;
			this.groupBoxpictureViewerOptions.Text = "Options";
			// 
			// buttonPictureViewer_3D
			// 
			this.buttonPictureViewer_3D.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.32727F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPictureViewer_3D.Location = new System.Drawing.Point(178, 160);
			this.buttonPictureViewer_3D.Name = "buttonPictureViewer_3D";
			this.buttonPictureViewer_3D.Size = new System.Drawing.Size(146, 49);
			this.buttonPictureViewer_3D.TabIndex = 71;
			this.buttonPictureViewer_3D.TabStop = false;
			this.buttonPictureViewer_3D.Text = "3D Images";
			this.buttonPictureViewer_3D.UseVisualStyleBackColor = true;
			this.buttonPictureViewer_3D.Click += new EventHandler(this.buttonPictureViewer_2D_3D_Click);
			// 
			// buttonPictureViewer_2D
			// 
			this.buttonPictureViewer_2D.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.32727F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPictureViewer_2D.Location = new System.Drawing.Point(16, 160);
			this.buttonPictureViewer_2D.Name = "buttonPictureViewer_2D";
			this.buttonPictureViewer_2D.Size = new System.Drawing.Size(154, 49);
			this.buttonPictureViewer_2D.TabIndex = 80;
			this.buttonPictureViewer_2D.TabStop = false;
			this.buttonPictureViewer_2D.Text = "2D Images";
			this.buttonPictureViewer_2D.UseVisualStyleBackColor = true;
			this.buttonPictureViewer_2D.Click += new EventHandler(this.buttonPictureViewer_2D_3D_Click);
			// 
			// groupBoxPosition
			// 
			this.groupBoxPosition.Controls.Add(this.buttonTurbo);
			this.groupBoxPosition.Controls.Add(this.buttonPosUpLeft);
			this.groupBoxPosition.Controls.Add(this.buttonPosDown);
			this.groupBoxPosition.Controls.Add(this.buttonPosUp);
			this.groupBoxPosition.Controls.Add(this.buttonPosUpRight);
			this.groupBoxPosition.Controls.Add(this.buttonPosDownRight);
			this.groupBoxPosition.Controls.Add(this.buttonPosDownLeft);
			this.groupBoxPosition.Controls.Add(this.buttonPosLeft);
			this.groupBoxPosition.Controls.Add(this.buttonPosRight);
			this.groupBoxPosition.Location = new System.Drawing.Point(336, 17);
			this.groupBoxPosition.Name = "groupBoxPosition";
			this.groupBoxPosition.Size = new System.Drawing.Size(191, 192);
			this.groupBoxPosition.TabIndex = 79;
			this.groupBoxPosition.TabStop = false;
			this.groupBoxPosition.Text = "Position";
			// 
			// buttonTurbo
			// 
			this.buttonTurbo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonTurbo.Location = new System.Drawing.Point(72, 76);
			this.buttonTurbo.Name = "buttonTurbo";
			this.buttonTurbo.Size = new System.Drawing.Size(50, 50);
			this.buttonTurbo.TabIndex = 75;
			this.buttonTurbo.TabStop = false;
			this.buttonTurbo.Text = "Turbo";
			this.buttonTurbo.UseVisualStyleBackColor = true;
			this.buttonTurbo.Click += new EventHandler(this.buttonTurbo_Click);
			// 
			// groupBoxpictureViewerNavigation
			// 
			this.groupBoxpictureViewerNavigation.Controls.Add(this.buttonpictureViewerPrev);
			this.groupBoxpictureViewerNavigation.Controls.Add(this.buttonpictureViewerNext);
			this.groupBoxpictureViewerNavigation.Controls.Add(this.buttonpictureViewerFirst);
			this.groupBoxpictureViewerNavigation.Controls.Add(this.buttonpictureViewerLast);
			this.groupBoxpictureViewerNavigation.Location = new System.Drawing.Point(5, 346);
			this.groupBoxpictureViewerNavigation.Name = "groupBoxpictureViewerNavigation";
			this.groupBoxpictureViewerNavigation.Size = new System.Drawing.Size(533, 80);
			this.groupBoxpictureViewerNavigation.TabIndex = 68;
			this.groupBoxpictureViewerNavigation.TabStop = false;
			this.groupBoxpictureViewerNavigation.Text = "Navigation";
			// 
			// buttonpictureViewerPrev
			// 
			this.buttonpictureViewerPrev.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonpictureViewerPrev.Location = new System.Drawing.Point(143, 19);
			this.buttonpictureViewerPrev.Name = "buttonpictureViewerPrev";
			this.buttonpictureViewerPrev.Size = new System.Drawing.Size(120, 50);
			this.buttonpictureViewerPrev.TabIndex = 67;
			this.buttonpictureViewerPrev.TabStop = false;
			this.buttonpictureViewerPrev.Text = "ƒ";
			this.buttonpictureViewerPrev.UseVisualStyleBackColor = true;
			this.buttonpictureViewerPrev.Click += new EventHandler(this.buttonpictureViewerPrev_Click);
			// 
			// buttonpictureViewerNext
			// 
			this.buttonpictureViewerNext.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonpictureViewerNext.Location = new System.Drawing.Point(270, 19);
			this.buttonpictureViewerNext.Name = "buttonpictureViewerNext";
			this.buttonpictureViewerNext.Size = new System.Drawing.Size(120, 50);
			this.buttonpictureViewerNext.TabIndex = 66;
			this.buttonpictureViewerNext.TabStop = false;
			this.buttonpictureViewerNext.Text = "„";
			this.buttonpictureViewerNext.UseVisualStyleBackColor = true;
			this.buttonpictureViewerNext.Click += new EventHandler(this.buttonpictureViewerNext_Click);
			// 
			// buttonpictureViewerFirst
			// 
			this.buttonpictureViewerFirst.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonpictureViewerFirst.Location = new System.Drawing.Point(16, 19);
			this.buttonpictureViewerFirst.Name = "buttonpictureViewerFirst";
			this.buttonpictureViewerFirst.Size = new System.Drawing.Size(120, 50);
			this.buttonpictureViewerFirst.TabIndex = 64;
			this.buttonpictureViewerFirst.TabStop = false;
			this.buttonpictureViewerFirst.Text = ")";
			this.buttonpictureViewerFirst.UseVisualStyleBackColor = true;
			this.buttonpictureViewerFirst.Click += new EventHandler(this.buttonpictureViewerFirst_Click);
			// 
			// buttonpictureViewerLast
			// 
			this.buttonpictureViewerLast.Font = new System.Drawing.Font("Wingdings 3", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (2)));
			this.buttonpictureViewerLast.Location = new System.Drawing.Point(397, 19);
			this.buttonpictureViewerLast.Name = "buttonpictureViewerLast";
			this.buttonpictureViewerLast.Size = new System.Drawing.Size(120, 50);
			this.buttonpictureViewerLast.TabIndex = 65;
			this.buttonpictureViewerLast.TabStop = false;
			this.buttonpictureViewerLast.Text = "*";
			this.buttonpictureViewerLast.UseVisualStyleBackColor = true;
			this.buttonpictureViewerLast.Click += new EventHandler(this.buttonpictureViewerLast_Click);
			// 
			// labelPictureViewer
			// 
			this.labelPictureViewer.AutoSize = true;
			this.labelPictureViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelPictureViewer.Location = new System.Drawing.Point(180, 11);
			this.labelPictureViewer.Name = "labelPictureViewer";
			this.labelPictureViewer.Size = new System.Drawing.Size(183, 29);
			this.labelPictureViewer.TabIndex = 63;
			this.labelPictureViewer.Text = "Picture Viewer";
			// 
			// buttonPower
			// 
			this.buttonPower.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonPower.Location = new System.Drawing.Point(14, 160);
			this.buttonPower.Name = "buttonPower";
			this.buttonPower.Size = new System.Drawing.Size(200, 70);
			this.buttonPower.TabIndex = 0;
			this.buttonPower.TabStop = false;
			this.buttonPower.Text = "Power";
			this.buttonPower.UseVisualStyleBackColor = false;
			this.buttonPower.Click += new EventHandler(this.buttonPower_Click);
			// 
			// labelSmartVRWALL
			// 
			this.labelSmartVRWALL.AutoSize = true;
			this.labelSmartVRWALL.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelSmartVRWALL.ForeColor = System.Drawing.Color.Black;
			this.labelSmartVRWALL.Location = new System.Drawing.Point(3, 12);
			this.labelSmartVRWALL.Name = "labelSmartVRWALL";
			this.labelSmartVRWALL.Size = new System.Drawing.Size(221, 37);
			this.labelSmartVRWALL.TabIndex = 17;
			this.labelSmartVRWALL.Text = "SmartVRWall";
			// 
			// buttonBlank
			// 
			this.buttonBlank.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBlank.Enabled = false;
			this.buttonBlank.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBlank.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonBlank.Location = new System.Drawing.Point(14, 236);
			this.buttonBlank.Name = "buttonBlank";
			this.buttonBlank.Size = new System.Drawing.Size(200, 70);
			this.buttonBlank.TabIndex = 20;
			this.buttonBlank.TabStop = false;
			this.buttonBlank.Text = "Blank";
			this.buttonBlank.UseVisualStyleBackColor = false;
			this.buttonBlank.Click += new EventHandler(this.buttonBlank_Click);
			// 
			// buttonMediaControl
			// 
			this.buttonMediaControl.BackColor = System.Drawing.SystemColors.Control;
			this.buttonMediaControl.Enabled = false;
			this.buttonMediaControl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMediaControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonMediaControl.Location = new System.Drawing.Point(14, 388);
			this.buttonMediaControl.Name = "buttonMediaControl";
			this.buttonMediaControl.Size = new System.Drawing.Size(200, 70);
			this.buttonMediaControl.TabIndex = 21;
			this.buttonMediaControl.TabStop = false;
			this.buttonMediaControl.Text = "Media Control";
			this.buttonMediaControl.UseVisualStyleBackColor = false;
			this.buttonMediaControl.Click += new EventHandler(this.buttonMediaControl_Click);
			// 
			// PanelState
			// 
			this.PanelState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelState.Controls.Add(this.labelP8);
			this.PanelState.Controls.Add(this.labelP7);
			this.PanelState.Controls.Add(this.labelP6);
			this.PanelState.Controls.Add(this.labelP5);
			this.PanelState.Controls.Add(this.labelP4);
			this.PanelState.Controls.Add(this.labelP3);
			this.PanelState.Controls.Add(this.labelP2);
			this.PanelState.Controls.Add(this.labelP1);
			this.PanelState.Controls.Add(this.labelWLAN);
			this.PanelState.Controls.Add(this.checkBoxWLAN);
			this.PanelState.Controls.Add(this.checkBoxP8);
			this.PanelState.Controls.Add(this.checkBoxP7);
			this.PanelState.Controls.Add(this.checkBoxP6);
			this.PanelState.Controls.Add(this.checkBoxP5);
			this.PanelState.Controls.Add(this.checkBoxP1);
			this.PanelState.Controls.Add(this.checkBoxP4);
			this.PanelState.Controls.Add(this.checkBoxP2);
			this.PanelState.Controls.Add(this.checkBoxP3);
			this.PanelState.Controls.Add(this.labelNetConnection);
			this.PanelState.Controls.Add(this.checkBoxPP1);
			this.PanelState.Controls.Add(this.labelSystemState);
			this.PanelState.Location = new System.Drawing.Point(789, 2);
			this.PanelState.Name = "PanelState";
			this.PanelState.Size = new System.Drawing.Size(202, 532);
			this.PanelState.TabIndex = 23;
			// 
			// labelP8
			// 
			this.labelP8.AutoSize = true;
			this.labelP8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP8.Location = new System.Drawing.Point(52, 481);
			this.labelP8.Name = "labelP8";
			this.labelP8.Size = new System.Drawing.Size(100, 24);
			this.labelP8.TabIndex = 62;
			this.labelP8.Text = "Projector 8";
			this.labelP8.Visible = false;
			// 
			// labelP7
			// 
			this.labelP7.AutoSize = true;
			this.labelP7.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP7.Location = new System.Drawing.Point(52, 442);
			this.labelP7.Name = "labelP7";
			this.labelP7.Size = new System.Drawing.Size(100, 24);
			this.labelP7.TabIndex = 61;
			this.labelP7.Text = "Projector 7";
			this.labelP7.Visible = false;
			// 
			// labelP6
			// 
			this.labelP6.AutoSize = true;
			this.labelP6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP6.Location = new System.Drawing.Point(52, 403);
			this.labelP6.Name = "labelP6";
			this.labelP6.Size = new System.Drawing.Size(100, 24);
			this.labelP6.TabIndex = 60;
			this.labelP6.Text = "Projector 6";
			this.labelP6.Visible = false;
			// 
			// labelP5
			// 
			this.labelP5.AutoSize = true;
			this.labelP5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP5.Location = new System.Drawing.Point(52, 364);
			this.labelP5.Name = "labelP5";
			this.labelP5.Size = new System.Drawing.Size(100, 24);
			this.labelP5.TabIndex = 59;
			this.labelP5.Text = "Projector 5";
			this.labelP5.Visible = false;
			// 
			// labelP4
			// 
			this.labelP4.AutoSize = true;
			this.labelP4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP4.Location = new System.Drawing.Point(52, 325);
			this.labelP4.Name = "labelP4";
			this.labelP4.Size = new System.Drawing.Size(100, 24);
			this.labelP4.TabIndex = 58;
			this.labelP4.Text = "Projector 4";
			this.labelP4.Visible = false;
			// 
			// labelP3
			// 
			this.labelP3.AutoSize = true;
			this.labelP3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP3.Location = new System.Drawing.Point(52, 286);
			this.labelP3.Name = "labelP3";
			this.labelP3.Size = new System.Drawing.Size(100, 24);
			this.labelP3.TabIndex = 57;
			this.labelP3.Text = "Projector 3";
			this.labelP3.Visible = false;
			// 
			// labelP2
			// 
			this.labelP2.AutoSize = true;
			this.labelP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP2.Location = new System.Drawing.Point(52, 247);
			this.labelP2.Name = "labelP2";
			this.labelP2.Size = new System.Drawing.Size(100, 24);
			this.labelP2.TabIndex = 56;
			this.labelP2.Text = "Projector 2";
			this.labelP2.Visible = false;
			// 
			// labelP1
			// 
			this.labelP1.AutoSize = true;
			this.labelP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelP1.Location = new System.Drawing.Point(52, 208);
			this.labelP1.Name = "labelP1";
			this.labelP1.Size = new System.Drawing.Size(100, 24);
			this.labelP1.TabIndex = 55;
			this.labelP1.Text = "Projector 1";
			this.labelP1.Visible = false;
			// 
			// labelWLAN
			// 
			this.labelWLAN.AutoSize = true;
			this.labelWLAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelWLAN.Location = new System.Drawing.Point(52, 145);
			this.labelWLAN.Name = "labelWLAN";
			this.labelWLAN.Size = new System.Drawing.Size(95, 24);
			this.labelWLAN.TabIndex = 54;
			this.labelWLAN.Text = "WLAN AP";
			// 
			// checkBoxWLAN
			// 
			this.checkBoxWLAN.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxWLAN.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxWLAN.BackgroundImage")));
			this.checkBoxWLAN.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxWLAN.Enabled = false;
			this.checkBoxWLAN.Location = new System.Drawing.Point(13, 143);
			this.checkBoxWLAN.Name = "checkBoxWLAN";
			this.checkBoxWLAN.Size = new System.Drawing.Size(33, 33);
			this.checkBoxWLAN.TabIndex = 53;
			this.checkBoxWLAN.UseVisualStyleBackColor = true;
			this.checkBoxWLAN.Visible = false;
			// 
			// checkBoxP8
			// 
			this.checkBoxP8.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP8.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP8.BackgroundImage")));
			this.checkBoxP8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP8.Enabled = false;
			this.checkBoxP8.Location = new System.Drawing.Point(14, 479);
			this.checkBoxP8.Name = "checkBoxP8";
			this.checkBoxP8.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP8.TabIndex = 52;
			this.checkBoxP8.UseVisualStyleBackColor = true;
			this.checkBoxP8.Visible = false;
			// 
			// checkBoxP7
			// 
			this.checkBoxP7.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP7.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP7.BackgroundImage")));
			this.checkBoxP7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP7.Enabled = false;
			this.checkBoxP7.Location = new System.Drawing.Point(14, 440);
			this.checkBoxP7.Name = "checkBoxP7";
			this.checkBoxP7.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP7.TabIndex = 51;
			this.checkBoxP7.UseVisualStyleBackColor = true;
			this.checkBoxP7.Visible = false;
			// 
			// checkBoxP6
			// 
			this.checkBoxP6.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP6.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP6.BackgroundImage")));
			this.checkBoxP6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP6.Enabled = false;
			this.checkBoxP6.Location = new System.Drawing.Point(14, 401);
			this.checkBoxP6.Name = "checkBoxP6";
			this.checkBoxP6.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP6.TabIndex = 50;
			this.checkBoxP6.UseVisualStyleBackColor = true;
			this.checkBoxP6.Visible = false;
			// 
			// checkBoxP5
			// 
			this.checkBoxP5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP5.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP5.BackgroundImage")));
			this.checkBoxP5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP5.Enabled = false;
			this.checkBoxP5.Location = new System.Drawing.Point(14, 362);
			this.checkBoxP5.Name = "checkBoxP5";
			this.checkBoxP5.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP5.TabIndex = 48;
			this.checkBoxP5.UseVisualStyleBackColor = true;
			this.checkBoxP5.Visible = false;
			// 
			// checkBoxP1
			// 
			this.checkBoxP1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP1.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP1.BackgroundImage")));
			this.checkBoxP1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP1.Enabled = false;
			this.checkBoxP1.Location = new System.Drawing.Point(14, 206);
			this.checkBoxP1.Name = "checkBoxP1";
			this.checkBoxP1.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP1.TabIndex = 46;
			this.checkBoxP1.UseVisualStyleBackColor = true;
			this.checkBoxP1.Visible = false;
			// 
			// checkBoxP4
			// 
			this.checkBoxP4.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP4.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP4.BackgroundImage")));
			this.checkBoxP4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP4.Enabled = false;
			this.checkBoxP4.Location = new System.Drawing.Point(14, 323);
			this.checkBoxP4.Name = "checkBoxP4";
			this.checkBoxP4.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP4.TabIndex = 44;
			this.checkBoxP4.UseVisualStyleBackColor = true;
			this.checkBoxP4.Visible = false;
			// 
			// checkBoxP2
			// 
			this.checkBoxP2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP2.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP2.BackgroundImage")));
			this.checkBoxP2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP2.Enabled = false;
			this.checkBoxP2.Location = new System.Drawing.Point(14, 245);
			this.checkBoxP2.Name = "checkBoxP2";
			this.checkBoxP2.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP2.TabIndex = 42;
			this.checkBoxP2.UseVisualStyleBackColor = true;
			this.checkBoxP2.Visible = false;
			// 
			// checkBoxP3
			// 
			this.checkBoxP3.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxP3.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxP3.BackgroundImage")));
			this.checkBoxP3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxP3.Enabled = false;
			this.checkBoxP3.Location = new System.Drawing.Point(14, 284);
			this.checkBoxP3.Name = "checkBoxP3";
			this.checkBoxP3.Size = new System.Drawing.Size(33, 33);
			this.checkBoxP3.TabIndex = 40;
			this.checkBoxP3.UseVisualStyleBackColor = true;
			this.checkBoxP3.Visible = false;
			// 
			// labelNetConnection
			// 
			this.labelNetConnection.AutoSize = true;
			this.labelNetConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelNetConnection.Location = new System.Drawing.Point(52, 81);
			this.labelNetConnection.Name = "labelNetConnection";
			this.labelNetConnection.Size = new System.Drawing.Size(128, 24);
			this.labelNetConnection.TabIndex = 38;
			this.labelNetConnection.Text = "Vision Engine";
			// 
			// checkBoxPP1
			// 
			this.checkBoxPP1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxPP1.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("checkBoxPP1.BackgroundImage")));
			this.checkBoxPP1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.checkBoxPP1.Enabled = false;
			this.checkBoxPP1.Location = new System.Drawing.Point(13, 79);
			this.checkBoxPP1.Name = "checkBoxPP1";
			this.checkBoxPP1.Size = new System.Drawing.Size(33, 33);
			this.checkBoxPP1.TabIndex = 37;
			this.checkBoxPP1.UseVisualStyleBackColor = true;
			this.checkBoxPP1.Visible = false;
			// 
			// labelSystemState
			// 
			this.labelSystemState.AutoSize = true;
			this.labelSystemState.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelSystemState.Location = new System.Drawing.Point(9, 9);
			this.labelSystemState.Name = "labelSystemState";
			this.labelSystemState.Size = new System.Drawing.Size(153, 29);
			this.labelSystemState.TabIndex = 14;
			this.labelSystemState.Text = "System State";
			// 
			// timerStateRequest
			// 
			this.timerStateRequest.Interval = 500;
			this.timerStateRequest.Tick += new EventHandler(this.timerStateRequest_Tick);
			//
			// buttonCalibrationMangement
			//
			this.buttonCalibrationMangement.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCalibrationMangement.Enabled = false;
			this.buttonCalibrationMangement.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCalibrationMangement.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonCalibrationMangement.Location = new System.Drawing.Point(14, 464);
			this.buttonCalibrationMangement.Name = "buttonCalibrationMangement";
			this.buttonCalibrationMangement.Size = new System.Drawing.Size(200, 70);
			this.buttonCalibrationMangement.TabIndex = 24;
			this.buttonCalibrationMangement.TabStop = false;
			this.buttonCalibrationMangement.Text = "Calibration";
			this.buttonCalibrationMangement.UseVisualStyleBackColor = false;
			this.buttonCalibrationMangement.Click += new EventHandler(this.buttonCalibrationMangement_Click);
			// 
			// timerUpdateSystemState
			// 
			this.timerUpdateSystemState.Interval = 500;
			this.timerUpdateSystemState.Tick += new EventHandler(this.timerUpdateSystemState_Tick);
			// 
			// labelManager
			// 
			this.labelManager.AutoSize = true;
			this.labelManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.labelManager.ForeColor = System.Drawing.Color.Black;
			this.labelManager.Location = new System.Drawing.Point(33, 49);
			this.labelManager.Name = "labelManager";
			this.labelManager.Size = new System.Drawing.Size(150, 37);
			this.labelManager.TabIndex = 25;
			this.labelManager.Text = "Manager";
			// 
			// notifyIconTaskBar
			// 
			this.notifyIconTaskBar.Icon = ((System.Drawing.Icon) (resources.GetObject("notifyIconTaskBar.Icon")));
			this.notifyIconTaskBar.Text = "AutoCalib";
			this.notifyIconTaskBar.Visible = true;
			// 
			// timerpictureViewerDiashow
			// 
			this.timerpictureViewerDiashow.Interval = 10000;
			this.timerpictureViewerDiashow.Tick += new EventHandler(this.timerpictureViewerDiashow_Tick);
			// 
			// panelBackground
			// 
			this.panelBackground.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelBackground.Controls.Add(this.panelMediaControl);
			this.panelBackground.Controls.Add(this.panelPictureViewer);
			this.panelBackground.Controls.Add(this.groupBoxControls);
			this.panelBackground.Controls.Add(this.panelKalibManager);
			this.panelBackground.Location = new System.Drawing.Point(230, 2);
			this.panelBackground.Name = "panelBackground";
			this.panelBackground.Size = new System.Drawing.Size(553, 532);
			this.panelBackground.TabIndex = 29;
			this.panelBackground.Visible = false;
			// 
			// panelKalibManager
			// 
			this.panelKalibManager.Controls.Add(this.buttonrenameconfig);
			this.panelKalibManager.Controls.Add(this.buttondeletecalib);
			this.panelKalibManager.Controls.Add(this.buttonmakedefault);
			this.panelKalibManager.Controls.Add(this.buttonNewCalibration);
			this.panelKalibManager.Controls.Add(this.buttonNewQuickCalib);
			this.panelKalibManager.Controls.Add(this.labelavailablecalibs);
			this.panelKalibManager.Controls.Add(this.listBoxAvailableCalibs);
			this.panelKalibManager.Location = new System.Drawing.Point(2, 0);
			this.panelKalibManager.Name = "panelKalibManager";
			this.panelKalibManager.Size = new System.Drawing.Size(553, 530);
			this.panelKalibManager.TabIndex = 30;
			this.panelKalibManager.Visible = false;
			// 
			// buttonrenameconfig
			// 
			this.buttonrenameconfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonrenameconfig.Location = new System.Drawing.Point(193, 407);
			this.buttonrenameconfig.Name = "buttonrenameconfig";
			this.buttonrenameconfig.Size = new System.Drawing.Size(169, 42);
			this.buttonrenameconfig.TabIndex = 45;
			this.buttonrenameconfig.TabStop = false;
			this.buttonrenameconfig.Text = "Rename";
			this.buttonrenameconfig.UseVisualStyleBackColor = true;
			this.buttonrenameconfig.Click += new EventHandler(this.buttonrenameconfig_Click);
			// 
			// buttondeletecalib
			// 
			this.buttondeletecalib.Enabled = false;
			this.buttondeletecalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttondeletecalib.Location = new System.Drawing.Point(368, 407);
			this.buttondeletecalib.Name = "buttondeletecalib";
			this.buttondeletecalib.Size = new System.Drawing.Size(167, 42);
			this.buttondeletecalib.TabIndex = 42;
			this.buttondeletecalib.TabStop = false;
			this.buttondeletecalib.Text = "Delete";
			this.buttondeletecalib.UseVisualStyleBackColor = true;
			this.buttondeletecalib.Click += new EventHandler(this.buttondeletecalib_Click);
			// 
			// buttonmakedefault
			// 
			this.buttonmakedefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonmakedefault.Location = new System.Drawing.Point(17, 407);
			this.buttonmakedefault.Name = "buttonmakedefault";
			this.buttonmakedefault.Size = new System.Drawing.Size(169, 42);
			this.buttonmakedefault.TabIndex = 44;
			this.buttonmakedefault.TabStop = false;
			this.buttonmakedefault.Text = "Make Default";
			this.buttonmakedefault.UseVisualStyleBackColor = true;
			this.buttonmakedefault.Click += new EventHandler(this.buttonmakedefault_Click);
			// 
			// buttonNewCalibration
			// 
			this.buttonNewCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonNewCalibration.Location = new System.Drawing.Point(17, 455);
			this.buttonNewCalibration.Name = "buttonNewCalibration";
			this.buttonNewCalibration.Size = new System.Drawing.Size(255, 70);
			this.buttonNewCalibration.TabIndex = 41;
			this.buttonNewCalibration.TabStop = false;
			this.buttonNewCalibration.Text = "New Calibration (Tablet)";
			this.buttonNewCalibration.UseVisualStyleBackColor = true;
			this.buttonNewCalibration.Click += new EventHandler(this.buttonNewCalibration_Click);
			// 
			// buttonNewQuickCalib
			// 
			this.buttonNewQuickCalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.buttonNewQuickCalib.Location = new System.Drawing.Point(280, 455);
			this.buttonNewQuickCalib.Name = "buttonNewQuickCalib";
			this.buttonNewQuickCalib.Size = new System.Drawing.Size(255, 70);
			this.buttonNewQuickCalib.TabIndex = 40;
			this.buttonNewQuickCalib.TabStop = false;
			this.buttonNewQuickCalib.Text = "New Calibration (VEngine)";
			this.buttonNewQuickCalib.UseVisualStyleBackColor = true;
			this.buttonNewQuickCalib.Click += new EventHandler(this.buttonNewQuickCalib_Click);
			// 
			// labelavailablecalibs
			// 
			this.labelavailablecalibs.AutoSize = true;
			this.labelavailablecalibs.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.labelavailablecalibs.Location = new System.Drawing.Point(128, 14);
			this.labelavailablecalibs.Name = "labelavailablecalibs";
			this.labelavailablecalibs.Size = new System.Drawing.Size(297, 29);
			this.labelavailablecalibs.TabIndex = 2;
			this.labelavailablecalibs.Text = "Calibration Management";
			// 
			// listBoxAvailableCalibs
			// 
			this.listBoxAvailableCalibs.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.listBoxAvailableCalibs.FormattingEnabled = true;
			this.listBoxAvailableCalibs.ItemHeight = 24;
			this.listBoxAvailableCalibs.Location = new System.Drawing.Point(17, 59);
			this.listBoxAvailableCalibs.Name = "listBoxAvailableCalibs";
			this.listBoxAvailableCalibs.Size = new System.Drawing.Size(516, 316);
			this.listBoxAvailableCalibs.TabIndex = 1;
			this.listBoxAvailableCalibs.TabStop = false;
			this.listBoxAvailableCalibs.SelectedIndexChanged += new EventHandler(this.listBoxAvailableCalibs_SelectedIndexChanged);
			//
			// timerARMSafety
			//
			this.timerARMSafety.Interval = 180000;
			this.timerARMSafety.Tick += new EventHandler(this.timerARMSafety_Tick);

			this.backgroundWorkerDeleteOldCalibs.WorkerSupportsCancellation = true;
			this.backgroundWorkerDeleteOldCalibs.DoWork += new DoWorkEventHandler(this.backgroundWorkerDeleteOldCalibs_DoWork);
			// 
			// MainWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(992, 554);
			this.Controls.Add(this.panelBackground);
			this.Controls.Add(this.labelManager);
			this.Controls.Add(this.buttonCalibrationMangement);
			this.Controls.Add(this.PanelState);
			this.Controls.Add(this.buttonMediaControl);
			this.Controls.Add(this.buttonBlank);
			this.Controls.Add(this.labelSmartVRWALL);
			this.Controls.Add(this.buttonFreeze);
			this.Controls.Add(this.buttonPower);
			this.Controls.Add(this.panelStartScreen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "belteTro Smart VR-Wall Manager";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainWindow_Closed);
			this.groupBoxZoom.ResumeLayout(false);
			this.panelStartScreen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxStartScreen)).EndInit();
			this.groupBoxControls.ResumeLayout(false);
			this.panelMediaControl.ResumeLayout(false);
			this.panelMediaControl.PerformLayout();
			this.groupBoxPresets.ResumeLayout(false);
			this.panelPictureViewer.ResumeLayout(false);
			this.panelPictureViewer.PerformLayout();
			this.groupBoxSlideShow.ResumeLayout(false);
			this.groupBoxpictureViewerOptions.ResumeLayout(false);
			this.groupBoxPosition.ResumeLayout(false);
			this.groupBoxpictureViewerNavigation.ResumeLayout(false);
			this.PanelState.ResumeLayout(false);
			this.PanelState.PerformLayout();
			this.panelBackground.ResumeLayout(false);
			this.panelKalibManager.ResumeLayout(false);
			this.panelKalibManager.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion GUI
		
		/***********************************************************************
		 * 
		 * Methods
		 * 
		 ***********************************************************************/
		#region Methods

		#region MainWindow
		/// <summary>
		/// prevents the window from being dragged by its title bar
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// 0x112 is the Windows system-command message, and WParam 0xF012 asks for a move
			// started by dragging the caption. Returning without calling base.WndProc discards the
			// request, so the window stays where it is. All other messages go to the base handler.
			if (m.Msg == 0x112)
			{
				if (m.WParam == (IntPtr)0xF012)
                {
					// Here and throughout the class, GC.KeepAlive(this) only keeps the form
					// reachable up to that point and changes no state.
					GC.KeepAlive(this);
					return; // Forbid moving the window
				}
			}

			base.WndProc(ref m);
		}

        /// <summary>
        /// Returns 0 on success and -1 on failure. It first tries the plain setViewConfig. Only if
        /// that returns nonzero does it fall back to setViewConfigLegacy with stereoflag, blocking
        /// user input meanwhile. If the fallback also fails, it shows a network error box.
        /// </summary>
        public int SetViewConfig(string ConfigName, int stereoflag)
        {
            int retval = -1;
            if (0 == aconf.netCommands.setViewConfig(ConfigName))
            {
                retval = 0;
            }
            else
            {
                // The wait cursor and the disabled panel are painted by DoEvents before the legacy
                // call blocks the UI thread.
                Application.UseWaitCursor = true;
                DisablePresetPanel();
                Application.DoEvents();
                if (0 == aconf.netCommands.setViewConfigLegacy(ConfigName, stereoflag))
                {
                    retval = 0;
                }
                else
                {
                    MessageBox.Show("No network connection to the Vision Engine!\n\nPlease make sure that the network is up and the Vision Engine software is running!", "Network error");
                }
                Application.UseWaitCursor = false;
                // Re-enables the main buttons whether or not the legacy call worked. A caller that
                // needs them locked afterwards must disable them again, as buttonPreset_i_set
                // does.
                EnablePresetPanel();
                Application.DoEvents();
            }

			GC.KeepAlive(this);

            return retval;
        }

		private void MainWindow_Closed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			
			// The remote connection is closed before the local cleanup steps.
			aconf.netCommands.disConnect();

			// ensure that the cleanup job on VC STARTUP folders is cancelled before closing the application
			if(backgroundWorkerDeleteOldCalibs.IsBusy)
			{
				// CancelAsync only sets CancellationPending. The worker checks that flag between
				// names and between directories, so this loop polls every 10 until the worker has
				// returned.
				backgroundWorkerDeleteOldCalibs.CancelAsync();
				// block till the background worker is really cancelled...
				while(backgroundWorkerDeleteOldCalibs.IsBusy)
				{
					Module1.mySleep(10);
				}
				
			}

			// Both health timers are stopped so that no tick touches the closing form.
			if(timerStateRequest != null)
				timerStateRequest.Stop();
			
			if(timerUpdateSystemState != null)
				timerUpdateSystemState.Stop();

			// The tray icon is hidden so that it does not stay in the notification area after
			// exit.
			if(notifyIconTaskBar != null)
				notifyIconTaskBar.Visible = false;

			// A final 300 pause through Module1.mySleep before the close handler returns.
			Module1.mySleep(300);

			GC.KeepAlive(this);
		}		
		#endregion MainWindow
		
		/// <summary>
		/// With the system down: wakes the Vision Engine (Wake-on-LAN for PPmac when has_WoL) and
		/// enters the boot state for 30 s. With the system running: shuts the Vision Engine down.
		/// </summary>
		private void buttonPower_Click(object sender, System.EventArgs e)
		{
			// powerstate 0 means down, 1 running and 2 booting. A click from the down state starts
			// a boot, a click while running asks the engine to shut down, and a click while
			// booting does nothing.
			if (aconf.powerstate == 0)
			{
				if (aconf.has_WoL != 0)
				{
					// magic packet: 6 x 0xFF, then the MAC address 16 times
					byte[] mac = Array.ConvertAll(aconf.PPmac.Split(':', '-'), b => Convert.ToByte(b, 16));
					// The Wake-on-LAN packet is 6 bytes of 0xFF followed by 16 copies of the MAC.
					// PPmac may use ':' or '-' as separators and each part is parsed as hex, so a
					// six-part MAC gives 6 + 16 * 6 = 102 bytes.
					byte[] packet = new byte[6 + 16 * mac.Length];
					for (int i = 0; i < 6; i++)
						packet[i] = 0xFF;
					for (int i = 0; i < 16; i++)
						mac.CopyTo(packet, 6 + i * mac.Length);
					using (UdpClient udp = new UdpClient())
					{
						// Broadcast is allowed so that WoL_IP may be a broadcast address. The UDP
						// client is disposed right after the single send.
						udp.EnableBroadcast = true;
						udp.Send(packet, packet.Length, aconf.WoL_IP, (int)aconf.WoL_Port);
					}
				}
				// The boot state holds until UpdateSystemState sees that more than 30 s have
				// passed since bootstarttime. Until then the power button stays disabled and only
				// its tooltip is refreshed.
				aconf.powerstate = 2;
				aconf.bootstarttime = DateTime.Now;
				buttonPower.Enabled = false;
				toolTipPowerButton.SetToolTip(buttonPower, "Vision Engine is booting.\r\nPlease wait.");
				// With an ARM fitted, the safety timer sends the ARM shutdown command 180000 ms,
				// or three minutes, after power-on.
				if (aconf.has_ARM != 0)
				{
					timerARMSafety.Start();
				}
			}
			else if (aconf.powerstate == 1)
			{
				aconf.netCommands.shutdown();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Opens the editor of the active preset's view.
		/// </summary>
		private void buttonPosEx_Click(object sender, System.EventArgs e)
		{
			// Any freeze is released before the editor opens. The modal editor gets the name of
			// the preset at aconf.selectedVC, so that index must be valid; the edit button is only
			// enabled once a preset has matched or been applied.
			unFreeze();
			using (EditPresetWindow editor = new EditPresetWindow(aconf, aconf.ViewConfigs[aconf.selectedVC]))
			{
				editor.ShowDialog();
			}
			buttonMediaControl.Focus();
		}

		#region ARM Safety Timer
		/// <summary>
		/// to stop arm after 3 minutes and thus save the laser diodes
		/// </summary>
		private void timerARMSafety_Tick(object sender, System.EventArgs e)
		{
			// Stopped first so the shutdown command is sent once per power-on rather than every
			// three minutes.
			timerARMSafety.Stop();
			aconf.netCommands.sendNet2SerialCommand(N2SLegacyCommands.N2S_ARM_SHUTDOWN);
			GC.KeepAlive(this);
		}
		#endregion ARM Safety Timer

		#region StartScreen Panel

		/// <summary>
		/// unblanks pixelprocessor (default-screen)
		/// </summary>
		private void buttonBlank_Click(object sender, System.EventArgs e)
		{
			// Does nothing unless the engine answered its last pings. Each click toggles
			// aconf.standbyState and releases any freeze.
			if (aconf.PP_alive)
			{
				unFreeze();
				// Blanking disables the screen panels, media control, calibration and freeze.
				// UpdateSystemState keeps them disabled for as long as standbyState is 1, so the
				// operator cannot navigate while the wall is blank.
				if (aconf.standbyState == 0)
				{
					buttonBlank.BackColor = System.Drawing.Color.Green;
					buttonBlank.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					aconf.standbyState = 1;
					panelStartScreen.Enabled = false;
					panelBackground.Enabled = false;
					buttonMediaControl.Enabled = false;
					buttonMediaControl.Enabled = false;
					buttonCalibrationMangement.Enabled = false;
                    buttonFreeze.Enabled = false;
					aconf.netCommands.blankScreen();
				}
				else
				{
					buttonBlank.BackColor = System.Drawing.SystemColors.Control;
					buttonBlank.FlatStyle = System.Windows.Forms.FlatStyle.System;
					aconf.standbyState = 0;
					panelStartScreen.Enabled = true;
					panelBackground.Enabled = true;
					buttonMediaControl.Enabled = true;
					buttonMediaControl.Enabled = true;
					buttonCalibrationMangement.Enabled = true;
					buttonFreeze.Enabled = true;
					aconf.netCommands.unblankScreen();
				}
			}
			buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// switch to mediacontrol screen
		/// </summary>
		private void setGUIforMediaControl(object sender, System.EventArgs e)
		{
			// An open picture viewer is closed first, which restores selectedVC and the calibrated
			// view mode before the media screen appears.
			if (groupBoxpictureViewerNavigation.Visible == true)
			{
				buttonpictureViewerClose_Click(sender, e);
			}
			buttonMediaControl.Focus();
			panelStartScreen.Visible = false;
			panelBackground.Visible = true;
			panelKalibManager.Visible = false;
			panelMediaControl.Visible = true;
			groupBoxControls.Visible = true;
			buttonMediaControl.BackColor = System.Drawing.Color.Green;
			buttonMediaControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonCalibrationMangement.BackColor = System.Drawing.SystemColors.Control;
			buttonCalibrationMangement.FlatStyle = System.Windows.Forms.FlatStyle.System;

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// opens the media-control screen
		/// </summary>
		private void buttonMediaControl_Click(object sender, System.EventArgs e)
		{
			// Shows the media screen and highlights the preset whose view config the engine
			// reports as current. Nothing happens unless the engine is alive.
			if (aconf.PP_alive)
			{
				unFreeze();
				setGUIforMediaControl(sender, e);

				bool matchingPresetFound = false;

				DisablePresetPanel();

				// DoEvents paints the disabled panel before the blocking query of the current view
				// config name.
				Application.DoEvents();
				string currentVC = aconf.netCommands.getCurrentViewConfigName();
				// An empty name skips the search and the preset buttons keep their previous
				// colours. Swap eyes and edit preset are enabled only when a preset matches.
				if(currentVC.Length > 0)
				{
					// Compares every non-empty preset name with the engine's answer. The matching
					// button is highlighted and becomes aconf.selectedVC, and all others are
					// reset. If several presets share the name, the last one ends up as
					// selectedVC.
					for (int vcnum = 0; vcnum < aconf.ViewConfigs.Length; vcnum++)
					{
						if ((aconf.ViewConfigs[vcnum].Length > 0)
							&&(aconf.ViewConfigs[vcnum].Equals(currentVC)))
						{
							matchingPresetFound = true;
							vcbuttons[vcnum].BackColor = Color.MediumSeaGreen;
							vcbuttons[vcnum].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
							vcbuttons[vcnum].Focus();
							aconf.selectedVC = vcnum;
							// Reapplies the matched preset's stored view mode without forcing it
							// (false) and shows its stored eye-swap state on the swap button.
							Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[vcnum], false);
							if (aconf.toggleStereo[vcnum] != 0)
							{
								buttonSwapEyes.BackColor = System.Drawing.Color.MediumSeaGreen;
								buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

							}
							else
							{
								buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
								buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;

							}
						}else{
							vcbuttons[vcnum].BackColor = System.Drawing.SystemColors.Control;
							vcbuttons[vcnum].FlatStyle = System.Windows.Forms.FlatStyle.System;
						}
					}
				}
                // Swap eyes and edit preset are only usable when a preset matched, since both act
                // on aconf.selectedVC.
                buttonSwapEyes.Enabled = matchingPresetFound;
                buttonPosEx.Enabled = matchingPresetFound;
				EnablePresetPanel();

				Application.DoEvents();
			}
			buttonMediaControl.Focus();
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// opens the calibration-manager-screen
		/// </summary>
		private void buttonCalibrationMangement_Click(object sender, System.EventArgs e)
		{
			// Switches to the calibration manager. It closes an open picture viewer first, as the
			// media screen does.
			if (aconf.PP_alive)
			{
				unFreeze();
				if (groupBoxpictureViewerNavigation.Visible == true)
				{
					buttonpictureViewerClose_Click(sender, e);
				}
				panelStartScreen.Visible = false;
				panelBackground.Visible = true;
				panelMediaControl.Visible = false;
				groupBoxControls.Visible = false;
				panelKalibManager.Visible = true;
				buttonMediaControl.BackColor = System.Drawing.SystemColors.Control;
				buttonMediaControl.FlatStyle = System.Windows.Forms.FlatStyle.System;
				buttonCalibrationMangement.BackColor = System.Drawing.Color.Green;
				buttonCalibrationMangement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

				// The one-slot array gives GetCalibs something to clear before it replaces
				// calibnames with the engine's list. Because this check is on null, the list loads
				// only on the first visit; after that it is refreshed only by the calibration
				// actions.
				if (null == calibnames)
				{
					calibnames = new string[1];
					GetCalibs();
				}
			}
		}

		/// <summary>
		/// Counterpart of DisablePresetPanel; the two switch exactly the same six controls.
		/// </summary>
		private void EnablePresetPanel()
		{
			panelBackground.Enabled = true;
			buttonPower.Enabled = true;
			buttonBlank.Enabled = true;
			buttonCalibrationMangement.Enabled = true;
			buttonMediaControl.Enabled = true;
			buttonFreeze.Enabled = true;

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Locks the main navigation while a remote call blocks, so that no second command can be
		/// started during it.
		/// </summary>
		private void DisablePresetPanel()
		{
			panelBackground.Enabled = false;
			buttonPower.Enabled = false;
			buttonBlank.Enabled = false;
			buttonCalibrationMangement.Enabled = false;
			buttonMediaControl.Enabled = false;
			buttonFreeze.Enabled = false;

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Used after a failed preset switch: no preset is highlighted, and swap eyes and edit are
		/// disabled because no preset is active. Requires aconf.ViewConfigs to have no more entries
		/// than the nine buttons.
		/// </summary>
		private void ResetVCButtons()
		{
			for (int viewconfignum = 0; viewconfignum < aconf.ViewConfigs.Length; viewconfignum++)
			{
				vcbuttons[viewconfignum].BackColor = System.Drawing.SystemColors.Control;
				vcbuttons[viewconfignum].FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
            buttonSwapEyes.Enabled = false;
            buttonPosEx.Enabled = false;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Highlights only the button at selectedVC. The swap-eyes colour follows
        /// toggleStereo[selectedVC] == 1, and both swap and edit are enabled.
        /// </summary>
        private void updateVCButtonState(int selectedVC)
        {
            if (1 == aconf.toggleStereo[selectedVC])
            {
                buttonSwapEyes.BackColor = System.Drawing.Color.MediumSeaGreen;
                buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            }
            else
            {
                buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
                buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            }
            buttonSwapEyes.Enabled = true;
            buttonPosEx.Enabled = true;

            for (int viewconfignum = 0; viewconfignum < aconf.ViewConfigs.Length; viewconfignum++)
            {
                if (viewconfignum == selectedVC)
                {
                    vcbuttons[viewconfignum].BackColor = System.Drawing.Color.MediumSeaGreen;
                    vcbuttons[viewconfignum].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                }
                else
                {
                    vcbuttons[viewconfignum].BackColor = System.Drawing.SystemColors.Control;
                    vcbuttons[viewconfignum].FlatStyle = System.Windows.Forms.FlatStyle.System;
                }
            }

            GC.KeepAlive(this);
        }

		/// <summary>
		/// called if a preset-button is clicked. Timer is used to detect whether it is a single or a double click
		/// </summary>
		private void buttonPreset_i_Click(object sender, System.EventArgs e)
		{
			// Three cases. If a click on a different button arrives while the timer runs, it is
			// ignored. A second click on the pending button is a double click. Otherwise this is a
			// first click and the timer starts. Example: click A starts the timer, click B within
			// the double-click time is dropped, and the tick then applies A as a single click.
			if(clickTimer.Enabled && pendingButton != (Button)sender)
			{
				// do nothing.....wait ...
			}
			else if(clickTimer.Enabled)
			{
				// Click timer is running and we have detected a double click!
				clickTimer.Stop();
				// A double click always forces the view mode switch.
				buttonPreset_i_set(pendingButton, true); //Call double-click by reference!
				pendingButton = null;
			}
			else
			{
				// If timer is not running then this is a new single click for now!
				pendingButton = (Button)sender;
				clickTimer.Start();
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Called when no second click followed in time; applies the pending single click.
		/// </summary>
		private void ClickTimer_Tick(object sender, System.EventArgs e)
		{
			clickTimer.Stop();
			// A single click forces the switch only when aconf.forceViewModeSwitch is nonzero.
			buttonPreset_i_set(pendingButton, aconf.forceViewModeSwitch!=0); //Call single-click by reference!
			pendingButton = null;
		}

		/// <summary>
		/// Method to manage press on preset buttons
		/// In case the preset button is tied to a ViewConfig ==> switch screen to VC and display according swap eyes and pos/ori adjustment button 
		/// In case the preset button is linked to the picture viewer ==> switch to picture viewer and show the according elements
		/// </summary>
		private void buttonPreset_i_set(Button button, bool force)
		{
			// Releases any freeze before checking the button, so the release happens even for a
			// null button.
			unFreeze();
			if (button == null)
			{
				return;
			}

			// An empty text marks an unassigned preset and is ignored.
			if (button.Text == "")
			{
				GC.KeepAlive(this);
				return;
			} // if there is no text on button

			// undo a temporary swap: the saved toggles come back
			if (aconf.togglesAreTemp != 0)
			{
				// Copies the saved toggles back over the live arrays. This drops any eye swap
				// buttonSwapEyes_Click made without saving, so each preset starts from its stored
				// settings.
				aconf.tempToggleStereo.CopyTo(aconf.toggleStereo, 0);
				aconf.tempToggleViewMode.CopyTo(aconf.toggleViewMode, 0);
				aconf.togglesAreTemp = 0;
			}

			// picture viewer mode
			if (button.Text.Equals("Picture Viewer"))
			{
				panelMediaControl.Visible = false;
				panelPictureViewer.Visible = true;
				buttonSwapEyes.Enabled = true;
				buttonPosEx.Visible = false;
				// Narrows swap eyes to the stereo button's width so both fit side by side. The
				// close handler widens it back.
				buttonSwapEyes.Width = buttonStereoMode.Width; // leaves room for Stereo Mode beside it
				buttonStereoMode.Visible = true;
				buttonPictureViewerDynamic.Visible = true;
				buttonpictureViewerClose.Visible = true;
				// The current preset is kept in selectedVCbackup, and slot 8, the ninth preset,
				// becomes the active one while the viewer is open.
				selectedVCbackup = aconf.selectedVC; // save the current VC
				aconf.selectedVC = 8;
				// Reads the stored view mode code of slot 8. Code 0 sets 3D static and disables
				// the dynamic button. Codes 2, 5 and 7 set 2D static, and 3 and 6 set 2D dynamic.
				// Codes 1 and 4, or any other value, leave both flags as they were.
				switch (aconf.toggleViewMode[8])
				{
					case 0: // current mode: 3D static image (always quality mode)
						pictureViewerIsStereo = true;
						pictureViewerIsDynamic = false;
						buttonPictureViewerDynamic.Enabled = false;
						buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
						buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
						break;
					case 1: // current mode: 3D dynamic image (always quality mode)
						// this mode cannot occour in the viewermode
						break;
					case 2: // current mode: 2D static image quality mode
						pictureViewerIsStereo = false;
						pictureViewerIsDynamic = false;
						break;
					case 3: // current mode: 2D dynamic image quality mode
						pictureViewerIsStereo = false;
						pictureViewerIsDynamic = true;
						break;
					case 4: // current mode: 3D static image motion mode
						// this mode cannot occour in the viewermode
						break;
					case 5: // current mode: 2D static image motion mode
						pictureViewerIsStereo = false;
						pictureViewerIsDynamic = false;
						break;
					case 6: // current mode: 2D dynamic image motion mode
						pictureViewerIsStereo = false;
						pictureViewerIsDynamic = true;
						break;
					case 7: // current mode: Full screen mode
						pictureViewerIsStereo = false;
						pictureViewerIsDynamic = false;
						break;
				}

				// The viewer is started on the engine before the image path is chosen from the
				// stereo flag.
				aconf.netCommands.pictureViewerStart();
				// update the gui and the picturesiewer
				if (pictureViewerIsStereo)
				{
					this.pictureViewerSwitchPath(this.aconf.pictureViewerPath3D);
					this.buttonPictureViewer_3D.BackColor = System.Drawing.Color.MediumSeaGreen;
					this.buttonPictureViewer_3D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					this.buttonPictureViewer_2D.BackColor = System.Drawing.SystemColors.Control;
					this.buttonPictureViewer_2D.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				else
				{
					this.pictureViewerSwitchPath(this.aconf.pictureViewerPath2D);
					this.buttonPictureViewer_2D.BackColor = System.Drawing.Color.MediumSeaGreen;
					this.buttonPictureViewer_2D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					this.buttonPictureViewer_3D.BackColor = System.Drawing.SystemColors.Control;
					this.buttonPictureViewer_3D.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				// update the userinterface
				if (aconf.toggleStereo[8] != 0)
				{
					buttonSwapEyes.BackColor = System.Drawing.Color.MediumSeaGreen;
					buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					// A stored eye swap for slot 8 is re-sent when the viewer opens.
					aconf.netCommands.switchEyes();
				}
				else
				{
					buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
					buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				if (pictureViewerIsDynamic)
				{
					buttonPictureViewerDynamic.BackColor = System.Drawing.Color.MediumSeaGreen;
					buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				}
				else
				{
					buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
					buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				if (pictureViewerIsStereo)
				{
					buttonStereoMode.BackColor = System.Drawing.Color.MediumSeaGreen;
					buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				}
				else
				{
					buttonStereoMode.BackColor = System.Drawing.SystemColors.Control;
					buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				// call the apply method for viewconfigs if one is 'responsible' to reapply the current VC. Otherwise it will be ignored.
				Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[8], true);
			} // mediaconfig is picturviewer
			else
			{
				// invalidate variable (important for opengl rendering match)
				aconf.selectedVC = -1;

				// search current selected presetbutton and store it
				for (int i = 0; i < aconf.ViewConfigs.Length; i++)
				{
					// Finds the preset whose button text equals the clicked one. If texts repeat,
					// the last match wins, and selectedVC stays -1 when nothing matches.
					if (button.Text.Equals(vcbuttons[i].Text))
					{
						aconf.selectedVC = i;
					}
				} // loop around viewconfigs

				// send command to VA in order to load the selected preset
				if (aconf.selectedVC >= 0)
				{
					// Locks input for the remote switch.
					DisablePresetPanel();
					if (0 == SetViewConfig(aconf.ViewConfigs[aconf.selectedVC], 1))
                    {
						// Locked again because the legacy path of SetViewConfig re-enables the
						// panel when it finishes.
						DisablePresetPanel();
                        // Applies the preset's stored view mode, forced for double clicks or when
                        // forceViewModeSwitch is set.
                        Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[aconf.selectedVC], force);
                        if (aconf.toggleStereo[aconf.selectedVC] == 1)
                        {
							// A stored eye swap is re-sent after the view config has been loaded.
							aconf.netCommands.switchEyes();
                        }
                        EnablePresetPanel();
                        updateVCButtonState(aconf.selectedVC);
                    }else{
                        // On failure no preset is shown as active, and swap eyes and edit are
                        // disabled.
                        ResetVCButtons();
					}
					EnablePresetPanel();
				} // if.....found a viewconfig selector preset
			}// else........branch is for switching to a preset that is included in viewconfig

			buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		#endregion StartScreen Panel
		
		#region MediaControl Panel

		/// <summary>
		/// is called by stereo mode button pres.
		/// Switches the picture to dynamic (Ignored by Pixelprocessor in Stereo-Mode, except the first screen after switching to Stereo)
		/// </summary>
		private unsafe void buttonPictureViewerDynamic_Click(object sender, System.EventArgs e)
		{

			// Flips the dynamic flag and then recomputes the code for slot 8. In stereo the code
			// stays 0 whatever the flag, so the change only matters in 2D. Example: 2D static (2)
			// becomes 2D dynamic (3).
			if (pictureViewerIsDynamic)
			{
				pictureViewerIsDynamic = false;
				buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
				buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			else
			{
				pictureViewerIsDynamic = true;
				buttonPictureViewerDynamic.BackColor = System.Drawing.Color.MediumSeaGreen;
				buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			}

			if (this.pictureViewerIsStereo)
			{
				this.aconf.toggleViewMode[8] = 0;
			}
			else
			{
				if (this.pictureViewerIsDynamic)
				{
					this.aconf.toggleViewMode[8] = 3;
				}
				else
				{
					this.aconf.toggleViewMode[8] = 2;
				}
			}
			this.buttonMediaControl.Focus();
			// Writes the change back in order: update the toggle fields, rebuild the chunk file,
			// save it, then apply the mode on the engine.
			this.aconf.updateViewConfigToggle();
			this.aconf.updateStereoToggle();
			this.aconf.chunkFile.toCRChunkFile();
			this.aconf.chunkFile.saveToCRChunkFile();
			Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[8], true);

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// switches between stereo and 2D mode (through three dimensional syntheses)
		/// </summary>
		private unsafe void buttonStereoMode_Click(object sender, System.EventArgs e)
		{

			// Entering stereo clears and disables the dynamic option, so its code is 0. Leaving
			// stereo re-enables the option, and because dynamic was cleared the code becomes 2 (2D
			// static).
			if (pictureViewerIsStereo)
			{
				pictureViewerIsStereo = false;
				buttonStereoMode.BackColor = System.Drawing.SystemColors.Control;
				buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
				buttonPictureViewerDynamic.Enabled = true;
			}
			else
			{
				pictureViewerIsStereo = true;
				buttonStereoMode.BackColor = System.Drawing.Color.MediumSeaGreen;
				buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				buttonPictureViewerDynamic.Enabled = false;
				buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
				buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			if (this.pictureViewerIsStereo)
			{
				this.aconf.toggleViewMode[8] = 0;
				this.pictureViewerIsDynamic = false;
			}
			else
			{
				if (this.pictureViewerIsDynamic)
				{
					this.aconf.toggleViewMode[8] = 3;
				}
				else
				{
					this.aconf.toggleViewMode[8] = 2;
				}
			}
			this.buttonMediaControl.Focus();
			this.aconf.updateViewConfigToggle();
			this.aconf.updateStereoToggle();
			this.aconf.chunkFile.toCRChunkFile();
			this.aconf.chunkFile.saveToCRChunkFile();
			Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[8], true);

			GC.KeepAlive(this);
		}

		/// <summary>
		/// swaps the eyes in preset mode
		/// </summary>
		private unsafe void buttonSwapEyes_Click(object sender, System.EventArgs e)
		{
			// Finds the preset to change. With no preset selected it asks the engine for the
			// current view config name and searches the presets for it; the last match wins, and
			// -1 means nothing is toggled.
			int i;
			string currentVC = null;

			if (aconf.selectedVC == -1)
			{
				// no preset is selected: look up the view config that is currently active
				currentVC = aconf.netCommands.getCurrentViewConfigName();
				int selVC = -1;
				for (int viewconfignum = 0; viewconfignum < aconf.ViewConfigs.Length; viewconfignum++)
				{
					if (aconf.ViewConfigs[viewconfignum].Equals(currentVC))
					{
						selVC = viewconfignum;
					}
				}
				i = selVC;
			}
			else
			{
				i = aconf.selectedVC;
			}
			if (i >= 0)
			{
				if (aconf.toggleStereo[i] == 0)
				{
					aconf.toggleStereo[i] = 1;
					buttonSwapEyes.BackColor = System.Drawing.Color.MediumSeaGreen;
					buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				}
				else
				{
					aconf.toggleStereo[i] = 0;
					buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
					buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				buttonMediaControl.Focus();
				// A swap in the picture viewer is saved at once. For other presets it is only
				// marked temporary and undone when a preset is next applied.
				if (aconf.selectedVC == 8)
				{
					// A swap in the picture viewer (slot 8) is saved at once and not marked
					// temporary.
					aconf.togglesAreTemp = 0;
					aconf.updateViewConfigToggle();
					aconf.updateStereoToggle();
					aconf.chunkFile.toCRChunkFile();
					aconf.chunkFile.saveToCRChunkFile();
				}
				else
				{
					aconf.togglesAreTemp = 1;
				}
				// The eyes are switched on the engine in every case; only saving differs between
				// the two branches.
				aconf.netCommands.switchEyes();
			}
			buttonMediaControl.Focus();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// unfreezes the pictures
		/// </summary>
		private void unFreeze()
		{
			// Does nothing unless the image is frozen. Otherwise it restores the freeze button,
			// re-enables edit and swap eyes, and sends unfreeze.
			if (aconf.freezeState == 1)
			{
				buttonFreeze.BackColor = System.Drawing.SystemColors.Control;
				buttonFreeze.FlatStyle = System.Windows.Forms.FlatStyle.System;
				buttonPosEx.Enabled = true;
				buttonSwapEyes.Enabled = true;
				aconf.freezeState = 0;
				aconf.netCommands.unfreeze();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// freezes the pictures
		/// </summary>
		private void buttonFreeze_Click(object sender, System.EventArgs e)
		{
			// Freezing disables edit and swap eyes until the image is released. A second click
			// releases through unFreeze.
			if (aconf.freezeState == 0)
			{
                buttonFreeze.BackColor = System.Drawing.Color.Green;
				buttonFreeze.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				buttonPosEx.Enabled = false;
				buttonSwapEyes.Enabled = false;
				aconf.freezeState = 1;
				aconf.netCommands.freeze();
            }
			else
			{
				unFreeze();
			}

			buttonMediaControl.Focus();
			GC.KeepAlive(this);
		}

		#endregion MediaControl Panel
		
		#region System State
		
		/// <summary>
		/// Init GUI and ping objects for getting System State
		/// The IPs of the projectors, the Vision Engine and (if present) the WLAN access point are pinged
		/// to determine the online-state of each device.
		/// </summary>
		public void InitSystemState()
		{
			//init infos for ping

			PPBoxes = new CheckBox[1];	// Array with ProjectorRecheckboxes
			// Only one engine status box is used.
			PPBoxes[0] = checkBoxPP1;
			PPBoxes[0].Visible = true;
			if (0 != aconf.has_WLAN)
			{
				labelWLAN.Visible = true;
                checkBoxWLAN.Visible = true;
			} else {
				labelWLAN.Visible = false;
			}

			ProjBoxes = new CheckBox[8];	// Array with ProjectorRecheckboxes
			ProjBoxes[0] = checkBoxP1;
			ProjBoxes[1] = checkBoxP2;
			ProjBoxes[2] = checkBoxP3;
			ProjBoxes[3] = checkBoxP4;
			ProjBoxes[4] = checkBoxP5;
			ProjBoxes[5] = checkBoxP6;
			ProjBoxes[6] = checkBoxP7;
			ProjBoxes[7] = checkBoxP8;

			ProjLabels = new Label[8];		// Array with ProjectorLabels
			ProjLabels[0] = labelP1;
			ProjLabels[1] = labelP2;
			ProjLabels[2] = labelP3;
			ProjLabels[3] = labelP4;
			ProjLabels[4] = labelP5;
			ProjLabels[5] = labelP6;
			ProjLabels[6] = labelP7;
			ProjLabels[7] = labelP8;

			// Requires aconf.numProjectorIPs to be at most 8, the number of projector boxes and
			// labels.
			for (uint projector_idx = 0; projector_idx < aconf.numProjectorIPs; projector_idx++)
			{
				ProjBoxes[projector_idx].Visible = true;
                ProjLabels[projector_idx].Visible = true;
			}

			// All alive flags start false, so the handlers that check PP_alive do nothing until
			// UpdateSystemState has seen a reply.
			aconf.PP_alive = false;
			aconf.NET_alive = false;
			aconf.Projectors_Alive = false;

			// Prepare vector to store device IPs for async pings!
			// idx_WLAN_AP is only used if a WLAN access point is present. Otherwise it is -1 and ignored by the UI.
			// num_ips_to_ping = Projektoren + PPproc(+ WLAN_AP)
			// ips_to_ping[]   = ProjIP's, PPIP, WLAN_AP
			num_ips_to_ping = aconf.numProjectorIPs + 1;
			// The engine follows the projectors. Example: 4 projectors give 5 addresses with
			// idx_PP 4, and a WLAN AP makes it 6 with idx_WLAN_AP 5.
			this.idx_PP = (int)num_ips_to_ping - 1;
			if (0 != aconf.has_WLAN)
			{ 
				num_ips_to_ping = num_ips_to_ping + 1;
				this.idx_WLAN_AP = (int)num_ips_to_ping - 1;
			}
			else
			{
				this.idx_WLAN_AP = -1;
			}
			
			ips_to_ping= new string[(int)num_ips_to_ping];
			for (uint projector_idx = 0; projector_idx < aconf.numProjectorIPs; projector_idx++)
			{
				// Projector addresses fill indices 0..numProjectorIPs-1 in configuration order,
				// which UpdateSystemState relies on.
				ips_to_ping[projector_idx] = string.Copy(aconf.projectorIPs[projector_idx]);
			}

			ips_to_ping[idx_PP] = string.Copy(aconf.CV_IP);
			if (0 != aconf.has_WLAN)
			{
				ips_to_ping[idx_WLAN_AP] = string.Copy(aconf.WLAN_AP_IP);
			}

			ping_failcounters= new uint[(int)num_ips_to_ping];
			for (uint ping_idx = 0; ping_idx < num_ips_to_ping; ping_idx++) 
			{
				ping_failcounters[ping_idx] = 0;
			}
			deviceButtonState = new int[(int)num_ips_to_ping];
			for (uint ping_idx = 0; ping_idx < num_ips_to_ping; ping_idx++) 
			{
				// -1 shows the question icon until the first successful reply or until
				// MaxFailCount failures in a row.
				deviceButtonState[ping_idx] = -1;
			}

			ping_RUNNING = new bool[(int)num_ips_to_ping];
			for (uint ping_idx = 0; ping_idx < num_ips_to_ping; ping_idx++)
			{
				ping_RUNNING[ping_idx] = false;
			}

			// Each device has its own Ping object, because one Ping can run only one asynchronous
			// request at a time.
			pingobjects = new System.Net.NetworkInformation.Ping[(int)num_ips_to_ping];		// Need one net.Ping for each device!
			// The following code assigns a PingCompleted' ==> is called when ever a ping attempt completes no matter if it was successfull or not!
			for (uint ping_idx = 0; ping_idx < num_ips_to_ping; ping_idx++)
			{
				pingobjects[ping_idx] = new System.Net.NetworkInformation.Ping();
				pingobjects[ping_idx].PingCompleted += new PingCompletedEventHandler(async_PingCompletedCallback);
			}
			
			// ping_interval sets both timers in milliseconds. A value of 0 stops monitoring
			// entirely: states stay -1 and PP_alive stays false.
			if (aconf.ping_interval != 0)
			{
				timerStateRequest.Interval=aconf.ping_interval;
				timerUpdateSystemState.Interval=aconf.ping_interval;
				timerStateRequest.Start();
				timerUpdateSystemState.Start();
			}
			else
			{
				timerStateRequest.Stop();
				timerUpdateSystemState.Stop();
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Triggers an asynchronous ping to every device.
		/// Triggers the pings but does not check their success!
		/// The 'check State' is Done in an event handler for the asynchronous pings!
		/// </summary>
		public void GetSystemState()
		{
			// Only starts the pings. The results arrive later in async_PingCompletedCallback and
			// are shown on the next update tick.
			for(uint ping_idx=0; ping_idx<num_ips_to_ping; ping_idx++)
				async_ping(ips_to_ping[ping_idx], (int)ping_idx);
		}

		/// <summary>
		/// Pings one device unless its last ping is still out; the answer arrives in
		/// async_PingCompletedCallback.
		/// </summary>
		public void async_ping(string ip, int idx)
		{
			// Skips a device whose previous ping is still outstanding, so a slow device never gets
			// overlapping requests. The flag is cleared in the callback.
			if (!ping_RUNNING[idx])
			{
				ping_RUNNING[idx] = true;
				// idx goes in as the user token and comes back as e.UserState, so the callback
				// knows which device answered. Because the ping starts from a Forms timer tick,
				// the completion event is raised on the UI thread.
				pingobjects[idx].SendAsync(ip, aconf.ping_timeout, idx);
			}
		}

		/// <summary>
		/// An answer marks the device up at once; it is marked down after MaxFailCount pings in a
		/// row went unanswered.
		/// </summary>
		public void async_PingCompletedCallback(object sender, PingCompletedEventArgs e)
		{
			// The outstanding flag is cleared on every completion, successful or not.
			int idx = (int)e.UserState;
			ping_RUNNING[idx] = false;
			// Counts as a success only with no error, no cancellation and an IPStatus.Success
			// reply. Timeouts and errors count as failures.
			if (e.Error == null && !e.Cancelled && e.Reply != null && e.Reply.Status == IPStatus.Success)
			{
				ping_failcounters[idx] = 0;
				deviceButtonState[idx] = 1;
			}
			else if (++ping_failcounters[idx] >= aconf.MaxFailCount)
			{
				// A device is marked down only after MaxFailCount consecutive failures, and until
				// then it keeps its last state. Example with MaxFailCount 3: the first two
				// failures leave it as it was and the third sets it to 0. A single success resets
				// the counter and marks it up.
				deviceButtonState[idx] = 0;
			}
		}

		/// <summary>
		/// show actual system state with color and link status for wlan
		/// enables or disables remote access buttons depending on device-states
		/// </summary>
		public void UpdateSystemState()
		{
			// Update WLAN-AP GUI
			if(0!=aconf.has_WLAN)
			{
				// Sets the icon and tooltip of the access point from its state (down, up or
				// unknown) and shows its address.
				switch(deviceButtonState[this.idx_WLAN_AP])
				{
				case 0:
					checkBoxWLAN.BackgroundImage = (Image)resources.GetObject("stop");
					toolTipPowerButton.SetToolTip(
					checkBoxWLAN, 
					string.Format("Power Off ({0})\r\n",this.ips_to_ping[this.idx_WLAN_AP]) );
					break;
				case 1:
					checkBoxWLAN.BackgroundImage = (Image)resources.GetObject("ok");
					toolTipPowerButton.SetToolTip(
					checkBoxWLAN, 
					string.Format("Power On ({0})\r\n",this.ips_to_ping[this.idx_WLAN_AP]) );
					break;
				case -1:
					checkBoxWLAN.BackgroundImage = (Image)resources.GetObject("question");
					toolTipPowerButton.SetToolTip(
					checkBoxWLAN, 
					string.Format("N/A ({0})\r\n",this.ips_to_ping[this.idx_WLAN_AP]) );
					break;
				}
				checkBoxWLAN.Visible = true;
                labelWLAN.Visible = true;
			} else {
				checkBoxWLAN.Visible = false;
				labelWLAN.Visible = false;
			}
			
			// Update PP GUI
			switch(deviceButtonState[idx_PP])
			{
				// The same icon and tooltip scheme for the engine.
				case  0: PPBoxes[0].BackgroundImage = (Image)resources.GetObject("stop");
					toolTipPowerButton.SetToolTip(
					PPBoxes[0], 
					string.Format("Power Off ({0})\r\n",this.ips_to_ping[this.idx_PP]) );
					break;
				case  1: PPBoxes[0].BackgroundImage = (Image)resources.GetObject("ok");
					toolTipPowerButton.SetToolTip(
					PPBoxes[0], 
					string.Format("Power On ({0})\r\n",this.ips_to_ping[this.idx_PP]) );
					break;
				case -1: PPBoxes[0].BackgroundImage = (Image)resources.GetObject("question");
					toolTipPowerButton.SetToolTip(
					PPBoxes[0], 
					string.Format("N/A ({0})\r\n",this.ips_to_ping[this.idx_PP]) );
					break;
			}

			// Update Projector GUIs
			for(uint projector_idx=0; projector_idx<aconf.numProjs; projector_idx++)
			{
				// Projector icons for the first aconf.numProjs entries of the state array.
				switch(deviceButtonState[projector_idx])
				{
					case  0: ProjBoxes[projector_idx].BackgroundImage = (Image)resources.GetObject("stop");
						toolTipPowerButton.SetToolTip(
						ProjBoxes[projector_idx], 
						string.Format("Power Off ({0})\r\n",aconf.projectorIPs[projector_idx]) );
						break;
					case  1: ProjBoxes[projector_idx].BackgroundImage = (Image)resources.GetObject("ok");
						toolTipPowerButton.SetToolTip(
						ProjBoxes[projector_idx], 
						string.Format("Power On ({0})\r\n",aconf.projectorIPs[projector_idx]) );
						break;
					case -1: ProjBoxes[projector_idx].BackgroundImage = (Image)resources.GetObject("question");
						toolTipPowerButton.SetToolTip(
						ProjBoxes[projector_idx], 
						string.Format("N/A ({0})\r\n",aconf.projectorIPs[projector_idx]) );
						break;
				}
			}

			// now check for global states
			aconf.Projectors_Alive = true;	// Default
			// Projectors count as alive unless one is known to be down; an unknown state (-1) does
			// not clear the flag.
			for(uint projector_idx=0; projector_idx<aconf.numProjectorIPs; projector_idx++)
			{
				if(0 == deviceButtonState[projector_idx])
				{
					aconf.Projectors_Alive = false;
				}
			}
			if (aconf.has_WLAN != 0)
			{	// We have a WLAN_AP!
				// When the access point is down the engine cannot be reached, so both flags go
				// false. An unknown AP state counts as reachable.
				if (deviceButtonState[idx_WLAN_AP] == 0)
				{	// No connection to Access Point ==> Not surveilable anymore!
					aconf.NET_alive = false;
					aconf.PP_alive = false;
				}
				else
				{	// AP pingable ==> Surveilable!
					aconf.NET_alive = true;
					// if PP was on but now is off ==> SHOW POWER ON/BOOTING FOR 30s!!!
					aconf.PP_alive = (deviceButtonState[idx_PP] == 1);	// PP is off ? And projectors not?
				}
			}
			else
			{
				aconf.NET_alive = true;
				// Without an access point the network is assumed to be up, and the engine state
				// alone decides.
				aconf.PP_alive = (deviceButtonState[idx_PP] == 1);	// PP is off ? And projectors not?
			}

			// now set colors for states
			if (aconf.powerstate == 2)	// boot state was entered: leave it after 30s
			{
				// Leaves the boot state after more than 30 s: powerstate becomes 1 if the engine
				// now answers, otherwise 0.
				if((System.DateTime.Now-aconf.bootstarttime).TotalSeconds>30)
				{
					buttonPower.Enabled = true;
					if (aconf.PP_alive)
					{
						aconf.powerstate = 1;
					}
					else
					{
						aconf.powerstate = 0;
					}
				}
			}			

			// States are checked in priority order: no network (red, everything locked), engine
			// down or booting, everything up (green), and engine up but a projector down (orange).
			if (!aconf.NET_alive)
			{  
				buttonPower.BackColor = System.Drawing.Color.Red;
				buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.System;
				aconf.powerstate = 0;
				buttonPower.Enabled=false;
				panelStartScreen.Enabled=false;
				panelBackground.Enabled=false;
				buttonBlank.Enabled=false;
				buttonMediaControl.Enabled=false;
				buttonCalibrationMangement.Enabled=false;
				toolTipPowerButton.SetToolTip(buttonPower,"No WLAN connection...\r\nPlease check network settings");
			}
			else if (!aconf.PP_alive)
			{
				// During a boot only the tooltip changes, and the power button stays disabled as
				// buttonPower_Click left it.
				if (aconf.powerstate != 2)	// not booting
				{
					buttonPower.BackColor = System.Drawing.SystemColors.Control;
					buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.System;
					aconf.powerstate = 0;
					buttonPower.Enabled=true;
					panelStartScreen.Enabled=false;
					panelBackground.Enabled=false;
					buttonBlank.Enabled=false;
					buttonMediaControl.Enabled=false;
					buttonCalibrationMangement.Enabled=false;
                    buttonFreeze.Enabled = false;
					toolTipPowerButton.SetToolTip(buttonPower,"Vision Engine is down.\r\nPress this button to start it.");
				}
				else
				{
					toolTipPowerButton.SetToolTip(buttonPower,"Vision Engine is booting.\r\nPlease wait.");
				}
			}
			else if (aconf.Projectors_Alive)
            {
                buttonPower.BackColor = System.Drawing.Color.Green;
                buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                aconf.powerstate = 1;
                buttonPower.Enabled=true;
                // the navigation stays locked while the wall is blank
                panelStartScreen.Enabled=(aconf.standbyState == 0);
                // While blanked, the navigation controls stay locked; only power and blank remain
                // usable.
                panelBackground.Enabled=(aconf.standbyState == 0);
                buttonBlank.Enabled=true;
                buttonMediaControl.Enabled=(aconf.standbyState == 0);
                buttonCalibrationMangement.Enabled=(aconf.standbyState == 0);
                buttonFreeze.Enabled=(aconf.standbyState == 0);
                toolTipPowerButton.SetToolTip(buttonPower,"System is running. \r\nPress this button if you want to shut it down.");
            }
            else
            {
                // Orange changes only the colour. powerstate and the enabled controls keep their
                // previous values.
                buttonPower.BackColor = System.Drawing.Color.Orange;
                buttonPower.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            }

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Periodically ping all devices.
		/// </summary>
		public void timerStateRequest_Tick(object sender, System.EventArgs e)
		{
			// Both health timers share ping_interval. The update tick shows whatever results the
			// callbacks have recorded so far, so the display can lag a reply by up to one
			// interval.
			GetSystemState();
		}
		
		public void timerUpdateSystemState_Tick(object sender, System.EventArgs e)
		{
			UpdateSystemState();
		}

		#endregion System State

		#region PictureViewer

		/// <summary>
		/// Method to stop the slideshow if a button is clicked and adjust the GUI
		/// </summary>
		public void stopSlideshow()
		{
			// Called by every navigation button, so a manual step always ends a running slideshow.
			timerpictureViewerDiashow.Stop();
			Slideshowrunning = false;
			buttonpictureViewerSlideshow.BackColor = System.Drawing.SystemColors.Control;
			buttonpictureViewerSlideshow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to return to the first image at the current path
		/// </summary>
		public void buttonpictureViewerFirst_Click(object sender, System.EventArgs e)
		{
			this.stopSlideshow();
			// Each navigation button sends a single viewer command after stopping the slideshow.
			aconf.netCommands.pictureViewerSelectFirstImage();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to toggle to the next image at the current path
		/// </summary>
		public void buttonpictureViewerNext_Click(object sender, System.EventArgs e)
		{
			this.stopSlideshow();
			aconf.netCommands.pictureViewerSelectNextImage();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to toggle to the previous image at the current path
		/// </summary>
		public void buttonpictureViewerPrev_Click(object sender, System.EventArgs e)
		{
			this.stopSlideshow();
			aconf.netCommands.pictureViewerSelectPrevImage();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to advance to the last image at the current path
		/// </summary>
		public void buttonpictureViewerLast_Click(object sender, System.EventArgs e)
		{
			this.stopSlideshow();
			aconf.netCommands.pictureViewerSelectLastImage();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to toggle crop on / off in the picture viewer
		/// </summary>
		public void buttonpictureViewerCrop_Click(object sender, System.EventArgs e)
		{
			// Sends 1.0 to turn crop on and 0.0 to turn it off. The local flag is flipped after
			// the button has been recoloured.
			float set_crop = 0.0f;
			if (!isCrop)
			{
				buttonpictureViewerCrop.BackColor = System.Drawing.Color.MediumSeaGreen;
				buttonpictureViewerCrop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				set_crop = 1.0f;
			}
			else
			{
				buttonpictureViewerCrop.BackColor = System.Drawing.SystemColors.Control;
				buttonpictureViewerCrop.FlatStyle = System.Windows.Forms.FlatStyle.System;
				set_crop = 0.0f;
			}
			buttonMediaControl.Focus();
			isCrop = !isCrop;
			aconf.netCommands.pictureViewerSetParams(set_crop);

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to reset all modifications done to the image at the current path
		/// </summary>
		public void buttonpictureViewerReset_Click(object sender, System.EventArgs e)
		{
			// Clears the local crop state together with the remote reset.
			isCrop = false;
			buttonpictureViewerCrop.BackColor = System.Drawing.SystemColors.Control;
			buttonpictureViewerCrop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			buttonMediaControl.Focus();
			aconf.netCommands.pictureViewerResetParams();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to advance the slideshow if the timer times-out
		/// </summary>
		public void timerpictureViewerDiashow_Tick(object sender, System.EventArgs e)
		{
			// Every tick, at the current slidetime interval, asks the engine for the next
			// slideshow step.
			aconf.netCommands.pictureViewerStartSlideshow();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to toggle the slideshow on / off
		/// </summary>
		public void buttonpictureViewerSlideshow_Click(object sender, System.EventArgs e)
		{
			// Starting uses the interval set by the plus and minus buttons. The flag is flipped
			// after the timer has changed.
			if (!Slideshowrunning)
			{
				buttonpictureViewerSlideshow.BackColor = System.Drawing.Color.MediumSeaGreen;
				buttonpictureViewerSlideshow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				timerpictureViewerDiashow.Start();
			}
			else
			{
				buttonpictureViewerSlideshow.BackColor = System.Drawing.SystemColors.Control;
				buttonpictureViewerSlideshow.FlatStyle = System.Windows.Forms.FlatStyle.System;
				timerpictureViewerDiashow.Stop();
			}
			buttonMediaControl.Focus();
			Slideshowrunning = !Slideshowrunning;
		}

		/// <summary>
		/// Method to advance to the zoom the image anf disable crop
		/// </summary>
		public void buttonZoomPlus_Click(object sender, System.EventArgs e)
		{
			if (isCrop)
			{
				this.isCrop = false;
				this.buttonpictureViewerCrop.BackColor = System.Drawing.SystemColors.Control;
				this.buttonpictureViewerCrop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			this.buttonMediaControl.Focus();
			// Each click sends a zoom factor of 1.01. Only the local crop flag and button are
			// cleared; no separate crop message is sent.
			aconf.netCommands.pictureViewerSetZoom(1.01f);

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Method to advance to the un-zoom the image anf disable crop
		/// </summary>
		public void buttonZoomMinus_Click(object sender, System.EventArgs e)
		{
			if (isCrop)
			{
				this.isCrop = false;
				this.buttonpictureViewerCrop.BackColor = System.Drawing.SystemColors.Control;
				this.buttonpictureViewerCrop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			this.buttonMediaControl.Focus();
			// Each click sends a zoom factor of 0.99, with the same local crop reset as zoom plus.
			aconf.netCommands.pictureViewerSetZoom(0.99f);

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to set a new translation value based upon the button-press and the Turbo-Mode
		/// </summary>
		public void update_pos(double dx, double dy)
		{
			// Scales the unit direction by turbo and 0.001. Example: up-right gives (0.001, 0.001)
			// normally and (0.01, 0.01) in turbo.
			float x = (float)(dx * turbo * 0.001);
			float y = (float)(dy * turbo * 0.001);
			aconf.netCommands.pictureViewerSetPosition(x, y);
			buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to toggle the turbo mode on / off
		/// </summary>
		public void buttonTurbo_Click(object sender, System.EventArgs e)
		{
			// Switches between 1 and 10, which update_pos multiplies into each step.
			if (turbo == 1)
			{
				this.buttonTurbo.BackColor = System.Drawing.Color.MediumSeaGreen;
				this.buttonTurbo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				turbo = 10;
			}
			else
			{
				this.buttonTurbo.BackColor = System.Drawing.SystemColors.Control;
				this.buttonTurbo.FlatStyle = System.Windows.Forms.FlatStyle.System;
				turbo = 1;
			}
			this.buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosLeft_Click(object sender, System.EventArgs e)
		{
			this.update_pos(-1, 0);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosRight_Click(object sender, System.EventArgs e)
		{
			this.update_pos(1, 0);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosUp_Click(object sender, System.EventArgs e)
		{
			// Up uses +y and down uses -y; right is +x and left is -x.
			this.update_pos(0, 1);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosDown_Click(object sender, System.EventArgs e)
		{
			this.update_pos(0, -1);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosDownRight_Click(object sender, System.EventArgs e)
		{
			this.update_pos(1, -1);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosDownLeft_Click(object sender, System.EventArgs e)
		{
			this.update_pos(-1, -1);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosUpRight_Click(object sender, System.EventArgs e)
		{
			this.update_pos(1, 1);
		}

		/// <summary>
		/// Method to translate the image if a button is pressed
		/// </summary>
		public void buttonPosUpLeft_Click(object sender, System.EventArgs e)
		{
			this.update_pos(-1, 1);
		}

		/// <summary>
		/// Method to decrease the time interval by one if the intervall time botton is pacred
		/// </summary>
		public void repeatButtonslidetimeminus_Click(object sender, System.EventArgs e)
		{
			// Lowered by one second but never below 1. The timer takes milliseconds, so 1 gives
			// 1000.
			slidetime = slidetime - 1;
			if (slidetime < 1)
			{
				slidetime = 1;
			}
			this.timerpictureViewerDiashow.Interval = slidetime * 1000;
			this.buttonSlideShowText.Text = string.Format("Interval {0}s", slidetime);
			this.buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to increase the time interval by one if the intervall time botton is pacred
		/// </summary>
		public void repeatButtonslidetimeplus_Click(object sender, System.EventArgs e)
		{
			// Raised by one second but never above 120, which gives a timer interval of 120000 ms.
			slidetime = slidetime + 1;
			if (slidetime > 120)
			{
				slidetime = 120;
			}
			this.timerpictureViewerDiashow.Interval = slidetime * 1000;
			this.buttonSlideShowText.Text = string.Format("Interval {0}s", slidetime);
			this.buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to advance and load and display the new path
		/// </summary>
		public void pictureViewerSwitchPath(string path)
		{
			// Switching the path also returns focus to the media button.
			aconf.netCommands.pictureViewerSetPath(path);
			buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to switch to the 2D or 3D image vizualization preset of the button clicked
		/// </summary>
		public unsafe void buttonPictureViewer_2D_3D_Click(object sender, System.EventArgs e)
		{
			// The 3D button always points the viewer at the 3D path. Only when it is not already
			// in stereo does it set stereo (code 0), clear and disable dynamic, save, and apply
			// the mode on the engine.
			if (sender == buttonPictureViewer_3D)
			{
				aconf.pictureViewerIs3D = 1;
				this.pictureViewerSwitchPath(aconf.pictureViewerPath3D);
				if (!pictureViewerIsStereo)
				{
					pictureViewerIsStereo = true;
					buttonPictureViewerDynamic.Enabled = false;
					buttonPictureViewerDynamic.BackColor = System.Drawing.SystemColors.Control;
					buttonPictureViewerDynamic.FlatStyle = System.Windows.Forms.FlatStyle.System;
					// selectedVC is 8 while the viewer is open, so this is the same slot the other
					// viewer handlers use.
					aconf.toggleViewMode[aconf.selectedVC] = 0;
					aconf.updateViewConfigToggle();
					aconf.updateStereoToggle();
					aconf.chunkFile.toCRChunkFile();
					aconf.chunkFile.saveToCRChunkFile();
					Module1.SwitchViewMode(aconf, 0, true);
				}
				this.buttonPictureViewer_3D.BackColor = System.Drawing.Color.MediumSeaGreen;
				this.buttonPictureViewer_3D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonPictureViewer_2D.BackColor = System.Drawing.SystemColors.Control;
				this.buttonPictureViewer_2D.FlatStyle = System.Windows.Forms.FlatStyle.System;
				buttonStereoMode.BackColor = System.Drawing.Color.MediumSeaGreen;
				buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			}
			else
			{
				aconf.pictureViewerIs3D = 0;
				this.pictureViewerSwitchPath(aconf.pictureViewerPath2D);
				if (pictureViewerIsStereo)
				{
					pictureViewerIsStereo = false;
					buttonPictureViewerDynamic.Enabled = true;
					// The new 2D code is the engine's current view mode plus 2. It is saved and
					// then applied through slot 8.
					aconf.toggleViewMode[aconf.selectedVC] = aconf.netCommands.getViewMode() + 2;
					aconf.updateViewConfigToggle();
					aconf.updateStereoToggle();
					aconf.chunkFile.toCRChunkFile();
					aconf.chunkFile.saveToCRChunkFile();
					Module1.SwitchViewMode(aconf, (uint)aconf.toggleViewMode[8], true);
				}
				this.buttonPictureViewer_2D.BackColor = System.Drawing.Color.MediumSeaGreen;
				this.buttonPictureViewer_2D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonPictureViewer_3D.BackColor = System.Drawing.SystemColors.Control;
				this.buttonPictureViewer_3D.FlatStyle = System.Windows.Forms.FlatStyle.System;
				buttonStereoMode.BackColor = System.Drawing.SystemColors.Control;
				buttonStereoMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			this.buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Method to close the picture viewer and restore the previously active view
		/// </summary>
		public void buttonpictureViewerClose_Click(object sender, System.EventArgs e)
		{
			// Restores the preset that was active before the viewer opened, hides the viewer-only
			// buttons and brings back edit preset.
			this.stopSlideshow();
			this.aconf.selectedVC = this.selectedVCbackup;
			this.panelPictureViewer.Visible = false;
			this.panelMediaControl.Visible = true;
			this.buttonStereoMode.Visible = false;
			buttonPictureViewerDynamic.Visible = false;
			buttonpictureViewerClose.Visible = false;
			this.buttonPosEx.Visible = true;
			// Widens swap eyes back to the stereo button's right edge. With the designer layout
			// this is 141 + 120 - 14 = 247, the original width.
			this.buttonSwapEyes.Width = buttonStereoMode.Right - buttonSwapEyes.Left;
			if (this.aconf.selectedVC >= 0)
			{
				if (this.aconf.toggleStereo[this.aconf.selectedVC] == 1)
				{
					this.buttonSwapEyes.BackColor = System.Drawing.Color.MediumSeaGreen;
					this.buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				}
				else
				{
					this.buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
					this.buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
				}
				this.buttonSwapEyes.Enabled = true;
				// Reapplies the restored preset's view mode without forcing it.
				Module1.SwitchViewMode(aconf, (uint)this.aconf.toggleViewMode[this.aconf.selectedVC], false);
			}
			else
			{
				this.buttonSwapEyes.Enabled = false;
				this.buttonSwapEyes.BackColor = System.Drawing.SystemColors.Control;
				this.buttonSwapEyes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			}
			// Returns the engine to its calibrated view whether or not a preset was restored.
			this.aconf.netCommands.switchToCalibratedViewMode();
			this.buttonMediaControl.Focus();

			GC.KeepAlive(this);
		}
		#endregion PictureViewer

		#region CalibrationManager

		/// <summary>
		/// Method to delete old calibration directories in the current directory
		/// </summary>
		public void backgroundWorkerDeleteOldCalibs_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Runs on a worker thread, reading calibnames as GetCalibs left it before starting the
			// worker. With an empty name list nothing is deleted.
			string[] currentDirectories = Directory.GetDirectories(this.aconf.currentDirectory);
			if (this.calibnames.Length > 0)
			{
				for (int idx1 = 0; idx1 < currentDirectories.Length; idx1++)
				{ // check all currently available directories
					Boolean isCalib;
					Int32 idx2 = 0;
					string directoryName = Path.GetFileName(currentDirectories[idx1]);
					// Only directories whose names start with "201" or "202" are candidates; all
					// others are left alone.
					if ((directoryName.StartsWith("201")) || (directoryName.StartsWith("202")))
					{ // found calibration directory, check if it is an active calibration. -> if not, delete the directory.
						isCalib = false;
						for (idx2 = 0; idx2 < this.calibnames.Length; idx2++)
						{
							// A directory is kept when its name equals a listed calibration or the
							// one fixed name also checked here. Cancellation is checked after
							// every comparison.
							if ((directoryName.Equals(this.calibnames[idx2])) || (directoryName.Equals("nikonsdks")))
							{
								isCalib = true;
							}
							if (this.backgroundWorkerDeleteOldCalibs.CancellationPending == true)
							{
								return;
							}
						}

						if (!isCalib)
						{
							try
							{
								// Deletes recursively. Failures are ignored, so one locked
								// directory does not stop the rest.
								Directory.Delete(currentDirectories[idx1], true);
							}
							catch(Exception)   // handle exceptions silently
							{
							}
						}
					}
					if (this.backgroundWorkerDeleteOldCalibs.CancellationPending == true)
					{
						return;
					}
				} // loop around all available directories
			}

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Method to get the available calibrations from the Vision Engine and list them
		/// </summary>
		public void GetCalibs()
		{
			// Reloads the list from the engine. The active calibration is prefixed "[Default] "
			// and selected, and the cleanup worker is started the first time.
			aconf.netCommands.switchToCalibratedViewMode();
			string activeCalibName = aconf.netCommands.getCurrentCalibName();
			listBoxAvailableCalibs.BeginUpdate();
			this.listBoxAvailableCalibs.Items.Clear();

			// Clears the old array before the engine's list replaces it. This is why calibnames
			// must not be null on entry.
			System.Array.Clear(calibnames, 0, calibnames.Length);
			numCalibs = 0;

			int activeIndex = -1;
			string name = null;

			calibnames = aconf.netCommands.getAllCalibNames();
			for (int i = 0; i < calibnames.Length; i++)
			{
				name = calibnames[i];
				// The "[Default] " prefix is what the selection handler checks to lock delete and
				// make-default for the active calibration.
				if (name.Equals(activeCalibName))
				{
					name = "[Default] " + activeCalibName;
					activeIndex = i;
				}
				listBoxAvailableCalibs.Items.Add(name);
			}
			if (activeIndex >= 0)
			{
				// Setting SelectedIndex raises SelectedIndexChanged. On the first load
				// currentCalibSelectionIndex is -1, so nothing is applied, and only afterwards
				// does it adopt the active index as its baseline.
				listBoxAvailableCalibs.SelectedIndex = activeIndex;
				if (currentCalibSelectionIndex == -1)
				{
					currentCalibSelectionIndex = activeIndex;
				}
			}

			listBoxAvailableCalibs.EndUpdate();
			// With an empty list none of the list actions can be used. Otherwise rename is
			// enabled, and the selection handler sets delete and make-default.
			if (0 == listBoxAvailableCalibs.Items.Count)
			{
				buttondeletecalib.Enabled = false;
                buttonmakedefault.Enabled = false;
                buttonrenameconfig.Enabled = false;
			}
			else
			{
				buttonrenameconfig.Enabled = true;
			}

			if (!oldCalibDirectoriesWhereRemoved)
			{
				// Started only after calibnames holds the current list, so no listed calibration
				// directory is deleted.
				backgroundWorkerDeleteOldCalibs.RunWorkerAsync();
				oldCalibDirectoriesWhereRemoved = true;
			}

		}
		
		/// <summary>
		/// Method to make the selected calibration the default option
		/// </summary>
		public void buttonmakedefault_Click(object sender, System.EventArgs e)
		{
			// Nothing is selected when no listed calibration is the active one.
			if ((this.listBoxAvailableCalibs.SelectedIndex != -1) && (this.calibnames[this.listBoxAvailableCalibs.SelectedIndex] != null))
			{
				// Each calibration action switches the engine to the calibrated view, sends its
				// command, then reloads the list so the "[Default]" marker and the selection are
				// current.
				aconf.netCommands.switchToCalibratedViewMode();
				aconf.netCommands.setDefaultCalib(this.calibnames[this.listBoxAvailableCalibs.SelectedIndex]);
				this.GetCalibs();
			}
		}

		/// <summary>
		/// Method to delete the selected calibration.
		/// </summary>
		public void buttondeletecalib_Click(object sender, System.EventArgs e)
		{
			// Only non-default calibrations can be deleted, since the selection handler disables
			// the button for the "[Default]" entry.
			if ((this.listBoxAvailableCalibs.SelectedIndex != -1) && (this.calibnames[this.listBoxAvailableCalibs.SelectedIndex] != null))
			{
				aconf.netCommands.switchToCalibratedViewMode();
				aconf.netCommands.deleteCalib(this.calibnames[this.listBoxAvailableCalibs.SelectedIndex]);
				this.GetCalibs();
			}
		}

		/// <summary>
		/// Method to rename the selected calibration
		/// </summary>
		public void buttonrenameconfig_Click(object sender, System.EventArgs e)
		{
			// Does nothing without a selection. Otherwise it shows RenameWindow modally for the
			// selected name and reloads the list afterwards.
			RenameWindow renameConfig = null;
			if (this.listBoxAvailableCalibs.SelectedIndex == -1)
				return;
			renameConfig = new RenameWindow(this.aconf, this.calibnames[this.listBoxAvailableCalibs.SelectedIndex], 15u);
			renameConfig.ShowDialog();
			while (renameConfig.Modal) ;
			renameConfig.Dispose();

			this.GetCalibs();
		}

		/// <summary>
		/// Method to switch the calibration in the user-interface if another one is selected
		/// </summary>
		public void listBoxAvailableCalibs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Enables delete and make-default only for entries without the "[Default]" prefix.
			ChangeConfigNotice select_calibnotice = null;
			if (this.listBoxAvailableCalibs.SelectedIndex != -1)
			{ // change selected calib name
				string selectedCalib = this.listBoxAvailableCalibs.SelectedItem.ToString();
				if (selectedCalib.Contains("[Default]"))
				{
					buttondeletecalib.Enabled = false;
					buttonmakedefault.Enabled = false;
				}
				else
				{
					buttondeletecalib.Enabled = true;
					buttonmakedefault.Enabled = true;
				}

				// Applies a calibration only when a baseline index exists and the new selection
				// differs from it, then records the new index so that selecting it again does
				// nothing.
				if (this.currentCalibSelectionIndex != -1)
				{
					if (this.currentCalibSelectionIndex != this.listBoxAvailableCalibs.SelectedIndex)
					{ // apply new calibration if it is a new selection and not the reslection of the first one
						this.panelKalibManager.Enabled = false;
						aconf.netCommands.switchToCalibratedViewMode();
						this.currentCalibSelectionIndex = this.listBoxAvailableCalibs.SelectedIndex;
						if (this.calibnames[this.listBoxAvailableCalibs.SelectedIndex] != null)
						{
							aconf.netCommands.applyCalib(this.calibnames[this.listBoxAvailableCalibs.SelectedIndex]);
							// The notice appears after applyCalib has been sent.
							// StepProgressOverTime(100, 2000) runs before the notice is closed,
							// and the manager panel stays disabled until it returns.
							select_calibnotice = new ChangeConfigNotice("Applying calibration...");
							select_calibnotice.Show();
							select_calibnotice.Refresh();
							select_calibnotice.StepProgressOverTime(100, 2000);
							select_calibnotice.Hide();
							select_calibnotice.Close();
							select_calibnotice.Dispose();
							select_calibnotice = null;
						}
						this.panelKalibManager.Enabled = true;
					}
				}
			}

			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Method to start a new camera based calibration on the Vision Engine, optionally showing a camera preview first
		/// </summary>
		public unsafe void buttonNewQuickCalib_Click(object sender, System.EventArgs e)
		{
			// Asks the operator to confirm the camera preparation. Then it either shows the USB
			// camera preview window or sends startAutoCalibration directly; in this method the
			// preview path does not call startAutoCalibration. Either way the calibration list is
			// reloaded.
			WebcamPreviewWindow WCPW = null;
			if (DialogResult.OK == MessageBox.Show("Camera must be connected to Pixelprocesor via USB!!!\n\nIn case of SLR camera:\n    1. Power on the camera!\n    2. Make sure that camera captures the whole screen.\n    3. Autofocus switch must be in [M/A] position.\n    4. Autofocus mode should [AF-C]. \n    5. Image mode must be set to JPEG.\n    6. Exposure should be adjusted before!\n    7. Camera should be set to >>M<< mode !\n\nIn case of USB camera:\n    1. Power on the camera !\n    2. A preview window will be shown next.\n    3. Make sure that the camera captures the whole screen.\n" , "Instructions", MessageBoxButtons.OKCancel))
			{
				if (DialogResult.Yes == MessageBox.Show("Show camera preview window (Only for USB Cam)? ", "Notice", MessageBoxButtons.YesNo))
				{
					WCPW = new WebcamPreviewWindow(this.aconf.CV_IP_Chars);
					WCPW.ShowDialog();
					WCPW.Hide();
					WCPW.Close();
					WCPW.Dispose();
					WCPW = null;
				}
				else
				{
					aconf.netCommands.startAutoCalibration();
				}
				this.GetCalibs();
			}
		}

		/// <summary>
		/// Method to start a new calibration after checking the calibration PIN
		/// </summary>
		public void buttonNewCalibration_Click(object sender, System.EventArgs e)
		{
			// A CalibPIN of "NO::PIN" skips the PIN prompt. Otherwise the PasswordWindow must
			// report a state above 0 before the modal NewCalibrationWindow opens, and the list is
			// reloaded after it closes.
			NewCalibrationWindow newCalibrationWindow = null;
			PasswordWindow pwWindow = null;
			newCalibrationWindow = null;
			bool isPasswordSet = false;
			if (this.aconf.CalibPIN.Equals("NO::PIN"))
			{
				isPasswordSet = true;
			}
			else
			{
				pwWindow = new PasswordWindow(this.aconf.CalibPIN);
				pwWindow.ShowDialog();
				isPasswordSet = (pwWindow.getstate() > 0);
				pwWindow.Close();
				pwWindow.Dispose();
				pwWindow = null;
			}
			if (isPasswordSet)
			{
				newCalibrationWindow = new NewCalibrationWindow(this.aconf);
				newCalibrationWindow.ShowDialog();
				newCalibrationWindow.Hide();
				newCalibrationWindow.Close();
				newCalibrationWindow.Dispose();
				newCalibrationWindow = null;
				this.GetCalibs();
			}

		}
		#endregion CalibrationManager

		#endregion Methods

	}
}
