/*
 * Keeps a camera-capture form's controls in step with worker code and with a Nikon camera. The
 * setter pairs run their update directly, or queue it on the form with BeginInvoke when the
 * control reports InvokeRequired. Pixel helpers build a grayscale brightness histogram and draw it
 * as a bitmap. doCapture records the target file and picture box in shared fields, triggers the
 * camera, and waits until nikonDevice_CaptureComplete clears captureInProgress;
 * nikonDevice_ImageReady displays or writes the image and sets imageState to 1, which decides the
 * result. The remaining methods enable, disable or refresh groups of controls from a
 * NikonCamState.
 */
namespace AutoCalib
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using Nikon;

    public partial class FotoCaptureWindow : Form
    {
        /// <summary>
        /// Signature that BeginInvoke uses to carry a picture-box update to the thread that owns
        /// the control; setPictureBox's argument array must match it in order and types.
        /// </summary>
        delegate void setPictureBoxDelegate(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, System.Drawing.Size size);

        /// <summary>
        /// Runs on the UI thread. With a bitmap, the box shows it at the bitmap's own size and the
        /// sizeMode and size arguments are not used. With a null bitmap, only the mode and size
        /// change and the current image is kept.
        /// </summary>
        private void pictureBoxSetter(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, System.Drawing.Size size)
        {
            try
            {
                box.SuspendLayout();
                if (bitmap != null)
                {
                    // The image being replaced is disposed before the new one is assigned, so each
                    // update releases the previous GDI+ image.
                    if (box.Image != null)
                    {
                        Image image = box.Image;
                        if (image != null)
                        {
                            image.Dispose();
                        }
                    }
                    box.Image = bitmap;
                    box.Size = bitmap.Size;
                }
                else
                {
                    box.SizeMode = sizeMode;
                    box.Size = size;
                }
                box.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }

            // Keeps the form reachable at least until this point of the call.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// BeginInvoke only queues the call and returns at once, so the box may not show the bitmap
        /// yet when this method returns.
        /// </summary>
        private void setPictureBox(PictureBox box, Bitmap bitmap, PictureBoxSizeMode sizeMode, System.Drawing.Size size)
        {
            if (box.InvokeRequired)
            {
                object[] args = { box, bitmap, sizeMode, size };
                this.BeginInvoke(new setPictureBoxDelegate(pictureBoxSetter), args);
            }
            else
            {
                this.pictureBoxSetter(box, bitmap, sizeMode, size);
            }
        }

        /// <summary>
        /// Returns false and leaves the box unchanged when the file does not exist. Otherwise the
        /// image is copied into memory, the file is optionally deleted, and the copy is handed to
        /// setPictureBox.
        /// </summary>
        private Boolean updatePictureBoxFromFile(PictureBox pictureBox, string fileName, Boolean deleteFile)
        {
            Stream stream = null;
            Bitmap bitmap = null;
            bool loaded;
            if (File.Exists(fileName))
            {
                stream = File.Open(fileName, FileMode.Open);
                // A bitmap read from a stream needs the stream while it is shown, so a copy
                // is kept and the stream closed.
                using (Bitmap read = new Bitmap(stream))
                {
                    bitmap = new Bitmap(read);
                }
                // The stream is closed before any delete, so the file is no longer held open by
                // this method when File.Delete runs.
                stream.Close();
                if (deleteFile)
                {
                    File.Delete(fileName);
                }
                // Because the bitmap is not null, pictureBoxSetter ignores the StretchImage mode
                // and size passed here and sizes the box to the bitmap.
                this.setPictureBox(pictureBox, bitmap, PictureBoxSizeMode.StretchImage, bitmap.Size);
                GC.KeepAlive(this);
                loaded = true;
            }
            else
            {
                loaded = false;
            }
            return loaded;
        }

        /// <summary>
        /// Shared by the append and replace paths; clearBefore is the only difference between them.
        /// </summary>
        delegate void SetStringDelegate(RichTextBox textBox, string text, Boolean clearBefore);

        /// <summary>
        /// Must run on the UI thread. The box takes focus, is optionally cleared, gets the text,
        /// and when visible moves the caret to the end and scrolls there, so the newest line stays
        /// in view.
        /// </summary>
        private void textappender(RichTextBox textBox, string text, Boolean clearBefore)
        {
            try
            {
                textBox.SuspendLayout();
                textBox.Focus();
                if (clearBefore)
                {
                    textBox.Clear();
                }
                textBox.AppendText(text);
                if (textBox.Visible)
                {
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.ScrollToCaret();
                    textBox.Refresh();
                }
                textBox.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Adds text after the existing content (clearBefore false), marshalling to the UI thread
        /// when needed.
        /// </summary>
        private void appendMessageToTextBox(RichTextBox textBox, string text)
        {
            if (textBox.InvokeRequired)
            {
                object[] args = { textBox, text, false };
                this.BeginInvoke(new SetStringDelegate(textappender), args);
            }
            else
            {
                this.textappender(textBox, text, false);
            }
        }

        /// <summary>
        /// Replaces the whole content with the text (clearBefore true), marshalling to the UI
        /// thread when needed.
        /// </summary>
        private void setMessageBoxText(RichTextBox textBox, string text)
        {
            if (textBox.InvokeRequired)
            {
                object[] args = { textBox, text, true };
                this.BeginInvoke(new SetStringDelegate(textappender), args);
            }
            else
            {
                this.textappender(textBox, text, true);
            }
        }

        // ----------------------

        private void scrollTextBoxtoEnd(RichTextBox textBox)
        {

            // Unlike the other helpers, this has no InvokeRequired check and no
            // ObjectDisposedException handler, so callers must be on the UI thread.
            textBox.SuspendLayout();
            textBox.Focus();
            if (textBox.Visible)
            {
                textBox.SelectionStart = textBox.Text.Length;
                textBox.ScrollToCaret();
                textBox.Refresh();
            }
            textBox.ResumeLayout();

            GC.KeepAlive(this);
        }
        // ----------------------

        delegate void setVisibilityDelegate(Panel panel, bool visibility);

        /// <summary>
        /// Runs on the UI thread; a disposed panel is skipped silently.
        /// </summary>
        private void PanelVisibilitySetter(Panel panel, bool visibility)
        {
            try
            {
                panel.SuspendLayout();
                panel.Visible = visibility;
                panel.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queued through BeginInvoke when called off the UI thread, so the change takes effect
        /// later.
        /// </summary>
        private void setPanelVisibility(Panel panel, bool visibility)
        {
            if (panel.InvokeRequired)
            {
                object[] args = { panel, visibility };
                this.BeginInvoke(new setVisibilityDelegate(PanelVisibilitySetter), args);
            }
            else
            {
                this.PanelVisibilitySetter(panel, visibility);
            }
        }

        // ----------------------
        delegate void setButtonDelegate(Button button, bool enabled);

        /// <summary>
        /// Runs on the UI thread; only the Enabled state changes, the button text is left as it is.
        /// </summary>
        private void buttonSetter(Button button, bool enabled)
        {
            try
            {
                button.SuspendLayout();
                button.Enabled = enabled;
                button.ResumeLayout();
            }
            catch (ObjectDisposedException)
            {
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Marshalling wrapper for buttonSetter, used by enableGUI and disableGUI.
        /// </summary>
        private void setButton(Button button, bool enabled)
        {
            if (button.InvokeRequired)
            {
                object[] args = { button, enabled };
                this.BeginInvoke(new setButtonDelegate(buttonSetter), args);
            }
            else
            {
                this.buttonSetter(button, enabled);
            }
        }

        // ----------------------

        private void updateNumericUpDown(NumericUpDown nud, NikonCamState cam, Int32 i,
            eNkMAIDCapability cap)
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the number lies outside
            // Minimum..Maximum, so the Enabled update below is then skipped.
            nud.Value = i;
            // The control is enabled only when the camera reports the capability as settable; this
            // rule is shared by every update helper in this group.
            nud.Enabled = cam.capIsSetable(cap);

            GC.KeepAlive(this);
        }


        private void updateLabel(Label l, NikonCamState cam, Double d,
            eNkMAIDCapability cap)
        {
            // The double is shown with the current culture's default formatting, for example 2.5
            // becomes "2.5" or "2,5".
            l.Text = String.Format("{0}", d);
            l.Enabled = cam.capIsSetable(cap);

            GC.KeepAlive(this);
        }

        private void updateLabel(Label l, NikonCamState cam, String s,
            eNkMAIDCapability cap)
        {
            l.Text = s;
            l.Enabled = cam.capIsSetable(cap);

            GC.KeepAlive(this);
        }

        private void updateCheckBox(CheckBox box, NikonCamState cam, Boolean b,
            eNkMAIDCapability cap)
        {
            box.Checked = b;
            box.Enabled = cam.capIsSetable(cap);

            GC.KeepAlive(this);
        }

        private void updateProgressbar(ProgressBar bar, NikonCamState cam, UInt32 v,
            eNkMAIDCapability cap)
        {
            // The unsigned value is cast to int; ProgressBar.Value throws when the result lies
            // outside Minimum..Maximum.
            bar.Value = ((int)v);
            bar.Enabled = cam.capIsSetable(cap);

            GC.KeepAlive(this);
        }


        // ========================================
        unsafe private double[] computeHistogram(Bitmap sourceBMP)
        {
            // Builds a 256-bin brightness histogram from a grayscale copy of the bitmap, scaled so
            // that the fullest bin is 1.0. Any exception is swallowed, and the array is returned as
            // filled so far, all zeros if the failure happened before counting.
            Byte* bPtr;
            // Grayscale copy made from the source bitmap; it is owned by this method and disposed
            // in the finally block.
            Bitmap grbmp = null;
            Int32 stride;
            UInt32 widthInBytes;
            BitmapData sourceData = null;
            UInt32 maxBinCount;

            var histogram = new double[256];

            try
            {

                grbmp = Module1.ConvertColorBitmapToGrayscaleBitmap(sourceBMP);

                // The loop treats each byte as one pixel, so the row width in bytes is taken as
                // the pixel width.
                widthInBytes = (UInt32)grbmp.Width;
                var height = (UInt32)grbmp.Height;
                var r = new Rectangle(0, 0, (Int32)widthInBytes, (Int32)height);

                sourceData = grbmp.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                                grbmp.PixelFormat);
                // Holds the padding bytes after each row, not the full stride. For a width of 100
                // and a Stride of 104, 4 bytes are skipped after every row.
                stride = sourceData.Stride - (Int32)widthInBytes;

                Array.Clear(histogram, 0, histogram.Length);

                bPtr = (Byte*)sourceData.Scan0.ToPointer();
                maxBinCount = 0;
                for (var yIdx = 0u; yIdx < height; yIdx++) // 0 <= yIdx < height
                {
                    for (var xIdx = 0u; xIdx < widthInBytes; xIdx++) // 0 <= xIdx < width
                    {
                        // The byte value (0..255) is the bin index, so no range check is needed.
                        histogram[*bPtr]++;
                        // The count of the fullest bin is the divisor below.
                        if (maxBinCount < histogram[*bPtr])
                        {
                            maxBinCount = (UInt32)histogram[*bPtr];
                        }
                        bPtr++;
                    }

                    // Skips the row padding so that the pointer lands on the first pixel of the
                    // next row.
                    bPtr += stride;
                }

                // The bits are unlocked before normalisation. If an exception occurs earlier, this
                // line is skipped, and the grayscale copy is disposed locked.
                grbmp.UnlockBits(sourceData);

                for (var idx = 0; idx < 256; idx++)
                {
                    // Scales each bin by the fullest bin. With a peak count of 500, a bin holding
                    // 250 becomes 0.5 and the peak becomes 1.0.
                    histogram[idx] /= maxBinCount;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (grbmp != null)
                {
                    grbmp.Dispose();
                }
            }

            GC.KeepAlive(this);
            return histogram;
        }
        /// <summary>
        /// Draws one vertical blue bar per bin on a 256×256 bitmap, bottom-up, and optionally two
        /// red markers. The caller owns the returned bitmap.
        /// </summary>
        private Bitmap renderHistorgramBitmap(double[] histogram, uint idxMin, uint idxMax)
        {
            Bitmap result = null;

            Graphics g = null;
            Pen APen;
            Pen RedPen;

            result = new Bitmap(256, 256);

            g = Graphics.FromImage(result);
            APen = new Pen(Color.Blue, 1.0F);

            for (int i = 0; i < 256; i++)
            {

                // Bin height is mapped to a top coordinate: 1.0 gives 0 (full height), 0.25 gives
                // 192, 0 gives 256 (no visible bar).
                int y = 256 - (int)(histogram[i] * 256.0);

                // Values above 1.0 would give a negative top, so it is clamped to the bitmap edge.
                if (y < 0)
                {
                    y = 0;
                }
                g.DrawLine(APen, i, 256, i, y);
            }

            // An idxMax of 0 means no markers; otherwise red full-height lines mark idxMin and
            // idxMax.
            if (idxMax > 0)
            {
                RedPen = new Pen(Color.Red, 2.0F);

                g.DrawLine(RedPen, (int)idxMin, 256, (int)idxMin, 0);
                g.DrawLine(RedPen, (int)idxMax, 256, (int)idxMax, 0);
                RedPen.Dispose();
            }
            APen.Dispose();
            g.Dispose();

            GC.KeepAlive(this);
            return result;

        }
        // =========================================


        private void nikonDevice_ImageReady(NikonDevice sender, NikonImage image)
        {
            // Handles images sent by the camera. JPEG images are shown in currentPictureBox when
            // one is set. Any image type is written to currentFile when that field is non-empty,
            // except that a non-JPEG image clears currentFile first and so is neither shown nor
            // written.
            FileStream stream = null;
            MemoryStream memStream = null;

            if (image.Type == NikonImageType.Jpeg)
            {
                if (this.currentPictureBox != null)
                {
                    // Display image in Picturebox; the image it replaces is released
                    Image previous = this.currentPictureBox.Image;
                    // The memory stream is not closed here, because an Image created with
                    // FromStream keeps reading from its stream.
                    memStream = new MemoryStream(image.Buffer);
                    this.currentPictureBox.Image = System.Drawing.Image.FromStream(memStream);
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
                // With no target file, showing the JPEG counts as success for doCapture.
                if (this.currentFile.Length == 0)
                {
                    this.imageState = 1;
                }
            }
            else
            {
                // Clearing the field also affects any later ImageReady until doCapture sets a file
                // again.
                this.currentFile = "";
            }
            if (this.currentFile.Length > 0)
            {
                // Any existing file is deleted first, so the buffer replaces it completely.
                if (File.Exists(this.currentFile))
                {
                    File.Delete(this.currentFile);
                }

                stream = new FileStream(this.currentFile, FileMode.Create, FileAccess.Write);

                stream.Write(image.Buffer, 0, image.Buffer.Length);
                stream.Close();
                // Marks success for doCapture only after the file has been written and closed.
                this.imageState = 1;
            }
        }

        private void nikonDevice_CaptureComplete(NikonDevice sender, Int32 data)
        {
            // Clearing captureInProgress ends the wait loop in doCapture.
            this.nikonCamera.isCapturing = false;
            this.captureInProgress = false;
            // Buttons are restored only while the expert-mode panel is shown.
            if (this.panelExpertModeControls.Visible)
            {
                this.resetButtons();
            }
        }

        /// <summary>
        /// performs capturing of an image and reads them from camera/device
        /// </summary>
        private Boolean doCapture(PictureBox toPictureBox, String toFile)
        {
            // The shared fields are set before Capture is called, so the image handlers see the
            // right targets when they run.
            bool result;
            try
            {
                this.currentFile = toFile;
                this.currentPictureBox = toPictureBox;
                this.captureInProgress = true;
                this.imageState = 0;
                // If Capture returns false there is no wait, and the result depends on imageState
                // still being 0, so false is returned.
                if (this.nikonCamera.Capture())
                {
                    // Polls until nikonDevice_CaptureComplete clears the flag, pausing between
                    // checks with Module1.mySleep.
                    while (this.captureInProgress)
                    {
                        Module1.mySleep(10);
                    }
                }
                // True only when an image handler set imageState to 1; a finished capture with no
                // image yields false.
                if (this.imageState == 1)
                {
                    result = true;
                    return result;
                }
            }
            catch (Exception exception)
            {
                // Only an exception whose message is exactly "Cancel_by_User" is turned into a log
                // line and a false result; any other exception is rethrown to the caller.
                if (exception.Message == "Cancel_by_User")
                {
                    this.appendMessageToTextBox(this.richTextBoxLog, "Canceled by user.\n");
                    this.scrollTextBoxtoEnd(this.richTextBoxLog);
                }
                else
                {
                    throw;
                }
            }
            result = false;
            return result;
        }

        /// <summary>
        /// Sets control properties directly, so it must run on the UI thread; it reverses
        /// setButtonsBusy.
        /// </summary>
        private void resetButtons()
        {
            this.buttonCapture.Enabled = true;
            this.buttonFocus.Enabled = true;
            this.buttonAutoSetup.Enabled = true;
            this.buttonTestPhotos.Enabled = true;
            this.buttonReset.Enabled = true;
            this.buttonClearLog.Enabled = true;
            this.buttonRefresh.Enabled = true;
            this.buttonCapture.Text = "Capture";
            this.buttonFocus.Text = "Focus";
            this.buttonAutoSetup.Text = "Auto Setup";
            this.buttonTestPhotos.Text = "Test Photos";
            this.buttonReset.Text = "Reset";
            // The status panel is re-enabled only while the camera is not locked.
            if (!this.nikonCamera.isLocked)
            {
                this.panelStatus.Enabled = true;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Disables the action buttons and labels them "Busy"; resetButtons restores them.
        /// </summary>
        private void setButtonsBusy()
        {
            this.buttonCapture.Enabled = false;
            this.buttonFocus.Enabled = false;
            this.buttonAutoSetup.Enabled = false;
            this.buttonTestPhotos.Enabled = false;
            this.buttonReset.Enabled = false;
            this.buttonClearLog.Enabled = false;
            this.buttonRefresh.Enabled = false;
            this.buttonCapture.Text = "Busy";
            this.buttonFocus.Text = "Busy";
            this.buttonAutoSetup.Text = "Busy";
            this.buttonTestPhotos.Text = "Busy";
            this.buttonReset.Text = "Busy";
            this.panelStatus.Enabled = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes each test's state field to Module1.updateButton for its button.
        /// </summary>
        private void updateGUI()
        {
            Module1.updateButton(this.buttonTakePhotos, this.takePhotosState);
            Module1.updateButton(this.buttonApertureTest, this.apertureTestState);
            Module1.updateButton(this.buttonFocusTest, this.focusTestState);
            GC.KeepAlive(this);
        }

        private void enableGUI()
        {
            // A state of -1 leaves that button untouched, so it stays in whatever state it had.
            if (this.takePhotosState != -1)
            {
                this.setButton(this.buttonTakePhotos, true);
            }
            if (this.focusTestState != -1)
            {
                this.setButton(this.buttonFocusTest, true);
            }
            if (this.apertureTestState != -1)
            {
                this.setButton(this.buttonApertureTest, true);
            }
            // The combo boxes keep their current selection and are only re-enabled.
            this.setComboBox(this.comboBoxApertureMain, null, this.comboBoxApertureMain.SelectedIndex, true);
            this.setComboBox(this.comboBoxShutterMain, null, this.comboBoxShutterMain.SelectedIndex, true);
            this.setComboBox(this.comboBoxISOMain, null, this.comboBoxISOMain.SelectedIndex, true);
            
            this.updateGUI();
        }

        /// <summary>
        /// Unlike enableGUI, this disables all three buttons whatever their state fields hold.
        /// </summary>
        private void disableGUI()
        {
            this.setButton(this.buttonTakePhotos, false);
            this.setButton(this.buttonFocusTest, false);
            this.setButton(this.buttonApertureTest, false);
            this.setComboBox(this.comboBoxApertureMain, null, this.comboBoxApertureMain.SelectedIndex, false);
            this.setComboBox(this.comboBoxShutterMain, null, this.comboBoxShutterMain.SelectedIndex, false);
            this.setComboBox(this.comboBoxISOMain, null, this.comboBoxISOMain.SelectedIndex, false);
            this.updateGUI();
        }

        private void updateWholeGUI(NikonCamState cam)
        {
            try
            {
                // Nothing is refreshed while the camera is capturing, so a capture is not
                // disturbed by reads of its settings.
                if (!cam.isCapturing)
                {
                    // The flag is true while the controls are being refreshed from the camera
                    // state.
                    updateGUIinProgress = true;
                    // The action buttons follow camera presence; buttonReset and buttonClearLog
                    // are left unchanged.
                    if (cam.isPresent)
                    {
                        this.buttonCapture.Enabled = true;
                        this.buttonFocus.Enabled = true;
                        this.buttonAutoSetup.Enabled = true;
                        this.buttonTestPhotos.Enabled = true;
                        this.buttonRefresh.Enabled = true;
                    }
                    else
                    {
                        this.buttonCapture.Enabled = false;
                        this.buttonFocus.Enabled = false;
                        this.buttonAutoSetup.Enabled = false;
                        this.buttonTestPhotos.Enabled = false;
                        this.buttonRefresh.Enabled = false;
                    }
                    this.buttonCamera.Text = cam.nikonDevicename;
                    this.buttonLens.Text = cam.lensinfo;

                    this.updateComboBox(this.comboBoxExposureMode, cam, cam.exposuremode,
                        eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
                    this.updateComboBox(this.comboBoxShootingMode, cam, cam.shootingmode,
                        eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
                    this.updateComboBox(this.comboBoxAperture, cam, cam.aperture,
                        eNkMAIDCapability.kNkMAIDCapability_Aperture);
                    this.updateComboBox(this.comboBoxShutter, cam, cam.shutter,
                        eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
                    this.updateComboBox(this.comboBoxISO, cam, cam.sensitivity,
                        eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
                    this.updateComboBox(this.comboBoxCompressionLevel, cam, cam.compressionlevel,
                        eNkMAIDCapability.kNkMAIDCapability_CompressionLevel);
                    this.updateComboBox(this.comboBoxImageSize, cam, cam.imagesize,
                        eNkMAIDCapability.kNkMAIDCapability_ImageSize);
                    this.updateComboBox(this.comboBoxPictureControl, cam, cam.picturecontrol,
                        eNkMAIDCapability.kNkMAIDCapability_PictureControl);
                    this.updateComboBox(this.comboBoxFocusAreaMode, cam, cam.focusareamode,
                        eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode);
                    this.updateComboBox(this.comboBoxFocusPrefArea, cam, cam.focuspreferredarea,
                        eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea);
                    this.updateComboBox(this.comboBoxAFSPriority, cam, cam.afspriority,
                        eNkMAIDCapability.kNkMAIDCapability_AFsPriority);
                    this.updateComboBox(this.comboBoxAFCPriority, cam, cam.afcpriority,
                        eNkMAIDCapability.kNkMAIDCapability_AFcPriority);
                    this.updateComboBox(this.comboBoxWhiteBalanceMode, cam, cam.wbmode,
                        eNkMAIDCapability.kNkMAIDCapability_WBMode);
                    // These combo boxes are passed no current value, only the capability to query.
                    this.updateComboBox(this.comboBoxMeteringMode, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_MeteringMode);
                    this.updateComboBox(this.comboBoxFocusMode, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_FocusMode);
                    this.updateComboBox(this.comboBoxAFMode, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_AFMode);
                    this.updateComboBox(this.comboBoxAFModeAtLiveview, cam, cam.afmodeAtLiveview,
                        eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView);
                    this.updateComboBox(this.comboBoxLiveViewAF, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea);
                    this.updateProgressbar(this.progressBarBatteryLevel, cam, (uint)cam.batterylevel,
                        eNkMAIDCapability.kNkMAIDCapability_BatteryLevel);
                    this.updateLabel(this.labelExposureStatus, cam, cam.exposurestatus,
                        eNkMAIDCapability.kNkMAIDCapability_ExposureStatus);

                    this.updateComboBox(this.comboBoxCompressionPolicy, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy);
                    this.updateComboBox(this.comboBoxAFLockOnEx, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx);
                    this.updateComboBox(this.comboBoxActive_D_Lighting, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
                    this.updateComboBox(this.comboBoxVignetteControl, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_VignetteControl);
                    this.updateComboBox(this.comboBoxAutoDistortion, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_AutoDistortion);
                    this.updateComboBox(this.comboBoxHDRMode, cam, null,
                        eNkMAIDCapability.kNkMAIDCapability_HDRMode);

                    // The live-view box is ticked for any non-zero isLiveView value.
                    this.updateCheckBox(this.checkBoxLiveView, cam, cam.isLiveView != 0,
                        eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus);
                    this.updateCheckBox(this.checkBoxLockCamera, cam, cam.isLocked,
                        eNkMAIDCapability.kNkMAIDCapability_LockCamera);
                    this.updateCheckBox(this.checkBoxShootNoCard, cam, cam.shootnocard,
                        eNkMAIDCapability.kNkMAIDCapability_ShootNoCard);
                    this.updateCheckBox(this.checkBoxISOControl, cam, cam.isocontrol,
                        eNkMAIDCapability.kNkMAIDCapability_ISOControl);
                    this.updateCheckBox(this.checkBoxNoiseReduction, cam, cam.noisereduction,
                        eNkMAIDCapability.kNkMAIDCapability_NoiseReduction);
                    this.updateCheckBox(this.checkBoxBracketing, cam, cam.enablebracketing,
                        eNkMAIDCapability.kNkMAIDCapability_EnableBracketing);
                    // This box is set directly, without a capability check, so its Enabled state
                    // is not changed.
                    this.checkBoxFocussed.Checked = cam.isFocussed;
                    updateGUIinProgress = false;
                }
            }
            catch (Exception)
            {
            }

            GC.KeepAlive(this);
        }
    }
}
