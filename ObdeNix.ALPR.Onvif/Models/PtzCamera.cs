namespace ObdeNix.ALPR.Onvif.Models
{
    /// <summary>
    /// A camera's PTZ settings: speeds, the factors and deltas of an absolute move (a ZoomFactor of
    /// -1 keeps the zoom), the preset to go to or set, and its field of view.
    /// </summary>
    public class PtzCamera
    {
        public float PanSpeed { get; set; } = 1f;
        public float TiltSpeed { get; set; } = 1f;
        public float ZoomSpeed { get; set; } = 1f;

        public float PanFactor { get; set; }
        public float TiltFactor { get; set; }
        public float ZoomFactor { get; set; } = -1f;

        public float PanDelta { get; set; }
        public float TiltDelta { get; set; }
        public float ZoomDelta { get; set; }

        public string PresetName { get; set; }

        public PtzFov PTZFov { get; set; } = new PtzFov();
    }

    /// <summary>
    /// Field of view in degrees at the wide (W) and tele (T) ends of the zoom, and the pan and
    /// tilt ranges in the same unit.
    /// </summary>
    public class PtzFov
    {
        public float HFovW { get; set; } = 60f;
        public float HFovT { get; set; } = 6f;
        public float VFovW { get; set; } = 34f;
        public float VFovT { get; set; } = 3.4f;
        public float HRange { get; set; } = 360f;
        public float VRange { get; set; } = 180f;
    }
}
