/*
 * A three-tab wizard that builds a new projector-wall calibration. Tab 0 collects one photo per
 * projected pattern, either through FotoCaptureWindow or by adding files by hand while the buttons
 * step the projectors through their patterns. Tab 1 loads the last photo, the yellow-wall picture.
 * There the four screen corners are found by region growing or by clicking, and they are kept in
 * wallCorners. Tab 2 sends the data to the Vision Engine, polls it while it computes and then
 * saves the result, each step on a BackgroundWorker that the UI thread waits on. Public flags such
 * as AllPhotosAreCaptured and AllCornersAreDetected are shared by the tabs and decide whether Next
 * is enabled and whether entering a tab sends the user back; any tab change started from a handler
 * goes through newTabPageIndex and a one-shot timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using NikonCSWrapper;
using Snakes.ImageHandling;

namespace AutoCalib
{
    public partial class CalibrationWindow : Form
    {
        #region attributes

        /// <summary>
        /// Wall configuration handed in by the caller; every tab reads numProjs, the directories,
        /// the pattern calls and netCommands from it.
        /// </summary>
        public VRWall aconf;

        // path to executable folder
        public string base_path;

        // path to config file directory 
        public string resdir;

        // path to photo storage directory
        public string photodir;

        // contains path to all photos

        public string[] images;
        /// <summary>
        /// Index of the manual pattern now shown, with -1 meaning none. Pattern i belongs to
        /// projector i / 2 and uses pattern number i % 2 + 1, so with 6 projectors i = 5 means
        /// projector 2, pattern 2. The value numProjs * 2 marks the final step, in which every
        /// projector shows pattern 3.
        /// </summary>
        public int patterncnt;

        // scaling factors if image is shown zoomed
        public double scalex;
        /// <summary>
        /// Both factors stay 1.0 at 100% zoom. In the full-image view each one is the panel size
        /// divided by the image size, so an image 2004 pixels wide in the 501-pixel panel gives
        /// 0.25.
        /// </summary>
        public double scaley;

        // if true, the user can make manual adjustments to the wall corners
        public bool expertmode;

        /// <summary>
        /// Built in the constructor from the local time fields without zero padding; it names this
        /// session's photo subfolder.
        /// </summary>
        public String timestring;

        // the path to the image containing the yellow lines
        public string yellowWallPicture;

        // the number of valid wall corners
        public int numValidWallCorners;

        // the wall corners that are visualized in the images
        public Point[] wallCorners;

        // shows the new tab page after timer countdown
        public int newTabPageIndex;

        // Automatically Apply new Calibration
        public bool autoFinishIsEnabled;
        /// <summary>
        /// When true, corner detection, computation, saving and cancelling each ask a Yes/No
        /// question first. When false they go ahead without asking, and FotoCaptureWindow gets mode
        /// 1 instead of 0. Only buttonStartAutomaticRecording_Click clears it, and nothing here
        /// sets it back.
        /// </summary>
        public bool assistantIsEnnabled;

        // Make sure wall corners are only computed in manual capture mode if 
        // “Use selected photos only” was selected
        public bool ManualCaptureModeSelected;

        // Start Computation only if all Corners are detected
        public bool AllCornersAreDetected;

        // If computation was succesful, calibration can be applied to VR-Server and new data can be stored
        public bool ComputationOfCalibrationWasSuccessfull;

        // All photos are captured either manually or automatically
        public bool AllPhotosAreCaptured;

        // True if the contents of wall corner image box are zoomed to 100%
        public bool showFullCornerImage;
        /// <summary>
        /// Set only by buttonCancel_Click, right before the form closes.
        /// </summary>
        public bool cancelFired;
        /// <summary>
        /// Written by the save worker: true when saveCalibration returned anything other than 0.
        /// buttonSaveNewCalibration_Click reads it once the worker is no longer busy.
        /// </summary>
        public bool calibError;

        // True while redrawWallCorners repaints the wall corner image box
        public bool redrawingWallCorners;

        /// <summary>
        /// InitializeComponent creates and wires these controls and components; the handlers below
        /// for timers, workers and buttons are the targets of that wiring.
        /// </summary>
        private Timer timerAutosave;
        private BackgroundWorker backgroundWorkersSendCalibData;
        private Button buttonProgressbarRed;
        private BackgroundWorker backgroundWorkerReceiveCalibrationData;
        private BackgroundWorker backgroundWorkerSavecalibrationData;
        private Button buttonShowFullImageCorner;
        private Button buttonStartManualRecordig;
        private Button buttonStartAutomaticRecording;
        private GroupBox groupBoxAutomaticCapture;
        private Button buttonStartautomaticcapture;
        private Button buttonSaveNewCalibration;
        private Button buttonstartcomputation;
        private Label labelselectedPhoto;
        private PictureBox pictureBoxselectedPhoto;
        private TabPage tabPageWallCorners;
        private Button buttonClearCorner;
        private Panel panelPictureBox;
        private Label labelCornerFineTuning;
        private PictureBox pictureBoxWallCorners;
        private ListBox listBoxWallCorners;
        private Label labelCornerDetection;
        private Button buttonRemoveCorner;
        private GroupBox groupBoxComputeCalibration;
        private TextBox textBoxstateofcomp;
        private ProgressBar progressBarcalibrationcomputation;
        private GroupBox groupBoxApplycalib;
        private CheckBox checkBoxGeometryCalibration;
        private CheckBox checkBoxColorCalibration;
        private TextBox textBoxnamecalib;
        private Button buttonStartFindWallCorners;
        private GroupBox groupBoxwallCorners;
        private myRepeatButton.RepeatButton buttonWallCorner_Right;
        private myRepeatButton.RepeatButton buttonWallCorner_Left;
        private myRepeatButton.RepeatButton buttonWallCorner_Down;
        private myRepeatButton.RepeatButton buttonWallCorner_Up;
        private Label labelWallAspect;
        private TextBox textBoxaswpectratio;
        private RichTextBox richTextBoxCalComment;
        private GroupBox groupBoxManualCapture;
        private Button buttonresetpatterns;
        private Button buttonnextpattern1;
        private Button buttonlastpattern;
        private Button buttonRemoveManualPhoto;
        private Button buttonAddManualPhoto;
        private ListBox listBoxManualPhotos;
        private ProgressBar progressBarWallCornerDetectionStatus;
        private TextBox textBoxdetectionstatus;
        private Label labelAutodetectionStatus;
        private Timer timerWallCornersAutodetect;
        private Timer timerRefreshWallCorners;
        private Timer timerAutostartCalibrationComputation;
        private Timer timerTabPageIndexSelect;
        private TabControl tabControlWizzard;
        private TabPage tabPageFoto;
        private Button buttonCancel;
        private Button buttonNextFinish;
        private TabPage tabPageComputation;
        private Label labelSystemMessage;
        private TextBox textBoxSystemMessage;

        #endregion
        #region constructor / destructor
        // Constructor
        public CalibrationWindow(VRWall aconf_glob)
        {
            // Controls must exist before any handler can run, so the designer setup comes first.
            InitializeComponent();
            aconf = aconf_glob;

            // By default every automatic step asks the user; all progress flags start false.
            assistantIsEnnabled = true;
            ManualCaptureModeSelected = false;
            AllPhotosAreCaptured = false;
            AllCornersAreDetected = false;
            ComputationOfCalibrationWasSuccessfull = false;


            // wallCorners always has four slots, and numValidWallCorners says how many of them,
            // counted from index 0, hold real corners.
            numValidWallCorners = 0;

            wallCorners = new Point[4];

            for (int i = 0; i < 4; i++)
            {
                wallCorners[i].X = 0;
                wallCorners[i].Y = 0;
            }

            yellowWallPicture = null;

            // create photo dir
            // get current time as string
            timestring = String.Format("{0}_{1}_{2}_{3}_{4}_{5}",
                DateTime.Now.Year.ToString(),
                DateTime.Now.Month.ToString(),
                DateTime.Now.Day.ToString(),
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString());

            // Each session gets its own folder under aconf.currentDirectory, so photos from
            // earlier sessions are never mixed in.
            string _photodir = String.Format("{0}\\{1}\\", aconf.currentDirectory, timestring);
            this.photodir = _photodir;

            // delete photo dir for current hour, minute and second if it exists
            // this is actually never the case... :)
            if (Directory.Exists(_photodir))
                Directory.Delete(photodir, true);

            // create photo dir
            Directory.CreateDirectory(photodir);

            // Local alias of aconf; both names refer to the same configuration object.
            VRWall a = aconf;

            // create array with original  ocalibration pattern photos
            this.images = new string[(a.numProjs * 2) + 2];

            // Two pattern photos per projector plus two extra photos, e.g. 6 projectors give 14
            // slots. Each slot starts as an empty string rather than null.
            for (int i = 0; i < (aconf.numProjs * 2) + 2; i++)
                this.images[i] = "";

            // 1.0 means markers are drawn at image-pixel positions, which matches the zoomed-in
            // start view.
            this.scalex = 1.0;
            this.scaley = 1.0;

            // Tab 0 is the default target of the tab-switch timer; auto-finish is off until
            // timerAutosave_Tick turns it on.
            this.newTabPageIndex = 0;
            this.autoFinishIsEnabled = false;

            // The wall corner picture starts in the 100% view with scrolling.
            this.showFullCornerImage = false;

            // Neither cancel nor a save error has happened yet.
            this.cancelFired = false;
            this.calibError = false;
        }

        // destructor
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the component container, which holds the timers;
            // the finalizer path leaves managed objects to the base class.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                base.Dispose(true);

            }
            else
                base.Dispose(false);
        }
        #endregion

        /*
         * 
         * 
         * GUI EVENT HANDLERS START
         * 
         * 
         * 
         */
        #region GUI Event Handler

        protected override void WndProc(ref Message m)
        {
            // Only system commands are looked at; every other message goes straight to
            // base.WndProc.
            if (m.Msg == 0x0112)            // WM_SYSCOMMAND
            {

                if (m.WParam == (IntPtr)61458)   // moving the window by dragging the caption
                {
                    // Returning without calling base drops the message, so the caption drag never
                    // reaches Windows and the window stays where it was placed. Other system
                    // commands still pass through.
                    return;
                }

            }

            // Everything not caught above gets the default form handling.
            base.WndProc(ref m);
        }

        private void CalibrationWindow_Closed(object sender, FormClosedEventArgs e)
        {
            // Runs on every way out, whether through Cancel, Finish or an automatic close after
            // saving, so the TCP link is dropped each time.
            aconf.netCommands.disConnect(ConnectionType.TCP_CONNECTION);
        }

        //////////////////////////////////
        /////////// TAB 1 START //////////
        #region TAB 1 (Image Capture)
        private void tabPageFoto_Enter(object sender, EventArgs e)
        {
            // On this tab the shared Next/Finish button always reads "Next Step".
            this.buttonNextFinish.Text = "Next Step";

            // A manual photo list that survives leaving the tab keeps its delete button usable.
            if (this.listBoxManualPhotos.Items.Count > 0)
                this.buttonRemoveManualPhoto.Enabled = true;

            // Automatic mode needs AllPhotosAreCaptured. Manual mode needs exactly numProjs * 2 +
            // 2 entries, e.g. 14 for 6 projectors, and any other count keeps Next disabled.
            if (!this.ManualCaptureModeSelected && !this.AllPhotosAreCaptured)
                this.buttonNextFinish.Enabled = false;
            else if (this.ManualCaptureModeSelected && listBoxManualPhotos.Items.Count != aconf.numProjs * 2 + 2)
                this.buttonNextFinish.Enabled = false;
            else
                this.buttonNextFinish.Enabled = true;

            // Local alias of aconf; both names refer to the same configuration object.
            VRWall a = aconf;

            // The server stays in this helper mode while the tab is active; tabPageFoto_Leave
            // switches it back to the calibrated view.
            a.netCommands.switchToCalibHelperDIRECTMode();

            // clear projectors (difference patterns)
            aconf.setScreenColor(PatternColors.White);
            // No pattern is active now, so the next pattern press starts again from pattern 0.
            this.patterncnt = -1;

            // The number asked for is the same numProjs * 2 + 2 that enables Next.
            textBoxSystemMessage.Text = String.Format("Start with Automatic Recording or add {0} photos manually.", (aconf.numProjs * 2 + 2).ToString());
        }

        private void tabPageFoto_Leave(object sender, EventArgs e)
        {
            // Local alias of aconf; both names refer to the same configuration object.
            VRWall a = aconf;

            // Undoes the mode set in tabPageFoto_Enter whenever focus leaves the photo tab.
            a.netCommands.switchToCalibratedViewMode();
        }

        ///////////////////////////////////////
        //////////// Manual Capture ///////////

        // start automatic recording without the assistant dialogs
        private void buttonStartAutomaticRecording_Click(object sender, EventArgs e)
        {
            // The flag stays false for the rest of the session, so the later corner, computation,
            // save and cancel steps also skip their questions.
            assistantIsEnnabled = false;
            // From here on it is the same capture path as the assistant button, only without
            // dialogs.
            buttonStartautomaticcapture_Click(sender, e);
        }

        private void listBoxManualPhotos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when a row is selected.
            if (listBoxManualPhotos.SelectedIndex != -1)
            {
                // The index is read into a local that nothing else uses.
                int selected = listBoxManualPhotos.SelectedIndex;
            }
        }

        private void buttonStartManualRecording_Click(object sender, EventArgs e)
        {
            // Starts Manual Image Capture
            aconf.setScreenColor(PatternColors.White);
            // Stepping restarts from "no pattern", so the first Next Pattern press shows pattern
            // 0.
            this.patterncnt = -1;

            // Manual and automatic capture exclude each other: the automatic group and the start
            // button are locked while the manual controls open up.
            groupBoxAutomaticCapture.Enabled = false;
            buttonStartManualRecordig.Enabled = false;
            groupBoxManualCapture.Enabled = true;

            // Adding photos, resetting and stepping the patterns become available from this point.
            this.buttonAddManualPhoto.Enabled = true;
            this.buttonresetpatterns.Enabled = true;
            this.buttonlastpattern.Enabled = true;
            this.buttonnextpattern1.Enabled = true;
        }

        private void buttonlastpattern_Click(object sender, EventArgs e)
        {
            // checks if camera capture has started
            if(patterncnt > 0)
            {
                // send patterns to projector
                aconf.setScreenColor(PatternColors.White);

                // Steps back one pattern, e.g. from 3 to 2, which shows projector 1, pattern 1.
                // Nothing happens at 0 or -1. From the final step (numProjs * 2) this goes back to
                // the last projector's second pattern.
                int i = this.patterncnt - 1;
                // The stored counter moves back by one before the pattern is sent.
                this.patterncnt = i;

                // Projector i / 2 gets pattern number i % 2 + 1; the screen was set to white just
                // before, so only this pattern is on show.
                aconf.setSingleProjectorPatternNet((i / 2), Convert.ToUInt32((i % 2) + 1),
                     0, PatternColors.White);
            }
        }

        private void buttonresetpatterns_Click(object sender, EventArgs e)
        {
            // Clears the photo list and the pattern state, but images keeps its last contents
            // until the next add or remove rebuilds it.
            this.listBoxManualPhotos.Items.Clear();
            // With the list empty there is nothing left to delete.
            this.buttonRemoveManualPhoto.Enabled = false;
            // The projectors go back to plain white.
            aconf.setScreenColor(PatternColors.White);
            // The next pattern press starts again from pattern 0.
            this.patterncnt = -1;
        }

        private void buttonnextpattern1_Click(object sender, EventArgs e)
        {
            // Local alias of aconf; both names refer to the same configuration object.
            VRWall a = aconf;
            int aconfnumProjs;
            int j;

            // The projector count is cast to int once so the comparisons below use whole numbers.
            aconfnumProjs = (int)a.numProjs;

            // Snapshot of the counter before any step changes it.
            j = this.patterncnt;

            // With 6 projectors the presses move the counter from -1 through 0 to 11. At -1,
            // patterncnt / 2 is 0 because C# integer division truncates toward zero, so projector
            // 0 is blanked first.
            if (j < aconfnumProjs * 2 - 1)
            {
                // The whole screen goes white before the next pattern is sent.
                aconf.setScreenColor(PatternColors.White);

                // Pattern number 0 is sent to the projector of the current step before the next
                // step's pattern is shown.
                aconf.setSingleProjectorPatternNet((this.patterncnt / 2), 0, 0, PatternColors.White);

                // Advances the step, e.g. from 4 to 5.
                int i = this.patterncnt + 1;
                // The stored counter now matches the pattern about to be shown.
                this.patterncnt = i;

                // Step 5 shows projector 2, pattern 2, using the same i / 2 and i % 2 + 1 mapping
                // as buttonlastpattern_Click.
                aconf.setSingleProjectorPatternNet((i / 2), Convert.ToUInt32((i % 2) + 1),
                     0, PatternColors.White);
            }
            else if (j == aconfnumProjs * 2 - 1)
            {
                // Last step: every projector shows pattern 3 at once, and the counter moves to
                // numProjs * 2. Further presses match neither branch and do nothing.
                for (int i = 0; i < aconfnumProjs; i++)
                    aconf.setSingleProjectorPatternNet(i, 3, 0, PatternColors.White);

                // The counter now marks the final all-projector step.
                this.patterncnt = this.patterncnt + 1;
            }
        }

        //Add a previously recorded photo if the user wants to add them individually
        private void buttonAddManualPhoto_Click(object sender, EventArgs e)
        {
            // The chosen path is stored as given; the file itself is only copied later, in
            // tabPageWallCorners_Enter.
            OpenFileDialog dialog = new OpenFileDialog();

            int selected;
            // A new file goes in front of the selected row, or at the end when nothing is
            // selected, so the list order sets the photo order.
            if (listBoxManualPhotos.SelectedIndex == -1)
                selected = listBoxManualPhotos.Items.Count;
            else
                selected = listBoxManualPhotos.SelectedIndex;

            // Nothing changes if the dialog is cancelled.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // enable delete button
                buttonRemoveManualPhoto.Enabled = true;

                // Inserting at the selected index shifts that row and the ones after it down by
                // one.
                this.listBoxManualPhotos.Items.Insert(selected, dialog.FileName);

                // images is rebuilt from the list box, so its length becomes the list count
                // instead of the fixed numProjs * 2 + 2.
                images = null;
                // The new array has exactly as many slots as the list has rows.
                string[] photoPaths = new string[listBoxManualPhotos.Items.Count];
                this.images = photoPaths;
                // The list box rows are copied into images in their on-screen order.
                listBoxManualPhotos.Items.CopyTo(photoPaths, 0);

                // Clearing the selection makes the next add append at the end again.
                listBoxManualPhotos.SelectedIndex = -1;


                // Photos are counted, not checked, e.g. 10 of 14 leaves Next disabled and asks for
                // 4 more.
                if (listBoxManualPhotos.Items.Count != this.aconf.numProjs * 2 + 2)      // enable Tab 2 if all 14 photos are captured
                {
                    // Next stays off until the required count is reached.
                    buttonNextFinish.Enabled = false;

                    // For example 14 needed and 10 added gives 4.
                    int needMoreAmount = (int)aconf.numProjs * 2 + 2 - listBoxManualPhotos.Items.Count;
                    textBoxSystemMessage.Text = String.Format("Please add {0} photos manually or record them automatically!!!",
                                                                needMoreAmount.ToString());
                }
                else
                {
                    // The photo count now equals numProjs * 2 + 2.
                    textBoxSystemMessage.Text = String.Format("All necessary photos added. Go to next step");
                    // Next is enabled only at that exact count.
                    buttonNextFinish.Enabled = true; // enable next step

                    // disable manual adding of photos
                    this.buttonAddManualPhoto.Enabled = false;
                    // Adding is locked at the exact count, so the list cannot grow past what Next
                    // needs.
                    this.buttonlastpattern.Enabled = false;
                    // Pattern stepping is locked together with adding.
                    this.buttonnextpattern1.Enabled = false;                    
                }
            }
        }

        // Remove a recorded photo when in manual recording mode
        private void buttonRemoveManualPhoto_Click(object sender, EventArgs e)
        {
            // remove a manually recorded or previously loaded image
            if (listBoxManualPhotos.SelectedIndex != -1)
            {
                // Removes the selected row; the order of the others does not change.
                listBoxManualPhotos.Items.RemoveAt(listBoxManualPhotos.SelectedIndex);

                // images is rebuilt from the list so it matches the shortened list.
                this.images = null;
                // The new array has exactly as many slots as the list has rows.
                string[] photoPaths = new string[listBoxManualPhotos.Items.Count];
                this.images = photoPaths;
                // The remaining rows are copied into images in their on-screen order.
                listBoxManualPhotos.Items.CopyTo(photoPaths, 0);
                
                // Any count other than the required one reopens adding and pattern stepping, which
                // buttonAddManualPhoto_Click locked once the count was reached.
                if (listBoxManualPhotos.Items.Count != this.aconf.numProjs * 2 + 2)      // disable Tab 2 if one of 14 photos is not captured
                {
                    // Next stays off until the count is right again.
                    buttonNextFinish.Enabled = false;
                    // Adding photos is possible again.
                    buttonAddManualPhoto.Enabled = true;
                    // Pattern stepping is possible again.
                    this.buttonlastpattern.Enabled = true;
                    this.buttonnextpattern1.Enabled = true;

                    // For example 14 needed and 13 left gives 1.
                    int needMoreAmount = (int)aconf.numProjs * 2 + 2 - listBoxManualPhotos.Items.Count;
                    textBoxSystemMessage.Text = String.Format("Please add {0} photos manually or record them automatically!!!",
                                                                needMoreAmount.ToString());
                }
            }

            // This check also runs when nothing was selected, so an empty list always ends with
            // the delete button off.
            if (listBoxManualPhotos.Items.Count == 0)
                buttonRemoveManualPhoto.Enabled = false;

        }

        //////////////////////////////////////////
        /////// Automatic Image Capture //////////

        // start the image capture assistant
        private void buttonStartautomaticcapture_Click(object sender, EventArgs e)
        {

            // Automatic capture locks out the manual group for the rest of the session.
            groupBoxAutomaticCapture.Enabled = true;
            groupBoxManualCapture.Enabled = false;
            // The manual start button stays off from now on.
            buttonStartManualRecordig.Enabled = false;

            // reset all projectors
            aconf.setScreenColor(PatternColors.White);
            // The projectors are set back to white before the camera window takes over the
            // patterns.
            this.patterncnt = -1;

            if (this.assistantIsEnnabled)
            {
                // These instructions are shown only in assistant mode.
                MessageBox.Show("Instructions:\n   1. Make sure that the camera is set up to sees the whole screen! \n   2. Connect the camera via USB to the Tablet PC! \n   3. Power on the camera! \n   4. Set up [AF-C] Mode, JPEG Fine, autofocus switch on [M/A] position. \n\nPlease note: It may take a minute to establish a connection to the camera.",
                                                   "Instructuions");
            }

            // Lets the form repaint after the message box closes, before the camera window is
            // built and shown modally.
            Application.DoEvents();

            // starts a FotoCaptureWindow
            FotoCaptureWindow fcw = null;

            // Loop counters and the folder listing used after capture.
            int j;
            string[] files;
            int i;
            int k;

            //preload array of new Image names 
            bool[] imageInVector = new bool[14];

            // set all items in image array to the new ones
            for (j = 0; j <= 14 - 1; j++)
                imageInVector[j] = true;

            // load FotoCaptureWindow
            fcw = new FotoCaptureWindow(aconf, this.photodir, this.assistantIsEnnabled ? 0 : 1);

            // When camera setup fails the dialog is never shown, and only an error message
            // follows.
            if (fcw.cameraError == false)
            {
                // The focus timer is started before ShowDialog, so it is already running when the
                // modal capture window opens.
                fcw.timerStartFocus.Start();

                // Blocks until the capture window closes.
                fcw.ShowDialog();


                // A user cancel leaves images untouched and Next disabled.
                if (!(fcw.canceledByUser))
                {
                    // Each file in the session folder is matched to a slot by its zero-padded
                    // name, e.g. slot 3 takes the path that contains "00000003.jpg". The i loop
                    // covers slots 0 to numProjs * 2 and k covers the last one, numProjs * 2 + 1.
                    // Lower-casing the path makes the match ignore case.
                    files = System.IO.Directory.GetFiles(this.photodir);
                    for (j = 0; j < files.Length; j++)
                    {
                        for (i = 0; i < (aconf.numProjs * 2) + 1; i++)
                        {
                            string str = string.Format("{0}.jpg", i.ToString("D8"));
                            if (files[j].ToLower().Contains(str))
                                this.images[i] = files[j];
                        }
                        // k is the index of the last slot, numProjs * 2 + 1.
                        k = ((int)aconf.numProjs * 2) + 1;
                        // The last slot is matched the same way as the others, by its zero-padded
                        // name.
                        if (files[j].ToLower().Contains(string.Format("{0}.jpg", k.ToString("D8"))))
                            this.images[k] = files[j];
                    }

                    // Completeness is judged by how many files are in the folder, not by how many
                    // slots were filled.
                    if (files.Length != (aconf.numProjs * 2 + 2))
                    {
                        // Too few or too many files keep Next disabled.
                        buttonNextFinish.Enabled = false;
                        textBoxSystemMessage.Text = string.Format("Not All necessary photos taken, need {0} photos!!!", (aconf.numProjs * 2 + 2).ToString());
                    }
                    else
                    {
                        // The file count matches, so Next is enabled.
                        buttonNextFinish.Enabled = true;
                        textBoxSystemMessage.Text = string.Format("All {0} photos recorded. Proceed with next step!!!", (aconf.numProjs * 2 + 2).ToString());

                        // AllPhotosAreCaptured is what tabPageWallCorners_Enter and
                        // tabPageComputation_Enter check in automatic mode.
                        this.AllPhotosAreCaptured = true;

                        // Moves on to the corner tab through the deferred tab-switch timer.
                        this.newTabPageIndex = 1;
                        // The switch happens on the timer's next tick.
                        timerTabPageIndexSelect.Start();
                    }
                }
                else
                {
                    // A user cancel leaves Next disabled.
                    buttonNextFinish.Enabled = false;
                    textBoxSystemMessage.Text = string.Format("Not All necessary photos taken, need {0} photos!!!", (aconf.numProjs * 2 + 2).ToString());
                }
            }
            else
            {
                // The same complaint also appears in a message box.
                textBoxSystemMessage.Text = string.Format("Camera initialization error - Please check camera.");
                // The user has to start capture again after checking the camera.
                MessageBox.Show("Camera Error.\n\nPlease check connection between camera and tablet!\n\nCheck cameras batteries!\n\nRestart Automatic Calibration!");
            }
            // The capture window is hidden, closed and disposed on every path, including after a
            // camera error.
            fcw.Hide();
            fcw.Close();
            if (fcw != null)
                fcw.Dispose();
        }
        #endregion
        /////////// TAB 1 END ////////////////
        //////////////////////////////////////

        //////////////////////////////////////
        /////////// TAB 2 START //////////////

        #region TAB 2 Find wall corners
        private void timerWallCornersAutodetect_Tick(object sender, EventArgs e)
        {
            // Stopped right away so the question comes only once per start.
            timerWallCornersAutodetect.Stop();

            // && binds tighter than ||, so the dialog appears only in assistant mode, and without
            // the assistant detection starts at once.
            if (this.assistantIsEnnabled && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Should the system try to find the wall corners automatically?",
                                        "Automatic Corner Detection", MessageBoxButtons.YesNo) || !assistantIsEnnabled)
            {
                buttonStartFindWallCorners_Click(this, e);
            }
        }

        private void timerRefreshWallCorners_Tick(object sender, EventArgs e)
        {
            // Stopped right away so the redraw runs once per start.
            timerRefreshWallCorners.Stop();
            // The markers are drawn again after the tab has shown its picture.
            this.redrawWallCorners();
        }

        private void panelPictureBox_scroll(object sender, ScrollEventArgs e)
        {
            // Markers drawn with CreateGraphics are not part of the image, so they are drawn again
            // after every scroll.
            redrawWallCorners();
        }

        private void tabPageWallCorners_Enter(object sender, EventArgs e)
        {
            /// enable next button
            if (this.AllCornersAreDetected)
            {
                // Corners found on an earlier visit can be edited straight away.
                this.buttonNextFinish.Enabled = true;

                // The move, zoom, delete and clear controls open up together.
                this.buttonWallCorner_Down.Enabled = true;
                this.buttonWallCorner_Up.Enabled = true;
                this.buttonWallCorner_Left.Enabled = true;
                this.buttonWallCorner_Right.Enabled = true;
                this.buttonShowFullImageCorner.Enabled = true;
                this.buttonRemoveCorner.Enabled = true;
                this.buttonClearCorner.Enabled = true;
            }
            else
                this.buttonNextFinish.Enabled = false;


            // The shared button reads "Next Step" on this tab too.
            this.buttonNextFinish.Text = "Next Step";

            // Local alias of aconf; both names refer to the same configuration object.
            VRWall a = aconf;
            // The photo tab's helper mode is left behind here as well.
            a.netCommands.switchToCalibratedViewMode();

            //preload images into pictureBoxWallCorners
            if (ManualCaptureModeSelected) //Manual
            {
                //clear old images
                string[] files = Directory.GetFiles(this.photodir);

                // Empties the session folder so it ends up holding only the files copied in below.
                for (int i = 0; i < files.Length; ++i)
                    File.Delete(files[i]);

                // The extension is taken as the text after the last dot and upper-cased.
                char[] charSeparators = new char[] { '.' };

                //copy selected images into new images folder in consequtive order.
                //0000nn.jpg where nn is 0..13 for consequtive order if tab page is entered manually 
                for (int i = 0; i < images.Length; i++)
                {
                    // Parts of the source path split at every dot.
                    string[] extArray;
                    // Splits the source path at every dot.
                    extArray = images[i].Split(charSeparators);

                    // For example images[3] named "shot.jpg" becomes "00000003.JPG" in photodir,
                    // the same zero-padded naming the automatic capture uses.
                    string dstFilename = String.Format("{0}\\{1}.{2}", photodir,
                        i.ToString("D8"), extArray[extArray.Length - 1].ToUpper());

                    // An existing file of that name is overwritten.
                    File.Copy(images[i], dstFilename, true);
                }

                // set yellow wall picture to last image of image set
                if (listBoxManualPhotos.Items.Count > 0)
                    yellowWallPicture = images[listBoxManualPhotos.Items.Count - 1];

            }
            else // Automatic
            {
                // load last picture from sorted file names array
                string[] files = System.IO.Directory.GetFiles(this.photodir);
                // Names are zero-padded to eight digits, so an ordinal sort puts "00000013" after
                // "00000012" and the highest index ends up last.
                Array.Sort(files, StringComparer.Ordinal);
                // Number of photos found in the session folder.
                int n = files.Length;

                // In automatic mode the last file by name is used as the yellow-wall picture.
                if (n > 0)
                    yellowWallPicture = files[n - 1];
            }

            // show last/"yellow wall" of image set       
            if (yellowWallPicture != null)
            {
                // The file is opened only long enough to make an in-memory copy.
                System.IO.Stream stream = System.IO.File.Open(yellowWallPicture, System.IO.FileMode.Open);
                // An image read from a stream needs it as long as it is used, so a copy is kept
                // and the stream is closed.
                Image loaded = Image.FromStream(stream);
                Image image = new Bitmap(loaded);
                // The image read from the stream is released once the copy exists.
                loaded.Dispose();

                // The file is released so later copies or deletes in the folder are not blocked.
                stream.Close();

                // The picture box takes the full image size, so the panel scrolls over the photo
                // at 100%.
                pictureBoxWallCorners.Size = image.Size;
                // The copy is shown in the corner picture box.
                pictureBoxWallCorners.Image = image;

                // The scroll range is set from the image size; RefreshWallCornersImageBox clamps
                // its scroll targets to this range.
                panelPictureBox.HorizontalScroll.Maximum = image.Size.Width;
                panelPictureBox.VerticalScroll.Maximum = image.Size.Height;
            }

            // Counting the corners here is the only place on entry that can mark them detected,
            // and only after automatic capture.
            if (AllPhotosAreCaptured)
            {
                // Fewer than four corners means more clicks are needed.
                if (numValidWallCorners < 4)
                    textBoxSystemMessage.Text = String.Format("Please Click {0} additional corners!!!", 4 - numValidWallCorners);
                else
                {
                    // Four corners are on hand, so AllCornersAreDetected is set.
                    textBoxSystemMessage.Text = String.Format("Check the four selected corners and proceed if ok.");
                    // Corners counted as complete on entry are not cleared below.
                    AllCornersAreDetected = true;
                }
            }

            // Without detected corners any old ones are thrown away. Detection is then offered
            // through the timer, or the user is sent back to tab 0. File.Exists returns false for
            // a null path, so a missing yellow-wall picture leads back to tab 0.
            if (!this.AllCornersAreDetected)
            {
                // clear wall corners
                Array.Clear(wallCorners, 0, 4);
                // With the count at zero, no old marker is drawn or listed.
                numValidWallCorners = 0;
                // The list box empties along with the corners.
                listBoxWallCorners.Items.Clear();

                // check if yellow wall picture is loaded
                if (File.Exists(yellowWallPicture))
                {
                    // start auto detection asking the user
                    timerWallCornersAutodetect.Start();
                }
                else
                {
                    // The user is told what is missing before being sent back.
                    MessageBox.Show("Please take all calibration images first!", "Incomplete Calibration Data");
                    // The deferred switch goes back to the photo tab.
                    this.newTabPageIndex = 0;
                    timerTabPageIndexSelect.Start();
                }
            }
            else if (tabControlWizzard.SelectedIndex == 1)
            {
                // Detected corners are drawn again only if the corner tab is the selected one.
                timerRefreshWallCorners.Start();
            }
        }

        private void tabPageWallCorners_Leave(object sender, EventArgs e)
        {
            // Only a full set of four marks the corners detected and sends the alignment block.
            // UpdateAlignmentBlock needs pictureBoxWallCorners.Image to be set.
            if (numValidWallCorners == 4)
            {
                // Marking the corners detected here lets later visits skip clearing them.
                this.AllCornersAreDetected = true;
                // The corners go into the alignment block before the user reaches the computation
                // tab.
                UpdateAlignmentBlock(this.aconf);
            }
        }

        // Sorts the four corners into top left, top right, bottom right and bottom left by the
        // image quadrant they lie in, as the detection does, and stores them in the alignment
        // block that goes to the Vision Engine with the calibration data.
        private void UpdateAlignmentBlock(VRWall a)
        {
            // Four x,y pairs in the slot order top left, top right, bottom right, bottom left.
            double[] outerScreenBorders = new double[8];
            // The quadrant split uses the image centre, not the centre of the corners.
            double midX = pictureBoxWallCorners.Image.Width * 0.5;
            double midY = pictureBoxWallCorners.Image.Height * 0.5;

            // For an image 4000 by 3000 with the centre at (2000,1500), a corner at (3900,200) is
            // top right, slot 1, and fills entries 2 and 3. If two corners fall in one quadrant,
            // the later one overwrites that slot and the slot of the empty quadrant stays zero.
            for (int i = 0; i < 4; i++)
            {
                int slot;
                if (wallCorners[i].Y < midY)
                    slot = wallCorners[i].X < midX ? 0 : 1;
                else
                    slot = wallCorners[i].X < midX ? 3 : 2;
                outerScreenBorders[slot * 2] = wallCorners[i].X;
                outerScreenBorders[slot * 2 + 1] = wallCorners[i].Y;
            }
            // The eight values are handed to the configuration's alignment block.
            a.updateAlignmentBlock(outerScreenBorders);
        }

        private void buttonStartFindWallCorners_Click(object sender, EventArgs e)
        {
            /// preprocesing
            if (pictureBoxWallCorners.Image != null)
            {
                // The bar moves in three steps of 33 as the stages go by. DoEvents lets the text
                // and bar repaint, since all the work runs on the UI thread.
                this.progressBarWallCornerDetectionStatus.Value = 0;
                this.progressBarWallCornerDetectionStatus.Increment(33);
                this.textBoxdetectionstatus.Text = "Preprocesing...";
                Application.DoEvents();

                // Detection works on a grayscale copy of the picture shown; the colour copy is
                // disposed as soon as it has been converted.
                Bitmap bitmap = new Bitmap(pictureBoxWallCorners.Image);
                // The grayscale copy is what the region growing reads.
                Bitmap grayscaleImage = Module1.ConvertColorBitmapToGrayscaleBitmap(bitmap);
                // The colour copy is no longer needed after the conversion.
                if (bitmap != null) bitmap.Dispose();

                /// find wall corners with snake algorithm

                this.progressBarWallCornerDetectionStatus.Increment(33);
                // The status text names the stage.
                this.textBoxdetectionstatus.Text = "Finding Screen Contour...";
                // Lets the bar and status text repaint before the long step.
                Application.DoEvents();

                // Region growing starts from the image centre with tolerance 120, on the idea that
                // the lit screen covers the centre of the photo.
                SnakeInitializationByRegionGrowing sibrg = new SnakeInitializationByRegionGrowing();
                // The grayscale copy is given to the region growing.
                sibrg.AssignBitmap(grayscaleImage, 1);
                // Tolerance used while the region grows.
                sibrg.Tolerance = 120;
                // Percentage value passed to the region growing before it starts.
                sibrg.AutoDeletePercentalLength = 100;
                // Thinning of the result is switched off.
                sibrg.AutoThinOut = false;
                // Morphological operations are switched on.
                sibrg.PerformMorphologicalOperations = true;

                // Growing starts at the centre pixel, e.g. (2000,1500) for a 4000 by 3000 photo.
                sibrg.StartRegionGrowing(grayscaleImage.Width / 2, grayscaleImage.Height / 2);

                // A timeout of -1 means this waits with no limit, blocking the UI thread until the
                // region growing goes idle.
                sibrg.IdleEvent.WaitOne(-1, false);

                // An empty outer contour goes to the failure branch, which clears all corners.
                if ((sibrg.c_outer.numpoints != 0))
                {
                    // Third stage of the progress bar.
                    this.progressBarWallCornerDetectionStatus.Increment(33);
                    // The status text names the stage.
                    this.textBoxdetectionstatus.Text = "Finding Corners of Screen...";
                    // Lets the bar and status text repaint.
                    Application.DoEvents();

                    // Earlier corners are dropped before new ones are chosen.
                    numValidWallCorners = 0;
                    // The candidate array is never filled or read.
                    Point[] cornerCandidates = new Point[100];

                    /// find midpoint line
                    double distancex, distancey, distancemax;
                    // Best distances so far for the bottom-left and bottom-right quadrants.
                    double mindist_bottomleft = 0;
                    double mindist_bottomright = 0;

                    // The quadrant order here is top left, top right, bottom left, bottom right,
                    // which differs from the slot order in UpdateAlignmentBlock. That method sorts
                    // again by quadrant.
                    int[] index = new int[4];

                    // midpointX and midpointY are divided by the point count to give the contour
                    // mean. The fields are overwritten, so this division must happen once per
                    // detection run.
                    sibrg.c_outer.midpointY = sibrg.c_outer.midpointY / sibrg.c_outer.numpoints;
                    sibrg.c_outer.midpointX = sibrg.c_outer.midpointX / sibrg.c_outer.numpoints;

                    // distancey and distancex hold the best distances for the top-left and
                    // top-right quadrants.
                    distancey = 0;
                    distancex = 0;

                    // Quadrants are split at the image centre, while distances are measured from
                    // the contour mean.
                    double midX = pictureBoxWallCorners.Image.Width * 0.5;
                    double midY = pictureBoxWallCorners.Image.Height * 0.5;

                    // find corner candidates
                    for (int i = 0; i < sibrg.c_outer.numpoints; ++i)
                    {
                        // For example, with the mean at (2000,1500) and a point at (300,200), the
                        // distance is sqrt(1700² + 1300²), about 2140. The point farthest out in
                        // each quadrant wins.
                        distancemax = Math.Sqrt(Math.Pow(sibrg.c_outer.points[i].Y - sibrg.c_outer.midpointY, 2) + Math.Pow(sibrg.c_outer.points[i].X - sibrg.c_outer.midpointX, 2));

                        // find corner for top left boundary line
                        if (sibrg.c_outer.points[i].X < midX && sibrg.c_outer.points[i].Y < midY)
                        {
                            // A farther point in this quadrant replaces the stored one.
                            if (distancemax > distancey)
                            {
                                // Top-left winner so far.
                                index[0] = i;
                                // Best top-left distance so far.
                                distancey = distancemax;
                            }
                        }

                        // find corner for top right boundary line
                        else if (sibrg.c_outer.points[i].X > midX && sibrg.c_outer.points[i].Y < midY)
                        {
                            // A farther point in this quadrant replaces the stored one.
                            if (distancemax > distancex)
                            {
                                // Top-right winner so far.
                                index[1] = i;
                                // Best top-right distance so far.
                                distancex = distancemax;
                            }
                        }

                        // find corner for bottom left boundary line
                        else if (sibrg.c_outer.points[i].X < midX && sibrg.c_outer.points[i].Y > midY)
                        {
                            // A farther point in this quadrant replaces the stored one.
                            if (distancemax > mindist_bottomleft)
                            {
                                // Bottom-left winner so far.
                                index[2] = i;
                                // Best bottom-left distance so far.
                                mindist_bottomleft = distancemax;
                            }
                        }

                        // find corner for bottom right boundary line
                        else if (sibrg.c_outer.points[i].X > midX && sibrg.c_outer.points[i].Y > midY)
                        {
                            // A farther point in this quadrant replaces the stored one.
                            if (distancemax > mindist_bottomright)
                            {
                                // Bottom-right winner so far.
                                index[3] = i;
                                // Best bottom-right distance so far.
                                mindist_bottomright = distancemax;
                            }
                        }
                    }

                    // The count is set to four no matter what the loop found. A quadrant with no
                    // contour point keeps index 0, the contour's first point. Points lying exactly
                    // on midX or midY belong to no quadrant.
                    this.numValidWallCorners = 4;
                    // The array keeps exactly four slots.
                    Array.Resize(ref wallCorners, 4);

                    // Each chosen contour point is copied into wallCorners in the quadrant order
                    // above.
                    for (int i = 0; i < this.numValidWallCorners; i++)
                        wallCorners[i] = sibrg.c_outer.points[index[i]];

                    // Last stage of the progress bar.
                    this.progressBarWallCornerDetectionStatus.Increment(33);

                    if (numValidWallCorners < 4)
                    {
                        // Asks for as many clicks as corners are missing.
                        textBoxSystemMessage.Text = String.Format("Please Click {0} additional corners!!!", 4 - numValidWallCorners);
                        // The detection status reports the shortfall.
                        textBoxdetectionstatus.Text = "Not All Screen Corners found...";
                    }
                    else
                    {
                        // Four corners are on hand, so the user is asked to check them.
                        textBoxSystemMessage.Text = String.Format("Check the four selected corners and proceed if ok.");
                        // The detection status reports success.
                        textBoxdetectionstatus.Text = "All Screen Corners found...";
                        // Next opens once four corners exist.
                        this.buttonNextFinish.Enabled = true;

                        // The move, zoom, delete and clear controls open up together.
                        this.buttonWallCorner_Down.Enabled = true;
                        this.buttonWallCorner_Up.Enabled = true;
                        this.buttonWallCorner_Left.Enabled = true;
                        this.buttonWallCorner_Right.Enabled = true;
                        this.buttonShowFullImageCorner.Enabled = true;
                        this.buttonRemoveCorner.Enabled = true;
                        this.buttonClearCorner.Enabled = true;
                    }

                    /// plot wall corners
                    this.redrawWallCorners();
                    // The list box and aspect ratio are rebuilt from the new corners.
                    this.refreshListboxWallCornersAndAspectBox();
                    // Next is enabled after detection.
                    this.buttonNextFinish.Enabled = true;

                    // Scrolls to the selected corner and draws the markers again.
                    RefreshWallCornersImageBox();
                }
                else
                {
                    // Nothing usable was found, so the status says so.
                    textBoxdetectionstatus.Text = "Algorithm was not able to detect four wall corners ...";

                    // A message box also tells the user to check the photos.
                    MessageBox.Show("Algorithm was not able to detect four wall corners!\n\nPlease check the calibration images.",
                        "Error");

                    // The corners are cleared, and the list refresh that follows does nothing at
                    // zero corners.
                    this.numValidWallCorners = 0;
                    // All four slots go back to (0,0).
                    Array.Clear(wallCorners, 0, 4);
                    // With zero corners this call leaves the list box as it is.
                    this.refreshListboxWallCornersAndAspectBox();

                    // The progress bar is reset.
                    this.progressBarWallCornerDetectionStatus.Value = 0;
                }

                // The region-growing object is released after either branch.
                if (sibrg != null) sibrg.Dispose();
            }
        }

        // this function calculates all positions of the wall corners and draws
        // red markers into the wall corner image box to show the user the findings of 
        // the corner detection algorithm
        public void redrawWallCorners()
        {
            // Refresh repaints the box and wipes the old markers. The flag set around it tells
            // pictureBoxWallCorners_Paint not to start another redraw.
            if (pictureBoxWallCorners != null)
            {
                // Set for the duration of the forced repaint.
                redrawingWallCorners = true;
                // Repaints the box now, which clears the old markers.
                pictureBoxWallCorners.Refresh();
                // Cleared once the repaint is done.
                redrawingWallCorners = false;
                // Drawing goes straight onto the control, so the markers last only until the next
                // repaint. That is why scrolling, zooming and selection changes call this again.
                Graphics g = pictureBoxWallCorners.CreateGraphics();

                // Set color and linewith of corner markers
                int epsilon;
                float linewith;

                // The full view uses smaller crosses. At scale 0.25 with epsilon 5, a corner at
                // (1000,800) is drawn from (245,195) to (255,205).
                if (this.showFullCornerImage == true)
                {
                    // Half-width of the cross in the full view.
                    epsilon = 5;
                    // Thinner lines in the full view.
                    linewith = (float)1.0;
                }
                else
                {
                    // Half-width of the cross at 100% zoom.
                    epsilon = 20;
                    // Thicker lines at 100% zoom.
                    linewith = (float)3.0;
                }

                // Set marker to red
                for (int i = 0; i < numValidWallCorners; i++)
                {
                    // Each marker is a diagonal cross around the corner, scaled into the box's
                    // coordinates. The corner selected in the list is blue and the rest are red.
                    if (i != this.listBoxWallCorners.SelectedIndex)
                    {
                        // A red pen for the markers that are not selected.
                        Pen pen = new Pen(Color.Red, linewith);
                        // First diagonal: top left to bottom right.
                        g.DrawLine(pen,
                            (float)((float)wallCorners[i].X * (float)this.scalex - epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley - epsilon),
                            (float)((float)wallCorners[i].X * (float)this.scalex + epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley + epsilon));

                        // Second diagonal: top right to bottom left.
                        g.DrawLine(pen,
                            (float)((float)wallCorners[i].X * (float)this.scalex + epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley - epsilon),
                            (float)((float)wallCorners[i].X * (float)this.scalex - epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley + epsilon));
                        // Each pen is released right after its cross.
                        pen.Dispose();
                    }
                    else // Set Selected Index Marker to Blue
                    {
                        // A blue pen for the selected marker.
                        Pen pen = new Pen(Color.Blue, linewith);
                        // blue line 1
                        g.DrawLine(pen,
                            (float)((float)wallCorners[i].X * (float)this.scalex - epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley - epsilon),
                            (float)((float)wallCorners[i].X * (float)this.scalex + epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley + epsilon));

                        // blue line 2
                        g.DrawLine(pen,
                            (float)((float)wallCorners[i].X * (float)this.scalex + epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley - epsilon),
                            (float)((float)wallCorners[i].X * (float)this.scalex - epsilon),
                            (float)((float)wallCorners[i].Y * (float)this.scaley + epsilon));
                        // The pen is released right after the cross.
                        pen.Dispose();
                    }
                }
                // The control's Graphics object is released.
                g.Dispose();
            }
        }

        private void listBoxWallCorners_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Scrolls to the newly selected corner and draws it in blue.
            RefreshWallCornersImageBox();
        }

        public void refreshListboxWallCornersAndAspectBox()
        {
            // Holds the selection so it survives the list rebuild.
            int saveIndex;

            // With zero corners nothing is rebuilt, so the list, aspect box and buttons keep their
            // state.
            if (numValidWallCorners > 0)
            {
                // The selection is saved before the list is rebuilt.
                saveIndex = listBoxWallCorners.SelectedIndex;

                // No selection falls back to the first row.
                if (saveIndex < 0)
                    saveIndex = 0;

                // repopulate list box
                this.listBoxWallCorners.Items.Clear();

                // One "(x,y)" row per valid corner, in image pixels.
                for (int i = 0; i < numValidWallCorners; i++)
                    this.listBoxWallCorners.Items.Add(String.Format("({0},{1})", wallCorners[i].X.ToString(), wallCorners[i].Y.ToString()));

                // The saved selection is kept when it still exists; otherwise the last row is
                // selected.
                if (listBoxWallCorners.Items.Count > saveIndex)
                    listBoxWallCorners.SelectedIndex = saveIndex;
                else
                    listBoxWallCorners.SelectedIndex = (listBoxWallCorners.Items.Count - 1);

                // redraw wall corners
                redrawWallCorners();

                // The ratio is taken from the bounding box of three or more corners. Corners
                // spanning x 100 to 1900 and y 200 to 1100 give 1800 / 900 = 2, shown as "2: 1";
                // 1.777 would be shown as "1.78".
                if (numValidWallCorners > 2)
                {

                    // calculate Aspect Ratio
                    int leftmost = wallCorners[0].X;
                    // Running maximum of x.
                    int rightmost = wallCorners[0].X;
                    // Running minimum of y.
                    int topmost = wallCorners[0].Y;
                    // Running maximum of y.
                    int lowermost = wallCorners[0].Y;

                    // Each remaining corner widens the box where it lies outside it.
                    for (int i = 1; i < numValidWallCorners; ++i)
                    {
                        if (wallCorners[i].X < leftmost) leftmost = wallCorners[i].X;
                        if (wallCorners[i].X > rightmost) rightmost = wallCorners[i].X;
                        if (wallCorners[i].Y < topmost) topmost = wallCorners[i].Y;
                        if (wallCorners[i].Y > lowermost) lowermost = wallCorners[i].Y;
                    }

                    // Width of the box divided by its height.
                    double aspectratio = (double)(rightmost - leftmost) / (double)(lowermost - topmost);

                    this.textBoxaswpectratio.Text = String.Concat(aspectratio.ToString("#.##"), ": 1");
                }
                else
                {
                    // With fewer than three corners the aspect box is left empty.
                    this.textBoxaswpectratio.Text = "";
                }

                // Next follows the corner count: on at exactly four, off otherwise.
                if (numValidWallCorners == 4)
                    buttonNextFinish.Enabled = true;
                else
                {
                    // Fewer than four corners keeps Next off.
                    this.buttonNextFinish.Enabled = false;

                    // The edit buttons go off only when no row is selected.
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

        private void pictureBoxWallCorners_Click(object sender, EventArgs e)
        {
            if (pictureBoxWallCorners.Image != null)
            {
                // Any click on a loaded image opens the editing controls.
                this.buttonWallCorner_Down.Enabled = true;
                this.buttonWallCorner_Up.Enabled = true;
                this.buttonWallCorner_Left.Enabled = true;
                this.buttonWallCorner_Right.Enabled = true;
                this.buttonShowFullImageCorner.Enabled = true;
                this.buttonRemoveCorner.Enabled = true;
                this.buttonClearCorner.Enabled = true;

                // Click position in image pixels.
                int ypos;          // y-position of mouse click
                int xpos;          // x-position of mouse click

                // For mouse clicks the PictureBox Click event passes MouseEventArgs, which carries
                // the position.
                MouseEventArgs mea = (MouseEventArgs)e;

                // In the full view the click is scaled back to image pixels with integer math,
                // e.g. x 100 in a 501-wide box over a 2004-wide image gives 100 * 2004 / 501 =
                // 400. At 100% the click position already is the image position.
                if (showFullCornerImage)
                {
                    //get coordinates of mouse click
                    xpos = mea.Location.X * pictureBoxWallCorners.Image.Size.Width / pictureBoxWallCorners.Size.Width;
                    // The same scaling for y.
                    ypos = mea.Location.Y * pictureBoxWallCorners.Image.Size.Height / pictureBoxWallCorners.Size.Height;
                }
                else
                {
                    //get coordinates of mouse click
                    xpos = mea.Location.X;
                    // At 100% the click y is used as it is.
                    ypos = mea.Location.Y;
                }

                // Below four rows a click adds a corner; with four rows it moves the nearest
                // corner there.
                if (listBoxWallCorners.Items.Count < 4)
                {
                    // add new corner
                    wallCorners[numValidWallCorners].X = xpos;
                    // The new corner goes into the next free slot.
                    wallCorners[numValidWallCorners].Y = ypos;

                    // The count grows after the slot is filled, so the list refresh below includes
                    // the new corner.
                    numValidWallCorners++;

                    // update GUI
                    refreshListboxWallCornersAndAspectBox();
                    redrawWallCorners();
                    // The new corner becomes the selected one.
                    listBoxWallCorners.SelectedIndex = (numValidWallCorners - 1);
                }
                else
                {
                    // replace wall corner nearest to click

                    int savedDistance =
                        pictureBoxWallCorners.Image.Size.Width *
                        pictureBoxWallCorners.Image.Size.Width +
                        pictureBoxWallCorners.Image.Size.Height *
                        pictureBoxWallCorners.Image.Size.Height;

                    // Defaults to corner 0 when no corner is nearer than the start value.
                    int indexToUse = 0;

                    // get index of closest corner to the mouseclick
                    for (int i = 0; i < numValidWallCorners; ++i)
                    {
                        // calculate current distance to x - and y- position of mouse click
                        Point distance = new Point();

                        // Offset from the click to this corner.
                        distance.X = wallCorners[i].X - xpos;
                        distance.Y = wallCorners[i].Y - ypos;

                        // pythagoras
                        int dx = distance.X * distance.X;
                        // Squared distances are compared, so no square root is needed. The start
                        // value is the squared diagonal of the image, so any corner inside the
                        // image beats it.
                        int currentDistance = dx + (distance.Y * distance.Y);

                        // if current distance is smaller, update corner to use
                        if (currentDistance < savedDistance)
                        {
                            // Nearest distance so far.
                            savedDistance = currentDistance;
                            // Nearest corner so far.
                            indexToUse = i;
                        }
                    }

                    // update position of corner with closest distance
                    wallCorners[indexToUse].X = xpos;
                    // The nearest corner jumps to the click.
                    wallCorners[indexToUse].Y = ypos;

                    // The list, aspect box and Next button are updated for the moved corner.
                    refreshListboxWallCornersAndAspectBox();
                    // The moved corner becomes the selected one.
                    listBoxWallCorners.SelectedIndex = indexToUse;
                    // Markers are drawn again with the moved corner in blue.
                    redrawWallCorners();
                }
                // update system message
                if (numValidWallCorners < 4)
                {
                    // Asks for as many clicks as corners are missing.
                    textBoxSystemMessage.Text = String.Format("Please Click {0} additional corners!!!", 4 - numValidWallCorners);
                }
                else
                {
                    // Four corners are set, so the user is asked to check them.
                    textBoxSystemMessage.Text = String.Format("Please check the wall corners and proceed if they are OK.");
                }
            }
        }

        private void buttonRemoveCorner_Click(object sender, EventArgs e)
        {
            // remove selected Corner
            int selectedCorner = listBoxWallCorners.SelectedIndex;

            // Nothing happens without a selection.
            if (selectedCorner != -1)
            {
                // Shifting starts at the removed slot.
                int i = selectedCorner;

                // Later corners move down one slot. Removing index 1 from A, B, C, D leaves A, C,
                // D with a stale D in slot 3, which the lower count hides.
                while (i < listBoxWallCorners.Items.Count - 1)
                {
                    wallCorners[i] = wallCorners[i + 1];
                    ++i;
                }
                // The count drops by one after the shift.
                numValidWallCorners = numValidWallCorners - 1;
                // The list and aspect box are rebuilt from the shortened set.
                refreshListboxWallCornersAndAspectBox();
                // With fewer than four corners Next goes off.
                this.buttonNextFinish.Enabled = false;
                // The status suggests detection or clicking again.
                this.textBoxdetectionstatus.Text = "Start automatic detection or click the wall corners in the image.";
                // The progress bar is reset.
                this.progressBarWallCornerDetectionStatus.Value = 0;
            }
        }

        private void buttonClearCorner_Click(object sender, EventArgs e)
        {
            // remove all wall corners from marking array
            Array.Clear(wallCorners, 0, 4);
            // With the count at zero, no marker is drawn or listed.
            numValidWallCorners = 0;

            // clear list box
            listBoxWallCorners.Items.Clear();

            //Load picture
            if (yellowWallPicture.Length > 0)
            {
                // The picture is loaded from the file again, which puts back a clean image with no
                // markers drawn on it. The picture box returns to full image size.
                System.IO.Stream stream = System.IO.File.Open(yellowWallPicture, System.IO.FileMode.Open);
                Image loaded = Image.FromStream(stream);
                // In-memory copy so the file can be released.
                Image image = new Bitmap(loaded);
                // The image read from the stream is released once the copy exists.
                loaded.Dispose();

                // The file is released.
                stream.Close();

                // The picture box takes the full image size again.
                pictureBoxWallCorners.Size = image.Size;
                pictureBoxWallCorners.Image = image;
            }

            // The aspect box shows "--" until corners exist again.
            this.textBoxaswpectratio.Text = "--";
            // Next stays off until four corners are set.
            this.buttonNextFinish.Enabled = false;
            this.textBoxdetectionstatus.Text = "Click manually or start detection";
            this.progressBarWallCornerDetectionStatus.Value = 0;

            // The editing controls close until a new click or detection run.
            this.buttonWallCorner_Down.Enabled = false;
            this.buttonWallCorner_Up.Enabled = false;
            this.buttonWallCorner_Left.Enabled = false;
            this.buttonWallCorner_Right.Enabled = false;
            this.buttonRemoveCorner.Enabled = false;
            this.buttonClearCorner.Enabled = false;
        }

        // move the selected marker to the left
        private void buttonWallCorner_Left_Click(object sender, EventArgs e)
        {
            int selectedIndex = listBoxWallCorners.SelectedIndex;

            if (selectedIndex != -1)
            {
                // Moves the selected corner one image pixel per Click event, then redraws. The
                // other three move buttons follow the same pattern in their own direction.
                --wallCorners[selectedIndex].X;

                // The list row and aspect ratio follow the moved corner.
                refreshListboxWallCornersAndAspectBox();
                // Markers are drawn again with the moved corner.
                redrawWallCorners();
            }
        }

        // move the selected marker to the right
        private void buttonWallCorner_Right_Click(object sender, EventArgs e)
        {
            int selectedIndex = listBoxWallCorners.SelectedIndex;

            if (selectedIndex != -1)
            {
                // One pixel to the right.
                ++wallCorners[selectedIndex].X;

                refreshListboxWallCornersAndAspectBox();
                redrawWallCorners();
            }
        }

        // move the selected marker up
        private void buttonWallCorner_Up_Click(object sender, EventArgs e)
        {
            int selectedIndex = listBoxWallCorners.SelectedIndex;

            if (selectedIndex != -1)
            {
                // One pixel up, since y grows downward.
                --wallCorners[selectedIndex].Y;
                refreshListboxWallCornersAndAspectBox();
                redrawWallCorners();
            }
        }

        // move the selected marker down
        private void buttonWallCorner_Down_Click(object sender, EventArgs e)
        {
            int selectedIndex = listBoxWallCorners.SelectedIndex;

            if (selectedIndex != -1)
            {
                // One pixel down, since y grows downward.
                ++wallCorners[selectedIndex].Y;
                refreshListboxWallCornersAndAspectBox();
                redrawWallCorners();
            }
        }

        private void pictureBoxWallCorners_Paint(object sender, PaintEventArgs e)
        {
            // Only redraws markers when there is at least one corner to show, and not for the
            // repaint that redrawWallCorners forces itself, which would force it again without end.
            if (numValidWallCorners > 0 && !redrawingWallCorners)
                RefreshWallCornersImageBox();
        }

        private void timerTabPageIndexSelect_Tick(object sender, EventArgs e)
        {
            // The switch happens on a tick after the handler that started the timer has returned.
            // The Enter and Leave handlers of the pages therefore run outside that handler.
            timerTabPageIndexSelect.Stop();
            // The stored target index is selected.
            tabControlWizzard.SelectedIndex = this.newTabPageIndex;
        }

        private void buttonShowFullImageCorner_Click(object sender, EventArgs e)
        {
            // Toggles between the scrolled 100% view and a view stretched to the panel. Editing
            // buttons and detection are off in the stretched view, and markers are scaled there by
            // scalex and scaley.
            if (showFullCornerImage)
            {
                // Pic to small
                this.pictureBoxWallCorners.SizeMode = PictureBoxSizeMode.Normal;
                // The picture box takes the full image size again.
                this.pictureBoxWallCorners.Size = this.pictureBoxWallCorners.Image.Size;
                // Scale goes back to 1 so markers sit at image pixels.
                this.scalex = 1;
                this.scaley = 1;
                // Editing, detection and moving are possible again.
                this.buttonClearCorner.Enabled = true;
                this.buttonStartFindWallCorners.Enabled = true;
                this.buttonRemoveCorner.Enabled = true;
                this.buttonWallCorner_Down.Enabled = true;
                this.buttonWallCorner_Left.Enabled = true;
                this.buttonWallCorner_Right.Enabled = true;
                this.buttonWallCorner_Up.Enabled = true;

                // The 100% view is active again.
                this.showFullCornerImage = false;

                // The button now offers the full view.
                buttonShowFullImageCorner.Text = "Show Full Image";
            }
            else
            {
                // Pic to big
                this.pictureBoxWallCorners.SizeMode = PictureBoxSizeMode.StretchImage;

                // The stretched box fills the panel, so nothing needs scrolling. The scale factors
                // map image pixels onto it, e.g. 501 / 2004 = 0.25.
                this.pictureBoxWallCorners.Size = this.panelPictureBox.Size;
                // Horizontal scale from image to panel.
                this.scalex = (double)this.panelPictureBox.Size.Width / this.pictureBoxWallCorners.Image.Size.Width;
                // Vertical scale from image to panel.
                this.scaley = (double)this.panelPictureBox.Size.Height / this.pictureBoxWallCorners.Image.Size.Height;

                // Markers are drawn again at the new scale.
                redrawWallCorners();

                // Editing, detection and moving are off while the image is stretched.
                this.buttonClearCorner.Enabled = false;
                this.buttonStartFindWallCorners.Enabled = false;
                this.buttonRemoveCorner.Enabled = false;
                this.buttonWallCorner_Down.Enabled = false;
                this.buttonWallCorner_Left.Enabled = false;
                this.buttonWallCorner_Right.Enabled = false;
                this.buttonWallCorner_Up.Enabled = false;

                // The stretched view is active.
                this.showFullCornerImage = true;

                // The button now offers a return to zoomed view.
                buttonShowFullImageCorner.Text = "Zoom";
            }
            // The markers and the scroll position are refreshed for the current view.
            this.RefreshWallCornersImageBox();

        }

        private void RefreshWallCornersImageBox()
        {

            // Nothing happens without a selected corner.
            if (listBoxWallCorners.SelectedIndex != -1)
            {
                // The selected corner's image position.
                Point pt = wallCorners[listBoxWallCorners.SelectedIndex];

                // Scrolling applies only in the 100% view.
                if (!showFullCornerImage)
                {
                    // Scrolls so the selected corner sits 300 pixels right of and 100 pixels below
                    // the panel's top-left. A corner at (1200,900) gives scroll (900,800), clamped
                    // to the scroll range set in tabPageWallCorners_Enter.
                    int horiz = pt.X - 300;
                    // Vertical target, 100 pixels above the corner.
                    int verti = pt.Y - 100;

                    // Targets below the scroll minimum are raised to it.
                    if (horiz < panelPictureBox.HorizontalScroll.Minimum) horiz = panelPictureBox.HorizontalScroll.Minimum;
                    if (verti < panelPictureBox.VerticalScroll.Minimum) verti = panelPictureBox.VerticalScroll.Minimum;

                    // Targets above the scroll maximum are lowered to it.
                    if (horiz > panelPictureBox.HorizontalScroll.Maximum) horiz = panelPictureBox.HorizontalScroll.Maximum;
                    if (verti > panelPictureBox.VerticalScroll.Maximum) verti = panelPictureBox.VerticalScroll.Maximum;

                    // The clamped targets are applied to the panel.
                    panelPictureBox.HorizontalScroll.Value = horiz;
                    panelPictureBox.VerticalScroll.Value = verti;
                }
                // Markers are drawn again after the scroll.
                redrawWallCorners();
            }
        }
        #endregion
        ////////////////////////////////
        /////////// TAB2 END //////////
        ///////////////////////////////

        ///////////////////////////////
        ////////// TAB 3 START /////////
        #region Tab 3 (Calibration Computation)

        private void timerAutostartCalibrationComputation_Tick(object sender, EventArgs e)
        {
            // Stopped right away so the question comes only once per start.
            timerAutostartCalibrationComputation.Stop();

            // && binds tighter than ||, so only assistant mode asks; otherwise computation starts
            // at once.
            if (this.assistantIsEnnabled && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Should the system try to compute the new calibration automatically?",
                                        "Start automatic computation?", MessageBoxButtons.YesNo) || !assistantIsEnnabled)
            {
                // The user is told to wait before the blocking call.
                textBoxSystemMessage.Text = "Starting computation of calibration parameters. Please wait";
                // Runs the same path as the Start Computation button.
                buttonstartcomputation_Click(this, e);
            }
            else
            {
                // The user is told computation can be started by hand.
                textBoxSystemMessage.Text = "Ready to start computation of calibration parameters...";
            }

        }

        // Sends the settings and the photos to the Vision Engine, waits while it computes and
        // shows the result; after a success the new calibration can be saved.
        private void buttonstartcomputation_Click(object sender, EventArgs e)
        {
            // Both buttons stay off until the run ends, so a second run cannot start while one is
            // in progress.
            this.buttonstartcomputation.Enabled = false;
            // Saving stays off until a run succeeds.
            this.buttonSaveNewCalibration.Enabled = false;
            // The red failure bar from an earlier run is hidden.
            this.buttonProgressbarRed.Visible = false;
            // The progress bar starts from zero.
            this.progressBarcalibrationcomputation.Value = 0;
            this.textBoxstateofcomp.Text = "Sending the calibration data...";

            // Each worker runs in turn while this handler waits on the UI thread, polling IsBusy
            // with Module1.mySleep(50). Receiving starts only after sending has finished.
            this.backgroundWorkersSendCalibData.RunWorkerAsync();
            // The handler waits here until sending is done.
            while (this.backgroundWorkersSendCalibData.IsBusy)
                Module1.mySleep(50);

            // The status switches to the computing stage.
            this.textBoxstateofcomp.Text = "Computing the calibration...";
            // Starts the worker that polls the computation status.
            this.backgroundWorkerReceiveCalibrationData.RunWorkerAsync();
            // Each 50 ms pass adds 1 up to 90, so the bar stops at 90 after about 90 passes until
            // the worker ends.
            while (this.backgroundWorkerReceiveCalibrationData.IsBusy)
            {
                // Waits 50 ms per pass.
                Module1.mySleep(50);
                if (this.progressBarcalibrationcomputation.Value < 90)
                    this.progressBarcalibrationcomputation.Increment(1);
            }
            // Jumps to 100 whether the run succeeded or failed.
            this.progressBarcalibrationcomputation.Value = 100;
            // A new run can be started again.
            this.buttonstartcomputation.Enabled = true;

            // The receive worker set this flag before IsBusy went false.
            if (this.ComputationOfCalibrationWasSuccessfull)
            {
                this.textBoxstateofcomp.Text = "The computation of the calibration was successful.";
                // Saving and Next open only after a success.
                this.buttonSaveNewCalibration.Enabled = true;
                this.buttonNextFinish.Enabled = true;
                // timerAutosave_Tick offers to save and apply the result.
                timerAutosave.Start();
            }
            else
            {
                // A failure shows the red bar over the progress bar.
                this.buttonProgressbarRed.Visible = true;
                // The status reports the failure.
                this.textBoxstateofcomp.Text = "The computation of the calibration failed.";
                // The system message tells the user what to check.
                textBoxSystemMessage.Text = "The computation failed. Please check the photos and the wall corners.";
            }
        }

        private void backgroundWorkersSendCalibData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sends the chunk file, the configuration file and the session photo folder in one
            // call.
            aconf.netCommands.sendCalibrationData(aconf.chunkFile, aconf.configFileName, photodir);
        }

        // Waits while the Vision Engine computes: status 1 running, 0 finished, anything else failed.
        private void backgroundWorkerReceiveCalibrationData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Last status value read from the Vision Engine.
            int status;
            // Polls every 500 ms for as long as the status is 1. For example, 1, 1, 0 means
            // success after about one second, and -1 would be a failure.
            while ((status = aconf.netCommands.getCalibrationStatus()) == 1)
                System.Threading.Thread.Sleep(500);
            // Written on the worker thread; buttonstartcomputation_Click reads it only after
            // IsBusy is false.
            this.ComputationOfCalibrationWasSuccessfull = (status == 0);
        }

        // Stores the computed calibration on the Vision Engine under the name typed in.
        private void backgroundWorkerSavecalibrationData_DoWork(object sender, DoWorkEventArgs e)
        {
            // The control is read through Invoke on the UI thread. This works because
            // buttonSaveNewCalibration_Click keeps calling DoEvents while it waits.
            string name = (string)this.Invoke(new Func<string>(() => this.textBoxnamecalib.Text));
            // Any nonzero return from saveCalibration counts as an error.
            this.calibError = aconf.netCommands.saveCalibration(name) != 0;
        }

        private void timerAutosave_Tick(object sender, EventArgs e)
        {
            // Stopped right away so the question comes only once per start.
            timerAutosave.Stop();

            // && binds tighter than ||, so only assistant mode asks. Agreeing, or having no
            // assistant, turns on auto-finish, so the form closes after a successful save.
            if (this.assistantIsEnnabled && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Should the system apply the new calibration automatically?",
                                        "Automatic Make Current", MessageBoxButtons.YesNo) || !assistantIsEnnabled)
            {
                // Auto-finish makes the save close the form once it succeeds.
                this.autoFinishIsEnabled = true;
                // Runs the same path as the Save button.
                buttonSaveNewCalibration_Click(this, e);
            }
        }

        private void buttonSaveNewCalibration_Click(object sender, EventArgs e)
        {
            // Cancel stays off until the save ends.
            this.progressBarcalibrationcomputation.Value = 0;
            // Cancel is re-enabled only on success.
            this.buttonCancel.Enabled = false;

            // The worker reads the name through Invoke.
            this.backgroundWorkerSavecalibrationData.RunWorkerAsync();

            //waiting loop to run worker in background
            while (this.backgroundWorkerSavecalibrationData.IsBusy)
            {
                DateTime t1, t0;
                // Start time of this wait pass.
                t0 = System.DateTime.Now;

                // wait for 50ms
                t1 = t0.AddMilliseconds(50);

                // Current time for the first comparison.
                t0 = System.DateTime.Now;

                // Spins for 50 ms calling DoEvents, which keeps the window responsive and lets the
                // Invoke in the save worker run. The bar then moves by 1, up to 90.
                while (DateTime.Compare(t1, t0) > 0)
                {
                    Application.DoEvents();
                    t0 = System.DateTime.Now;
                }
                // A 1 ms pause between wait passes.
                System.Threading.Thread.Sleep(1);

                // Each pass moves the bar by 1, up to 90.
                if (this.progressBarcalibrationcomputation.Value < 90)
                    this.progressBarcalibrationcomputation.Increment(1);
            }
            // Jumps to 100 once the worker is done.
            this.progressBarcalibrationcomputation.Value = 100;

            // calibError was written by the worker before IsBusy went false.
            if (!this.calibError)
            {
                // The status reports the save.
                this.textBoxstateofcomp.Text = "System saved new Calibration Data successfully!";
                // Cancel works again after a successful save.
                this.buttonCancel.Enabled = true;

                // Next becomes a green Finish button; on tab 2 it closes the form.
                this.buttonNextFinish.Text = "Finish";
                this.buttonNextFinish.Enabled = true;
                this.buttonNextFinish.BackColor = System.Drawing.Color.Green;

                // Only the auto-finish path closes the form itself, after a 200 ms pause so the
                // message can be seen.
                if (this.autoFinishIsEnabled)
                {
                    // The user is told the window will close.
                    textBoxSystemMessage.Text = "Calibration was successfully applied. The calibration window will close automatically";
                    // Lets the message repaint before the pause.
                    Application.DoEvents();

                    Module1.mySleep(200);
                    // Closing runs CalibrationWindow_Closed, which drops the TCP link.
                    this.Close();
                }
                else
                {
                    // Without auto-finish the window stays open.
                    textBoxSystemMessage.Text = "Calibration was successfully saved.";
                }
            }
            else
            {
                // On failure Cancel stays disabled.
                textBoxSystemMessage.Text = "The calibration finished with ERRORs :-((";
                // A message box lists what to check.
                MessageBox.Show("An error occured.\n\nPlease check calibration requirements and try again:\n\n  - Quality and number of calibration images\n\n  - Position of wall corners\n\n  - Network connection.",
                    "Calibration Error");
            }

            // Cleared after every save, so a later manual save does not close the form.
            autoFinishIsEnabled = false;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // && binds tighter than ||, so only assistant mode asks before closing.
            if (this.assistantIsEnnabled && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Abort the calibration process?",
                                        "Cancel", MessageBoxButtons.YesNo) || !assistantIsEnnabled)
            {
                // Marks the close as a cancel before it happens.
                this.cancelFired = true;
                // Closing runs CalibrationWindow_Closed, which drops the TCP link.
                this.Close();
            }
        }

        private void buttonNextFinish_Click(object sender, EventArgs e)
        {
            // The button's action depends on the current tab: tabs 0 and 1 move forward through
            // the deferred timer, and tab 2 closes the form.
            switch (tabControlWizzard.SelectedIndex)
            {
                // Tab 0 moves forward to tab 1.
                case 0: this.buttonNextFinish.Text = "Next Step";
                    // The target is the next tab.
                    this.newTabPageIndex = tabControlWizzard.SelectedIndex + 1;
                    // The switch happens on the timer's next tick.
                    this.timerTabPageIndexSelect.Start();
                    break;
                // Only on tab 1 with four corners are the corners marked detected; Next is then
                // off until a computation succeeds.
                case 1: if (numValidWallCorners == 4)
                    {
                        // On the last tab the button reads "Finish".
                        this.buttonNextFinish.Text = "Finish";
                        // Next stays off until a computation succeeds.
                        this.buttonNextFinish.Enabled = false;
                        // Marks the corners as complete.
                        AllCornersAreDetected = true;
                    }
                    else
                        this.buttonNextFinish.Text = "Next Step";

                    // Moves on to the next tab whether or not the corners are complete.
                    this.newTabPageIndex = tabControlWizzard.SelectedIndex + 1;
                    // The switch happens on the timer's next tick.
                    this.timerTabPageIndexSelect.Start(); break;
                // Tab 2 finishes the wizard.
                case 2:

                    // Local alias of aconf; both names refer to the same configuration object.
                    VRWall a = aconf;
                    // The wall is left in the calibrated view.
                    a.netCommands.switchToCalibratedViewMode();

                    // Closing runs CalibrationWindow_Closed, which drops the TCP link.
                    this.Close(); break;
            }
        }

        private void tabPageComputation_Enter(object sender, EventArgs e)
        {
            // && binds tighter than ||, so the test reads: four corners and (manual with the exact
            // photo count, or automatic with AllPhotosAreCaptured). Four corners after automatic
            // capture passes.
            if (numValidWallCorners == 4 &&                                             // Check if corners are right
                (ManualCaptureModeSelected && listBoxManualPhotos.Items.Count == aconf.numProjs * 2 + 2 || // Check if Photos are sufficient manual capture
                (!ManualCaptureModeSelected && AllPhotosAreCaptured)))                  // Check if Photos are sufficient automatic capture)
            {
                // Computation can be started.
                this.buttonstartcomputation.Enabled = true;

                // An earlier successful run keeps Save and Finish available.
                if (ComputationOfCalibrationWasSuccessfull)
                {
                    // Saving stays possible after an earlier success.
                    this.buttonSaveNewCalibration.Enabled = true;
                    // On this tab the button reads "Finish".
                    this.buttonNextFinish.Text = "Finish";
                    // Finish is available after an earlier success.
                    this.buttonNextFinish.Enabled = true;
                }
                else
                {
                    // Saving stays off without a success.
                    this.buttonSaveNewCalibration.Enabled = false;
                    // On this tab the button reads "Finish".
                    this.buttonNextFinish.Text = "Finish";
                    // Finish stays off without a success.
                    this.buttonNextFinish.Enabled = false;
                }

                // Local alias of aconf; both names refer to the same configuration object.
                VRWall a = aconf;
                // The wall is switched to the calibrated view.
                a.netCommands.switchToCalibratedViewMode();

                // Every valid entry offers a computation again through the timer, even after an
                // earlier success.
                timerAutostartCalibrationComputation.Start();
            }
            else
            {
                // With a yellow-wall picture present, the corners are what is missing, so the user
                // is sent to tab 1. Otherwise the photos are missing and the user goes back to tab
                // 0.
                if (File.Exists(yellowWallPicture) && numValidWallCorners != 4)
                {
                    // The user is told the corners are missing.
                    MessageBox.Show("Please specify the four wall corners first!",
                        "Calibration requirements incomplete");

                    // The deferred switch goes to the corner tab.
                    newTabPageIndex = 1;
                    // The switch happens on the timer's next tick.
                    timerTabPageIndexSelect.Start();
                }
                else
                {
                    // The user is told the photos are missing.
                    MessageBox.Show("Please take all calibration photos first!",
                        "Calibration requirements incomplete");

                    // The deferred switch goes to the photo tab.
                    newTabPageIndex = 0;
                    // The switch happens on the timer's next tick.
                    timerTabPageIndexSelect.Start();
                }

                // Nothing can be computed or saved from an invalid entry.
                this.buttonstartcomputation.Enabled = false;
                this.buttonSaveNewCalibration.Enabled = false;
            }
        }
        #endregion
        #endregion
    }
}
