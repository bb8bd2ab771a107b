/*
 * Drives MainWindow through a Wall fixture: each test clicks buttons, then polls
 * wall.Engine.Lines, the window's controls and wall.Aconf to check what went out and how the
 * window reacted. Running is the usual start, with the engine powered and the media control button
 * enabled. Viewer builds on Running with picture files and an open picture viewer, and the legacy
 * test builds its own window from edited settings. Sent, Pick and Count poll the engine log and so
 * need the window's timers to keep running. Preset clicks go through Pick so that clickTimer has
 * stopped before the next click, because a second click inside that time counts as a double click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The media-control jobs of the main window against the Vision Engine stand-in.
    /// </summary>
    public class MediaControlTests
    {
        /// <summary>
        /// Waits until Aconf reports power state 1 and the media control button is enabled, so
        /// every test starts with a powered engine and a usable navigation.
        /// </summary>
        static Wall Running()
        {
            Wall wall = new Wall();
            Wall.Until(() => wall.Aconf.powerstate == 1 && wall.Window.buttonMediaControl.Enabled);
            return wall;
        }

        /// <summary>
        /// Counts every log line that contains the text, so a test can check how often a command
        /// was sent, not just that it was sent.
        /// </summary>
        static int Count(Wall wall, string text)
        {
            return wall.Engine.Lines.Count(l => l.Contains(text));
        }

        /// <summary>
        /// Clicks and waits until the stand-in's last line holds the text.
        /// </summary>
        static void Sent(Wall wall, Button button, string text)
        {
            Wall.Click(button);
            // Only the newest line is checked, so an older line with the same text cannot satisfy
            // the wait.
            Wall.Until(() => wall.Engine.Lines.Last().Contains(text));
        }

        /// <summary>
        /// A single click on a preset: it is set once the double-click time has passed.
        /// </summary>
        static void Pick(MainWindow w, Button preset)
        {
            Wall.Click(preset);
            // The preset is applied only after the timer stops, and a click that follows Pick
            // starts a new single click instead of completing a double click.
            Wall.Until(() => !w.clickTimer.Enabled);
        }

        [Fact]
        public void BlankLocksTheNavigationUntilUnblanked()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                Sent(wall, w.buttonBlank, "CALVIEW BLANK -> blanked");
                // While blanked, the periodic state updates run for 1.2 s, which shows they do not
                // re-enable the navigation.
                Module1.mySleep(1200); // the state updates go on meanwhile
                Assert.False(w.buttonMediaControl.Enabled || w.buttonCalibrationMangement.Enabled || w.buttonFreeze.Enabled || w.panelBackground.Enabled);
                Sent(wall, w.buttonBlank, "CALVIEW UNBLANK -> not blanked");
                Assert.True(w.buttonMediaControl.Enabled && w.buttonFreeze.Enabled);
            }
        }

        [Fact]
        public void EveryNavigationPathUnfreezesFirst()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                // One freeze and unfreeze first, to show both commands are answered before the
                // loop relies on them.
                Sent(wall, w.buttonFreeze, "CALVIEW FREEZE -> frozen");
                Sent(wall, w.buttonFreeze, "CALVIEW UNFREEZE -> not frozen");
                // The first path opens media control, which makes the preset button reachable;
                // before each path a fresh freeze is sent.
                foreach (Button path in new[] { w.buttonMediaControl, w.buttonPreset2, w.buttonCalibrationMangement, w.buttonBlank })
                {
                    Sent(wall, w.buttonFreeze, "CALVIEW FREEZE -> frozen");
                    // mark is the log length before the click, so Lines[mark] is the first command
                    // the click caused; it must be UNFREEZE, meaning unfreezing comes before
                    // anything else the path sends.
                    int mark = wall.Engine.Lines.Length;
                    Pick(w, path);
                    Wall.Until(() => wall.Engine.Lines.Length > mark);
                    Assert.Contains("UNFREEZE", wall.Engine.Lines[mark]);
                    Assert.Equal(0, wall.Aconf.freezeState);
                }
            }
        }

        [Fact]
        public void MediaControlShowsThePresetActiveOnTheVisionEngine()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                // With nothing set on the engine, the current view config is answered empty, no
                // preset counts as active, and Swap Eyes stays disabled.
                Sent(wall, w.buttonMediaControl, "GET_CURRENT_VIEWCONFIG -> \"\"");
                Assert.False(w.buttonSwapEyes.Enabled);

                // The config is changed through netCommands directly, so the window can learn it
                // only by asking the engine when media control opens.
                wall.Aconf.netCommands.setViewConfig("Cinema"); // set on the Vision Engine, not in the window
                Wall.Click(w.buttonMediaControl);
                // Cinema is the fourth entry of the configured list, so selectedVC becomes 3
                // (zero-based) and buttonPreset4 (one-based) turns green while the others go back
                // to SystemColors.Control.
                wall.Saw("CALVIEW SET_VIEWMODE 3 (2D dynamic quality)");
                Assert.Equal(3, wall.Aconf.selectedVC);
                Assert.Equal(Color.MediumSeaGreen, w.buttonPreset4.BackColor);
                Assert.Equal(SystemColors.Control, w.buttonPreset1.BackColor);
                Assert.True(w.buttonSwapEyes.Enabled && w.buttonPosEx.Enabled);
            }
        }

        [Fact]
        public void ASingleClickSetsThePresetAndADoubleClickForcesItsViewMode()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                Wall.Click(w.buttonMediaControl);
                // A single click sends the view config and, once it is answered with 0, the view
                // mode of Wall_2D.
                Pick(w, w.buttonPreset2);
                wall.Saw("CALVIEW SET_VIEWCONFIG Wall_2D -> 0");
                wall.Saw("CALVIEW SET_VIEWMODE 2");
                Assert.Equal(Color.MediumSeaGreen, w.buttonPreset2.BackColor);
                Assert.True(w.buttonSwapEyes.Enabled);

                // The config count reaches 2, while the view mode is still counted once.
                Pick(w, w.buttonPreset2); // the mode is already on: not sent again
                Wall.Until(() => Count(wall, "SET_VIEWCONFIG Wall_2D") == 2);
                // Two clicks inside the double-click time are one double click: the config goes
                // out a third time and its view mode is forced.
                Wall.Click(w.buttonPreset2);
                Wall.Click(w.buttonPreset2);
                Wall.Until(() => Count(wall, "SET_VIEWCONFIG Wall_2D") == 3);
                // After a short wait the mode count is 2: one from the first single click, one
                // from the double click, none from the second single click.
                Module1.mySleep(200);
                Assert.Equal(2, Count(wall, "SET_VIEWMODE 2"));
            }
        }

        [Fact]
        public void TheLegacyCommandIsTriedWhenTheCurrentOneFailsAndTheErrorBoxShowsWhenBothFail()
        {
            // No window is opened yet, so the settings file can be edited before MainWindow reads
            // it.
            using (Wall wall = new Wall(openWindow: false))
            {
                ChunkFile settings = new ChunkFile(wall.SettingsFile);
                // Six configs: Legacy_Wall is index 4 (buttonPreset5) and Gone is index 5
                // (buttonPreset6).
                settings.getBlock("config", 0).setOption("ViewConfigs", "Wall_3D Wall_2D Left_Right Cinema Legacy_Wall Gone");
                settings.saveToCRChunkFile();
                using (MainWindow w = new MainWindow(new VRWall(wall.SettingsFile)))
                {
                    w.Show();
                    Wall.Until(() => w.aconf.powerstate == 1 && w.buttonMediaControl.Enabled);
                    Wall.Click(w.buttonMediaControl);
                    Pick(w, w.buttonPreset5);
                    // The current command answers 1, so the legacy command with stereo 1 follows
                    // and succeeds with 0.
                    wall.Saw("CALVIEW SET_VIEWCONFIG Legacy_Wall -> 1");
                    wall.Saw("CALVIEW SET_VIEWCONFIG_LEGACY Legacy_Wall stereo 1 -> 0 (current Legacy_Wall)");
                    Assert.Equal(Color.MediumSeaGreen, w.buttonPreset5.BackColor);

                    // The answer is armed before the click that raises the box; box() later
                    // returns the text the box showed.
                    Func<string> box = Wall.AnswerMessageBox("OK");
                    Pick(w, w.buttonPreset6);
                    // Gone fails both ways, and the engine still reports Legacy_Wall as current.
                    wall.Saw("CALVIEW SET_VIEWCONFIG_LEGACY Gone stereo 1 -> 1 (current Legacy_Wall)");
                    Assert.Contains("No network connection to the Vision Engine", box());
                    // After the double failure no preset is highlighted and Swap Eyes is off, but
                    // navigation stays enabled.
                    Assert.Equal(SystemColors.Control, w.buttonPreset5.BackColor);
                    Assert.False(w.buttonSwapEyes.Enabled);
                    Assert.True(w.buttonMediaControl.Enabled);
                    w.Close();
                }
            }
        }

        [Fact]
        public void SwapEyesIsTemporaryForAPresetAndSavedInThePictureViewer()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                // The settings text is kept to prove that a swap on an ordinary preset is not
                // written to the file.
                string saved = File.ReadAllText(wall.SettingsFile);
                Wall.Click(w.buttonMediaControl);
                Pick(w, w.buttonPreset1);
                Sent(wall, w.buttonSwapEyes, "CALVIEW SWITCH_EYES -> eyes swapped");
                // Index 0 of toggleStereo belongs to preset 1.
                Assert.Equal(1, wall.Aconf.toggleStereo[0]);
                Assert.Equal(saved, File.ReadAllText(wall.SettingsFile));

                // the next preset undoes the temporary swap
                Pick(w, w.buttonPreset2);
                // Two Wall_3D configs in the log mean preset 1 was applied a second time, which
                // resets the swap in Aconf and on the engine.
                Pick(w, w.buttonPreset1);
                Wall.Until(() => Count(wall, "SET_VIEWCONFIG Wall_3D") == 2);
                Assert.Equal(0, wall.Aconf.toggleStereo[0]);
                Assert.Contains("eyes_swapped 0", wall.Engine.State);

                // The swap on preset 9 is saved: a VRWall read fresh from the file has 1 at index
                // 8 only.
                Pick(w, w.buttonPreset9);
                Sent(wall, w.buttonSwapEyes, "CALVIEW SWITCH_EYES -> eyes swapped");
                Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0, 1 }, new VRWall(wall.SettingsFile).toggleStereo);
            }
        }

        /// <summary>
        /// Writes three 2D pictures and one 3D picture under wall.Dir, then picks Wall_2D before
        /// preset 9. The close test checks that this earlier preset's view mode comes back. The
        /// viewer has to report all three 2D files first.
        /// </summary>
        static Wall Viewer()
        {
            Wall wall = Running();
            foreach (string name in new[] { "pictures2D/a.jpg", "pictures2D/b.jpg", "pictures2D/c.jpg", "pictures3D/x.jps" })
            {
                // The picture subfolders must exist before the files are written.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(wall.Dir, name)));
                File.WriteAllText(Path.Combine(wall.Dir, name), name);
            }
            Wall.Click(wall.Window.buttonMediaControl);
            Pick(wall.Window, wall.Window.buttonPreset2);
            Pick(wall.Window, wall.Window.buttonPreset9);
            wall.Saw("pictures2D -> 3 files, image 1/3 a.jpg");
            return wall;
        }

        [Fact]
        public void ThePictureViewerNavigatesCropsZoomsPansAndShowsSlides()
        {
            using (Wall wall = Viewer())
            {
                MainWindow w = wall.Window;
                Assert.True(w.panelPictureViewer.Visible);
                // Next, Last, Prev and First move through the three files as 2, 3, 2, 1.
                Sent(wall, w.buttonpictureViewerNext, "PV_NEXT -> image 2/3 b.jpg");
                Sent(wall, w.buttonpictureViewerLast, "PV_LAST -> image 3/3 c.jpg");
                Sent(wall, w.buttonpictureViewerPrev, "PV_PREV -> image 2/3 b.jpg");
                Sent(wall, w.buttonpictureViewerFirst, "PV_FIRST -> image 1/3 a.jpg");
                Sent(wall, w.buttonpictureViewerCrop, "PV_SET_PARAMS crop 1");
                Sent(wall, w.buttonpictureViewerCrop, "PV_SET_PARAMS crop 0");
                // Each normal step changes zoom by 0.01 and position by 0.001.
                Sent(wall, w.buttonZoomPlus, "PV_ZOOM 1.01");
                Sent(wall, w.buttonZoomMinus, "PV_ZOOM 0.99");
                Sent(wall, w.buttonPosLeft, "PV_POSITION -0.001 0 ");
                Sent(wall, w.buttonPosRight, "PV_POSITION 0.001 0 ");
                Sent(wall, w.buttonPosUp, "PV_POSITION 0 0.001 ");
                Sent(wall, w.buttonPosDown, "PV_POSITION 0 -0.001 ");
                Sent(wall, w.buttonPosUpLeft, "PV_POSITION -0.001 0.001 ");
                Sent(wall, w.buttonPosDownRight, "PV_POSITION 0.001 -0.001 ");
                // Turbo makes the position step 0.01, ten times the normal one.
                Wall.Click(w.buttonTurbo);
                Sent(wall, w.buttonPosUpRight, "PV_POSITION 0.01 0.01 ");
                Sent(wall, w.buttonPosDownLeft, "PV_POSITION -0.01 -0.01 ");
                Sent(wall, w.buttonpictureViewerReset, "PV_RESET_PARAMS -> zoom 1 position 0 0 crop 0");

                // One click lowers the interval to 9 s; nine more would reach 0 s without a floor,
                // but the text stays at 1 s.
                Wall.Click(w.repeatButtonslidetimeminus);
                Assert.Equal("Interval 9s", w.buttonSlideShowText.Text);
                for (int i = 0; i < 9; i++)
                    w.repeatButtonslidetimeminus.PerformClick();
                Assert.Equal("Interval 1s", w.buttonSlideShowText.Text);
                // Starting the slideshow moves on one picture at once.
                Sent(wall, w.buttonpictureViewerSlideshow, "PV_SLIDESHOW -> image 2/3 b.jpg");
                Wall.Click(w.buttonpictureViewerSlideshow);
                Assert.False(w.timerpictureViewerDiashow.Enabled);
                // From 1 s, 125 clicks upward would go past 120 s, so the assertion shows the
                // interval is capped at 120000 ms.
                for (int i = 0; i < 125; i++)
                    w.repeatButtonslidetimeplus.PerformClick();
                Assert.Equal(120000, w.timerpictureViewerDiashow.Interval);
            }
        }

        [Fact]
        public void ThePictureViewerSwitchesImageSetsAndModesAndGivesTheModeBackOnClose()
        {
            using (Wall wall = Viewer())
            {
                MainWindow w = wall.Window;
                // The 2D button sets the viewer path to the pictures2D folder.
                Sent(wall, w.buttonPictureViewer_2D, "PV_SET_PATH " + Path.Combine(wall.Dir, "pictures2D"));
                Sent(wall, w.buttonPictureViewerDynamic, "SET_VIEWMODE 3 (2D dynamic quality)");
                // Switching to 3D sets mode 0, loads the single .jps file, and disables the
                // dynamic button, which only applies to 2D.
                Sent(wall, w.buttonPictureViewer_3D, "SET_VIEWMODE 0 (3D static)");
                wall.Saw("pictures3D -> 1 files, image 1/1 x.jps");
                Assert.False(w.buttonPictureViewerDynamic.Enabled);
                Sent(wall, w.buttonPictureViewer_2D, "SET_VIEWMODE 2 (2D static quality)");
                wall.Saw("GET_VIEWMODE -> 0 (static, view mode 0)");
                // A point 5 px inside the stereo-mode button, used to check which of the
                // overlapping buttons is on top.
                Point stereo = w.buttonStereoMode.Location + new Size(5, 5);
                Assert.Same(w.buttonStereoMode, w.groupBoxControls.GetChildAtPoint(stereo)); // not under Swap Eyes
                Sent(wall, w.buttonStereoMode, "SET_VIEWMODE 0 (3D static)");
                Sent(wall, w.buttonStereoMode, "SET_VIEWMODE 2 (2D static quality)");
                Sent(wall, w.buttonPictureViewerDynamic, "SET_VIEWMODE 3 (2D dynamic quality)");
                // The dynamic mode chosen in the viewer is saved for preset 9, which is index 8.
                Assert.Equal(3, new VRWall(wall.SettingsFile).toggleViewMode[8]);

                // the mode of Wall_2D, the preset before the viewer, comes back
                Sent(wall, w.buttonpictureViewerClose, "SWITCH_MODE 1 (calibrated view)");
                // Closing leaves the viewer mode, resends Wall_2D's mode 2, shows the media panel
                // again, puts Swap Eyes back on top, and restores selectedVC 1.
                wall.Saw("SET_VIEWMODE 2 (2D static quality)");
                Assert.True(w.panelMediaControl.Visible);
                Assert.Same(w.buttonSwapEyes, w.groupBoxControls.GetChildAtPoint(stereo));
                Assert.Equal(1, wall.Aconf.selectedVC);
            }
        }

        [Fact]
        public void PowerWakesTheVisionEngineStopsTheArmAndShutsDown()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                // The ARM safety timer defaults to 180000 ms and is cut to 300 ms so the test does
                // not wait for it. The state request timer is stopped so its requests do not
                // interfere.
                Assert.Equal(180000, w.timerARMSafety.Interval);
                w.timerARMSafety.Interval = 300;
                w.timerStateRequest.Stop();
                Module1.mySleep(600);
                // With the ping state at 0, the window must fall to power state 0 and enable the
                // power button.
                w.deviceButtonState[w.idx_PP] = 0; // the Vision Engine no longer answers pings
                Wall.Until(() => wall.Aconf.powerstate == 0 && w.buttonPower.Enabled);

                Wall.Click(w.buttonPower);
                // The click sends wake-on-LAN and enters power state 2, which disables the power
                // button; with the short timer the ARM shutdown follows.
                wall.Saw("WOL magic packet for 00:1b:21:3a:4c:5d -> power on (1)");
                Assert.Equal(2, wall.Aconf.powerstate);
                Assert.False(w.buttonPower.Enabled);
                wall.Saw("NET2SERIAL N2S_ARM_SHUTDOWN (1) -> ARM shutdown 1");

                // still down 75 s after the start: the boot state ends
                wall.Aconf.bootstarttime = DateTime.Now.AddSeconds(-75);
                Wall.Until(() => wall.Aconf.powerstate == 0 && w.buttonPower.Enabled);

                // Once pings answer again, the state becomes 1 and the power button sends a
                // shutdown instead of a wake.
                w.deviceButtonState[w.idx_PP] = 1;
                Wall.Until(() => wall.Aconf.powerstate == 1);
                Sent(wall, w.buttonPower, "CALVIEW SHUTDOWN -> shutdown 1 requested");
            }
        }

        [Fact]
        public void ClosingDisconnectsAndStopsTheTimers()
        {
            using (Wall wall = Running())
            {
                MainWindow w = wall.Window;
                Sent(wall, w.buttonBlank, "CALVIEW BLANK");
                Sent(wall, w.buttonBlank, "CALVIEW UNBLANK");
                bool stopped = false;
                // The handler records the timers at FormClosed, before the window is disposed.
                w.FormClosed += (s, e) => stopped = !w.timerStateRequest.Enabled && !w.timerUpdateSystemState.Enabled;
                w.Close();
                wall.Saw("CALVIEW link closed by the client");
                Assert.True(stopped);
            }
        }
    }
}
