using System;
using System.IO;
using Newtonsoft.Json;

namespace ObdeNix.ALPR.UserControls.ViewModels.Setting
{
    /// <summary>
    /// A settings file NAME.json beside the program; its defaults when there is none.
    /// </summary>
    internal static class SettingFile
    {
        public static string PathOf(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".json");

        public static T Load<T>(string name) where T : new()
        {
            var path = PathOf(name);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }

        public static void Save(string name, object setting)
        {
            File.WriteAllText(PathOf(name), JsonConvert.SerializeObject(setting, Formatting.Indented));
        }
    }
}
