/*
 * Handles events for a camera-control form and runs a calibration workflow: an exposure test, then
 * a focus test, then capture of the calibration image set. GUICallback turns each combo box or
 * check box change into a camera capability write through nikonCamera.setNikonCap. One-shot timers
 * chain the steps. doApertureTestPhoto starts timerStartFocus on a good exposure, doFocusCamera
 * starts timerStartCaputure once focus is confirmed, and that tick calls buttonTakePhotos_Click.
 * The steps share several form fields: the state numbers apertureTestState, focusTestState and
 * takePhotosState, the flags canceledByUser and closing, and the Yes/No answer
 * focusOKQuestionButtonState. A user cancel travels as an Exception whose Message is
 * "Cancel_by_User", which the catch blocks match by string.
 */
using Nikon;
using NikonCSWrapper;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Ports;

namespace AutoCalib
{
    public partial class FotoCaptureWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// One handler shared by many controls. It finds the control by comparing sender by
        /// reference, copies that control's SelectedIndex or Checked value into the matching
        /// nikonCamera field, then writes the field to the camera with setNikonCap, passing
        /// richTextBoxLog for messages. Each test is a separate if, so a sender that matches none
        /// of them changes nothing.
        /// </summary>
        private void GUICallback(object sender, EventArgs e)
        {
            // While updateGUIinProgress is true, every branch is skipped, so control changes made
            // during that time are not written to the camera. Only the final GC.KeepAlive still
            // runs.
            if (updateGUIinProgress == false)
            {


                if (sender == comboBoxApertureMain)
                {
                    // For list-valued capabilities the selected index becomes the Index of the
                    // object held by nikonCamera. The combo box items must therefore stay in the
                    // same order as that object's entries.
                    nikonCamera.aperture.Index = comboBoxApertureMain.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, nikonCamera.aperture, richTextBoxLog);
                }
                if (sender == comboBoxShutterMain)
                {
                    nikonCamera.shutter.Index = comboBoxShutterMain.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Shutter, nikonCamera.shutter, richTextBoxLog);
                }
                if (sender == comboBoxISOMain)
                {
                    nikonCamera.sensitivity.Index = comboBoxISOMain.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity, nikonCamera.sensitivity, richTextBoxLog);
                }
                if (sender == comboBoxShootingMode)
                {
                    nikonCamera.shootingmode.Index = comboBoxShootingMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShootingMode, nikonCamera.shootingmode, richTextBoxLog);
                }
                if (sender == comboBoxExposureMode)
                {
                    nikonCamera.exposuremode.Index = comboBoxExposureMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExposureProgram, nikonCamera.exposuremode, richTextBoxLog);
                }
                // The main-panel boxes (comboBoxApertureMain and the others ending in Main) and
                // these expert-panel boxes write the same nikonCamera fields and capabilities, so
                // either control changes the same camera setting.
                if (sender == comboBoxAperture)
                {
                    nikonCamera.aperture.Index = comboBoxAperture.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, nikonCamera.aperture, richTextBoxLog);
                }
                if (sender == comboBoxShutter)
                {
                    nikonCamera.shutter.Index = comboBoxShutter.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Shutter, nikonCamera.shutter, richTextBoxLog);
                }
                if (sender == comboBoxISO)
                {
                    nikonCamera.sensitivity.Index = comboBoxISO.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity, nikonCamera.sensitivity, richTextBoxLog);
                }
                // Boolean capabilities pass the check box state straight through as a bool rather
                // than as an index.
                if (sender == checkBoxISOControl)
                {
                    nikonCamera.isocontrol = checkBoxISOControl.Checked;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AutoISOAllowed, nikonCamera.isocontrol, richTextBoxLog);
                }
                if (sender == comboBoxImageSize)
                {
                    nikonCamera.imagesize.Index = comboBoxImageSize.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ImageSize, nikonCamera.imagesize, richTextBoxLog);
                }
                if (sender == comboBoxCompressionLevel)
                {
                    nikonCamera.compressionlevel.Index = comboBoxCompressionLevel.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_CompressionLevel, nikonCamera.compressionlevel, richTextBoxLog);
                }
                if (sender == comboBoxPictureControl)
                {
                    nikonCamera.picturecontrol.Index = comboBoxPictureControl.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_CC_Header, nikonCamera.picturecontrol, richTextBoxLog);
                }
                if (sender == comboBoxFocusAreaMode)
                {
                    nikonCamera.focusareamode.Index = comboBoxFocusAreaMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AutofocusArea, nikonCamera.focusareamode, richTextBoxLog);
                }
                if (sender == comboBoxFocusPrefArea)
                {
                    nikonCamera.focuspreferredarea.Index = comboBoxFocusPrefArea.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AutofocusSelPoint, nikonCamera.focuspreferredarea, richTextBoxLog);
                }
                if (sender == comboBoxAFSPriority)
                {
                    nikonCamera.afspriority.Index = comboBoxAFSPriority.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFSPriority, nikonCamera.afspriority, richTextBoxLog);
                }
                if (sender == comboBoxAFCPriority)
                {
                    nikonCamera.afcpriority.Index = comboBoxAFCPriority.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFCPriority, nikonCamera.afcpriority, richTextBoxLog);
                }
                if (sender == comboBoxShootingMode)
                {
                    nikonCamera.shootingmode.Index = comboBoxShootingMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShootingMode, nikonCamera.shootingmode, richTextBoxLog);
                }
                if (sender == comboBoxWhiteBalanceMode)
                {
                    nikonCamera.wbmode.Index = comboBoxWhiteBalanceMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_WBMode, nikonCamera.wbmode, richTextBoxLog);
                }
                if (sender == comboBoxFocusMode)
                {
                    // Here the capability is held as a plain uint and the combo box index is sent
                    // as the value itself: item 0 sends 0 and item 2 sends 2. The item order must
                    // match the values the camera expects.
                    nikonCamera.focusmode = (uint)comboBoxFocusMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_FocusMode, nikonCamera.focusmode, richTextBoxLog);
                }
                if (sender == comboBoxAFMode)
                {
                    nikonCamera.afmode = (uint)comboBoxAFMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFModeSelect, nikonCamera.afmode, richTextBoxLog);
                }
                if (sender == comboBoxAFModeAtLiveview)
                {
                    nikonCamera.afmodeAtLiveview.Index = comboBoxAFModeAtLiveview.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExAFAreaMovingMode, nikonCamera.afmodeAtLiveview, richTextBoxLog);
                }
                if (sender == comboBoxLiveViewAF)
                {
                    nikonCamera.liveViewAF = (uint)comboBoxLiveViewAF.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea, nikonCamera.liveViewAF, richTextBoxLog);
                }
                if (sender == comboBoxMeteringMode)
                {
                    nikonCamera.meteringmode = (uint)comboBoxMeteringMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_MeteringMode, nikonCamera.meteringmode, richTextBoxLog);
                }

                if (sender == comboBoxVignetteControl)
                {
                    nikonCamera.vignettecontrol = (uint)comboBoxVignetteControl.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_CroppingMode, nikonCamera.vignettecontrol, richTextBoxLog);
                }
                if (sender == comboBoxCompressionPolicy)
                {
                    nikonCamera.jpegcompressionpolicy = (uint)comboBoxCompressionPolicy.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_JPEGCompressionPolicy, nikonCamera.jpegcompressionpolicy, richTextBoxLog);
                }
                if (sender == comboBoxAFLockOnEx)
                {
                    nikonCamera.aflockonex = (uint)comboBoxAFLockOnEx.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExAFLockon, nikonCamera.aflockonex, richTextBoxLog);
                }
                if (sender == comboBoxActive_D_Lighting)
                {
                    nikonCamera.activedlighing = (uint)comboBoxActive_D_Lighting.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExD_Lighting, nikonCamera.activedlighing, richTextBoxLog);
                }
                if (sender == comboBoxHDRMode)
                {
                    nikonCamera.hdrmode = (uint)comboBoxHDRMode.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExHDRMode, nikonCamera.hdrmode, richTextBoxLog);
                }
                if (sender == checkBoxLiveView)
                {
                    // Live view is stored as a UInt32, 1 when checked and 0 when not, rather than
                    // as a bool.
                    nikonCamera.isLiveView = (UInt32)(checkBoxLiveView.Checked ? 1 : 0);
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_EFLiveView, nikonCamera.isLiveView, richTextBoxLog);
                    if (nikonCamera.isLiveView != 0)  // i.e. checkBoxLiveView.Checked == true
                    {
                        // The polling timer is started only after the capability write.
                        // switchesToLiveviewMode stays true until timerUpdateLiveViewImage_Tick
                        // receives its first frame and clears it.
                        timerUpdateLiveViewImage.Start();
                        nikonCamera.switchesToLiveviewMode = true;
                    }
                    else
                    {
                        nikonCamera.switchesToLiveviewMode = false;
                        timerUpdateLiveViewImage.Stop();
                    }
                }
                if (sender == checkBoxLockCamera)
                {
                    // Locking does not disable panelStatus here; only buttonAutoSetup_Click
                    // disables it, after a successful auto-setup.
                    nikonCamera.isLocked = checkBoxLockCamera.Checked;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_LockCameraSettings, nikonCamera.isLocked, richTextBoxLog);
                    // If the camera is unlocked, activate the status and recording panel
                    if (nikonCamera.isLocked == false)
                    {
                        panelStatus.Enabled = true;
                    }

                }
                if (sender == buttonReset)
                {
                    // This branch changes only nikonCamera.isLocked, the check box and
                    // panelStatus, and makes no capability write of its own. The log is cleared
                    // whether or not the camera was locked.
                    if (nikonCamera.isLocked)
                    {
                        nikonCamera.isLocked = false;// unlock camera
                        checkBoxLockCamera.Checked = false;
                        panelStatus.Enabled = true;
                    }

                    richTextBoxLog.Clear();
                }
                if (sender == checkBoxShootNoCard)
                {
                    nikonCamera.shootnocard = checkBoxShootNoCard.Checked;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_EFShootingNoCard, nikonCamera.shootnocard, richTextBoxLog);
                }
                if (sender == checkBoxNoiseReduction)
                {
                    nikonCamera.noisereduction = checkBoxNoiseReduction.Checked;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction, nikonCamera.noisereduction, richTextBoxLog);
                }
                if (sender == checkBoxBracketing)
                {
                    nikonCamera.enablebracketing = checkBoxBracketing.Checked;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_EnableBracketing, nikonCamera.enablebracketing, richTextBoxLog);
                }
                if (sender == comboBoxAutoDistortion)
                {
                    nikonCamera.autodistortion = (uint)comboBoxAutoDistortion.SelectedIndex;
                    nikonCamera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AutoDistortionControl, nikonCamera.autodistortion, richTextBoxLog);
                }
            }
            // Keeps the form reachable until the handler finishes; it runs even when the guard
            // skipped every branch.
            GC.KeepAlive(this);
        }

        private void buttonZoomFull_Click(object sender, System.EventArgs e)
        {
            // Flips zoomenabled between fit mode (false) and actual-size mode (true).
            zoomenabled = zoomenabled ? false : true;
            if (zoomenabled == false)
            {
                // Fit mode stretches the image to the panel size and turns scrolling off, so the
                // whole photo is visible at once.
                pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBoxOverallImage.Size = panelPictureBox.Size;
                Module1.updateButton(buttonZoomFull, 0);
                panelPictureBox.AutoScroll = false;
            }
            else
            {
                // Actual-size mode sizes the box to the image's own pixel size and lets the panel
                // scroll. An image must already be loaded, since Image.Size is read here.
                pictureBoxOverallImage.SizeMode = PictureBoxSizeMode.Normal;
                pictureBoxOverallImage.Size = pictureBoxOverallImage.Image.Size;
                Module1.updateButton(buttonZoomFull, 2);
                panelPictureBox.AutoScroll = true;
            }
            GC.KeepAlive(this);
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // canceledByUser is the flag that doCaptureAndUpdatePictureBoxFromFile and the test
            // methods read after a capture returns false. The thrown message is the same text
            // their catch blocks compare against.
            canceledByUser = true;
            throw new System.Exception("Cancel_by_User");
        }

        private void buttonCamera_Click(object sender, System.EventArgs e)
        {
            // Toggles between expert and user mode by swapping four panels. updateWholeGUI runs
            // only when entering expert mode, so the expert controls show current camera values
            // when they appear.
            buttonCameraPressed = buttonCameraPressed ? false : true; // invert
            if (buttonCameraPressed)
            {
                panelUserMode.Visible = false;
                panelClassicStyleControls.Visible = false;
                panelExpertModeControls.Visible = true;
                panelExperMode.Visible = true;
                updateWholeGUI(nikonCamera);
            }
            else
            {
                panelExperMode.Visible = false;
                panelExpertModeControls.Visible = false;
                panelClassicStyleControls.Visible = true;
                panelUserMode.Visible = true;
            }
            GC.KeepAlive(this);
        }

        private void buttonCapture_Click(object sender, System.EventArgs e)
        {
            // Captures into the expert-mode picture box with an empty file name. resetButtons is
            // called here only in the NikonException path; other exception types propagate out of
            // the handler.
            setButtonsBusy();
            try
            {
                doCapture(pictureBoxOverAllImageExpertMode, "");
            }
            catch (NikonException ex)
            {
                System.Console.WriteLine(ex.Message);
                appendMessageToTextBox(richTextBoxLog, String.Format("{0}\n", ex.Message));
                resetButtons();
            }
        }

        private void buttonFocus_Click(object sender, System.EventArgs e)
        {
            setButtonsBusy();
            // The box is cleared first and then set to doFocus's result, so it ends checked only
            // when doFocus returns true.
            checkBoxFocussed.Checked = false;
            checkBoxFocussed.Checked = nikonCamera.doFocus(richTextBoxLog);
            resetButtons();
        }

        private void buttonAutoSetup_Click(object sender, System.EventArgs e)
        {
            // isOn is only the constant true. Live-view polling is stopped before auto-setup and
            // is not restarted anywhere in this method.
            Boolean isOn = true;
            setButtonsBusy();

            if (timerUpdateLiveViewImage.Enabled == isOn)
            {
                timerUpdateLiveViewImage.Stop();
            }
            // The capture and quality modes come from aconf, cast to uint. On success only the
            // shutter, aperture and ISO main combo boxes are refilled before updateGUI, and
            // panelStatus is disabled.
            if (nikonCamera.cameraAutoSetup((uint)aconf.CamCaptureMode, (uint)aconf.CamQualityMode, richTextBoxLog, aconf))
            {
                updateComboBox(comboBoxShutterMain, nikonCamera, nikonCamera.shutter, eNkMAIDCapability.kNkMAIDCapability_Shutter);
                updateComboBox(comboBoxApertureMain, nikonCamera, nikonCamera.aperture, eNkMAIDCapability.kNkMAIDCapability_Aperture);
                updateComboBox(comboBoxISOMain, nikonCamera, nikonCamera.sensitivity, eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
                updateGUI();
                appendMessageToTextBox(richTextBoxLog, "Autosetup: success.\n");
                panelStatus.Enabled = false;
            }
            else
            {   
                appendMessageToTextBox(richTextBoxLog, "Autosetup: fail.\n");
            }
            // Both outcomes reread all capabilities and refresh every control, so the form matches
            // the camera even after a failed setup.
            nikonCamera.getCaps();
            updateWholeGUI(nikonCamera);
            resetButtons();
        }

        private void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            nikonCamera.getCaps();
            updateWholeGUI(nikonCamera);
        }

        private void buttonClearLog_Click(object sender, EventArgs e)
        {
            richTextBoxLog.Clear();
            GC.KeepAlive(this);
        }

        private void buttonTestPhotos_Click(object sender, EventArgs e)
        {
            doCaptureTestPhotos();
        }

        private void buttonFocusTestNo_Click(object sender, EventArgs e)
        {
            // focusOKQuestionButtonState is -1 while doFocusCamera waits for an answer, 0 for No
            // and 1 for Yes. doFocusCamera polls this field to leave its wait loop.
            focusOKQuestionButtonState = 0; // 'No'
        }

        private void buttonFocusTestYes_Click(object sender, EventArgs e)
        {
            focusOKQuestionButtonState = 1; // 'Yes'
        }

        private void buttonFocusTest_Click(object sender, EventArgs e)
        {
            doFocusCamera();
        }

        private void buttonApertureTest_Click(object sender, EventArgs e)
        {
            doApertureTestPhoto();
        }

        private void buttonTakePhotos_Click(object sender, EventArgs e)
        {
            doCaptureCalibPhotos();
        }

        private void timerApertureTestStart_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it acts as a one-shot delay. When _operationMode is 0
            // or less, the tick only writes the log line and starts no test.
            timerApertureTestStart.Stop();

            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, String.Format("Auto-starting the exposure test.: retry count: {0}", cameraInitRetryCount));
            }
            if (_operationMode > 0)   
            {
                doApertureTestPhoto();
            }
        }

        private void timerStartFocus_Tick(object sender, System.EventArgs e)
        {
            // One-shot. A positive _operationMode asks the user first, 0 starts focusing without
            // asking, and a negative value falls to the abort branch. For example, _operationMode
            // = -1 skips the dialog and re-enables the GUI.
            timerStartFocus.Stop();

            if (
                (_operationMode > 0 && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Should the camera focus automatically?", "Autofocus", MessageBoxButtons.YesNo))
                || (_operationMode == 0)
               )
            {
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("Autofocus: retry count: {0}", cameraInitRetryCount));
                }
                doFocusCamera();
            }
            else
            {
                // On decline only the status text is cleared and the GUI re-enabled;
                // focusTestState keeps its current value.
                setMessageBoxText(textBoxStatusImageRecording, "");

                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("User has aborted the focus test.: retry count: {0}", cameraInitRetryCount));
                }
                enableGUI();
            }
        }

        private void timerStartCaputure_Tick(object sender, System.EventArgs e)
        {
            // Same one-shot pattern as timerStartFocus_Tick. On a go-ahead it calls
            // buttonTakePhotos_Click directly, passing the timer as sender.
            timerStartCaputure.Stop();
            if (
                (_operationMode > 0 && System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Do you want to record the calibration image set automatically?", "Automatic image recording", MessageBoxButtons.YesNo))
                || (_operationMode == 0)
                )
            {
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("Autostarting the recording of the calibration set: retry count: {0}", cameraInitRetryCount));
                }
                buttonTakePhotos_Click(sender, e);
            }
            else
            {
                setMessageBoxText(textBoxStatusImageRecording, "");
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("User has aborted the recording of the calibration set: retry count: {0}", cameraInitRetryCount));
                }
                enableGUI();
            }
        }


        private void timerUpdateLiveViewImage_Tick(object sender, System.EventArgs e)
        {
            // Fetches one live-view frame per tick. When nikonDevice is null, lv stays null,
            // nothing is shown, and the timer keeps running.
            NikonLiveViewImage lv = null;
            MemoryStream memStr = null;
            if (nikonCamera.nikonDevice != null)
            {
                try
                {
                    lv = nikonCamera.nikonDevice.GetLiveViewImage();
                }
                catch (NikonException)
                {
                    // if an error occurs stop receiving the live view image
                    timerUpdateLiveViewImage.Stop();
                }
            }
            if (lv != null)
            {
                // The first frame that arrives marks the switch to live view as finished.
                nikonCamera.switchesToLiveviewMode = false;
                // The stream is kept open on purpose: an image from Image.FromStream needs its
                // stream for as long as the image is in use. The frame it replaces is released.
                Image previous = this.pictureBoxOverAllImageExpertMode.Image;
                // The old image is disposed only after the new one is assigned, so the picture box
                // never holds a disposed image.
                memStr = new MemoryStream(lv.JpegBuffer);
                this.pictureBoxOverAllImageExpertMode.Image = Image.FromStream(memStr);
                if (previous != null)
                {
                    previous.Dispose();
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Repeats doCapture until it succeeds or the user declines a retry. It returns true on
        /// success and false when the retry is declined or canceledByUser is set. Every exception,
        /// including a NikonException from doCapture, is rethrown after the optional cancel log
        /// entry.
        /// </summary>
        private bool doCaptureAndUpdatePictureBoxFromFile(PictureBox pictureBox, string fileName)
        {
            bool returnValue;
            Boolean repeat;
            try
            {
                do
                {
                    // repeat is reset on every pass, so the loop continues only when the user
                    // answers Yes in this pass.
                    repeat = false;
                    if (doCapture(pictureBox, fileName))
                    {
                        returnValue = true;
                        return returnValue;
                    }
                    else
                    {
                        // After a cancel no dialog is shown, so the loop ends and false is
                        // returned. Callers then check canceledByUser themselves to turn this into
                        // a cancel exception.
                        if (canceledByUser == false)
                        {
                            if (DialogResult.Yes == MessageBox.Show("Camera error. Retry?\n\n If so, please check the camera first.", "Camera error", MessageBoxButtons.YesNo))
                            {
                                repeat = true;
                            }
                        }

                    }
                }
                while (repeat);

            }
            catch (Exception mye)
            {
                // Exceptions are matched by message text only; any other exception passes through
                // without a log entry. The bare throw keeps the original stack trace.
                if (mye.Message == "Cancel_by_User")
                {
                    appendMessageToTextBox(richTextBoxLog, "Canceled by the user.\n");
                    scrollTextBoxtoEnd(richTextBoxLog);
                }
                throw;
            }
            // Reached only when a capture failed and either the user said No or the cancel flag
            // was set.
            returnValue = false;
            return returnValue;
        }



        /// <summary>
        /// Exposure test. apertureTestState goes to 2 while the test runs, to 1 when it passes, to
        /// 5 when the image is too dark or too bright, and back to 0 on a cancel. A pass starts the
        /// focus test by timer; any NikonException closes the form.
        /// </summary>
        private unsafe void doApertureTestPhoto()
        {

            // Both working bitmaps start as null and are filled only on the success path, where
            // each is disposed right after use.
            Bitmap mybitmapInnerArea = null;
            Bitmap mybitmapInnerHist = null;

            apertureTestState = 2;
            disableGUI();
            // Show the histogram
            pictureBoxHistogramm.Visible = true; 

            // The grid shown here stays up until the screen is set to black at the end of the
            // method. That step runs after success, after a failed exposure, after a camera error
            // and after a cancel, but not when another exception is rethrown.
            aconf.showFocusGrid();

            setMessageBoxText(textBoxStatusImageRecording, "Camera is taking an exposure test photo.");
            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, "Testing the exposure.");
            }
            try
            {
                // Captures into the overall picture box with an empty file name; retries and the
                // cancel flag are handled inside the call.
                if (doCaptureAndUpdatePictureBoxFromFile(pictureBoxOverallImage, ""))
                {
                    setMessageBoxText(textBoxStatusImageRecording, "The exposure test photo has been taken. Please check the histogram.");
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, "Aperture test photo was captured. Computing the histogram...");
                    }
                    // Brightness is judged only on the cropped inner area, so dark edges don't
                    // push the result toward too dark. The copies are released once used.
                    using (Bitmap photo = new Bitmap(pictureBoxOverallImage.Image))
                    {
                        mybitmapInnerArea = ImageProcessor.CropInnerArea(photo);//crop the inner area
                    }
                    // The histogram is built from a separate copy of the cropped area, because
                    // mybitmapInnerArea itself is still needed for the exposure evaluation below.
                    using (Bitmap innerArea = new Bitmap(mybitmapInnerArea))
                    {
                        mybitmapInnerHist = ImageProcessor.CreateHistogramImage(innerArea);
                    }
                    // The previous histogram image is released before being replaced. The box then
                    // gets its own copy, and the bitmap returned by CreateHistogramImage is
                    // disposed.
                    if (pictureBoxHistogramm.Image != null)
                    {
                        pictureBoxHistogramm.Image.Dispose();
                    }
                    pictureBoxHistogramm.Image = new Bitmap(mybitmapInnerHist);
                    mybitmapInnerHist.Dispose();

                    ExposureResult result;
                    ExposureInfo info;
                  
                    // The cropped bitmap is disposed right after evaluation; only info.Result is
                    // read afterwards.
                    info = ImageProcessor.EvaluateExposure(mybitmapInnerArea);
                    mybitmapInnerArea.Dispose();
                    result = info.Result ;
           
                        // Only TooDark and TooBright count as failures. Any other ExposureResult
                        // value falls to default and is treated as a good exposure.
                        switch (result)
                        {
                            case ExposureResult.TooDark: // too dark
                                setMessageBoxText(textBoxStatusImageRecording, "The picture is too dark. Please choose a longer exposure time or a higher ISO sensitivity!");
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "Image too dark.");
                                }
                                // Both failure cases set state 5, reset focusTestState and
                                // re-enable the GUI, so the user can change settings and run the
                                // test again.
                                apertureTestState = 5;
                                focusTestState = 0;
                                enableGUI();
                                break;
                            case ExposureResult.TooBright: // too bright
                                setMessageBoxText(textBoxStatusImageRecording, "The image is too bright. Please choose a smaller aperture or a lower ISO sensitivity!");
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "Image too bright.");
                                }
                                apertureTestState = 5;
                                focusTestState = 0;
                                enableGUI();
                                break;
                            default:	// otherwise, exposure ok
                                setMessageBoxText(textBoxStatusImageRecording, "The image looks very good. Please proceed with the focus test.");
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "Image OK.");
                                }
                                apertureTestState = 1;
                                focusTestState = 0;
                                // takePhotosState is reset only when the camera was already
                                // focused from an earlier run; otherwise it keeps its value.
                                if (nikonCamera.isFocussed)     // only if camera is focused
                                {
                                    takePhotosState = 0;
                                }
                                updateGUI();
                                Module1.mySleep(10);
                                // The focus test is not called directly. It starts from
                                // timerStartFocus_Tick after this method has returned.
                                timerStartFocus.Start();  	// start focus test
                                break;
                        }
                    
                }
                else if (canceledByUser)
                {
                    // A failed capture with the cancel flag set becomes the cancel exception,
                    // which the second catch below handles.
                    throw new Exception("Cancel_by_User");
                }
                else
                {
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, "The aperture test photo was NOT taken!");
                    }
                    // A capture that returns false without a cancel is turned into a
                    // NikonException, so it goes through the same close-the-form path as an SDK
                    // error.
                    throw new NikonException("System did not receive a valid photo!");
                }
            }
            catch (NikonException ex)
            {
                // On any NikonException, including the one raised above for a missing photo, the
                // error is logged and shown and the form is closed. apertureTestState stays at 2.
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("The aperture test photo was NOT taken, Message: {0}", ex.Message));
                }
                Module1.crDebug(Module1.SystemStringToCharString(ex.Message));
                MessageBox.Show("Communication error with the camera.\n\nPlease check the camera.", "Camera error");
                setMessageBoxText(textBoxStatusImageRecording, "Camera error: Please check the camera connection.");
                this.Close();
            }
            catch (Exception mye)
            {
                // A cancel returns apertureTestState to 0 and re-enables the GUI. Any other
                // exception is rethrown, which skips the final black-screen step.
                if (mye.Message == "Cancel_by_User")
                {
                    appendMessageToTextBox(richTextBoxLog, "Canceled by user.\n");
                    scrollTextBoxtoEnd(richTextBoxLog);
                    apertureTestState = 0;
                    enableGUI();
                }
                else
                {
                    throw;
                }
            }
            aconf.setScreenColor(PatternColors.Black);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs autofocus and asks the user to judge a test photo, repeating until the camera
        /// counts as focused. focusTestState is 2 while running, 5 after an autofocus failure, and
        /// 1 once the user confirms focus or chooses manual focus. The outer loop repeats autofocus
        /// plus test photo; the inner loop repeats autofocus only while the user asks for a retry.
        /// A confirmed focus starts timerStartCaputure. Camera errors and cancels end in the catch
        /// blocks, and the shared cleanup at the end runs after either.
        /// </summary>
        private unsafe void doFocusCamera()
        {
            bool focusErrorRepeat;

            focusTestState = 2;
            disableGUI();

            pictureBoxHistogramm.Visible = false;      // hide the histogram

            setPanelVisibility(panelFocusQuestion, true);

            aconf.showFocusGrid();

            if (aconf.CamLog)
            {
                Module1.WriteLogfile(aconf.CamLogfile, "Starting camera autofocus, focus grid is visible.");
            }
            try
            {
                setMessageBoxText(textBoxStatusImageRecording, "The camera is trying to autofocus, please wait.");
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, "Message: The camera is trying to autofocus, please wait.");
                }
                // isFocussed is cleared first, because the outer loop can end only after one of
                // the later branches sets it to true.
                nikonCamera.isFocussed = false;
                do        // Repeat Autofocus and taking foto until focus succeeds
                {
                    do
                    {
                        focusErrorRepeat = false;
                        // null is passed instead of the log box. If autofocus fails and the user
                        // answers No, the inner loop still exits and a test photo is taken anyway,
                        // so the user can judge it by eye.
                        if (!nikonCamera.doFocus(null))
                        {

                            if (aconf.CamLog)
                            {
                                Module1.WriteLogfile(aconf.CamLogfile, "The camera reported 'Out of Focus', User dialog shown.");
                            }
                            focusTestState = 5;
                            updateGUI();
                            if (DialogResult.Yes == MessageBox.Show("Camera autofocus error. Retry?\n\n  Please check the camera autofocus settings.\n\n  AF-Switch must be in the [A] or [A/M] position.\n", "Autofocus Error", MessageBoxButtons.YesNo))
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "User said: Retry YES.");
                                }
                                focusErrorRepeat = true; // repeat
                            }
                            else
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "User said: Retry NO.");
                                }
                            }
                        }
                    } while (focusErrorRepeat);

                    // The inner loop exits only with focusErrorRepeat false, so this block runs on
                    // every pass of the outer loop.
                    if (!focusErrorRepeat)
                    {
                        Boolean focusImageTaken;
                        focusImageTaken = false;
                        // Only success sets focusImageTaken; both failure branches throw, so this
                        // loop body runs at most once.
                        while (focusImageTaken == false)
                        {
                            if (aconf.CamLog)
                            {
                                Module1.WriteLogfile(aconf.CamLogfile, "Start recording the focus test image.");
                            }
                            if (doCaptureAndUpdatePictureBoxFromFile(pictureBoxOverallImage, ""))
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "The focus test image was taken.");
                                }
                                // Keeps the current zoom mode: a stretched fit to the panel, or
                                // the image's actual size.
                                if (zoomenabled == false)
                                {
                                    setPictureBox(pictureBoxOverallImage, null, PictureBoxSizeMode.StretchImage, panelPictureBox.Size);
                                }
                                else
                                {
                                    setPictureBox(pictureBoxOverallImage, null, PictureBoxSizeMode.Normal, pictureBoxOverallImage.Image.Size);
                                }
                                // Centers the horizontal scroll bar, for example Minimum 0 and
                                // Maximum 1000 gives Value 0 + (1000 - 0) / 2 = 500.
                                panelPictureBox.HorizontalScroll.Value = panelPictureBox.HorizontalScroll.Minimum + (panelPictureBox.HorizontalScroll.Maximum - panelPictureBox.HorizontalScroll.Minimum) / 2;
                                focusImageTaken = true;
                            }
                            else if (canceledByUser)
                            {
                                throw new System.Exception("Cancel_by_User");
                            }
                            else
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "Error while recording the focus test image.");
                                }
                                throw new NikonException("The system did not receive a valid photo!");
                            }
                        }

                        // Check the focus test image 
                        if (aconf.CamLog)
                        {
                            Module1.WriteLogfile(aconf.CamLogfile, "Message: Please check the image : Use the zoom button to enlarge the image.");
                        }
                        setMessageBoxText(textBoxStatusImageRecording, "Please check the image: Use the zoom button to enlarge the image.");
                        setButton(buttonFocusTestNo, true);
                        setButton(buttonFocusTestYes, true);
                        setButton(buttonZoomFull, true);
                        setButton(buttonCancel, true);
                        // -1 marks "no answer yet". The loop polls every 10 ms and ends as soon as
                        // the Yes or No handler sets 1 or 0, or as soon as closing turns true.
                        focusOKQuestionButtonState = -1;
                        while (closing == false && focusOKQuestionButtonState == -1)
                        {
                            Module1.mySleep(10);     // Wait for the user to finish the test.
                        }
                        // When the form is closing during the wait, the cancel exception ends the
                        // test through the cancel catch block.
                        if (closing)
                        {
                            throw new System.Exception("Cancel_by_User");
                        }
                        setButton(buttonZoomFull, false);
                        setButton(buttonFocusTestNo, false);
                        setButton(buttonFocusTestYes, false);
                        // Yes marks the camera focused, sets state 1 and starts the capture timer.
                        // The outer loop then breaks below because isFocussed is true.
                        if (focusOKQuestionButtonState == 1)
                        {
                            if (aconf.CamLog)
                            {
                                Module1.WriteLogfile(aconf.CamLogfile, "User said: Focussed YES.");
                            }
                            nikonCamera.isFocussed = true;
                            setMessageBoxText(textBoxStatusImageRecording, "The calibration images are now being taken.");
                            aconf.setScreenColor(PatternColors.Black);

                            focusTestState = 1;
                            timerStartCaputure.Start();
                        }
                        else
                        {
                            if (aconf.CamLog)
                            {
                                Module1.WriteLogfile(aconf.CamLogfile, "User said: Retry NO --> Message: Should the system try to refocus the camera?");
                            }
                            if (DialogResult.Yes == MessageBox.Show("Should the camera try to re-focus?\n\n If so, please check the camera autofocus settings.\n\n  AF-Switch must be in the [A] or [A/M] position.\n", "Check AF settings", MessageBoxButtons.YesNo))
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "User said: Retry YES.");
                                }
                                // A refocus request clears isFocussed and sets state 2, so the
                                // outer loop runs autofocus and the test photo again.
                                nikonCamera.isFocussed = false;
                                focusTestState = 2;
                            }
                            else
                            {
                                if (aconf.CamLog)
                                {
                                    Module1.WriteLogfile(aconf.CamLogfile, "User said: Retry NO --> Message: Please focus the camera manualy NOW and proceed taking the calibration photos.");
                                }
                                MessageBox.Show("Please focus the camera manually now and continue taking the calibration photos.", "Manual Focus");
                                setMessageBoxText(textBoxStatusImageRecording, "Autofocus failed! Please focus the camera manually now and continue taking the calibration photos.");
                                // Manual focus forces isFocussed to true so the loop ends, but
                                // timerStartCaputure is not started in this branch.
                                focusTestState = 1;
                                nikonCamera.isFocussed = true; // avoid another focus
                            }
                        }
                        updateGUI();
                        // This break and the exceptions thrown above are the only ways out of the
                        // endless outer loop.
                        if (nikonCamera.isFocussed) // only if camera is focused, leave the retry loop
                        {
                            break;
                        }
                    } // if (!repeat)
                } while (true); // End of: Loop 'repeat autofocus until it succeeds'

            }
            catch (NikonException ex)
            {
                // Unlike the exposure test, a camera error here does not close the form.
                // focusTestState keeps whatever value it had when the error occurred.
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, String.Format("The focus test image was NOT taken, Message: {0}", ex.Message));
                }
                Module1.crDebug(Module1.SystemStringToCharString(ex.Message));
                MessageBox.Show("Communication problem with the camera.\n\nPlease check the camera.", "Camera error");
                setMessageBoxText(textBoxStatusImageRecording, "Camera error: Please check the camera.");
            }
            catch (Exception mye)
            {
                // Only the cancel message is handled here; other exceptions are rethrown and skip
                // the cleanup below.
                if (mye.Message == "Cancel_by_User")
                {
                    appendMessageToTextBox(richTextBoxLog, "Canceled by user.\n");
                    scrollTextBoxtoEnd(richTextBoxLog);
                }
                else
                {
                    throw;
                }
            }
            // hide the status and question panel
            setPanelVisibility(panelFocusQuestion, false);
            // Cleanup after every handled path: scrolling is turned off and zoomenabled is
            // cleared, so the next zoom click switches to actual size. The GUI is re-enabled.
            panelPictureBox.AutoScroll = false;
            zoomenabled = false;
            enableGUI();
        }
    }
}
