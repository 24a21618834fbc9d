/*
 * Runs the program's main window on its own STA thread against an in-process HTTP server on a free
 * loopback port, and checks how update checks behave. The server's log lines are gathered into one
 * list, and the tests make their assertions on the requests logged there, on the shared settings
 * singletons, on files in a per-test download folder, and on captured dialog texts. Tests share
 * static state (AutoUpdater statics, the settings and camera singletons), so the assembly-level
 * attribute makes them run one at a time. Dispose closes the window if it is still running and
 * then stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutoUpdaterDotNET;
using ObdeNix.ALPR.Interface;
using ObdeNix.ALPR.Interface.AutoUpdater;
using ObdeNix.ALPR.UserControls.ViewModels.Setting;
using ObdeNix.Common.Internationalization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALPR.Tests
{
    /// <summary>
    /// The ALPR Interface program's MainForm, started as Program starts it, against the update
    /// server stand-in on loopback.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own port, server,
        /// request log and download folder.
        /// </summary>
        private readonly int _port = TestNet.FreePort();
        private readonly UpdateServer.UpdateServer _server;
        /// <summary>
        /// The server's Log callback fills this list from a thread other than the test's, so every
        /// read and write locks it.
        /// </summary>
        private readonly List<string> _requests = new List<string>();
        /// <summary>
        /// The folder is unique and starts out absent, so a test can take Directory.Exists as proof
        /// that a download happened.
        /// </summary>
        private readonly string _downloads = Path.Combine(Path.GetTempPath(), "alpr-tests-" + Guid.NewGuid().ToString("N"));
        private MainForm _form;
        private Thread _uiThread;
        /// <summary>
        /// Holds the text of each dialog shown while the form runs, so tests can assert that none
        /// appeared or compare the exact message.
        /// </summary>
        private readonly List<string> _messageBoxes = new List<string>();

        public UpdaterTests()
        {
            _server = new UpdateServer.UpdateServer(_port);
            _server.Log = line => { lock (_requests) _requests.Add(line); };
            // Points the program's update queries at this test's loopback server; the server is
            // not listening until Start is called.
            AppSettingViewModel.Instance.Setting.UpdateServerUrl = "http://127.0.0.1:" + _port;
            AutoUpdater.DownloadPath = _downloads;
            // Sets English so the up-to-date message compared in
            // SameVersion_TellsTheUserOnlyWhenAsked matches.
            StringResources.SetLanguage(LANGUAGE_ENUM.EN, "InterfaceLang");
            foreach (var name in new[] { "CheckForUpdateEvent", "ParseUpdateInfoEvent" })
            {
                // Clears the private static event fields so handlers a previous test's form left
                // on AutoUpdater cannot react to this test's checks.
                typeof(AutoUpdater).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
        }

        public void Dispose()
        {
            // Some tests expect the program to exit on its own; the form is closed only if its
            // thread is still running.
            if (_uiThread.IsAlive)
            {
                // The close call is marshalled through Invoke because a WinForms form must be
                // closed on the thread that created it.
                _form.Invoke((Action)_form.Close);
            }
            _server.Stop();
        }

        private void StartProgram()
        {
            var shown = new ManualResetEventSlim();
            _uiThread = new Thread(() =>
            {
                _form = new MainForm();
                _form.Shown += (sender, e) => shown.Set();
                Ui.MessageBoxes(() => Application.Run(_form), _messageBoxes);
            });
            // WinForms message loops and dialogs require a single-threaded apartment.
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.Start();
            // Blocks until the window's Shown event fires and fails if that takes more than 10
            // seconds, so tests begin only once the form is up.
            Assert.True(shown.Wait(10000));
        }

        private List<string> Requests(string start)
        {
            lock (_requests) return _requests.Where(r => r.StartsWith(start)).ToList();
        }

        private static void WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            // Polls every 50 ms; the final assertion re-evaluates the condition, so a condition
            // that becomes true right at the deadline still passes.
            while (!condition() && DateTime.Now < until)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        private string[] Query(int count)
        {
            WaitFor(() => Requests("GET /api/app/updater").Count >= count);
            // The short pause lets a request that arrives just after the target count is reached
            // be logged, so later checks such as Single() see it.
            Thread.Sleep(300);
            return Requests("GET /api/app/updater").ToArray();
        }

        private AutoUpdaterApplication Updater => Ui.Field<AutoUpdaterApplication>(_form, "_autoUpdaterApplication");

        /// <summary>Started, with its app info taken and its first update query answered.</summary>
        private void StartRegistered()
        {
            _server.Start();
            StartProgram();
            Query(1);
        }

        [Fact]
        public void AutomaticCheck_PostsAppInfoUntilTheServerTakesItThenQueries()
        {
            StartProgram();
            // The server is not yet listening, so the program's first attempts to post its app
            // info fail; the flag below shows the info is still pending.
            Thread.Sleep(1000);
            Assert.True(AppSettingViewModel.Instance.Setting.IsSendInfoToServer);
            _server.Start();

            var query = Query(1).Single();

            var id = AppSettingViewModel.Instance.GetClientId();
            Assert.Contains("\"id\":\"" + id + "\"", Requests("POST /api/app/info").Single());
            Assert.Contains("\"app_type\":1", Requests("POST /api/app/info").Single());
            Assert.StartsWith("GET /api/app/updater?id=" + id + "&app_type=1&anydesk=", query);
            Assert.DoesNotContain("&cam=", query);
            // After the server accepted the info, the program has cleared the pending flag.
            Assert.False(AppSettingViewModel.Instance.Setting.IsSendInfoToServer);
        }

        [Fact]
        public void Reply404_DoesNothing()
        {
            StartRegistered();

            Updater.CheckForUpdateProc(false);
            Query(2);

            Assert.True(_uiThread.IsAlive);
            Assert.False(Directory.Exists(_downloads));
            Assert.Empty(_messageBoxes);
        }

        [Fact]
        public void Reply500_SendsTheAppInfoAgain()
        {
            StartRegistered();
            // A client id the server has never seen makes the next query fail, which should put
            // the app info back in the pending state.
            AppSettingViewModel.Instance.Setting.ClientId = "unknown-" + Guid.NewGuid().ToString("N");

            Updater.CheckForUpdateProc(true);
            Query(2);

            WaitFor(() => AppSettingViewModel.Instance.Setting.IsSendInfoToServer);
            Assert.False(Ui.Field<bool>(Updater, "_isSentAppInfoToServer"));
            Assert.True(_uiThread.IsAlive);
        }

        [Fact]
        public void ViewSize_UpdatesTheCamerasViewSize()
        {
            CameraSettingViewModel.Instance.Cameras.Add(new CameraSetting { Id = 1, CameraName = "Gate", IpDomain = "cam-gate.local" });
            try
            {
                StartRegistered();
                // Replying with the current version rules out an update, so only the view size in
                // the reply has an effect.
                _server.Version = Updater.CurrentVersion;
                _server.Width = 1280;
                _server.Height = 720;

                Updater.CheckForUpdateProc(true);
                Query(2);

                WaitFor(() => CameraSettingViewModel.Instance.Cameras[0].ViewWidth == 1280);
                Assert.Equal(720, CameraSettingViewModel.Instance.Cameras[0].ViewHeight);
            }
            finally
            {
                CameraSettingViewModel.Instance.Cameras.Clear();
            }
        }

        [Fact]
        public void NewerMandatoryVersion_IsDownloadedAndTheProgramExits()
        {
            // The assignment sets the file the server will serve and writes its content in one
            // step; the downloaded copy must have the same text.
            File.WriteAllText(_server.File = Path.Combine(Path.GetTempPath(), "ALPRInterface-9.0.zip"), "update");
            _server.Version = "9.0.0.0";
            _server.Mandatory = true;

            StartRegistered();

            // The UI thread finishing within 10 seconds shows the program exited after the
            // mandatory download.
            Assert.True(_uiThread.Join(10000));
            Assert.Equal("update", File.ReadAllText(Path.Combine(_downloads, "ALPRInterface-9.0.zip")));
            Assert.True(AppSettingViewModel.Instance.Setting.IsSendInfoToServer);
        }

        [Fact]
        public void NewerMandatoryVersion_WhoseDownloadFails_StartsTheSupervisorAgain()
        {
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            // Records the log's current length so only text written during this test is searched.
            var logged = File.Exists(log) ? File.ReadAllText(log).Length : 0;
            // No server file is set here, so the download fails; the test expects one download
            // request, a log line and a window that stays open.
            _server.Version = "9.2.0.0";
            _server.Mandatory = true;

            StartRegistered();

            WaitFor(() => File.Exists(log) && File.ReadAllText(log).Substring(logged).Contains("ObdeNix.ALPR.Supervisor is not installed"));
            Assert.Single(Requests("GET /download/update.zip"));
            Assert.True(_uiThread.IsAlive);
        }

        [Fact]
        public void NewerVersion_NotMandatory_OnlyWhenTheUserAsksFromTheWindow()
        {
            File.WriteAllText(_server.File = Path.Combine(Path.GetTempPath(), "ALPRInterface-9.1.zip"), "update");
            _server.Version = "9.1.0.0";
            StartRegistered();
            Assert.True(_uiThread.IsAlive);
            Assert.False(Directory.Exists(_downloads));

            // The first menu item is clicked through Invoke so the click runs on the UI thread.
            _form.Invoke((Action)(() => _form.MainMenuStrip.Items[0].PerformClick()));

            Assert.True(_uiThread.Join(10000));
            Assert.True(File.Exists(Path.Combine(_downloads, "ALPRInterface-9.1.zip")));
        }

        [Fact]
        public void SameVersion_TellsTheUserOnlyWhenAsked()
        {
            StartRegistered();
            _server.Version = Updater.CurrentVersion;

            Updater.CheckForUpdateProc(true);
            Query(2);
            Assert.Empty(_messageBoxes);

            Updater.CheckForUpdateProc(false);
            Query(3);
            WaitFor(() => _messageBoxes.Count > 0);

            Assert.Equal(new[] { "ObdeNix ALPR Interface: The application is up to date!" }, _messageBoxes);
            Assert.True(_uiThread.IsAlive);
        }

        [Fact]
        public void Query_SendsCamerasFromTheSecondAndDiskAndRamOnTheThirdThenEverySeventh()
        {
            StartRegistered();

            // Queries 2 through 10 are triggered one at a time, each waiting for its own request
            // before the next check.
            for (var i = 2; i <= 10; i++)
            {
                Updater.CheckForUpdateProc(true);
                Query(i);
            }

            var queries = Query(10);
            Assert.Equal(new[] { false, true, true, true, true, true, true, true, true, true }, queries.Select(q => q.Contains("&cam=")));
            // Maps each query to its 1-based number when it has both disk and ram: number 3 and
            // then 10, which is seven queries later.
            Assert.Equal(new[] { 3, 10 }, queries.Select((q, i) => q.Contains("&disk=") && q.Contains("&ram=") ? i + 1 : 0).Where(i => i > 0));
        }

        [Fact]
        public void Query_CarriesTheRemoteDesktopIdWhenItsFileIsThere()
        {
            var config = Path.Combine(_downloads, "config");
            Directory.CreateDirectory(Path.Combine(config, "Anydesk"));
            // The config sits under the download folder so it is removed with it; the test expects
            // the id from this file in the anydesk parameter.
            File.WriteAllText(Path.Combine(config, "Anydesk", "system.conf"), "ad.roster.x=1\nad.anynet.id=123-456-789\n");
            var previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                StartRegistered();
                Assert.Contains("&anydesk=123456789-0", Query(1)[0]);
            }
            finally
            {
                // Restores the variable, so the next query cannot find the file and falls back to
                // the "unknow" value checked below.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            }

            Updater.CheckForUpdateProc(true);
            Assert.Contains("&anydesk=unknow&", Query(2)[1]);
        }
    }
}
