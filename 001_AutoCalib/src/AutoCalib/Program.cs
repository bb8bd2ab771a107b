using System;
using System.IO;
using System.Windows.Forms;

namespace AutoCalib
{
    public static class Program
    {
        /// <summary>
        /// Loads the settings (the file given, or autocalib.cfg beside the program) and runs the
        /// main window.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autocalib.cfg");
            Application.Run(new MainWindow(new VRWall(settings)));
        }
    }
}
