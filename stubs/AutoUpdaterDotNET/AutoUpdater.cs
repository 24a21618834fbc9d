// Stand-in for the Autoupdater.NET package (AutoUpdaterDotNET), which no package registry here
// serves: only the members that the ALPR Interface updater calls. Start really fetches the update
// URL over HTTP and DownloadUpdate really downloads the update; it shows no window and runs no
// installer.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        Normal,
        Forced,
        ForcedDownload
    }

    public class Mandatory
    {
        public bool Value { get; set; }

        public Mode UpdateMode { get; set; }
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public string CurrentVersion { get; set; }

        public Version InstalledVersion { get; set; }

        public string ChangelogURL { get; set; }

        public string DownloadURL { get; set; }

        public Mandatory Mandatory { get; set; } = new Mandatory();
    }

    public class ParseUpdateInfoEventArgs : EventArgs
    {
        public ParseUpdateInfoEventArgs(string remoteData)
        {
            RemoteData = remoteData;
        }

        public string RemoteData { get; }

        public UpdateInfoEventArgs UpdateInfo { get; set; }
    }

    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public delegate void ParseUpdateInfoHandler(ParseUpdateInfoEventArgs args);

    public static class AutoUpdater
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static string AppTitle;

        public static bool RunUpdateAsAdmin = true;

        public static bool ReportErrors = false;

        /// <summary>
        /// The folder that DownloadUpdate writes the update into.
        /// </summary>
        public static string DownloadPath = Path.Combine(Path.GetTempPath(), "AutoUpdater");

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        public static event ParseUpdateInfoHandler ParseUpdateInfoEvent;

        /// <summary>
        /// In the background: fetches the URL, hands the reply to ParseUpdateInfoEvent, then raises
        /// CheckForUpdateEvent with the update info it gave, or with the error.
        /// </summary>
        public static void Start(string appCast)
        {
            Task.Run(() =>
            {
                UpdateInfoEventArgs info;
                try
                {
                    var parseArgs = new ParseUpdateInfoEventArgs(Client.GetStringAsync(appCast).Result);
                    ParseUpdateInfoEvent?.Invoke(parseArgs);
                    info = parseArgs.UpdateInfo;
                    if (string.IsNullOrEmpty(info?.CurrentVersion) || string.IsNullOrEmpty(info.DownloadURL))
                    {
                        throw new MissingFieldException("The update info has no version or download URL.");
                    }
                    info.InstalledVersion = Assembly.GetEntryAssembly()?.GetName().Version;
                }
                catch (Exception exception)
                {
                    info = new UpdateInfoEventArgs { Error = exception is AggregateException ? exception.InnerException : exception };
                }
                CheckForUpdateEvent?.Invoke(info);
            });
        }

        /// <summary>
        /// Downloads DownloadURL into DownloadPath; false when it could not.
        /// </summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            try
            {
                Directory.CreateDirectory(DownloadPath);
                var file = Path.Combine(DownloadPath, Path.GetFileName(new Uri(args.DownloadURL).LocalPath));
                File.WriteAllBytes(file, Client.GetByteArrayAsync(args.DownloadURL).Result);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
