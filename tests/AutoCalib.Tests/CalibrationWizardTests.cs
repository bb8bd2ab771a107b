/*
 * Tests of NewCalibrationWindow, opened behind a PIN and driven through its private controls,
 * which Get reaches by field name through reflection. Wizard runs a test's steps inside the
 * handler for the shown window. It keeps any exception thrown there and rethrows it after the
 * opening click returns, so a failed assertion inside the window still fails the test. Photos
 * writes ten JPEG files, the last one holding the yellow quadrilateral. AddPhotos,
 * ToDetectedCorners and Answer carry those photos through recording, corner search and
 * computation, and the tests then check the engine log, the chunk file and the saved settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The calibration wizard, opened from MainWindow's "New Calibration" button behind the PIN,
    /// driven through its own controls against the Vision Engine stand-in.
    /// </summary>
    public class CalibrationWizardTests
    {
        // the wall in the all-yellow photo: top left, top right, bottom right, bottom left
        static readonly Point[] Quad = { new Point(250, 200), new Point(800, 220), new Point(780, 600), new Point(230, 580) };

        /// <summary>
        /// Reads an instance field, public or not, by name and casts it. For a name that does not
        /// exist, GetField returns null and the GetValue call then throws.
        /// </summary>
        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        static void Click(Form w, string button)
        {
            Wall.Click(Get<Button>(w, button));
        }

        /// <summary>
        /// Sets up a handler for the next PasswordWindow that types the PIN into its first text box
        /// and clicks OK, so it has to be called before the click that shows that window.
        /// </summary>
        static void EnterPin(string pin)
        {
            Wall.WhenShown<PasswordWindow>(p =>
            {
                Wall.Controls(p).OfType<TextBox>().First().Text = pin;
                Wall.Controls(p).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>
        /// Opens the wizard with the right PIN and runs the steps in it; it is closed afterwards if
        /// the steps left it open.
        /// </summary>
        internal static void Wizard(Wall wall, Action<NewCalibrationWindow> steps)
        {
            // Holds an exception thrown by the steps inside the handler, so it can be rethrown
            // outside once the window is gone.
            Exception failure = null;
            Wall.Click(wall.Window.buttonCalibrationMangement);
            EnterPin("4711");
            Wall.WhenShown<NewCalibrationWindow>(w =>
            {
                try
                {
                    // The steps start only once the camera panel, the wizard's first page, is
                    // visible.
                    Wall.Until(() => Get<Panel>(w, "panelCamera").Visible);
                    steps(w);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // Steps that finish the wizard leave it hidden; in every other case, failed or
                // not, it is closed here.
                if (w.Visible)
                    w.Close();
            });
            Wall.Click(wall.Window.buttonNewCalibration);
            // ExceptionDispatchInfo keeps the original stack trace, so the report points into the
            // steps where the failure happened.
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Ten photos %08d.jpg (4 projectors: black, 2 x 4 patterns, the all-yellow wall); the last
        /// shows the yellow wall Quad on a dark background.
        /// </summary>
        static string[] Photos(Wall wall)
        {
            string dir = Path.Combine(wall.Dir, "photos");
            Directory.CreateDirectory(dir);
            string[] files = new string[10];
            for (int i = 0; i < files.Length; i++)
            {
                // D8 pads the index to eight digits, giving 00000000.jpg to 00000009.jpg.
                files[i] = Path.Combine(dir, i.ToString("D8") + ".jpg");
                using (Bitmap photo = new Bitmap(1024, 768))
                {
                    using (Graphics g = Graphics.FromImage(photo))
                    {
                        // Every photo is dark grey at 25, 25, 25, and only index 9 gets the yellow
                        // Quad filled in.
                        g.Clear(Color.FromArgb(25, 25, 25));
                        if (i == files.Length - 1)
                            g.FillPolygon(Brushes.Yellow, Quad);
                    }
                    photo.Save(files[i], ImageFormat.Jpeg);
                }
            }
            return files;
        }

        /// <summary>
        /// Adds photo files through the wizard's file dialog, as a user types their names.
        /// </summary>
        static void AddPhotos(Form w, IEnumerable<string> files)
        {
            Wall.WhenShown<Form>(d =>
            {
                // The exact type check skips ComboBox subclasses, and the DropDown style picks the
                // box that can be typed into, the file name box.
                ComboBox name = Wall.Controls(d).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                // Ampersands mark mnemonic letters in button texts, so they are dropped before the
                // text is compared.
                Button open = Wall.Controls(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open");
                // first into a folder that stays, as Mono's dialog starts in the last one it was in
                name.Text = Path.GetTempPath();
                open.PerformClick();
                // Each path is quoted and the paths are joined by spaces, the form a file dialog
                // takes for several files at once.
                name.Text = String.Join(" ", files.Select(f => "\"" + f + "\""));
                open.PerformClick();
            }, f => f.GetType().Name == "DialogForm");
            Click(w, "buttonAddManualPhoto");
        }

        /// <summary>
        /// Manual recording with all photos added, then on to the corners, whose automatic search
        /// is accepted; waits until four corners were found.
        /// </summary>
        static void ToDetectedCorners(Form w, string[] photos)
        {
            Click(w, "buttonAssistedCalibration");
            Click(w, "buttonStartManualRecordig");
            AddPhotos(w, photos);
            // The Yes answer is set up before Next, since the question about searching for the
            // corners comes up on that click; its text is checked only once four corners are
            // listed.
            Func<string> question = Wall.AnswerMessageBox("Yes");
            Click(w, "buttonNextFinish");
            // The search may end after the click returns, so the test waits until the list holds
            // four corners.
            Wall.Until(() => Get<ListBox>(w, "listBoxWallCorners").Items.Count == 4);
            Assert.Contains("searched for automatically", question());
        }

        /// <summary>
        /// Answers the next message boxes in turn with these buttons; the list gets their texts.
        /// Each answer is set up before the box before it is closed, as the program may open the
        /// next one from there.
        /// </summary>
        internal static List<string> Answer(params string[] buttons)
        {
            List<string> texts = new List<string>();
            Form answered = null;
            Action next = null;
            // next is declared before it is assigned, so the lambda can call itself to arm the
            // handler for the following box.
            next = () => Wall.WhenShown<Form>(box =>
            {
                answered = box;
                // The text is read from the private msgbox_text field of the message box form.
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                // After the Add, texts.Count is this box's position, counting from 1, so
                // Answer("Yes", "No") gives Yes to the first box and No to the second.
                string button = buttons[texts.Count - 1];
                // No handler is armed after the last button.
                if (texts.Count < buttons.Length)
                    next();
                Wall.Controls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            }, f => f != answered && f.GetType().Name.Contains("MessageBox"));
            next();
            return texts;
        }

        /// <summary>
        /// The wizard's message box reports progress, for example how many photos are still
        /// missing.
        /// </summary>
        static string Message(Form w)
        {
            return Get<TextBox>(w, "textBoxSystemMessage").Text;
        }

        /// <summary>
        /// A wrong PIN brings a Wrong PIN box and the wizard stays closed. Its handler, still
        /// unused, then fires on the second try with 4711.
        /// </summary>
        [Fact]
        public void TheWizardOpensOnlyWithTheRightPin()
        {
            using (Wall wall = new Wall())
            {
                bool opened = false;
                Wall.WhenShown<NewCalibrationWindow>(w => { opened = true; w.Close(); });
                Wall.Click(wall.Window.buttonCalibrationMangement);
                EnterPin("1234");
                Func<string> refused = Wall.AnswerMessageBox("OK");
                Wall.Click(wall.Window.buttonNewCalibration);
                Assert.Contains("Wrong PIN", refused());
                Assert.False(opened);

                EnterPin("4711");
                Wall.Click(wall.Window.buttonNewCalibration);
                Assert.True(opened);
            }
        }

        [Fact]
        public void CameraStep_TheChosenModelSizeAndQualityAreKeptInTheSettings()
        {
            using (Wall wall = new Wall())
            {
                Wizard(wall, w =>
                {
                    Assert.Equal(Color.MediumSeaGreen, Get<Button>(w, "buttonCamera_1").BackColor);   // D810 of the settings
                    Click(w, "buttonCamera_2");
                    Click(w, "buttonCameraResolutionMedium");
                    Click(w, "buttonCameraQualityBasic");
                    // A D750 at medium resolution shows 4512 x 3008.
                    Assert.Contains("4512 x 3008", Get<RichTextBox>(w, "textBoxImageResolution").Text);
                    Click(w, "buttonNextFinish");
                    Assert.True(Get<Panel>(w, "panelProjectorParameters").Visible);
                });
                // A new VRWall reads the settings file again, so these checks see what was written
                // to disk.
                VRWall saved = new VRWall(wall.SettingsFile);
                Assert.Equal("D750", saved.CamModel);
                Assert.Equal(1, saved.CamCaptureMode);
                Assert.Equal(2, saved.CamQualityMode);
                Assert.Equal(new uint[] { 4512, 3008 }, saved.CamResolution);
            }
        }

        [Fact]
        public void ProjectorStep_PatternsShowAllAndBorderOffsets()
        {
            using (Wall wall = new Wall())
            {
                Wizard(wall, w =>
                {
                    // Opening the projector page sends SWITCH_MODE 4 and shows pattern 2 on
                    // projector 0.
                    Click(w, "buttonProjectors");
                    wall.Saw("SWITCH_MODE 4");
                    wall.Saw("SET_PROJECTOR_PATTERN projector 0 pattern 2");
                    // The engine counts projectors from 0 and the information text from 1, so
                    // index 1 is shown as Projector 2.
                    Click(w, "buttonCurrentProjectorInc");
                    wall.Saw("SET_PROJECTOR_PATTERN projector 1 pattern 2");
                    string info = Get<RichTextBox>(w, "richTextBoxProjectorInformation").Text;
                    Assert.Contains("Projector 2", info);
                    Assert.Contains("1920 x 1080", info);
                    Assert.Contains("127.0.0.12", info);
                    Click(w, "buttonShowAllProjectors");
                    wall.Saw("SHOW_ALL_PATTERNS");

                    // These side names match the control names, Buttom included.
                    string[] sides = { "Left", "Top", "Right", "Buttom" };
                    // Two increments and one decrement per side leave each side at 1, as both the
                    // SET_OFFSET line and the saved settings show.
                    foreach (string side in sides)
                    {
                        Click(w, "repeatButtonOffset" + side + "Inc");
                        Click(w, "repeatButtonOffset" + side + "Inc");
                    }
                    foreach (string side in sides)
                        Click(w, "repeatButtonOffset" + side + "Dec");
                    wall.Saw("SET_OFFSET projector 1 left 1 top 1 right 1 bottom 1");
                    // Going back to the camera page makes SWITCH_MODE 1 the latest mode switch.
                    Click(w, "buttonCamera");
                    Assert.Contains("SWITCH_MODE 1", wall.Engine.Lines.Last(l => l.Contains("SWITCH_MODE")));
                });
                // projectors[1] is the projector selected above with the increment button.
                Assert.Equal(new uint[] { 1, 1, 1, 1 }, new VRWall(wall.SettingsFile).projectors[1].offset);
            }
        }

        [Fact]
        public void ManualRecording_PatternsInTurnAndThePhotoCount()
        {
            using (Wall wall = new Wall())
            {
                string[] photos = Photos(wall);
                Wizard(wall, w =>
                {
                    Click(w, "buttonAssistedCalibration");
                    Click(w, "buttonStartManualRecordig");
                    // Manual recording starts with a black screen.
                    wall.Saw("SET_SCREEN_COLOR 0 (Black)");
                    // Click i shows projector i / 2 with pattern i % 2 + 1, so the clicks run
                    // projector 0 pattern 1, projector 0 pattern 2, projector 1 pattern 1, and so
                    // on up to projector 3 pattern 2.
                    for (int i = 0; i < 8; i++)
                    {
                        Click(w, "buttonNextPattern");
                        wall.Saw(String.Format("SET_PROJECTOR_PATTERN projector {0} pattern {1}", i / 2, i % 2 + 1));
                    }
                    // The ninth click shows pattern 3 on projector 3, after which the button is
                    // disabled.
                    Click(w, "buttonNextPattern");
                    wall.Saw("SET_PROJECTOR_PATTERN projector 3 pattern 3");
                    Assert.False(Get<Button>(w, "buttonNextPattern").Enabled);

                    // Nine photos leave one missing; removing index 8 leaves eight, which are two
                    // short.
                    AddPhotos(w, photos.Take(9));
                    Assert.Contains("adding 1 more photos", Message(w));
                    Get<ListBox>(w, "listBoxManualPhotos").SelectedIndex = 8;
                    Click(w, "buttonRemoveManualPhoto");
                    Assert.Contains("adding 2 more photos", Message(w));
                    Click(w, "buttonNextFinish");
                    Assert.True(Get<Panel>(w, "panelImageRecording").Visible);

                    // Skip(8) adds the ninth and tenth photos again, which brings the count to
                    // ten.
                    AddPhotos(w, photos.Skip(8));
                    Assert.Contains("complete", Message(w));
                    // No declines the automatic corner search. The box may be answered only after
                    // the corner panel is shown, so the test waits for its text.
                    Func<string> search = Wall.AnswerMessageBox("No");
                    Click(w, "buttonNextFinish");
                    Assert.True(Get<Panel>(w, "panelCornerDetection").Visible);
                    Wall.Until(() => search() != null);
                    // The photos are copied into w.photodir under their own names.
                    Assert.Equal(photos.Select(Path.GetFileNameWithoutExtension),
                        Directory.GetFiles(w.photodir).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
                });
            }
        }

        [Fact]
        public void CornerStep_FoundInTheYellowPhotoThenEditedByHand()
        {
            using (Wall wall = new Wall())
            {
                string[] photos = Photos(wall);
                Wizard(wall, w =>
                {
                    ToDetectedCorners(w, photos);
                    Point[] found = w.wallCorners;   // top left, top right, bottom left, bottom right
                    // wallCorners lists bottom left before bottom right, while Quad has them the
                    // other way round, so Quad's last two points are swapped here.
                    Point[] expected = { Quad[0], Quad[1], Quad[3], Quad[2] };
                    for (int i = 0; i < 4; i++)
                    {
                        // Each found corner may be up to 3 pixels off on each axis.
                        Assert.InRange(found[i].X, expected[i].X - 3, expected[i].X + 3);
                        Assert.InRange(found[i].Y, expected[i].Y - 3, expected[i].Y + 3);
                    }
                    TextBox aspect = Get<TextBox>(w, "textBoxaswpectratio");
                    Assert.StartsWith("Aspect ratio: 1.4", aspect.Text);

                    // a click moves the nearest corner there; the arrows nudge the selected one
                    ListBox list = Get<ListBox>(w, "listBoxWallCorners");
                    PictureBox picture = Get<PictureBox>(w, "pictureBoxWallCorners");
                    // OnClick is protected, so it is invoked by reflection with a left click at
                    // (790, 230). The nearest corner is the top right one near (800, 220), which
                    // is item 1.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(picture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 790, 230, 0) });
                    Assert.Equal(1, list.SelectedIndex);
                    // Right, Right, Left moves the corner one pixel right and Down, Down, Up moves
                    // it one pixel down, taking it from (790, 230) to (791, 231).
                    foreach (string arrow in new[] { "Right", "Right", "Left", "Down", "Down", "Up" })
                        Click(w, "buttonWallCorner_" + arrow);
                    Assert.Equal("(791,231)", list.Items[1]);

                    // Removing the selected corner leaves three corners, too few to go on, so Next
                    // is disabled.
                    Click(w, "buttonRemoveCorner");
                    Assert.Equal(3, list.Items.Count);
                    Assert.False(Get<Button>(w, "buttonNextFinish").Enabled);
                    Assert.DoesNotContain("(791,231)", list.Items.Cast<string>());

                    // Clearing empties the list, and the aspect ratio text falls back to --.
                    Click(w, "buttonClearCorner");
                    Assert.Empty(list.Items);
                    Assert.Equal("--", aspect.Text);
                });
            }
        }

        [Fact]
        public void Computation_SentSavedUnderTheTypedNameAndListed_CornersInQuadrantOrder()
        {
            using (Wall wall = new Wall())
            {
                string[] photos = Photos(wall);
                Wizard(wall, w =>
                {
                    ToDetectedCorners(w, photos);
                    Point[] c = w.wallCorners;
                    Click(w, "buttonShowFullImageCorner");   // the corners are sorted whatever the zoom
                    List<string> questions = Answer("Yes", "No");   // start the computation, do not save at once
                    Click(w, "buttonNextFinish");
                    // Status 0 comes back for this computation; the failing test below sees 2
                    // instead.
                    wall.Saw("GET_CALIBRATION_STATUS -> 0");
                    // The computation goes on after the click returns, so the test waits for the
                    // second box, the apply question.
                    Wall.Until(() => questions.Count == 2);
                    Assert.Contains("apply the new calibration", questions[1]);
                    Assert.Equal(100, Get<ProgressBar>(w, "progressBarcalibrationcomputation").Value);
                    // The chunk file stores the corners as x, y pairs in quadrant order: top left,
                    // top right, then c[3] at bottom right and c[2] at bottom left, the lower pair
                    // swapped against wallCorners.
                    Assert.Equal(new double[] { c[0].X, c[0].Y, c[1].X, c[1].Y, c[3].X, c[3].Y, c[2].X, c[2].Y },
                        corners(wall.Aconf.chunkFile));

                    // The name typed here becomes the folder name under vedata/calibrations.
                    Get<TextBox>(w, "textBoxnamecalib").Text = "Wall_Monday";
                    Click(w, "buttonSaveNewCalibration");
                    wall.Saw("SAVE_CALIBRATION Wall_Monday -> 0");
                    Assert.Contains("saved successfully", Message(w));
                    Click(w, "buttonNextFinish");
                    // Next after saving closes the wizard, so Wizard finds nothing left to close.
                    Assert.False(w.Visible);
                });
                Assert.Contains(wall.Window.listBoxAvailableCalibs.Items.Cast<object>(), i => i.ToString().Contains("Wall_Monday"));
                // The saved folder holds settings/autocalib.cfg, which carries an alignment 0
                // block.
                string sent = File.ReadAllText(Path.Combine(wall.Dir, "vedata", "calibrations", "Wall_Monday", "settings", "autocalib.cfg"));
                Assert.Contains("[alignment 0]", sent);
            }
        }

        /// <summary>
        /// Reads the corners option of block alignment 0 into an array of eight values.
        /// </summary>
        static double[] corners(ChunkFile settings)
        {
            double[] values = new double[8];
            settings.getBlock("alignment", 0).getOption("corners", ref values);
            return values;
        }

        [Fact]
        public void Computation_AFailedComputationShowsTheRedBar()
        {
            using (Wall wall = new Wall())
            {
                string[] photos = Photos(wall);
                photos[3] = Path.ChangeExtension(photos[3], ".png");   // a photo the Vision Engine does not take
                // The PNG is the same picture as the JPEG, only under another extension.
                File.Copy(Path.ChangeExtension(photos[3], ".jpg"), photos[3]);
                Wizard(wall, w =>
                {
                    ToDetectedCorners(w, photos);
                    // Yes starts the computation.
                    Wall.AnswerMessageBox("Yes");
                    Click(w, "buttonNextFinish");
                    wall.Saw("GET_CALIBRATION_STATUS -> 2");
                    // After the failure, the red progress bar button appears, saving stays
                    // disabled and the computation can be started again.
                    Wall.Until(() => Get<Button>(w, "buttonProgressbarRed").Visible);
                    Assert.False(Get<Button>(w, "buttonSaveNewCalibration").Enabled);
                    Assert.True(Get<Button>(w, "buttonstartcomputation").Enabled);
                    Assert.Contains("failed", Message(w));
                });
            }
        }
    }
}
