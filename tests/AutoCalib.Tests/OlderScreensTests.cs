using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AutoCalib.Tests
{
    /// <summary>
    /// The older photo capture window on the simulated Canon camera, against the Vision Engine
    /// stand-in.
    /// </summary>
    public class OlderScreensTests
    {
        /// <summary>
        /// The window in mode 0 once the camera is ready; the camera's photos show a wall that the
        /// aperture test accepts, so the focus test follows it.
        /// </summary>
        static GenericPhotoCaptureWindow Open(Wall wall)
        {
            string camera = Directory.CreateDirectory(Path.Combine(wall.Dir, "camera")).FullName;
            using (Bitmap photo = new Bitmap(640, 426))
            {
                using (Graphics g = Graphics.FromImage(photo))
                {
                    g.Clear(Color.FromArgb(20, 20, 20));
                    using (Brush brush = new SolidBrush(Color.FromArgb(200, 200, 200)))
                        g.FillRectangle(brush, 80, 60, 480, 306);
                }
                photo.Save(Path.Combine(camera, "000.jpg"), ImageFormat.Jpeg);
            }
            Environment.SetEnvironmentVariable("AUTOCALIB_CAMERA_IMAGES", camera);
            GenericPhotoCaptureWindow w = new GenericPhotoCaptureWindow(wall.Aconf, Directory.CreateDirectory(Path.Combine(wall.Dir, "photos")).FullName, 0);
            w.Show();
            Wall.Until(() => CalibrationWizardTests.Get<Button>(w, "buttonApertureTest").Enabled && w.ViewConfigPopUp != null && w.ViewConfigPopUp.IsDisposed);
            return w;
        }

        [Fact]
        public void CancelWhileNothingRunsIsNoError()
        {
            using (Wall wall = new Wall(false))
            using (GenericPhotoCaptureWindow w = Open(wall))
            {
                Wall.Click(CalibrationWizardTests.Get<Button>(w, "buttonCancel"));
                Assert.True(w.canceledByUser);
            }
        }

        [Fact]
        public void CancelInTheFocusPromptEndsTheFocusTest()
        {
            using (Wall wall = new Wall(false))
            using (GenericPhotoCaptureWindow w = Open(wall))
            {
                // Cancel in the autofocus prompt; were it asked again, OK, and the photo is focussed
                Panel question = CalibrationWizardTests.Get<Panel>(w, "panelFocusQuestion");
                Button yes = CalibrationWizardTests.Get<Button>(w, "buttonFocusTestYes");
                List<string> prompts = CalibrationWizardTests.Answer("Cancel", "OK");
                Wall.When(() => w.IsDisposed || yes.Enabled, () => { if (!w.IsDisposed) yes.PerformClick(); });
                Wall.Click(CalibrationWizardTests.Get<Button>(w, "buttonApertureTest"));
                Wall.Until(() => prompts.Count > 0 && !question.Visible);

                Assert.Single(prompts);
                Assert.False(w.isFocussed);
                Assert.True(CalibrationWizardTests.Get<Button>(w, "buttonFocusTest").Enabled);
            }
        }

        [Fact]
        public void CancelDuringTheFocusQuestionEndsTheFocusTest()
        {
            using (Wall wall = new Wall(false))
            using (GenericPhotoCaptureWindow w = Open(wall))
            {
                // OK in the autofocus prompt; Cancel is clicked while the question waits (its
                // exception goes, as for a mouse click, to the message loop), then Yes
                Panel question = CalibrationWizardTests.Get<Panel>(w, "panelFocusQuestion");
                Button yes = CalibrationWizardTests.Get<Button>(w, "buttonFocusTestYes");
                List<string> prompts = CalibrationWizardTests.Answer("OK");
                Wall.When(() => w.IsDisposed || yes.Enabled, () =>
                {
                    if (w.IsDisposed)
                        return;
                    w.BeginInvoke(new Action(() => CalibrationWizardTests.Get<Button>(w, "buttonCancel").PerformClick()));
                    Wall.When(() => w.IsDisposed || w.canceledByUser, () => { if (!w.IsDisposed) yes.PerformClick(); });
                });
                Wall.Click(CalibrationWizardTests.Get<Button>(w, "buttonApertureTest"));
                Wall.Until(() => prompts.Count > 0 && !question.Visible);

                Assert.False(w.isFocussed);
                Assert.NotEqual(1, w.focusTestState);
                Assert.True(CalibrationWizardTests.Get<Button>(w, "buttonFocusTest").Enabled);
            }
        }
    }
}
