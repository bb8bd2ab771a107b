/*
 * Tests of preset editing, both through EditPresetWindow from MainWindow and by calling ViewConfig
 * directly against the wall's settings. The window tests select a preset, open the editor with
 * buttonPosEx, and read the SET_FRAMEBUFFER_LAYOUT and SAVE_VIEWCONFIG lines the engine logged.
 * The direct tests call ViewConfig's move, resize, aspect and border methods and read back the
 * current view's BR and the framebuffer options of its chunk file. BR rounds to nine places, so
 * floating-point remainders do not break exact array comparisons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    public class EditPresetTests
    {
        // a double click on the preset button selects it at once
        static void Select(Wall wall, Button preset)
        {
            Wall.Click(wall.Window.buttonMediaControl);
            preset.PerformClick();
            preset.PerformClick();
            // The engine answers 0 to SET_VIEWCONFIG, with the button text serving as the preset
            // name.
            wall.Saw("SET_VIEWCONFIG " + preset.Text + " -> 0");
        }

        static string LastLayout(Wall wall)
        {
            // Later changes log later lines, so the last layout line is the current one.
            return wall.Engine.Lines.Last(l => l.Contains("SET_FRAMEBUFFER_LAYOUT"));
        }

        static double[] BR(ViewConfig vc)
        {
            return vc.views[vc.currentView].BR.Select(v => Math.Round(v, 9)).ToArray();
        }

        static double[] Option(ViewConfig vc, uint framebuffer, string option)
        {
            double[] values = null;
            // Reads a numeric option, such as clipspace, border or border_color, from the given
            // framebuffer block.
            vc.chunkFile.getBlock("framebuffer", framebuffer).getOption(option, ref values);
            return values;
        }

        [Fact]
        public void EachChangeIsShownOnTheWallAndSaveStoresTheView()
        {
            using (Wall wall = new Wall())
            {
                Select(wall, wall.Window.buttonPreset4);
                Wall.WhenShown<EditPresetWindow>(editor =>
                {
                    Wall.Click(editor.buttonFullScreen);
                    Wall.Click(editor.buttonRight);
                    Wall.Click(editor.buttonBorder);
                    Wall.Click(editor.buttonSave);
                });
                Wall.Click(wall.Window.buttonPosEx);
                wall.Saw("SAVE_VIEWCONFIG Cinema -> saved");
                // Full screen sends clipspace -1 -1 1 1 with -1 on every border side, which is the
                // border turned off.
                Assert.Contains(wall.Engine.Lines, l => l.EndsWith("SET_FRAMEBUFFER_LAYOUT Cinema -> framebuffer 0 clipspace -1 -1 1 1 border -1 -1 -1 -1 border_color 1 1 1 1"));
                // Moving right shifts the view by 0.02 in clip space, to -0.98 .. 1.02. The
                // vertical border is 0.00384 times the full-screen ratio 16/9, which is 0.0068266…
                Assert.Contains("framebuffer 0 clipspace -0.98 -1 1.02 1 border 0.00384 0.0068266666666", LastLayout(wall));

                // edited again, the saved view comes back from the Vision Engine
                Select(wall, wall.Window.buttonPreset4);
                EditPresetWindow reopened = null;
                Wall.WhenShown<EditPresetWindow>(editor => { reopened = editor; Wall.Click(editor.buttonCancel); });
                Wall.Click(wall.Window.buttonPosEx);
                // The same move appears in BR's 0 to 1 range as 0.01, half of the 0.02 in clip
                // space.
                Assert.Equal(new[] { 0.01, 0, 1.01, 1 }, BR(reopened.viewConfig));
                Assert.True(reopened.viewConfig.getShowBorder());
            }
        }

        [Fact]
        public void CancelShowsTheOldViewAgainAndSavesNothing()
        {
            using (Wall wall = new Wall())
            {
                Select(wall, wall.Window.buttonPreset3);
                Wall.WhenShown<EditPresetWindow>(editor =>
                {
                    Wall.Click(editor.buttonNarrower);
                    Wall.Click(editor.buttonUp);
                    Wall.Click(editor.buttonCancel);
                });
                Wall.Click(wall.Window.buttonPosEx);
                // Three layouts come in: one after narrower, one after up, and one after cancel,
                // which restores the whole Left_Right preset with framebuffers 3 and 4.
                Wall.Until(() => wall.Engine.Lines.Count(l => l.Contains("SET_FRAMEBUFFER_LAYOUT")) == 3);
                string[] layouts = wall.Engine.Lines.Where(l => l.Contains("SET_FRAMEBUFFER_LAYOUT")).ToArray();
                // Narrower pulls the right edge to -0.01 and the top to 0.98; moving up then
                // shifts the view by 0.02, to -0.98 .. 1.
                Assert.Contains("framebuffer 3 clipspace -1 -1 -0.01 0.98 ", layouts[0]);
                Assert.Contains("framebuffer 3 clipspace -1 -0.98 -0.01 1 ", layouts[1]);
                Assert.Contains("Left_Right -> framebuffer 3 clipspace -1 -1 0 1 border -1 -1 -1 -1 border_color 1 1 1 1; framebuffer 4 clipspace 0 -1 1 1 ", layouts[2]);
                Assert.DoesNotContain(wall.Engine.Lines, l => l.Contains("SAVE_VIEWCONFIG"));
            }
        }

        [Fact]
        public void AMoveOrResizeIsRefusedOnlyWhenTheViewWouldLeaveTheWallWholly()
        {
            using (Wall wall = new Wall(openWindow: false))
            {
                // Without the window, ViewConfig is built straight from the wall's commands and
                // resolution for the Wall_2D view.
                ViewConfig vc = new ViewConfig(wall.Aconf.netCommands, wall.Aconf.wall_res, "Wall_2D");
                // Moving left by 0.5 keeps half the view on the wall and is accepted, while a
                // further 0.6 would take it off the wall and is refused, leaving BR at -0.5 0 0.5
                // 1.
                Assert.True(vc.moveLeftRight(-0.5));
                Assert.False(vc.moveLeftRight(-0.6));
                Assert.False(vc.moveUpLeftRightDown(0.6));
                Assert.False(vc.expandShrinkWidth(0.6));
                Assert.Equal(new[] { -0.5, 0, 0.5, 1 }, BR(vc));
                // Clip space is twice the BR value minus one, so x -0.5 .. 0.5 becomes -2 .. 0 and
                // y 0 .. 1 becomes -1 .. 1.
                Assert.Equal(new[] { -2.0, -1, 0, 1 }, Option(vc, 0, "clipspace"));
                // the aspect lock takes the bottom edge along
                Assert.True(vc.expandShrinkWidth(0.5));
                Assert.Equal(new[] { -0.5, 0, 0, 0.5 }, BR(vc));
            }
        }

        [Fact]
        public void TheAspectLockKeepsTheRatioAndSetAspectRatioFitsTheHeight()
        {
            using (Wall wall = new Wall(openWindow: false))
            {
                ViewConfig vc = new ViewConfig(wall.Aconf.netCommands, wall.Aconf.wall_res, "Wall_2D");
                // Wall_2D starts at the wall's 16/9 ratio.
                Assert.Equal(16.0 / 9, vc.getAspectRatio(), 9);
                // With the lock on, halving the height also halves the width, giving 0 0 0.5 0.5.
                Assert.True(vc.expandShrinkHeight(-0.5));
                Assert.Equal(new[] { 0, 0, 0.5, 0.5 }, BR(vc));
                Assert.Equal(16.0 / 9, vc.getAspectRatio(), 9);
                // With the lock off, only the width changes, and a view 1 wide by 0.5 high doubles
                // the ratio to 32/9.
                vc.toggleAspectRatioLock();
                Assert.True(vc.expandShrinkWidth(-0.5));
                Assert.Equal(new[] { 0, 0, 1, 0.5 }, BR(vc));
                Assert.Equal(32.0 / 9, vc.getAspectRatio(), 9);
                // setAspectRatio keeps the width of 1 and fits the height, and at the wall's own
                // 16/9 that height is 1.
                vc.setAspectRatio(16.0 / 9);
                Assert.Equal(new[] { 0, 0, 1, 1.0 }, BR(vc));
            }
        }

        [Fact]
        public void BorderSidesAreScaledByTheAspectRatioAndWidthAndAlphaClamped()
        {
            using (Wall wall = new Wall(openWindow: false))
            {
                ViewConfig vc = new ViewConfig(wall.Aconf.netCommands, wall.Aconf.wall_res, "Cinema");
                // Cinema covers 0.744 of the wall height, so its ratio is 3840 / (0.744 × 2160),
                // about 2.39.
                double ar = 3840 / (0.744 * 2160);
                vc.toggleBorderOfCurrentView();
                // Turning the border on gives 0.00384 to the left and right sides and 0.00384
                // times ar to the top and bottom.
                Assert.Equal(new[] { 0.00384, 0.00384 * ar, 0.00384, 0.00384 * ar }.Select(v => Math.Round(v, 9)), Option(vc, 0, "border").Select(v => Math.Round(v, 9)));
                // One width step multiplies the width tenfold, to 0.0384; lowering alpha by 5
                // stops at 0.1.
                vc.incBorderWidth(1);
                vc.incBorderAlpha(-5);
                Assert.Equal(0.0384 * ar, Option(vc, 0, "border")[1], 9);
                Assert.Equal(0.1, Option(vc, 0, "border_color")[3]);
                vc.toggleBorderOfCurrentView();
                // Turning the border off sets every side back to -1.
                Assert.Equal(new[] { -1.0, -1, -1, -1 }, Option(vc, 0, "border"));
            }
        }

        [Fact]
        public void AnUpdateAddsTheMissingCalviewBlockOnce()
        {
            // Built without a commands object, with one framebuffer block and two views set up by
            // hand.
            ViewConfig vc = new ViewConfig(null, new double[] { 3840, 2160 });
            vc.chunkFile = new ChunkFile();
            vc.chunkFile.readText("[framebuffer 0]\nclipspace -1 -1 1 1\n");
            vc.views = new[] { new ViewDefinition(0), new ViewDefinition(0) };
            vc.name = "New";
            vc.updateViewConfig();
            vc.updateViewConfig();
            // Two chunks remain after two updates, the framebuffer block and a single calview, so
            // the second update adds nothing more.
            Assert.Equal(2u, vc.chunkFile.getChunksCount());
            string name = null;
            Assert.True(vc.chunkFile.getBlock("calview").getOption("name", ref name));
            Assert.Equal("New", name);
        }
    }
}
