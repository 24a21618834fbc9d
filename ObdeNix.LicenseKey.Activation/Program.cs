/*
 * The entry point turns on visual styles and runs MainForm, passing it the raw command-line
 * arguments to parse.
 */
using System;
using System.Windows.Forms;

namespace ObdeNix.LicenseKey.Activation
{
    static class Program
    {
        /// <summary>
        /// Điểm chính cho ứng dụng.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}
