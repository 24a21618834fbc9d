/*
 * Reports this ALPR client's details to an update server and checks it for new versions through
 * the AutoUpdaterDotNET library. StartAutoCheckForUpdate runs a background loop that first posts
 * app, license and camera info until the post succeeds. It then builds an update-check URL every
 * ten minutes; the URL can also carry memory, disk, lost-camera and remote-desktop data. The
 * library calls back into ParseUpdateInfoEvent to read the server's JSON, then into
 * CheckForUpdateEvent to decide whether to install. An update is downloaded on the UI thread, and
 * the app exits if the download succeeds. The flags _isSentAppInfoToServer and
 * _isCheckUpdateByUser are shared by the background thread, user-started checks and the library
 * callbacks.
 */
using AutoUpdaterDotNET;
using Newtonsoft.Json;
using ObdeNix.ALPR.UserControls.Base;
using ObdeNix.ALPR.UserControls.CustomControls.FormControls;
using ObdeNix.ALPR.UserControls.Services;
using ObdeNix.ALPR.UserControls.ViewModels.Setting;
using ObdeNix.Common.Base;
using ObdeNix.Common.Controllers;
using ObdeNix.Common.Helpers;
using ObdeNix.Common.Internationalization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ObdeNix.ALPR.Interface.AutoUpdater
{
    public class AutoUpdaterApplication
    {
        /// <summary>
        /// Ten minutes in milliseconds: the wait between automatic checks once app info has been
        /// delivered.
        /// </summary>
        private const int AutoCheckUpdateTimeMs = 10 * 60 * 1000;
        /// <summary>
        /// Placeholder that the constructor replaces with the assembly version.
        /// </summary>
        private string _currentVersion = "1.0.0.0.0";
        /// <summary>
        /// Counts calls to GetMemoryInfo. Starting at 4 means the third check carries memory data,
        /// and every seventh check after that does too.
        /// </summary>
        private int _countSendMemory = 4;
        private bool _isSentAppInfoToServer;
        private bool _isCheckUpdateByUser;
        private bool _isSendCamInfo;

        /// <summary>
        /// Both URLs are built once, when the instance is created, so a later change to
        /// UpdateServerUrl has no effect on them.
        /// </summary>
        private readonly string UpdaterUrl = AppSettingViewModel.Instance.Setting.UpdateServerUrl + "/api/app/updater";
        private readonly string SetAppInfoUrl = AppSettingViewModel.Instance.Setting.UpdateServerUrl + "/api/app/info";
                                                                  
        private MainForm _mainForm;
        public string CurrentVersion
        {
            get { return _currentVersion; }
        }
        public AutoUpdaterApplication(MainForm mainForm)
        {
            _mainForm = mainForm;
            _currentVersion = GetCurrentVersion();
            // The handlers are attached to static library events, so they run for every
            // AutoUpdater.Start call in the process.
            AutoUpdaterDotNET.AutoUpdater.CheckForUpdateEvent += AutoUpdater_CheckForUpdateEvent;
            AutoUpdaterDotNET.AutoUpdater.ParseUpdateInfoEvent += AutoUpdater_ParseUpdateInfoEvent;
            AutoUpdaterDotNET.AutoUpdater.AppTitle = Global.GetAppTitle(false).Trim();
        }
        private string GetCurrentVersion()
        {
            return Assembly.GetExecutingAssembly().FullName.Split(',')[1].Split('=')[1];
        }

        /// <summary>
        /// Returns the first IPv4 address of this host. If there is none, or the lookup throws, it
        /// returns the fixed text instead.
        /// </summary>
        private string GetLocalIPAddress()
        {
            try
            {
                var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                foreach (var ip in host.AddressList)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch { }
            return "Unknow Ip";
        }
        /// <summary>
        /// Returns true when nothing needs sending because IsSendInfoToServer is false, when the
        /// post succeeds, or when an exception is logged. It returns false only when the server
        /// answers with anything other than success, and the caller then retries.
        /// </summary>
        private bool SendAppInfoToServer()
        {
            try
            {
                if (AppSettingViewModel.Instance.Setting.IsSendInfoToServer)
                {
                    var clientId = AppSettingViewModel.Instance.GetClientId();
                    object request = new
                    {
                        machine_name = Environment.MachineName,
                        app_type = (int)APP_TYPE_ENUM.ALPR,
                        id = clientId,
                        hardware_key = Global.LicenseKeyInfo.WinUUID,
                        app_version = _currentVersion,
                        features_support = Global.LicenseKeyInfo.LicenseKeyInfo.FeaturesSupport,
                        country_code = (int)Global.LicenseKeyInfo.LicenseKeyInfo.ALPRCountryCode,
                        num_of_camera_supported = Global.LicenseKeyInfo.LicenseKeyInfo.NumOfCameraSupport,
                        license_used_time_day = (int)Global.LicenseKeyInfo.LicenseKeyInfo.LicenseUsedTime,
                        license_experiment_date_expires_format = Global.LicenseKeyInfo.ExperimentDateExpiresFormat,
                        private_ip = GetLocalIPAddress(),
                        is_vms = Global.IsVMS,
                        cameras = GetCameras()
                    };
                    // .Result blocks this background thread until the post finishes; 30000 is
                    // passed through to HttpController.
                    var res = HttpController.SendPostRequest(SetAppInfoUrl, request, null, 30000).Result;
                    if (res == RESULT_ENUM.SUCCESS)
                    {
                        // Clearing and saving the flag stops the info from being sent again on
                        // later calls, until a server 500 or a completed update sets it back.
                        AppSettingViewModel.Instance.Setting.IsSendInfoToServer = false;
                        AppSettingViewModel.Instance.SaveSettingForce();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }catch(Exception ex)
            {
                Global.WriteLog(ex);
            }
            return true;
        }
        public void StartAutoCheckForUpdate()
        {
            // The loop never ends, so it runs on its own thread rather than the caller's.
            var thread = new BackgroundThread(new ThreadStart(this.AutoCheckForUpdateThreadProc));
            thread.Start();
        }
        private void AutoCheckForUpdateThreadProc()
        {
            try
            {
                // Forces one fresh info post for each start of the loop, whatever value was saved
                // before.
                AppSettingViewModel.Instance.Setting.IsSendInfoToServer = true;
                while (true)
                {
                    // Once delivery has succeeded, the flag short-circuits SendAppInfoToServer. A
                    // failed post is retried after 5 seconds instead of the 10-minute wait.
                    if (_isSentAppInfoToServer || SendAppInfoToServer())
                    {
                        _isSentAppInfoToServer = true;
                        CheckForUpdateProc();
                        Thread.Sleep(AutoCheckUpdateTimeMs);
                    }
                    else
                    {
                        Thread.Sleep(5 * 1000);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex);
            }
        }

        /// <summary>
        /// Called with false for a user-started check. That sets _isCheckUpdateByUser, which makes
        /// the callbacks ignore PreventAutoUpdate, install non-mandatory updates and confirm when
        /// no update exists.
        /// </summary>
        public void CheckForUpdateProc(bool isCallByAuto = true)
        {
            try
            {
                this._isCheckUpdateByUser = !isCallByAuto;
                var clientId = AppSettingViewModel.Instance.GetClientId();
                var mem = GetMemoryInfo();
                var camInfo = GetLostConnectCameras();
                // mem and camInfo are either empty or start with "&", so they append directly as
                // extra query parameters.
                var url = $"{UpdaterUrl}?id={clientId}&app_type={(int)APP_TYPE_ENUM.ALPR}&anydesk={GetAnydeskId()}{mem}{camInfo}";
                AutoUpdaterDotNET.AutoUpdater.Start(url);
                
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex);
            }
        }

        /// <summary>
        /// The first call only sets _isSendCamInfo and returns empty. Later calls list the ids of
        /// cameras that are playing but not connected. For example, ids 3 and 7 give
        /// "&amp;cam=3,7", and no such camera gives "&amp;cam=".
        /// </summary>
        private string GetLostConnectCameras()
        {
            try
            {
                if (!_isSendCamInfo)
                {
                    _isSendCamInfo = true;
                    return string.Empty;
                }
                var cameras = CameraSettingViewModel.Instance.Cameras;
                string camLostConnect = string.Empty; 
                foreach (var camera in cameras)
                {
                    if (CameraService.IsPlaying(camera.Id) && !CameraService.IsCameraConnected(camera.Id))
                    {
                        camLostConnect += $"{camera.Id},";
                    }
                }
                if(camLostConnect.Length > 0)
                {
                    // Drops the trailing comma left by the loop.
                    camLostConnect = camLostConnect.Substring(0, camLostConnect.Length - 1);
                }
                return $"&cam={camLostConnect}";
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the cameras as a JSON array of id, name and ip; on error it returns "[]". The
        /// result is placed in the info request as a string, not as a nested object.
        /// </summary>
        private string GetCameras()
        {
            try
            {
                var cameras = new List<object>();
                foreach (var cam in CameraSettingViewModel.Instance.Cameras)
                {
                    cameras.Add(new
                    {
                        id = cam.Id,
                        name = cam.CameraName,
                        ip = cam.IpDomain
                    });
                }
                return JsonConvert.SerializeObject(cameras);
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex);
            }
            return "[]";
        }

        private string GetMemoryInfo()
        {
            try
            {
                // The post-increment compares the old value first. A match resets the counter to
                // 0, so the next report comes seven calls later.
                if (_countSendMemory ++ == 6)
                {
                    _countSendMemory = 0;
                    return GetDiskSpaceInfo() + GetFreeRamSpace();
                }
            }
            catch(Exception ex)
            {
                Global.WriteLog(ex);
            }
            return string.Empty;
        }
        private string GetDiskSpaceInfo()
        {
            try
            {
                var partitions = StorageRecordSettingViewModel.Instance.GetPartitions(false);
                string freeSpaces = string.Empty;
                foreach (var pt in partitions)
                {
                    if (pt.DriveType == DriveType.Fixed)
                    {
                        // Strips separators and colons from the root path and truncates the GB
                        // values to whole numbers. For example, "C:\" with 120.7 free and 476.9
                        // total becomes "Cpp120pp476aa".
                        freeSpaces += pt.PartitionRootPath.Replace("/", "").Replace("\\", "").Replace(":", "").Replace(Path.DirectorySeparatorChar.ToString(), "") + "pp" + ((int)pt.FreeSpaceGB) + "pp" + ((int)pt.TotalSpaceGB) + "aa";
                    }
                }
                return $"&disk={freeSpaces}";
            }
            catch(Exception ex)
            {
                Global.WriteLog(ex);
            }
            return string.Empty;
        }

        private string GetFreeRamSpace()
        {
            try
            {
                // Reads the "Available Bytes" counter once and sends it as a whole number of
                // bytes.
                using (PerformanceCounter ramCounter = new PerformanceCounter("Memory", "Available Bytes"))
                {
                    return $"&ram={(long)ramCounter.NextValue()}";
                }
            }
            catch(Exception ex)
            {
                Global.WriteLog(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks for system.conf in the Anydesk folder under ApplicationData, then ProgramFiles,
        /// then ProgramFilesX86, and stops at the first one that exists. If none is found, it
        /// returns "unknow".
        /// </summary>
        private string GetAnydeskId()
        {
            bool stop = false;
            var fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Anydesk", "system.conf");
            if (!File.Exists(fileName))
            {
                fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Anydesk", "system.conf");
            }else
            {
                stop = true;
            }
            if (!stop)
            {
                if (!File.Exists(fileName))
                {
                    fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Anydesk", "system.conf");
                    stop = File.Exists(fileName);
                }
                else
                {
                    stop = true;
                }
            }
            if (!stop)
            {
                return "unknow";
            }
            try
            {
                string anydeskId = "";
                string line;
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // If several lines match, the last one wins. Dashes are removed, so
                        // "123-456" becomes "123456".
                        if (line.StartsWith("ad.anynet.id="))
                        {
                            anydeskId = line.Replace("ad.anynet.id=", "").Replace("-", "");
                        }
                    }
                    sr.Close();
                    fs.Close();
                }
                // Adds "-1" or "-0" depending on whether an Anydesk process is running.
                return anydeskId + "-" + (ProcessHelper.IsProcessRunning("Anydesk") ? "1" : "0");
            }
            catch(Exception ex)
            {
                Global.WriteLog(ex);
                return "unknow";
            }
        }

        private void AutoUpdater_ParseUpdateInfoEvent(ParseUpdateInfoEventArgs args)
        {
            // For automatic checks with PreventAutoUpdate set, it returns before args.UpdateInfo
            // is filled in.
            if (Global.PreventAutoUpdate && !this._isCheckUpdateByUser)
            {
                return;
            }
            // The reply is read as dynamic JSON. Missing fields such as version, url or mandatory
            // only fail at runtime, when UpdateInfo is built below.
            dynamic appInfo = JsonConvert.DeserializeObject(args.RemoteData);

            if (appInfo == null)
            {
                return;
            }
            string status = appInfo.status.ToString();
            if (status == "404")
            {
                return;
            }
            else if (status == "500")
            {
                // A 500 reply clears the delivered flag and re-arms the info post. The background
                // loop then resends app info at its next pass, after the current ten-minute wait,
                // before it checks again. Parsing still continues below.
                _isSentAppInfoToServer = false;
                AppSettingViewModel.Instance.Setting.IsSendInfoToServer = true;
                AppSettingViewModel.Instance.SaveSettingForce();

            }
            // The server may also push a camera view size. It is applied only when both width and
            // height parse as integers.
            if (appInfo.width != null && (appInfo.height != null))
            {
                if (int.TryParse((string)appInfo.width.ToString(), out int w) && int.TryParse((string)appInfo.height.ToString(), out int h))
                {
                    CameraSettingViewModel.Instance.UpdateCameraViewSize(w, h);
                }
            }

            args.UpdateInfo = new UpdateInfoEventArgs
            {
                CurrentVersion = appInfo.version,
                ChangelogURL = appInfo.changelog,
                DownloadURL = appInfo.url,
                Mandatory = new Mandatory
                {
                    Value = appInfo.mandatory.value,
                    UpdateMode = (Mode)appInfo.mandatory.mode
                }
            };

        }

        private void AutoUpdater_CheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            if (args.Error == null)
            {
                // Any difference in the version string counts as an update, not only a higher
                // version.
                if (args.CurrentVersion != this._currentVersion)
                {
                    // A non-mandatory update is skipped unless the user started the check. A
                    // mandatory update always goes ahead.
                    if (!args.Mandatory.Value)
                    {
                        if (!this._isCheckUpdateByUser)
                        {
                            return;
                        }
                    }
                    // Reset here because the UI-thread work below runs later, and a following
                    // automatic check must not inherit the user flag.
                    this._isCheckUpdateByUser = false;
                    // The supervisor app is stopped before the download. UpdateAvailableProc
                    // starts it again if the download does not lead to an exit.
                    Global.StopSupervisorApp();
                    Thread.Sleep(1000);
                    // Queued onto the main form's thread, because the download and any message box
                    // belong on the UI thread.
                    _mainForm.BeginMainFormInvoke(() =>
                    {
                        UpdateAvailableProc(args);
                    });

                }else if (_isCheckUpdateByUser)
                {
                    _mainForm.BeginMainFormInvoke(() =>
                    {
                        CustomMessageBox.Info(StringResources.Find("APP_UPDATED"));
                    });
                    this._isCheckUpdateByUser = false;
                }
            }
            else
            {
                Global.WriteLog(args.Error);
            }
        }
        private void UpdateAvailableProc(UpdateInfoEventArgs args)
        {
            try
            {
                // Both library settings are set before every download.
                AutoUpdaterDotNET.AutoUpdater.RunUpdateAsAdmin = false;
                AutoUpdaterDotNET.AutoUpdater.ReportErrors = false;
                if (AutoUpdaterDotNET.AutoUpdater.DownloadUpdate(args))
                {
                    Global.WriteLog("Update new version: " + args.InstalledVersion);
                    // Re-arming the info post makes the new version report itself to the server
                    // after the restart.
                    AppSettingViewModel.Instance.Setting.IsSendInfoToServer = true;
                    AppSettingViewModel.Instance.SaveSettingForce();

                    // Exits so the downloaded update can be applied.
                    Application.Exit();
                }
                else
                {
                    // The download failed or was declined, so the supervisor app stopped earlier
                    // is restarted.
                    Global.StartSupervisorApp(Global.GetAppTitle(false));
                }
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex);
                Global.StartSupervisorApp(Global.GetAppTitle(false));
            }
        }
    }
}
