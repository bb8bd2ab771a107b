/*
 * Guides a new calibration through the camera, projector, image recording, corner detection and
 * computation panels, with one Next button that steps through them. On opening it prepares a
 * folder for this session's photos, named by the time, and starts the camera timer. The
 * computation sends the data and then waits for the Vision Engine through two background workers,
 * which the UI thread polls while it moves the progress bar. The projector panel switches the wall
 * into a direct pattern mode while it is shown, then saves the settings and returns to the
 * calibrated view when it is hidden.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NikonCSWrapper;

namespace AutoCalib
{
    public partial class NewCalibrationWindow : Form
    {
        public unsafe NewCalibrationWindow(VRWall aconf)
        {
            InitializeComponent();
            this.aconf = aconf;
            // Camera specifications are read from nikoncameras.cfg beside the program.
            nikonCamSpec = Module1.createNikonCameraSpecification(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nikoncameras.cfg"));

            // the photos of this session go to a folder under currentDirectory named by the time
            timestring = String.Format("{0}_{1}_{2}_{3}_{4}_{5}",
                DateTime.Now.Year.ToString(),
                DateTime.Now.Month.ToString(),
                DateTime.Now.Day.ToString(),
                DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(),
                DateTime.Now.Second.ToString());
            // The name has no zero padding, so 5 minutes and 7 seconds appear as "5" and "7". A
            // folder of the same name, from a start within the same second, is deleted with its
            // contents before it is created anew.
            photodir = String.Format("{0}\\{1}\\", aconf.currentDirectory, timestring);
            if (Directory.Exists(photodir))
                Directory.Delete(photodir, true);
            Directory.CreateDirectory(photodir);

            // With 3 projectors this holds 8 entries, each starting as an empty string.
            images = new string[aconf.numProjs * 2 + 2];
            for (int i = 0; i < images.Length; i++)
                images[i] = "";
            wallCorners = new Point[4];
            scalex = 1.0;
            scaley = 1.0;
            timerClickCameraButton.Start();
        }

        private void panelProjectorParameters_Visiblechanged(object sender, EventArgs e)
        {
            if (panelProjectorParameters.Visible)
            {
                ProjectorPanelWasVisible = true;
                // The pattern is shown on currentProjector only, and showallpressed is cleared.
                aconf.netCommands.switchToCalibHelperDIRECTMode();
                showallpressed = false;
                aconf.setSingleProjectorPatternNet((int)currentProjector, 2, 0, PatternColors.Gray128);
                updateProjectorPanel((int)currentProjector);
                textBoxSystemMessage.Text = "Check the pattern of each projector and set the borders of the screen space.";
            }
            else if (ProjectorPanelWasVisible)
            {
                // the offsets are kept in the projector blocks of the settings
                aconf.chunkFile.saveToCRChunkFile();
                aconf.netCommands.switchToCalibratedViewMode();
                ProjectorPanelWasVisible = false;
            }
        }

        private void buttonNextFinish_Click(object sender, EventArgs e)
        {
            // The check follows the panel order, so each press moves one step on, and on the last
            // panel it closes the window.
            if (panelCamera.Visible)
                buttonProjectors_Click(sender, e);
            else if (panelProjectorParameters.Visible)
                buttonAssistedCalibration_Click(sender, e);
            else if (panelImageRecording.Visible)
                updateMainPanels(0, 0, 0, 1, 0);
            else if (panelCornerDetection.Visible)
                updateMainPanels(0, 0, 0, 0, 1);
            else if (panelComputation.Visible)
                this.Close();
        }

        private void buttonstartcomputation_Click(object sender, EventArgs e)
        {
            // Cancel and Start stay disabled while the workers run, and the result flag is reset
            // so that an earlier success can't show through.
            buttonstartcomputation.Enabled = false;
            buttonCancel.Enabled = false;
            buttonProgressbarRed.Visible = false;
            progressBarcalibrationcomputation.Value = 0;
            ComputationOfCalibrationWasSuccessfull = false;
            textBoxSystemMessage.Text = "Sending the calibration data to the Vision Engine...";
            backgroundWorkersSendCalibData.RunWorkerAsync();
            // Waits on the UI thread for sending to end; each 50 ms poll adds 1 to the bar, up to
            // 50.
            while (backgroundWorkersSendCalibData.IsBusy)
            {
                Module1.mySleep(50);
                if (progressBarcalibrationcomputation.Value < 50)
                    progressBarcalibrationcomputation.Increment(1);
            }
            textBoxSystemMessage.Text = "The Vision Engine computes the calibration. Please wait.";
            // Starts only after sending has finished, because the loop above waits for it.
            backgroundWorkerReceiveCalibrationData.RunWorkerAsync();
            while (backgroundWorkerReceiveCalibrationData.IsBusy)
            {
                Module1.mySleep(50);
                // While the Vision Engine computes, the bar keeps creeping, but no further than
                // 90.
                if (progressBarcalibrationcomputation.Value < 90)
                    progressBarcalibrationcomputation.Increment(1);
            }
            buttonCancel.Enabled = true;
            if (ComputationOfCalibrationWasSuccessfull)
            {
                progressBarcalibrationcomputation.Value = 100;
                textBoxSystemMessage.Text = "The calibration has been computed. Enter a name and save it.";
                groupBoxApplycalib.Enabled = true;
                textBoxnamecalib.Enabled = true;
                textBoxnamecalib.Text = timestring;
                buttonSaveNewCalibration.Enabled = true;
                buttonNextFinish.Enabled = true;
                timerAutosave.Start();
            }
            else
            {
                // On failure the red marker shows and Start is enabled again for another try.
                buttonProgressbarRed.Visible = true;
                buttonstartcomputation.Enabled = true;
                textBoxSystemMessage.Text = "The computation of the calibration has failed.";
            }
        }

        private void backgroundWorkerReceiveCalibrationData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int status;
            do
            {
                System.Threading.Thread.Sleep(500);
                // Status 1 means the computation is still running, so the worker polls every 500
                // ms; 0 means success and any other value failure.
                status = aconf.netCommands.getCalibrationStatus();
            } while (status == 1);
            ComputationOfCalibrationWasSuccessfull = (status == 0);
        }

        private void backgroundWorkerSavecalibrationData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The worker thread can't touch controls, so the name is read on the UI thread through
            // Invoke and trimmed.
            string name = (string)Invoke(new Func<string>(() => textBoxnamecalib.Text.Trim()));
            // Any result other than 0 from the Vision Engine counts as an error.
            calibError = (aconf.netCommands.saveCalibration(name) != 0);
        }

        private void saveCameraSettings()
        {
            // nothing to keep when the camera table could not be shown
            if (camerabuttons == null)
                return;
            // The model is taken only when a camera button is selected; otherwise the old model is
            // written again.
            if (selectedCameraIDX >= 0)
                aconf.CamModel = camerabuttons[selectedCameraIDX].Text;
            aconf.CamResolution = currentResolution;
            aconf.CamCaptureMode = selectedCaptureMode;
            aconf.CamQualityMode = selectedQualityMode;
            aconf.updateSetting("CamModel", aconf.CamModel);
            // The resolution values are stored joined by spaces, so 6000 and 4000 become "6000
            // 4000".
            aconf.updateSetting("CamResolution", String.Join(" ", aconf.CamResolution));
            aconf.updateSetting("CamCaptureMode", aconf.CamCaptureMode.ToString());
            aconf.updateSetting("CamQualityMode", aconf.CamQualityMode.ToString());
            aconf.chunkFile.saveToCRChunkFile();
        }
    }
}
