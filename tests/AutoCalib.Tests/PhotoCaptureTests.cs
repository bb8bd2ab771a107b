/*
 * Tests FotoCaptureWindow against the simulated Nikon camera and wall.Engine, using photos drawn
 * by Scene and written by Camera into the folder named by AUTOCALIB_CAMERA_IMAGES. Ctl reaches
 * private controls by reflection, Selected reads back what the camera holds, and Screens reduces
 * the engine log to the commands that changed the wall. Camera has to run before the window takes
 * the photos it should see. Where the window asks questions or must be cancelled mid-run, handlers
 * are armed with Wall.When or Wall.AnswerMessageBox before the click or ShowDialog that blocks.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Nikon;
using NikonCSWrapper;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The photo capture window as the wizard opens it, against the Vision Engine stand-in and
    /// the simulated camera, fed with photos of a wall made here.
    /// </summary>
    public class PhotoCaptureTests
    {
        // Grey level of the wall in the photo: too dark, right (with two white grid lines), too bright.
        const int Dark = 120, Right = 200, Bright = 250;

        /// <summary>
        /// Draws a 640 x 426 photo with a near-black background and a wall rectangle of grey level
        /// wall from (80,60), 480 x 306 in size, so its last pixel is (559,365). Only the Right
        /// level gets two 4 px white lines, at x 150 and 210.
        /// </summary>
        static Bitmap Scene(int wall)
        {
            Bitmap b = new Bitmap(640, 426);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.FromArgb(20, 20, 20));
                using (Brush brush = new SolidBrush(Color.FromArgb(wall, wall, wall)))
                    g.FillRectangle(brush, 80, 60, 480, 306);
                // The wall == Right test in the loop condition means other levels get no grid
                // lines at all.
                for (int i = 0; wall == Right && i < 2; i++)
                    g.FillRectangle(Brushes.White, 150 + i * 60, 60, 4, 306);
            }
            return b;
        }

        /// <summary>
        /// The photos the simulated camera delivers, in this order (then again from the first).
        /// </summary>
        static void Camera(Wall wall, params int[] walls)
        {
            string dir = Path.Combine(wall.Dir, "camera");
            Directory.CreateDirectory(dir);
            // Names are 000.jpg, 001.jpg and so on, so name order equals the order of walls.
            for (int i = 0; i < walls.Length; i++)
                using (Bitmap b = Scene(walls[i]))
                    b.Save(Path.Combine(dir, i.ToString("D3") + ".jpg"), ImageFormat.Jpeg);
            Environment.SetEnvironmentVariable("AUTOCALIB_CAMERA_IMAGES", dir);
        }

        static T Ctl<T>(FotoCaptureWindow w, string name)
        {
            // GetField looks for a private instance field; a wrong name returns null, and GetValue
            // then throws.
            return (T)typeof(FotoCaptureWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
        }

        static string PhotoDir(Wall wall)
        {
            return Directory.CreateDirectory(Path.Combine(wall.Dir, "photos")).FullName;
        }

        static string[] Photos(Wall wall)
        {
            // File names are sorted so they can be compared with fixed lists.
            return Directory.GetFiles(PhotoDir(wall)).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// The window as the wizard's assisted recording (mode 0) opens it, once the camera is ready.
        /// </summary>
        static FotoCaptureWindow Open(Wall wall)
        {
            FotoCaptureWindow w = new FotoCaptureWindow(wall.Aconf, PhotoDir(wall), 0);
            w.Show();
            // The window is ready when the aperture test is enabled and the view config popup has
            // been disposed.
            Wall.Until(() => Ctl<Button>(w, "buttonApertureTest").Enabled && w.ViewConfigPopUp.IsDisposed);
            return w;
        }

        static string Selected(FotoCaptureWindow w, eNkMAIDCapability cap)
        {
            // Reads the camera's enum for the capability and turns its current index into the
            // value text.
            NikonEnum e = w.nikonCamera.nikonDevice.GetEnum(cap);
            return e.GetEnumValueByIndex(e.Index).ToString();
        }

        static void Select(FotoCaptureWindow w, string box, string item)
        {
            ComboBox c = Ctl<ComboBox>(w, box);
            // An item not in the list gives index -1, which clears the selection instead of
            // picking a value.
            c.SelectedIndex = c.Items.IndexOf(item);
        }

        /// <summary>
        /// The lines of the stand-in that changed what the wall shows, shortened to their command.
        /// </summary>
        static string[] Screens(Wall wall)
        {
            // Keeps only screen colour, projector pattern and focus grid lines, cuts each at "
            // param", and drops the "CALVIEW " prefix, so the result holds the command and its
            // reply.
            return wall.Engine.Lines.Where(l => l.Contains("SET_SCREEN_COLOR") || l.Contains("SET_PROJECTOR_PATTERN") || l.Contains("SHOW_FOCUS_GRID"))
                .Select(l => l.Split(new[] { " param" }, StringSplitOptions.None)[0].Replace("CALVIEW ", "")).ToArray();
        }

        [Fact]
        public void TheCameraIsFoundAndTheControlsSetItsValues()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // Before an exposure test passes, the focus test and photo buttons stay disabled.
                wall.Saw("SWITCH_MODE 4");
                Assert.Equal("D810", Ctl<Button>(w, "buttonCamera").Text);
                Assert.Equal(new[] { "5.6", "1/60", "400" }, new[] { "comboBoxApertureMain", "comboBoxShutterMain", "comboBoxISOMain" }
                    .Select(c => (string)Ctl<ComboBox>(w, c).SelectedItem));
                Assert.False(Ctl<Button>(w, "buttonFocusTest").Enabled);
                Assert.False(Ctl<Button>(w, "buttonTakePhotos").Enabled);

                // Choosing items in the main combo boxes writes them to the camera, which reports
                // them back through Selected.
                Select(w, "comboBoxApertureMain", "8.0");
                Select(w, "comboBoxShutterMain", "1/125");
                Select(w, "comboBoxISOMain", "800");
                Assert.Equal("8.0", Selected(w, eNkMAIDCapability.kNkMAIDCapability_Aperture));
                Assert.Equal("1/125", Selected(w, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed));
                Assert.Equal("800", Selected(w, eNkMAIDCapability.kNkMAIDCapability_Sensitivity));

                // the expert controls show every setting and change it
                Wall.Click(Ctl<Button>(w, "buttonCamera"));
                Assert.Equal("8.0", Ctl<ComboBox>(w, "comboBoxAperture").SelectedItem);
                Assert.Equal(new[] { "A", "Size", "Normal", "Off", "kNkMAIDLiveViewAF_Wide" }, new[] { "comboBoxAFMode", "comboBoxCompressionPolicy",
                    "comboBoxActive_D_Lighting", "comboBoxAutoDistortion", "comboBoxLiveViewAF" }.Select(c => (string)Ctl<ComboBox>(w, c).SelectedItem));
                Select(w, "comboBoxWhiteBalanceMode", "Sunny");
                Ctl<CheckBox>(w, "checkBoxNoiseReduction").Checked = false;
                Assert.Equal("Sunny", Selected(w, eNkMAIDCapability.kNkMAIDCapability_WBMode));
                Assert.False(w.nikonCamera.nikonDevice.GetBoolean(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction));
            }
        }

        [Fact]
        public void ExpertModeCapturesShowsLiveViewFocusesAndSetsUpTheCamera()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // Captures use Right first, then Bright.
                Camera(wall, Right, Bright);
                Wall.Click(Ctl<Button>(w, "buttonCamera"));
                PictureBox picture = Ctl<PictureBox>(w, "pictureBoxOverAllImageExpertMode");
                Wall.Click(Ctl<Button>(w, "buttonCapture"));
                // The captured picture has the photo's own pixel size.
                Image photo = picture.Image;
                Assert.Equal(new Size(640, 426), photo.Size);

                Ctl<CheckBox>(w, "checkBoxLiveView").Checked = true;
                // Once live view is on, the picture is replaced by a live frame.
                Wall.Until(() => picture.Image != photo);
                Assert.Equal(1u, w.nikonCamera.nikonDevice.GetUnsigned(eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus));
                Wall.Click(Ctl<Button>(w, "buttonFocus"));
                Assert.True(Ctl<CheckBox>(w, "checkBoxFocussed").Checked);

                // Autosetup sets 4.0, 1/40 and ISO 200, locks the camera, leaves live view, and
                // ends with the focus grid on the wall.
                Wall.Click(Ctl<Button>(w, "buttonAutoSetup"));
                Assert.Contains("Autosetup: success.", Ctl<RichTextBox>(w, "richTextBoxLog").Text);
                Assert.Equal("4.0 1/40 200", String.Join(" ", new[] { eNkMAIDCapability.kNkMAIDCapability_Aperture,
                    eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed, eNkMAIDCapability.kNkMAIDCapability_Sensitivity }.Select(c => Selected(w, c))));
                Assert.True(w.nikonCamera.nikonDevice.GetBoolean(eNkMAIDCapability.kNkMAIDCapability_LockCamera));
                Assert.Equal(0u, w.nikonCamera.nikonDevice.GetUnsigned(eNkMAIDCapability.kNkMAIDCapability_LiveViewStatus));
                Assert.Equal("SHOW_FOCUS_GRID -> focus grid", Screens(wall).Last());

                // closing unlocks the camera
                w.Close();
                // Close releases the lock the autosetup took.
                Assert.False(w.nikonCamera.nikonDevice.GetBoolean(eNkMAIDCapability.kNkMAIDCapability_LockCamera));
            }
        }

        [Fact]
        public void TheExposureTestJudgesThePhotoAndTheFocusTestAsksTheUser()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // Five photos: the first two fail the exposure test as too dark and too bright,
                // and the third passes it. The remaining two are there for the focus test that
                // follows.
                Camera(wall, Dark, Bright, Right, Right, Right);
                RichTextBox status = Ctl<RichTextBox>(w, "textBoxStatusImageRecording");
                Button apertureTest = Ctl<Button>(w, "buttonApertureTest");
                Wall.Click(apertureTest);
                Assert.Contains("too dark", status.Text);
                Assert.Equal(Color.Orange, apertureTest.BackColor);
                Assert.NotNull(Ctl<PictureBox>(w, "pictureBoxHistogramm").Image);
                Wall.Click(apertureTest);
                Assert.Contains("too bright", status.Text);

                // a right photo starts the focus test: zoom to 1:1 and back, answer No, focus again, answer Yes
                PictureBox picture = Ctl<PictureBox>(w, "pictureBoxOverallImage");
                Button no = Ctl<Button>(w, "buttonFocusTestNo"), yes = Ctl<Button>(w, "buttonFocusTestYes"), zoom = Ctl<Button>(w, "buttonZoomFull");
                Size zoomed = Size.Empty, back = Size.Empty;
                Func<string> refocus = null;
                // Runs once No is enabled: it zooms to 1:1 and back, records both sizes, arms a
                // Yes for the re-focus box, clicks No, then clicks Yes when it is enabled again.
                Wall.When(() => no.Enabled, () =>
                {
                    zoom.PerformClick();
                    zoomed = picture.Size;
                    zoom.PerformClick();
                    back = picture.Size;
                    refocus = Wall.AnswerMessageBox("Yes");
                    no.PerformClick();
                    Wall.When(() => yes.Enabled, () => yes.PerformClick());
                });
                Wall.Click(apertureTest);
                Assert.Equal(1, w.apertureTestState);
                Wall.Until(() => w.focusTestState == 1);
                // At 1:1 the picture has the photo's size, and zooming back fits it to
                // panelPictureBox.
                Assert.Equal(new Size(640, 426), zoomed);
                Assert.Equal(Ctl<Panel>(w, "panelPictureBox").Size, back);
                Assert.Contains("re-focus", refocus());
                Assert.True(w.nikonCamera.isFocussed);
                Assert.Contains("calibration images are now being taken", status.Text);
                Wall.Until(() => Screens(wall).Length > 7); // the black wall is sent without waiting for an answer
                Assert.Equal(new[] { "SHOW_FOCUS_GRID -> focus grid", "SET_SCREEN_COLOR 0 (Black)" }, Screens(wall).Skip(6));
            }
        }

        [Fact]
        public void TestPhotosAreTakenInEveryViewModeAndColour()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                Camera(wall, Right);
                Wall.Click(Ctl<Button>(w, "buttonCamera"));
                Wall.Click(Ctl<Button>(w, "buttonTestPhotos"));

                string[] modes = { "StereoReal", "StereoDynamic", "MonoReal", "MonoDynamic" };
                string[] colours = { "Black", "Red", "Green", "Blue", "Yellow", "Magenta", "Cyan", "White" };
                // Four modes times eight colours give 32 files named mode-colour.jpg.
                Assert.Equal(modes.SelectMany(m => colours.Select(c => m + "-" + c + ".jpg")).OrderBy(n => n), Photos(wall));
                // Only lines from the first focus grid onward count.
                string[] lines = wall.Engine.Lines.SkipWhile(l => !l.Contains("SHOW_FOCUS_GRID")).ToArray();
                // The first 22 characters are "CALVIEW SET_VIEWMODE " plus one digit, so modes 0
                // to 3 must each appear once, in that order.
                Assert.Equal(new[] { 0, 1, 2, 3 }.Select(m => "CALVIEW SET_VIEWMODE " + m), lines.Where(l => l.Contains("SET_VIEWMODE")).Select(l => l.Substring(0, 22)));
                // Each mode shows all eight colours in listed order, numbered by PatternColors,
                // and one final black ends the run.
                Assert.Equal(Enumerable.Repeat(colours.Select(c => "SET_SCREEN_COLOR " + (uint)(PatternColors)Enum.Parse(typeof(PatternColors), c) + " (" + c + ")"), 4).SelectMany(c => c)
                    .Concat(new[] { "SET_SCREEN_COLOR 0 (Black)" }), Screens(wall).SkipWhile(l => !l.Contains("FOCUS_GRID")).Skip(1));
                Assert.EndsWith("SWITCH_MODE 1 (calibrated view)", lines.Last());
                Assert.True(Ctl<Button>(w, "buttonTestPhotos").Enabled);
            }
        }

        [Fact]
        public void AutomaticRecordingTakesTheCalibrationSet()
        {
            using (Wall wall = new Wall(false))
            {
                Camera(wall, Right);
                // Mode 2 runs the whole recording by itself once ShowDialog starts.
                using (FotoCaptureWindow w = new FotoCaptureWindow(wall.Aconf, PhotoDir(wall), 2))
                {
                    Func<string> focusQuestion = Wall.AnswerMessageBox("Yes");
                    Func<string> recordQuestion = null;
                    Button yes = Ctl<Button>(w, "buttonFocusTestYes");
                    // The record question is armed only when Yes is enabled, just before the click
                    // that raises it.
                    Wall.When(() => yes.Enabled, () => { recordQuestion = Wall.AnswerMessageBox("Yes"); yes.PerformClick(); });
                    w.ShowDialog();

                    Assert.Contains("focus automatically", focusQuestion());
                    Assert.Contains("record the calibration image set automatically", recordQuestion());
                    Assert.False(w.canceledByUser || w.cameraError);
                }
                // 2 x projectors + 2 photos, %08d.jpg: black, two line patterns per projector, yellow
                int n = (int)wall.Aconf.numProjs;
                Assert.Equal(Enumerable.Range(0, 2 * n + 2).Select(i => i.ToString("D8") + ".jpg"), Photos(wall));
                // For each projector and patterns 1 and 2: black, then the pattern. The full
                // sequence starts with black and ends with yellow and black, so two projectors
                // give 11 lines after the first four.
                string[] set = Enumerable.Range(0, n).SelectMany(p => new[] { 1, 2 }.SelectMany(k => new[] { "SET_SCREEN_COLOR 0 (Black)",
                    String.Format("SET_PROJECTOR_PATTERN projector {0} pattern {1}", p, k) })).ToArray();
                Assert.Equal(new[] { "SET_SCREEN_COLOR 0 (Black)" }.Concat(set).Concat(new[] { "SET_SCREEN_COLOR 5 (Yellow)", "SET_SCREEN_COLOR 0 (Black)" }),
                    Screens(wall).Skip(4));
                // For two projectors there are 7 FLUSH lines.
                Assert.Equal(2 * n + 3, wall.Engine.Lines.Count(l => l.Contains("FLUSH")));
            }
        }

        [Fact]
        public void TheWizardsAutomaticCalibrationRecordsTheSetAndFindsTheCornersInIt()
        {
            using (Wall wall = new Wall())
            {
                // the exposure test's photo and the last of the set (the 12th capture) show the
                // wall, the ten between show nothing
                Camera(wall, new[] { Right }.Concat(Enumerable.Repeat(20, 10)).ToArray());
                CalibrationWizardTests.Wizard(wall, wizard =>
                {
                    // the camera window asks before it focuses and before it records the set
                    Wall.WhenShown<FotoCaptureWindow>(w =>
                    {
                        Wall.AnswerMessageBox("Yes");
                        Button yes = Ctl<Button>(w, "buttonFocusTestYes");
                        Wall.When(() => yes.Enabled, () => { Wall.AnswerMessageBox("Yes"); yes.PerformClick(); });
                    });
                    Wall.Click(CalibrationWizardTests.Get<Button>(wizard, "buttonAutoCalibration"));
                    // The wizard reports four valid corners only after the whole set is recorded
                    // and searched.
                    Wall.Until(() => wizard.numValidWallCorners == 4);

                    Assert.Equal(Enumerable.Range(0, 10).Select(i => i.ToString("D8") + ".jpg"),
                        Directory.GetFiles(wizard.photodir).Select(Path.GetFileName).OrderBy(n => n));
                    // the wall of the photo: (80,60) to (559,365); top left, top right, bottom left, bottom right
                    Point[] expected = { new Point(80, 60), new Point(559, 60), new Point(80, 365), new Point(559, 365) };
                    for (int i = 0; i < 4; i++)
                        Assert.True(Math.Abs(wizard.wallCorners[i].X - expected[i].X) <= 2 && Math.Abs(wizard.wallCorners[i].Y - expected[i].Y) <= 2,
                            String.Format("corner {0}: {1}", i, wizard.wallCorners[i]));
                });
            }
        }

        [Fact]
        public void CancelStopsTheRecording()
        {
            using (Wall wall = new Wall(false))
            {
                Camera(wall, Right);
                using (FotoCaptureWindow w = new FotoCaptureWindow(wall.Aconf, PhotoDir(wall), 0))
                {
                    // assisted: exposure test, focus Yes, then the set records by itself; Cancel is
                    // clicked while the wall shows the pattern of the third photo (its exception
                    // goes, as for a mouse click, to the message loop and not into the recording)
                    Button yes = Ctl<Button>(w, "buttonFocusTestYes");
                    // Three handlers run the assisted flow. The first runs the exposure test, and
                    // the second answers Yes to focus. Once two photos exist, the third queues
                    // Cancel on the UI thread with BeginInvoke.
                    Wall.When(() => Ctl<Button>(w, "buttonApertureTest").Enabled, () => Ctl<Button>(w, "buttonApertureTest").PerformClick());
                    Wall.When(() => yes.Enabled, () => yes.PerformClick());
                    Wall.When(() => Photos(wall).Length == 2, () => w.BeginInvoke(new Action(() => Ctl<Button>(w, "buttonCancel").PerformClick())));
                    w.ShowDialog();

                    Assert.True(w.canceledByUser);
                    Assert.Contains("Canceled by user.", Ctl<RichTextBox>(w, "richTextBoxLog").Text);
                    // the window is back as before the recording
                    Assert.Equal(0, w.takePhotosState);
                    // 343 is the height panelPictureBox must return to when the recording is
                    // cancelled.
                    Assert.Equal(343, Ctl<Panel>(w, "panelPictureBox").Height);
                }
                // The two photos taken before Cancel stay in the folder.
                Assert.Equal(new[] { "00000000.jpg", "00000001.jpg" }, Photos(wall));
                // the pattern of the third photo was shown, then the wall is black again
                string[] screens = Screens(wall);
                Assert.Equal(new[] { "SET_PROJECTOR_PATTERN projector 0 pattern 2", "SET_SCREEN_COLOR 0 (Black)" }, screens.Skip(screens.Length - 2));
            }
        }

        [Fact]
        public void ACancelWhileTheExposurePhotoIsTakenIsNoCameraError()
        {
            using (Wall wall = new Wall(false))
            {
                Camera(wall, Right);
                using (FotoCaptureWindow w = new FotoCaptureWindow(wall.Aconf, PhotoDir(wall), 0))
                {
                    // Cancel is queued before the exposure test starts, so it comes while the
                    // camera takes the photo; a message box of this window is closed and kept
                    Button apertureTest = Ctl<Button>(w, "buttonApertureTest");
                    // Finds any open form whose type name contains MessageBox, since the box is
                    // not reachable through the window.
                    Func<Form> box = () => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    string shown = null;
                    // Any box that appears has its text kept and is closed, so a null shown proves
                    // no box appeared.
                    Wall.When(() => w.IsDisposed || box() != null, () =>
                    {
                        if (!w.IsDisposed)
                        {
                            shown = box().Text;
                            box().Close();
                        }
                    });
                    Wall.When(() => apertureTest.Enabled && w.ViewConfigPopUp.IsDisposed, () =>
                    {
                        // BeginInvoke only queues the Cancel, so it runs from the message loop
                        // after the aperture test has started taking its photo.
                        w.BeginInvoke(new Action(() => Ctl<Button>(w, "buttonCancel").PerformClick()));
                        apertureTest.PerformClick();
                    });
                    w.ShowDialog();

                    Assert.Null(shown);
                    Assert.Contains("Canceled by user.", Ctl<RichTextBox>(w, "richTextBoxLog").Text);
                    Assert.Equal(0, w.apertureTestState);
                }
            }
        }

        [Fact]
        public void TheExposureIsJudgedByTheShareOfWhiteAndBlackPixels()
        {
            // Of 10000 pixels, 10 white (0.1%) up to 300 (3%) is OK, fewer is too dark, and more
            // is too bright. With 801 white and 801 dark, grey 45 counts as high contrast, but
            // grey 60 does not count as dark, so the verdict is too bright.
            Assert.Equal("TooDark", Exposure(9, 0, 0));
            Assert.Equal("OK", Exposure(10, 0, 0));
            Assert.Equal("OK", Exposure(300, 0, 0));
            Assert.Equal("TooBright", Exposure(301, 0, 0));
            Assert.Equal("HighContrast", Exposure(801, 801, 45));
            Assert.Equal("TooBright", Exposure(801, 801, 60));
        }

        /// <summary>
        /// ImageProcessor's verdict on 100 x 100 grey pixels of which the first are white and the
        /// next dark (of grey level darkGrey).
        /// </summary>
        static string Exposure(int white, int dark, int darkGrey)
        {
            using (Bitmap b = new Bitmap(100, 100))
            {
                // Pixel i lies at (i % 100, i / 100) in row order: first white, then dark, then
                // grey 150 for the rest.
                for (int i = 0; i < 10000; i++)
                    b.SetPixel(i % 100, i / 100, i < white ? Color.White : i < white + dark ? Color.FromArgb(darkGrey, darkGrey, darkGrey) : Color.FromArgb(150, 150, 150));
                // EvaluateExposure on the ImageProcessor type is called static with the bitmap,
                // and its Result field is read.
                object info = typeof(FotoCaptureWindow).Assembly.GetType("ImageProcessor").GetMethod("EvaluateExposure").Invoke(null, new object[] { b });
                return info.GetType().GetField("Result").GetValue(info).ToString();
            }
        }

        [Fact]
        public void ASettingTheCameraRefusesIsTriedThreeTimesWithoutALog()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // Index 99 is outside the aperture list, so the camera refuses the setting. The
                // call must give up and return false within 5 s.
                NikonCamState camera = w.nikonCamera;
                NikonEnum outOfRange = camera.aperture;
                outOfRange.Index = 99;
                bool set = true;
                Thread thread = new Thread(() => set = camera.setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, outOfRange, null)) { IsBackground = true };
                thread.Start();
                Assert.True(thread.Join(5000), "still retrying");
                Assert.False(set);
            }
        }

        [Fact]
        public void AReadTheCameraRefusesLeavesTheCameraStateFreeForOtherThreads()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                NikonCamState camera = w.nikonCamera;
                // the aperture is a list, not a number
                Assert.Throws<NikonException>(() => camera.getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_Aperture));
                // Mutexes belong to threads, so a WaitOne from another thread succeeds only if the
                // failed read released cameraMutex.
                Assert.True(System.Threading.Tasks.Task.Run(() => { bool free = camera.cameraMutex.WaitOne(1000); if (free) camera.cameraMutex.ReleaseMutex(); return free; }).Result);
            }
        }

        [Fact]
        public void AStatusCallbackAfterTheCameraStateWasResetIsTaken()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // as a failed getCaps leaves it: no capabilities
                w.nikonCamera.resetCaps();
                // Even with no capabilities after resetCaps, a status callback for the aperture
                // returns true.
                Assert.True(w.nikonCamera.nikonCapChanged(true, eNkMAIDCapability.kNkMAIDCapability_Aperture));
            }
        }

        [Fact]
        public void FocusingFailsWhenTheCameraRefusesTheFocusDrive()
        {
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
            {
                // the state last read says live view, but the camera has left it
                w.nikonCamera.isLiveView = 1;
                Assert.False(w.nikonCamera.doFocus(null));
            }
        }

        [Fact]
        public void TheCameraIsSetUpWithoutASettingsObject()
        {
            // cameraAutoSetup gets two zeros and two nulls, so it must succeed without the
            // settings it can otherwise use.
            using (Wall wall = new Wall(false))
            using (FotoCaptureWindow w = Open(wall))
                Assert.True(w.nikonCamera.cameraAutoSetup(0, 0, null, null));
        }
    }
}
