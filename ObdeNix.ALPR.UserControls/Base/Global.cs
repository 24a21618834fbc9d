using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ObdeNix.Common.Helpers;
using ObdeNix.LicenseKey.Core;

namespace ObdeNix.ALPR.UserControls.Base
{
    public static class Global
    {
        private const string AppTitle = "ObdeNix ALPR Interface";
        private const string SupervisorAppName = "ObdeNix.ALPR.Supervisor";
        private static readonly object LogLock = new object();

        /// <summary>
        /// This installation's licence; nothing here loads one, so it is an empty info.
        /// </summary>
        public static RegeditLicenseKeyInfo LicenseKeyInfo { get; set; } = new RegeditLicenseKeyInfo();

        public static bool IsVMS { get; set; }

        public static bool PreventAutoUpdate { get; set; }

        public static string GetAppTitle(bool withVersion)
        {
            return withVersion ? AppTitle + " " + Assembly.GetEntryAssembly()?.GetName().Version : AppTitle;
        }

        public static void WriteLog(Exception exception)
        {
            WriteLog(exception.ToString());
        }

        /// <summary>
        /// Appends a line to log.txt beside the program.
        /// </summary>
        public static void WriteLog(string text)
        {
            var line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text;
            Console.WriteLine(line);
            lock (LogLock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"), line + Environment.NewLine);
            }
        }

        /// <summary>
        /// Ends the maker's watchdog program, so that it does not restart this one while it updates.
        /// </summary>
        public static void StopSupervisorApp()
        {
            foreach (var process in Process.GetProcessesByName(SupervisorAppName))
            {
                process.Kill();
            }
        }

        /// <summary>
        /// Starts the maker's watchdog program beside this one, when it is installed.
        /// </summary>
        public static void StartSupervisorApp(string appTitle)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            if (File.Exists(Path.Combine(folder, SupervisorAppName + ".exe")))
            {
                ProcessHelper.StartProcess(SupervisorAppName, folder, "--app-name \"" + appTitle.Trim() + "\"", false, false, false);
            }
            else
            {
                WriteLog(SupervisorAppName + " is not installed");
            }
        }
    }
}
