/*
 * Thin wrappers over System.Diagnostics.Process that read the current process name, check whether
 * any process with a given name is running, and launch an executable from a folder with options
 * for the shell, elevation and the window.
 */
using System.Diagnostics;
using System.IO;

namespace ObdeNix.Common.Helpers
{
    public static class ProcessHelper
    {
        public static string GetCurrentProcessName()
        {
            return Process.GetCurrentProcess().ProcessName;
        }

        public static bool IsProcessRunning(string name)
        {
            // The name is matched without the .exe extension, so passing "app.exe" finds nothing;
            // any single instance is enough to return true.
            return Process.GetProcessesByName(name).Length > 0;
        }

        /// <summary>
        /// Starts folder/name.exe with the arguments.
        /// </summary>
        public static Process StartProcess(string name, string folder, string arguments, bool useShellExecute, bool runAsAdmin, bool hideWindow)
        {
            var startInfo = new ProcessStartInfo(Path.Combine(folder, name + ".exe"), arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = useShellExecute,
                WindowStyle = hideWindow ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal,
                CreateNoWindow = hideWindow
            };

            if (runAsAdmin)
            {
                // The runas verb asks Windows for elevation, but a Verb only takes effect when
                // useShellExecute is true, so runAsAdmin does nothing without it.
                startInfo.Verb = "runas";
            }

            return Process.Start(startInfo);
        }
    }
}
