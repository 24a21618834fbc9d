namespace ObdeNix.ALPR.UserControls.Services
{
    /// <summary>
    /// The cameras that this program plays; it plays none.
    /// </summary>
    public static class CameraService
    {
        public static bool IsPlaying(int cameraId)
        {
            return false;
        }

        public static bool IsCameraConnected(int cameraId)
        {
            return false;
        }
    }
}
