/*
 * A display-configuration window: the constructor builds the controls, keeps the helper address
 * array and initializes networking through Module1.crNetInit. The back button closes the window,
 * and the all-segments eye swap calls switchEyes on VRWall.loaded.netCommands. Dispose releases
 * the component container before the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AutoCalib {
	public partial class DisplayConfigWindow : Form {
		/// <summary>
		/// Set by the constructor to the array it receives; this stores a reference to the caller's
		/// array, not a copy.
		/// </summary>
		public decimal[] calibhelperIP;
		private Button buttonback;
		private GroupBox groupBoxscaling;
		private GroupBox groupBoxDisplayMode;
		private Button button4segmono;
		private Button buttonFullHDStereo;
		public uint calibhelpersock;
		private Button button2;
		private Button buttonlaptopmono;
		private Button buttonnetstereo;
		private Button buttonnetmono;
		private GroupBox groupBoxStereoSync;
		private Button buttonStartstereosync;
		private Button buttonEyeflippingAll;
		private GroupBox groupBox1;
		private Button buttonEyeflippingP1;
		private Button buttoneyeflippingP4;
		private Button buttonEyeFlippingP3;
		private Button buttoneyeflippingP2;
		private GroupBox groupBox2;
		private Button buttonstereoallsegments;
		private Button buttonrightallesegments;
		private Button buttonleftallsegments;
		private Button buttonquadhdstereo;
		private Button button1;
		public uint calibutilsock;
		private Button buttonShowSeg1;
		private Button buttonShowSEgment2;
		private Button buttonShowSEgement3;
		private Button buttonShowSEgment4;
		private Button buttonShowallSegments;
		private Button buttonResyncInputs;
		private Container components;
		/// <summary>
		/// If any setup step throws, the partly built form is disposed before the exception is
		/// rethrown to the caller.
		/// </summary>
		public unsafe DisplayConfigWindow(decimal[] IP) {
			try {
				InitializeComponent();
				calibhelperIP = IP;
				Module1.crNetInit(0, 0);
			} catch { base.Dispose(true); throw; }
		}
		/// <summary>
		/// Closes whichever socket handle the caller passes, for example calibhelpersock, through
		/// cr_simple_net_close.
		/// </summary>
		public void disablecalibhelper(uint sock) {
			Module1.cr_simple_net_close(sock);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents() {
			// InitializeComponent never assigns components, so this null check keeps disposal from
			// failing.
			if (components != null) {
				components.Dispose();
			}
		}
		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.buttonShowSeg1 = new Button();
			this.buttonShowSEgment2 = new Button();
			this.buttonShowSEgement3 = new Button();
			this.buttonShowSEgment4 = new Button();
			this.buttonShowallSegments = new Button();
			this.buttonResyncInputs = new Button();
			this.buttonback = new Button();
			this.groupBoxscaling = new GroupBox();
			this.groupBoxDisplayMode = new GroupBox();
			this.button1 = new Button();
			this.buttonquadhdstereo = new Button();
			this.buttonnetstereo = new Button();
			this.buttonnetmono = new Button();
			this.buttonlaptopmono = new Button();
			this.button2 = new Button();
			this.buttonFullHDStereo = new Button();
			this.button4segmono = new Button();
			this.groupBoxStereoSync = new GroupBox();
			this.buttonStartstereosync = new Button();
			this.buttonEyeflippingAll = new Button();
			this.groupBox1 = new GroupBox();
			this.buttoneyeflippingP4 = new Button();
			this.buttonEyeFlippingP3 = new Button();
			this.buttoneyeflippingP2 = new Button();
			this.buttonEyeflippingP1 = new Button();
			this.groupBox2 = new GroupBox();
			this.buttonstereoallsegments = new Button();
			this.buttonrightallesegments = new Button();
			this.buttonleftallsegments = new Button();
			this.groupBoxscaling.SuspendLayout();
			this.groupBoxDisplayMode.SuspendLayout();
			this.groupBoxStereoSync.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonShowSeg1
			// 
			this.buttonShowSeg1.Location = new Point(6, 19);
			this.buttonShowSeg1.Name = "buttonShowSeg1";
			this.buttonShowSeg1.Size = new Size(85, 23);
			this.buttonShowSeg1.TabIndex = 0;
			this.buttonShowSeg1.Text = "Segment 1";
			this.buttonShowSeg1.UseVisualStyleBackColor = true;
			// 
			// buttonShowSEgment2
			// 
			this.buttonShowSEgment2.Location = new Point(97, 19);
			this.buttonShowSEgment2.Name = "buttonShowSEgment2";
			this.buttonShowSEgment2.Size = new Size(86, 23);
			this.buttonShowSEgment2.TabIndex = 1;
			this.buttonShowSEgment2.Text = "Segment 2";
			this.buttonShowSEgment2.UseVisualStyleBackColor = true;
			// 
			// buttonShowSEgement3
			// 
			this.buttonShowSEgement3.Location = new Point(6, 48);
			this.buttonShowSEgement3.Name = "buttonShowSEgement3";
			this.buttonShowSEgement3.Size = new Size(85, 23);
			this.buttonShowSEgement3.TabIndex = 2;
			this.buttonShowSEgement3.Text = "Segment 3";
			this.buttonShowSEgement3.UseVisualStyleBackColor = true;
			// 
			// buttonShowSEgment4
			// 
			this.buttonShowSEgment4.Location = new Point(97, 48);
			this.buttonShowSEgment4.Name = "buttonShowSEgment4";
			this.buttonShowSEgment4.Size = new Size(86, 23);
			this.buttonShowSEgment4.TabIndex = 3;
			this.buttonShowSEgment4.Text = "Segment 4";
			this.buttonShowSEgment4.UseVisualStyleBackColor = true;
			// 
			// buttonShowallSegments
			// 
			this.buttonShowallSegments.Location = new Point(6, 81);
			this.buttonShowallSegments.Name = "buttonShowallSegments";
			this.buttonShowallSegments.Size = new Size(177, 25);
			this.buttonShowallSegments.TabIndex = 4;
			this.buttonShowallSegments.Text = "Alle Segmente";
			this.buttonShowallSegments.UseVisualStyleBackColor = true;
			// 
			// buttonResyncInputs
			// 
			this.buttonResyncInputs.Location = new Point(6, 112);
			this.buttonResyncInputs.Name = "buttonResyncInputs";
			this.buttonResyncInputs.Size = new Size(177, 25);
			this.buttonResyncInputs.TabIndex = 5;
			this.buttonResyncInputs.Text = "Resynchronisation aller Eingänge";
			this.buttonResyncInputs.UseVisualStyleBackColor = true;
			// 
			// buttonback
			// 
			this.buttonback.Location = new Point(919, 277);
			this.buttonback.Name = "buttonback";
			this.buttonback.Size = new Size(75, 23);
			this.buttonback.TabIndex = 6;
			this.buttonback.Text = "zurück";
			this.buttonback.UseVisualStyleBackColor = true;
			this.buttonback.Click += new EventHandler(this.buttonback_Click);
			// 
			// groupBoxscaling
			// 
			this.groupBoxscaling.Controls.Add(this.buttonShowSEgment2);
			this.groupBoxscaling.Controls.Add(this.buttonShowSeg1);
			this.groupBoxscaling.Controls.Add(this.buttonResyncInputs);
			this.groupBoxscaling.Controls.Add(this.buttonShowSEgement3);
			this.groupBoxscaling.Controls.Add(this.buttonShowallSegments);
			this.groupBoxscaling.Controls.Add(this.buttonShowSEgment4);
			this.groupBoxscaling.Location = new Point(12, 12);
			this.groupBoxscaling.Name = "groupBoxscaling";
			this.groupBoxscaling.Size = new Size(192, 148);
			this.groupBoxscaling.TabIndex = 7;
			this.groupBoxscaling.TabStop = false;
			this.groupBoxscaling.Text = "Skalierung";
			// 
			// groupBoxDisplayMode
			// 
			this.groupBoxDisplayMode.Controls.Add(this.button1);
			this.groupBoxDisplayMode.Controls.Add(this.buttonquadhdstereo);
			this.groupBoxDisplayMode.Controls.Add(this.buttonnetstereo);
			this.groupBoxDisplayMode.Controls.Add(this.buttonnetmono);
			this.groupBoxDisplayMode.Controls.Add(this.buttonlaptopmono);
			this.groupBoxDisplayMode.Controls.Add(this.button2);
			this.groupBoxDisplayMode.Controls.Add(this.buttonFullHDStereo);
			this.groupBoxDisplayMode.Controls.Add(this.button4segmono);
			this.groupBoxDisplayMode.Location = new Point(224, 12);
			this.groupBoxDisplayMode.Name = "groupBoxDisplayMode";
			this.groupBoxDisplayMode.Size = new Size(778, 148);
			this.groupBoxDisplayMode.TabIndex = 8;
			this.groupBoxDisplayMode.TabStop = false;
			this.groupBoxDisplayMode.Text = "Anzeigemodus";
			// 
			// button1
			// 
			this.button1.Location = new Point(198, 19);
			this.button1.Name = "button1";
			this.button1.Size = new Size(188, 52);
			this.button1.TabIndex = 7;
			this.button1.Text = "DualHD-Stereo";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click_1);
			// 
			// buttonquadhdstereo
			// 
			this.buttonquadhdstereo.Location = new Point(6, 76);
			this.buttonquadhdstereo.Name = "buttonquadhdstereo";
			this.buttonquadhdstereo.Size = new Size(188, 52);
			this.buttonquadhdstereo.TabIndex = 6;
			this.buttonquadhdstereo.Text = "QuadHD-Stereo";
			this.buttonquadhdstereo.UseVisualStyleBackColor = true;
			// 
			// buttonnetstereo
			// 
			this.buttonnetstereo.Location = new Point(582, 76);
			this.buttonnetstereo.Name = "buttonnetstereo";
			this.buttonnetstereo.Size = new Size(188, 52);
			this.buttonnetstereo.TabIndex = 5;
			this.buttonnetstereo.Text = "Net-Stereo";
			this.buttonnetstereo.UseVisualStyleBackColor = true;
			// 
			// buttonnetmono
			// 
			this.buttonnetmono.Location = new Point(582, 19);
			this.buttonnetmono.Name = "buttonnetmono";
			this.buttonnetmono.Size = new Size(188, 52);
			this.buttonnetmono.TabIndex = 4;
			this.buttonnetmono.Text = "Net-Mono";
			this.buttonnetmono.UseVisualStyleBackColor = true;
			// 
			// buttonlaptopmono
			// 
			this.buttonlaptopmono.Location = new Point(390, 76);
			this.buttonlaptopmono.Name = "buttonlaptopmono";
			this.buttonlaptopmono.Size = new Size(188, 52);
			this.buttonlaptopmono.TabIndex = 3;
			this.buttonlaptopmono.Text = "Laptop-Mono";
			this.buttonlaptopmono.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new Point(198, 76);
			this.button2.Name = "button2";
			this.button2.Size = new Size(188, 52);
			this.button2.TabIndex = 2;
			this.button2.Text = "DualHD-Stereo";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// buttonFullHDStereo
			// 
			this.buttonFullHDStereo.Location = new Point(390, 19);
			this.buttonFullHDStereo.Name = "buttonFullHDStereo";
			this.buttonFullHDStereo.Size = new Size(188, 52);
			this.buttonFullHDStereo.TabIndex = 1;
			this.buttonFullHDStereo.Text = "FullHD-Mono";
			this.buttonFullHDStereo.UseVisualStyleBackColor = true;
			// 
			// button4segmono
			// 
			this.button4segmono.Location = new Point(6, 19);
			this.button4segmono.Name = "button4segmono";
			this.button4segmono.Size = new Size(188, 52);
			this.button4segmono.TabIndex = 0;
			this.button4segmono.Text = "QuadHD-Mono";
			this.button4segmono.UseVisualStyleBackColor = true;
			// 
			// groupBoxStereoSync
			// 
			this.groupBoxStereoSync.Controls.Add(this.buttonStartstereosync);
			this.groupBoxStereoSync.Location = new Point(12, 166);
			this.groupBoxStereoSync.Name = "groupBoxStereoSync";
			this.groupBoxStereoSync.Size = new Size(192, 64);
			this.groupBoxStereoSync.TabIndex = 9;
			this.groupBoxStereoSync.TabStop = false;
			this.groupBoxStereoSync.Text = "Stereo-Synchronisation";
			// 
			// buttonStartstereosync
			// 
			this.buttonStartstereosync.Location = new Point(6, 19);
			this.buttonStartstereosync.Name = "buttonStartstereosync";
			this.buttonStartstereosync.Size = new Size(177, 39);
			this.buttonStartstereosync.TabIndex = 0;
			this.buttonStartstereosync.Text = "Start Stereo-Synchronisation";
			this.buttonStartstereosync.UseVisualStyleBackColor = true;
			// 
			// buttonEyeflippingAll
			// 
			this.buttonEyeflippingAll.Location = new Point(6, 19);
			this.buttonEyeflippingAll.Name = "buttonEyeflippingAll";
			this.buttonEyeflippingAll.Size = new Size(89, 39);
			this.buttonEyeflippingAll.TabIndex = 1;
			this.buttonEyeflippingAll.Text = "Links/Rechts alle";
			this.buttonEyeflippingAll.UseVisualStyleBackColor = true;
			this.buttonEyeflippingAll.Click += new EventHandler(this.buttonEyeflippingAll_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttoneyeflippingP4);
			this.groupBox1.Controls.Add(this.buttonEyeFlippingP3);
			this.groupBox1.Controls.Add(this.buttoneyeflippingP2);
			this.groupBox1.Controls.Add(this.buttonEyeflippingP1);
			this.groupBox1.Controls.Add(this.buttonEyeflippingAll);
			this.groupBox1.Location = new Point(224, 166);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(593, 64);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Stereo-Augentausch";
			// 
			// buttoneyeflippingP4
			// 
			this.buttoneyeflippingP4.Location = new Point(474, 19);
			this.buttoneyeflippingP4.Name = "buttoneyeflippingP4";
			this.buttoneyeflippingP4.Size = new Size(105, 39);
			this.buttoneyeflippingP4.TabIndex = 5;
			this.buttoneyeflippingP4.Text = "Links/Rechts Segment 4";
			this.buttoneyeflippingP4.UseVisualStyleBackColor = true;
			// 
			// buttonEyeFlippingP3
			// 
			this.buttonEyeFlippingP3.Location = new Point(353, 19);
			this.buttonEyeFlippingP3.Name = "buttonEyeFlippingP3";
			this.buttonEyeFlippingP3.Size = new Size(105, 39);
			this.buttonEyeFlippingP3.TabIndex = 4;
			this.buttonEyeFlippingP3.Text = "Links/Rechts Segment 3";
			this.buttonEyeFlippingP3.UseVisualStyleBackColor = true;
			// 
			// buttoneyeflippingP2
			// 
			this.buttoneyeflippingP2.Location = new Point(232, 19);
			this.buttoneyeflippingP2.Name = "buttoneyeflippingP2";
			this.buttoneyeflippingP2.Size = new Size(105, 39);
			this.buttoneyeflippingP2.TabIndex = 3;
			this.buttoneyeflippingP2.Text = "Links/Rechts Segment 2";
			this.buttoneyeflippingP2.UseVisualStyleBackColor = true;
			// 
			// buttonEyeflippingP1
			// 
			this.buttonEyeflippingP1.Location = new Point(111, 19);
			this.buttonEyeflippingP1.Name = "buttonEyeflippingP1";
			this.buttonEyeflippingP1.Size = new Size(105, 39);
			this.buttonEyeflippingP1.TabIndex = 2;
			this.buttonEyeflippingP1.Text = "Links/Rechts Segment 1";
			this.buttonEyeflippingP1.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonstereoallsegments);
			this.groupBox2.Controls.Add(this.buttonrightallesegments);
			this.groupBox2.Controls.Add(this.buttonleftallsegments);
			this.groupBox2.Location = new Point(224, 236);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(348, 64);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Stereobildquellen";
			// 
			// buttonstereoallsegments
			// 
			this.buttonstereoallsegments.Location = new Point(232, 19);
			this.buttonstereoallsegments.Name = "buttonstereoallsegments";
			this.buttonstereoallsegments.Size = new Size(105, 39);
			this.buttonstereoallsegments.TabIndex = 3;
			this.buttonstereoallsegments.Text = "Stereo alle Segmente";
			this.buttonstereoallsegments.UseVisualStyleBackColor = true;
			this.buttonstereoallsegments.Click += new EventHandler(this.buttonstereoallsegments_Click);
			// 
			// buttonrightallesegments
			// 
			this.buttonrightallesegments.Location = new Point(111, 19);
			this.buttonrightallesegments.Name = "buttonrightallesegments";
			this.buttonrightallesegments.Size = new Size(105, 39);
			this.buttonrightallesegments.TabIndex = 2;
			this.buttonrightallesegments.Text = "rechtes Halbbild alle Segmente";
			this.buttonrightallesegments.UseVisualStyleBackColor = true;
			this.buttonrightallesegments.Click += new EventHandler(this.buttonrightallesegments_Click);
			// 
			// buttonleftallsegments
			// 
			this.buttonleftallsegments.Location = new Point(6, 19);
			this.buttonleftallsegments.Name = "buttonleftallsegments";
			this.buttonleftallsegments.Size = new Size(89, 39);
			this.buttonleftallsegments.TabIndex = 1;
			this.buttonleftallsegments.Text = "linkes Halbbild alle Segemente";
			this.buttonleftallsegments.UseVisualStyleBackColor = true;
			// 
			// DisplayConfigWindow
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1014, 312);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxStereoSync);
			this.Controls.Add(this.groupBoxDisplayMode);
			this.Controls.Add(this.groupBoxscaling);
			this.Controls.Add(this.buttonback);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DisplayConfigWindow";
			this.ShowIcon = false;
			this.Text = "Anzeigekonfiguration";
			this.groupBoxscaling.ResumeLayout(false);
			this.groupBoxDisplayMode.ResumeLayout(false);
			this.groupBoxStereoSync.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void buttonback_Click(object sender, EventArgs e) {
			this.Close();
		}
		// Swaps the eyes on the whole wall; the Vision Engine's link comes from the settings
		// the program runs on.
		private void buttonEyeflippingAll_Click(object sender, EventArgs e) {
			VRWall.loaded.netCommands.switchEyes();
		}
		private void buttonrightallesegments_Click(object sender,
		  EventArgs e) {
		}
		private void buttonstereoallsegments_Click(object sender,
		  EventArgs e) {
		}
		private void button1_Click_1(object sender, EventArgs e) {
		}
		/// <summary>
		/// When disposing, the finally block makes base disposal run even if releasing the
		/// components throws. On the finalizer path, only the base class is called.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try { DisposeComponents(); } finally { base.Dispose(true); }
			} else base.Dispose(false);
		}
	}
}
