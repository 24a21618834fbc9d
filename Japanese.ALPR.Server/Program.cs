using System;
using System.Windows.Forms;

namespace Japanese.ALPR.Server
{
    /// <summary>
    /// STAThread is required so the ActiveX control and the WinForms UI can run.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
