/*
 * Records photo sets with the camera while the projection wall shows patterns or solid colors, and
 * disposes the form's components. doCaptureCalibPhotos takes a black image, two pattern images per
 * projector and a yellow image, naming files in photodir by a running eight-digit counter, then
 * closes the window. doCaptureTestPhotos runs camera auto-setup until it succeeds or the user
 * gives up, then takes eight solid-color images in each of four view modes. Both methods take
 * every shot through doRecordSingleCalibImage. They treat an exception whose message is
 * "Cancel_by_User" as a user cancel, and rethrow any other exception that is not a NikonException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nikon;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using AutoCalib;
using NikonCSWrapper;

namespace AutoCalib
{
    /// <summary>
    /// Die Klasse implementiert die GUI und einige Buttonroutinen zum Kamerabetrieb
    /// </summary>
    public partial class FotoCaptureWindow : Form
    {
        /// <summary>
        /// Takes the calibration photos
        /// </summary>
        private unsafe void doCaptureCalibPhotos()
        {
            int imageCount = 0;                              // Number of all images
            uint i;                                        // counter for loop
            int takenPhotos = 0;                             // Number of images actually taken!
            // This counter stays 0 in this method, so the messages show Vision Engine 1 and the
            // success check multiplies by 1.
            int visionEnginesCounter = 0;                    // Number of the visionEngine used for the last reproduction


            visionEnginesCounter = 0;
            imageCount = 0;
            takenPhotos = 0;


            // The cancel path sets this back to 0, the same value the other paths are not shown to
            // restore.
            takePhotosState = 2; // Don't enable the take image button!

            disableGUI();
            buttonTakePhotos.FlatStyle = FlatStyle.Flat;
            pictureBoxHistogramm.Visible = false;
            // The panel is 426 high while recording. The normal end and the cancel path both
            // restore it to 343.
            Size newSize = new Size(this.panelPictureBox.Size.Width, 426);
            this.panelPictureBox.Size = newSize;
            this.panelPictureBox.Refresh();
            this.pictureBoxOverallImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            progressBarImageRecording.Visible = true;
            progressBarImageRecording.Value = 0;
            // The bar gets one step per photo that is taken, so at most 2*numProjs+2 steps. With
            // numProjs 3 that is 8 steps toward a maximum of 11, so the value is forced to the
            // maximum once recording ends.
            progressBarImageRecording.Maximum = ((int)aconf.numProjs*2) + 5;
            setMessageBoxText(textBoxStatusImageRecording, "The camera takes the calibration photos. PLEASE DO NOT TOUCH THE CAMERA!");

            try
            {
                if (aconf.CamLog)
                {
                    // The number logged as remaining images is the progress maximum, not the count
                    // of photos to take.
                    Module1.WriteLogfile(aconf.CamLogfile, string.Format("Recording the image set - remaining images: {0}", progressBarImageRecording.Maximum));
                }

                // First the black image!
                if (doRecordSingleCalibImage(-1, 3, PatternColors.Black, pictureBoxOverallImage, string.Format(@"{0}\{1}.jpg", photodir, imageCount++.ToString("D8")),
                        string.Format("Recording the black image on Vision Engine {0}", visionEnginesCounter + 1)))
                {
                    // takenPhotos grows only when doRecordSingleCalibImage returns true.
                    // imageCount is incremented inside the file-name expression whether or not the
                    // shot succeeds, so file names stay in sequence even after a failed shot. The
                    // first file is 00000000.jpg, and the log reports the number after the
                    // increment, which is 1.
                    takenPhotos++;               // Count number of taken photos
                    progressBarImageRecording.PerformStep();
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, string.Format("Black image was taken, image number: {0}.", imageCount));
                    }
                }



                // Then create the pixel images
                for (i = 0; i < aconf.numProjs*2; i++)
                {
                    // These 1-based numbers are only used in the message. For i=5 they give
                    // projector 3, pattern 2, while the call receives projector index 2 and
                    // pattern 2. The black and yellow shots pass -1 and 3 instead.
                    uint projectorNumber = i / 2 + 1;
                    uint patternNumber = i % 2 + 1;
                    if (doRecordSingleCalibImage((int)(i / 2), (int)(i % 2) + 1, PatternColors.Black, pictureBoxOverallImage, string.Format(@"{0}\{1}.jpg", photodir, imageCount++.ToString("D8")),
                        string.Format("Recording the calibration image {0} of projector {1} on Vision Engine {2}", patternNumber, projectorNumber, visionEnginesCounter + 1)))
                    {
                        takenPhotos++;               // Count number of taken photos
                        progressBarImageRecording.PerformStep();
                        if (aconf.CamLog)
                        {
                            Module1.WriteLogfile(aconf.CamLogfile, string.Format("Line pattern image was taken, image number: {0}.", imageCount));
                        }
                    }
                }

                // Then at last the yellow pixel image!

                if (doRecordSingleCalibImage(-1, 3, PatternColors.Yellow, pictureBoxOverallImage, string.Format(@"{0}\{1}.jpg", photodir, imageCount++.ToString("D8")),
                        string.Format("Recording the yellow image on Vision Engine {0}", visionEnginesCounter + 1)))
                {
                    takenPhotos++;               // Count number of taken photos
                    progressBarImageRecording.PerformStep();
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, string.Format("Yellow image was taken, image number: {0}.", imageCount));
                    }
                }

                // Once the set is recorded, the wall goes back to black before the form is
                // restored.
                aconf.setScreenColor(PatternColors.Black);
                aconf.netCommands.doCalviewFlush();

                progressBarImageRecording.Value = progressBarImageRecording.Maximum;
                progressBarImageRecording.Visible = false;
                buttonTakePhotos.FlatStyle = FlatStyle.System;
                newSize = new Size(this.panelPictureBox.Size.Width, 343);
                this.panelPictureBox.Size = newSize;
                this.panelPictureBox.Refresh();

                enableGUI();


                // This is the expected photo count. With numProjs 3 it is 1*(6+2)=8: black, six
                // pattern images and yellow. Any failed shot lowers takenPhotos and leads to the
                // else branch, which logs a cancel and also closes the window.
                if (takenPhotos == (visionEnginesCounter + 1) * (int)(aconf.numProjs * 2 + 2))                 // Count number of taken photos
                {
                    setMessageBoxText(textBoxStatusImageRecording, "Success. The window will close automatically...");
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, string.Format("The calibration set was recorded successfully. {0} images were taken", imageCount));
                    }
                    
                    // The success text stays visible for this short pause before Close.
                    Module1.mySleep(200);
                    Close();
                }
                else
                {
                    if (aconf.CamLog)
                    {
                        Module1.WriteLogfile(aconf.CamLogfile, string.Format("The recording of the calibration set was canceled."));
                    }
                    Close();
                }


            }
            catch (NikonException ex)
            {
                // Camera errors are logged, reported to the user and then end the window without
                // restoring the wall color.
                Module1.crDebug(Module1.SystemStringToCharString(ex.Message));
                if (aconf.CamLog)
                {
                    Module1.WriteLogfile(aconf.CamLogfile, string.Format("Error during the recording of the focus image, Message: {0}", ex.Message));
                }
                MessageBox.Show("Communication problem with the camera.\n\nPlease check the camera.", "Camera error");
                setMessageBoxText(textBoxStatusImageRecording, "Camera error: Please check the camera.");
                Close();

            }
            catch (Exception ex)
            {
                // A user cancel reaches this method as an exception carrying this exact message
                // text. If the text changes, a cancel is rethrown like any other error. A cancel
                // ends the recording as its normal end does: black wall, window back as before.
                if(ex.Message == "Cancel_by_User")
                {
                    appendMessageToTextBox(richTextBoxLog, "Canceled by user." + "\n");
                    scrollTextBoxtoEnd(richTextBoxLog);
                    aconf.setScreenColor(PatternColors.Black);
                    aconf.netCommands.doCalviewFlush();
                    progressBarImageRecording.Visible = false;
                    buttonTakePhotos.FlatStyle = FlatStyle.System;
                    this.panelPictureBox.Size = new Size(this.panelPictureBox.Size.Width, 343);
                    // Zero re-enables the take-photos button state that was blocked by the value 2
                    // at the start.
                    takePhotosState = 0;
                    enableGUI();
                }
                else
                {
                    // if its another error, the system doesnt know it, so let it close
                   throw;
                }
            }
        }


        /// <summary>
        /// Takes the test photos
        /// </summary>
        private unsafe void doCaptureTestPhotos()
        {

            string prefixName = null;
            int fileCounter;
            bool repeat_autosetup;


            // The buttons are set busy here and again after auto-setup. Cancel is enabled only at
            // that second point, so a cancel can only arrive during the photo loop.
            setButtonsBusy();

            try
            {
                // Auto-setup runs in view mode 3 with a white wall. The three calls use the same
                // order as each loop pass: calibrated view mode, then SwitchViewMode, then direct
                // helper mode.
                aconf.netCommands.switchToCalibratedViewMode();
                Module1.SwitchViewMode(aconf, 3u, false);
                aconf.netCommands.switchToCalibHelperDIRECTMode();
                aconf.setScreenColor(PatternColors.White);

                // RUN THE CAMERA AUTO-SETUP, ON ERROR ASK THE USER TO RETRY!
                do
                {
                    // A false result offers a retry. Yes runs the setup again. No refreshes the
                    // main controls from the camera's current values and leaves the method.
                    if (!(nikonCamera.cameraAutoSetup((uint)(aconf.CamCaptureMode), (uint)aconf.CamQualityMode, richTextBoxLog, aconf)))
                    {
                        if (DialogResult.Yes == MessageBox.Show("Camera auto-setup error. Retry?\n\n If so, please check the camera first.", "Camera error", MessageBoxButtons.YesNo))
                        {
                            // retry the autosetup if selected!
                            repeat_autosetup = true;
                        }
                        else
                        {
                            // The shutter, aperture and ISO combo boxes are reloaded from the
                            // camera, so they match what the failed setup left behind.
                            updateComboBox(comboBoxShutterMain, nikonCamera, nikonCamera.shutter, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
                            updateComboBox(comboBoxApertureMain, nikonCamera, nikonCamera.aperture, eNkMAIDCapability.kNkMAIDCapability_Aperture);
                            updateComboBox(comboBoxISOMain, nikonCamera, nikonCamera.sensitivity, eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
                            updateGUI();
                            // The early return does the cleanup of the method's end itself.
                            aconf.setScreenColor(PatternColors.Black);
                            aconf.netCommands.doCalviewFlush();
                            aconf.netCommands.switchToCalibratedViewMode();
                            resetButtons();
                            return;
                        }
                    }
                    else
                    {
                        repeat_autosetup = false;
                    }
                } while (repeat_autosetup);


                prefixName = null;
                setButtonsBusy();
                buttonCancel.Enabled = true;
                // The directory is created only when it is missing. Existing files with the same
                // names are written again by the shots below.
                if (!System.IO.Directory.Exists(photodir))
                {
                    System.IO.Directory.CreateDirectory(photodir);
                }

                // THEN EXECUTE THEM!
                for (fileCounter = 0; fileCounter <= 3; fileCounter++)
                {

                    // fileCounter selects both the file prefix and the view mode passed to
                    // SwitchViewMode. For example, 2 gives MonoReal files recorded in view mode 2.
                    // Four passes of eight colors make 32 images.
                    switch (fileCounter)
                    {
                        case 0:
                            prefixName = "StereoReal";
                            break;
                        case 1:
                            prefixName = "StereoDynamic";
                            break;
                        case 2:
                            prefixName = "MonoReal";
                            break;
                        case 3:
                            prefixName = "MonoDynamic";
                            break;
                    }


                    aconf.netCommands.switchToCalibratedViewMode();
                    Module1.SwitchViewMode(aconf, (uint)fileCounter, false);
                    aconf.netCommands.switchToCalibHelperDIRECTMode();

                    // Return values are ignored here, so a failed shot does not stop the set.
                    // Names are fixed per mode and color, for example
                    // photodir\StereoReal-Black.jpg.
                    doRecordSingleCalibImage(-1, 3, PatternColors.Black, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Black"),
                    "Recording the black image");

                    doRecordSingleCalibImage(-1, 3, PatternColors.Red, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Red"),
                        "Recording the red image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.Green, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Green"),
                        "Recording the green image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.Blue, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Blue"),
                    "Recording the blue image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.Yellow, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Yellow"),
                        "Recording the yellow image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.Magenta, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Magenta"),
                        "Recording the magenta image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.Cyan, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "Cyan"),
                        "Recording the cyan image");
                    doRecordSingleCalibImage(-1, 3, PatternColors.White, pictureBoxOverAllImageExpertMode, string.Format(@"{0}\{1}-{2}.jpg", photodir, prefixName, "White"),
                        "Recording the white image");



                }
            }
            catch (NikonException ex)
            {
                // Unlike the calibration method, this path does not log to the camera log. After
                // Close, control still falls through to the common cleanup below.
                Module1.crDebug(Module1.SystemStringToCharString(ex.Message));
                MessageBox.Show("Communication problem with the camera.\n\nPlease check the camera.", "Camera error");
                Close();

            }
            catch (Exception ex)
            {
                // A cancel only logs here. The wall reset, button reset and Cancel disabling
                // happen in the shared cleanup after the try.
                if (ex.Message == "Cancel_by_User")
                {
                    appendMessageToTextBox(richTextBoxLog, "Canceled by user." + "\n");
                    scrollTextBoxtoEnd(richTextBoxLog);
                }
                else
                {
                    // if its another error, the system doesnt know it, so let it close
                    throw;
                }
            }

            // This point is reached after a finished loop, after a cancel, and after a camera
            // error. It is not reached after the early return or a rethrown exception.
            aconf.setScreenColor(PatternColors.Black);
            aconf.netCommands.doCalviewFlush();

            // The flag is set on every path that reaches this point, including a cancel and a
            // camera error.
            saveTheFile = true;

            aconf.netCommands.switchToCalibratedViewMode();
            resetButtons();
            buttonCancel.Enabled = false;

            // This keeps the form reachable until the cleanup above has finished.
            GC.KeepAlive(this);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Child components are disposed only on an explicit dispose. The base dispose runs
            // even if ReleaseComponents throws.
            if (disposing)
            {
                try
                {
                    ReleaseComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
