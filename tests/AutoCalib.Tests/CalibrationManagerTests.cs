/*
 * Tests for the calibration manager in MainWindow, each run in its own Wall, which holds the
 * window, a settings folder and an engine whose logged lines the tests read. Open clicks the
 * manager button and waits for the list. The tests then change the selection, click the list's
 * buttons and check both the list texts and engine lines such as GET_ALL_CALIBS, APPLY_CALIB or
 * RENAME_CALIB. Windows and message boxes the program opens are answered by handlers that are set
 * up before the click that opens them: WhenShown for windows, and AnswerMessageBox or
 * AnswerMessageBoxes for message boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    public class CalibrationManagerTests
    {
        /// <summary>Opens the calibration manager and waits for the list.</summary>
        static MainWindow Open(Wall wall)
        {
            MainWindow w = wall.Window;
            Wall.Click(w.buttonCalibrationMangement);
            // The list may be filled after the click returns, so the tests wait for items before
            // reading it.
            Wall.Until(() => w.listBoxAvailableCalibs.Items.Count > 0);
            return w;
        }

        /// <summary>
        /// Returns the entries as shown, so the default keeps its "[Default] " prefix; the tests
        /// compare whole arrays, so the order counts too.
        /// </summary>
        static string[] Items(MainWindow w)
        {
            return w.listBoxAvailableCalibs.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Answers the message boxes that come one after the other, in order.</summary>
        static void AnswerMessageBoxes(params string[] buttons)
        {
            // The returned function gives the text of the answered box and null until that box has
            // been answered.
            Func<string> answered = Wall.AnswerMessageBox(buttons[0]);
            // The remaining buttons go to a recursive call once a Form is shown after the first
            // box was answered, so ("OK", "Yes") answers the first box with OK and the one after
            // it with Yes.
            if (buttons.Length > 1)
                Wall.WhenShown<Form>(f => AnswerMessageBoxes(buttons.Skip(1).ToArray()), f => answered() != null);
        }

        /// <summary>
        /// Calib_Lobby is the default in the starting settings, so it carries the prefix and is
        /// preselected at index 1; delete and make default are locked for it, while rename stays
        /// enabled.
        /// </summary>
        [Fact]
        public void TheListMarksTheDefaultAndLocksDeleteAndMakeDefaultForIt()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                Assert.Equal(new[] { "Calib_Event", "[Default] Calib_Lobby", "Calib_Studio" }, Items(w));
                Assert.Equal(1, w.listBoxAvailableCalibs.SelectedIndex);
                Assert.False(w.buttondeletecalib.Enabled);
                Assert.False(w.buttonmakedefault.Enabled);
                Assert.True(w.buttonrenameconfig.Enabled);
                // The three names come from a single GET_ALL_CALIBS exchange that reports the
                // count and then the names.
                wall.Saw("GET_ALL_CALIBS -> 3: Calib_Event Calib_Lobby Calib_Studio");
                // listing applies nothing
                Assert.DoesNotContain(wall.Engine.Lines, l => l.Contains("APPLY_CALIB"));
            }
        }

        /// <summary>
        /// Setting SelectedIndex in code raises the selection change as a user pick would, so
        /// Calib_Studio is applied and the notice is shown.
        /// </summary>
        [Fact]
        public void SelectingAnotherCalibrationAppliesItWithANotice()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                string notice = null;
                // The handler is set up before the selection change, since the notice appears
                // during that change and its label is read while it is shown.
                Wall.WhenShown<ChangeConfigNotice>(n => notice = n.labelText.Text);
                w.listBoxAvailableCalibs.SelectedIndex = 2;
                wall.Saw("APPLY_CALIB Calib_Studio -> applied Calib_Studio");
                Assert.Equal("Applying calibration...", notice);
                Assert.True(w.buttondeletecalib.Enabled);
                Assert.True(w.buttonmakedefault.Enabled);
                Assert.True(w.panelKalibManager.Enabled);
            }
        }

        /// <summary>
        /// After Calib_Studio becomes the default it is still the selected entry, so it takes the
        /// prefix and both buttons lock for it.
        /// </summary>
        [Fact]
        public void MakeDefaultMovesTheMarkAndTheLock()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                w.listBoxAvailableCalibs.SelectedIndex = 2;
                Wall.Click(w.buttonmakedefault);
                wall.Saw("SET_DEFAULT_CALIB Calib_Studio -> default Calib_Studio");
                Assert.Equal(new[] { "Calib_Event", "Calib_Lobby", "[Default] Calib_Studio" }, Items(w));
                Assert.False(w.buttonmakedefault.Enabled);
                Assert.False(w.buttondeletecalib.Enabled);
            }
        }

        [Fact]
        public void WithNoDefaultNothingIsSelectedAndMakeDefaultAndRenameDoNothing()
        {
            using (Wall wall = new Wall())
            {
                // Removing calibrations.cfg before Open leaves the list with no default, so
                // nothing is selected and the two buttons have no entry to act on.
                File.Delete(Path.Combine(wall.Dir, "vedata", "calibrations.cfg"));
                MainWindow w = Open(wall);
                Assert.Equal(-1, w.listBoxAvailableCalibs.SelectedIndex);
                Wall.Click(w.buttonmakedefault);
                Wall.Click(w.buttonrenameconfig);
                Assert.DoesNotContain(wall.Engine.Lines, l => l.Contains("SET_DEFAULT_CALIB") || l.Contains("RENAME_CALIB"));
                Assert.Empty(Application.OpenForms.OfType<RenameWindow>());
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedCalibration()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                // Index 0 is Calib_Event, which is not the default, so delete is enabled for it.
                w.listBoxAvailableCalibs.SelectedIndex = 0;
                Wall.Click(w.buttondeletecalib);
                wall.Saw("DELETE_CALIB Calib_Event -> deleted");
                Assert.Equal(new[] { "[Default] Calib_Lobby", "Calib_Studio" }, Items(w));
            }
        }

        [Fact]
        public void RenameRefusesAnEmptyATooLongAndATakenNameAndTakesFifteenCharacters()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                var boxes = new System.Collections.Generic.List<Func<string>>();
                // One showing of RenameWindow tries four names in turn: empty, sixteen characters,
                // a taken name, and finally fifteen characters. Each refused try gets its message
                // box answer set up before its OK click.
                Wall.WhenShown<RenameWindow>(r =>
                {
                    foreach (string name in new[] { "", "Lobby_Left_Wall2", "Calib_Event" })
                    {
                        r.textBoxName.Text = name;
                        boxes.Add(Wall.AnswerMessageBox("OK"));
                        r.buttonOK.PerformClick();
                    }
                    // Lobby_Left_Wall has 15 characters, one fewer than the refused
                    // Lobby_Left_Wall2.
                    r.textBoxName.Text = "Lobby_Left_Wall";
                    r.buttonOK.PerformClick();
                });
                Wall.Click(w.buttonrenameconfig);
                Assert.Contains("Please enter a name", boxes[0]());
                Assert.Contains("at most 15 characters", boxes[1]());
                Assert.Contains("could not rename", boxes[2]());
                // Only the taken name and the last name reach the engine, which answers 1 to the
                // first and 0 to the second; the empty and the too-long names are stopped in the
                // window.
                Assert.Equal(2, wall.Engine.Lines.Count(l => l.Contains("RENAME_CALIB")));
                wall.Saw("RENAME_CALIB Calib_Lobby Calib_Event -> 1");
                wall.Saw("RENAME_CALIB Calib_Lobby Lobby_Left_Wall -> 0");
                // The renamed default keeps its prefix and now comes after Calib_Studio.
                Assert.Equal(new[] { "Calib_Event", "Calib_Studio", "[Default] Lobby_Left_Wall" }, Items(w));
            }
        }

        [Fact]
        public void TheFirstListingRemovesOnlyUnusedCalibrationFolders()
        {
            using (Wall wall = new Wall())
            {
                // 2021_Hall also exists as a saved calibration under vedata/calibrations, while
                // 2019_old and 2023-05-01_12-00 have no such match. After the first listing, only
                // these two are expected to be gone from the current directory, and nikonsdks and
                // photos must stay.
                Directory.CreateDirectory(Path.Combine(wall.Dir, "vedata", "calibrations", "2021_Hall"));
                string dir = wall.Aconf.currentDirectory;
                foreach (string d in new[] { "2019_old", "2023-05-01_12-00", "2021_Hall", "nikonsdks", "photos" })
                    Directory.CreateDirectory(Path.Combine(dir, d));
                Open(wall);
                // The removal may end after Open returns, so the test waits until both folders are
                // gone before listing the rest.
                Wall.Until(() => !Directory.Exists(Path.Combine(dir, "2019_old")) && !Directory.Exists(Path.Combine(dir, "2023-05-01_12-00")));
                // Ordinal sorting makes the comparison independent of the order in which the file
                // system lists folders.
                Assert.Equal(new[] { "2021_Hall", "nikonsdks", "photos" },
                    Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void NewVEngineCalibrationShowsThePreviewAndStartsThere()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                string address = null;
                // OK goes to the first box and Yes to the second, which leads to the preview. The
                // preview handler fires only once a frame is in its picture box, and then it reads
                // the address and starts the calibration.
                AnswerMessageBoxes("OK", "Yes");
                Wall.WhenShown<WebcamPreviewWindow>(p =>
                {
                    address = p.labelAddress.Text;
                    p.buttonStart.PerformClick();
                }, p => p.pictureBoxFrame.Image != null);
                Wall.Click(w.buttonNewQuickCalib);
                wall.Saw("GET_CAMERA_FRAME -> frame.jpg");
                wall.Saw("START_AUTOCALIBRATION -> made AutoCalib_");
                // The address label names the engine's address, 127.0.0.1.
                Assert.Equal("Camera at the Vision Engine 127.0.0.1", address);
                Assert.StartsWith("AutoCalib_", Items(w)[0]);
                // The new AutoCalib_ entry sorts first, and the list grows from three entries to
                // four.
                Assert.Equal(4, Items(w).Length);
            }
        }

        [Fact]
        public void WithoutPreviewTheCalibrationStartsAtOnceAndCancelStartsNothing()
        {
            using (Wall wall = new Wall())
            {
                MainWindow w = Open(wall);
                // Cancel on the first box ends the attempt before any preview is shown.
                AnswerMessageBoxes("Cancel");
                Wall.Click(w.buttonNewQuickCalib);
                AnswerMessageBoxes("OK", "Yes");
                // This time the preview opens and its Cancel closes it, so no
                // START_AUTOCALIBRATION is sent and the list keeps three entries.
                Wall.WhenShown<WebcamPreviewWindow>(p => p.buttonCancel.PerformClick());
                Wall.Click(w.buttonNewQuickCalib);
                Assert.DoesNotContain(wall.Engine.Lines, l => l.Contains("START_AUTOCALIBRATION"));
                Assert.Equal(3, Items(w).Length);

                // No on the second box skips the preview, and the calibration starts at once.
                AnswerMessageBoxes("OK", "No");
                Wall.Click(w.buttonNewQuickCalib);
                wall.Saw("START_AUTOCALIBRATION -> made AutoCalib_");
                Assert.StartsWith("AutoCalib_", Items(w)[0]);
            }
        }
    }
}
