/*
 * Loads the application settings once, from the AppSetting file beside the program or as defaults,
 * into one shared instance; GetClientId makes and saves an id the first time one is needed.
 */
using System;

namespace ObdeNix.ALPR.UserControls.ViewModels.Setting
{
    public class AppSetting
    {
        public bool IsSendInfoToServer { get; set; } = true;

        public string ClientId { get; set; }

        /// <summary>
        /// Scheme, host and port of the update server.
        /// </summary>
        public string UpdateServerUrl { get; set; } = "http://updates.example:19177";
    }

    public class AppSettingViewModel
    {
        private const string FileName = "AppSetting";

        public static AppSettingViewModel Instance { get; } = new AppSettingViewModel();

        public AppSetting Setting { get; } = SettingFile.Load<AppSetting>(FileName);

        /// <summary>
        /// This installation's id, made once and kept in the settings.
        /// </summary>
        public string GetClientId()
        {
            // The lock keeps two first callers from making and saving two different ids.
            lock (this)
            {
                if (string.IsNullOrEmpty(Setting.ClientId))
                {
                    // Format N gives 32 hex digits with no hyphens.
                    Setting.ClientId = Guid.NewGuid().ToString("N");
                    SaveSettingForce();
                }
                return Setting.ClientId;
            }
        }

        public void SaveSettingForce()
        {
            SettingFile.Save(FileName, Setting);
        }
    }
}
