using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using AutoCalib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoCalib.Tests
{
    /// <summary>
    /// The program as it starts, against the Vision Engine stand-in: the shipped settings, copied
    /// into a folder of the test with free loopback ports, loaded into a VRWall, and the main
    /// window shown.
    /// </summary>
    public sealed class Wall : IDisposable
    {
        public readonly string Dir;
        public readonly string SettingsFile;
        public readonly VisionEngine.Server Engine;
        public readonly VRWall Aconf;
        public readonly MainWindow Window;

        public Wall(bool openWindow = true)
        {
            Dir = Path.Combine(Path.GetTempPath(), "autocalib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            SettingsFile = Path.Combine(Dir, "autocalib.cfg");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autocalib.cfg"), SettingsFile);
            ChunkFile settings = new ChunkFile(SettingsFile);
            ChunkBlock config = settings.getBlock("config", 0);
            foreach (string port in new[] { "calviewPort", "calutilPort", "net2serialPort", "WoL_Port" })
                config.setOption(port, FreePort());
            config.setOption("pictureViewerPath2D", Path.Combine(Dir, "pictures2D"));
            config.setOption("pictureViewerPath3D", Path.Combine(Dir, "pictures3D"));
            config.setOption("CamLogfile", Path.Combine(Dir, "camera.log"));
            config.setOption("ping_interval", 200);
            settings.saveToCRChunkFile();

            CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), Path.Combine(Dir, "vedata"));
            Engine = new VisionEngine.Server(SettingsFile, Path.Combine(Dir, "vedata"));
            Engine.Start();

            // the shipped, relative currentDirectory, under the test's folder
            Directory.SetCurrentDirectory(Dir);
            Aconf = new VRWall(SettingsFile);
            if (openWindow)
            {
                Window = new MainWindow(Aconf);
                Window.Show();
                Until(() => Aconf.PP_alive);
            }
        }

        public static uint FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            uint port = (uint)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>
        /// Runs the message loop until the condition holds; fails after ten seconds.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Module1.mySleep(20);
            }
        }

        /// <summary>
        /// Waits until the stand-in printed a line holding text.
        /// </summary>
        public void Saw(string text)
        {
            Until(() => Engine.Lines.Any(l => l.Contains(text)));
        }

        /// <summary>
        /// Clicks a button of the window and lets the message loop run.
        /// </summary>
        public static void Click(Button button)
        {
            button.PerformClick();
            Module1.mySleep(50);
        }

        // the waits of When that did not run yet; a test's end stops them
        static readonly System.Collections.Generic.List<Timer> waiting = new System.Collections.Generic.List<Timer>();

        /// <summary>
        /// Runs the action from the message loop once the condition holds; this also runs while a
        /// dialog is modal.
        /// </summary>
        public static void When(Func<bool> condition, Action action)
        {
            Timer timer = new Timer { Interval = 50 };
            waiting.Add(timer);
            timer.Tick += (s, e) =>
            {
                if (condition())
                {
                    timer.Stop();
                    waiting.Remove(timer);
                    timer.Dispose();
                    action();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next dialog the program opens (a message box, or a form of type T) with
        /// the action.
        /// </summary>
        public static void WhenShown<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            T form = null;
            When(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)))) != null,
                () => answer(form));
        }

        /// <summary>
        /// Answers the next message box with the button of that text, and keeps its text.
        /// </summary>
        public static Func<string> AnswerMessageBox(string button)
        {
            string text = null;
            WhenShown<Form>(box =>
            {
                // Mono's message box draws its text itself and keeps it in a field
                text = box.Text + "\n" + box.GetType().GetField("msgbox_text",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                Controls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            }, f => f.GetType().Name.Contains("MessageBox"));
            return () => text;
        }

        /// <summary>
        /// The controls of a form or control, and theirs, in turn.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }

        public void Dispose()
        {
            if (Window != null && !Window.IsDisposed)
            {
                Window.Close();
                Window.Dispose();
            }
            foreach (Timer timer in waiting)
                timer.Dispose();
            waiting.Clear();
            Engine.Stop();
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
