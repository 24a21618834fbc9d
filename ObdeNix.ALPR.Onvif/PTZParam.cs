/*
 * A plain holder with no logic. It keeps the chosen media profile, its default PTZ timeout text
 * and option spaces, two PTZSpeed and two PTZVector objects (plain and Abs), and the camera's
 * presets as a list.
 */
using System.Collections.Generic;

namespace ObdeNix.ALPR.Onvif
{
    /// <summary>
    /// The PTZ state of one camera profile, filled by PTZController.Initialise.
    /// </summary>
    public class PTZParam
    {
        public bool Initialised { get; set; }

        public OnvifMedia10.Profile Profile { get; set; }

        public string DefaultPTZTimeout { get; set; }

        public OnvifPTZService.PTZConfigurationOptions Options { get; set; }

        public OnvifPTZService.PTZSpeed Velocity { get; set; }

        public OnvifPTZService.PTZSpeed AbsVelocity { get; set; }

        public OnvifPTZService.PTZVector Vector { get; set; }

        public OnvifPTZService.PTZVector AbsVector { get; set; }

        public List<OnvifPTZService.PTZPreset> Presets { get; set; }
    }
}
