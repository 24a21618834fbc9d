/*
 * Keeps the camera list, loaded once from the CameraSetting file, in one shared instance; a
 * missing file gives an empty list.
 */
using System.Collections.Generic;

namespace ObdeNix.ALPR.UserControls.ViewModels.Setting
{
    public class CameraSetting
    {
        public int Id { get; set; }

        public string CameraName { get; set; }

        public string IpDomain { get; set; }

        public int ViewWidth { get; set; }

        public int ViewHeight { get; set; }
    }

    public class CameraSettingViewModel
    {
        private const string FileName = "CameraSetting";

        public static CameraSettingViewModel Instance { get; } = new CameraSettingViewModel();

        public List<CameraSetting> Cameras { get; } = SettingFile.Load<List<CameraSetting>>(FileName);

        /// <summary>
        /// Sets the view size of every camera and saves it.
        /// </summary>
        public void UpdateCameraViewSize(int width, int height)
        {
            // All cameras get the same size, and the whole list is written back, so an empty list
            // saves as [].
            foreach (var camera in Cameras)
            {
                camera.ViewWidth = width;
                camera.ViewHeight = height;
            }
            SettingFile.Save(FileName, Cameras);
        }
    }
}
