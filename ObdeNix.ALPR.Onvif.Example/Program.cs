/*
 * Drives a PTZController from standard input: each line is split on spaces, its first word is
 * parsed as a PTZ_ENUM command, the following words are copied into the controller's PtzCamera,
 * and PTZProcess runs; the camera's reported position is then printed. It returns 1 when
 * Initialise fails and 0 once input ends and the controller is closed.
 */
using System;
using System.Globalization;
using ObdeNix.ALPR.Onvif;

namespace ObdeNix.ALPR.Onvif.Example
{
    /// <summary>
    /// Does the host program's part: ObdeNix.ALPR.Onvif.Example.exe ADDRESS USER PASSWORD [relative],
    /// then one command a line: a PTZ_ENUM name, a preset name after SET_PRESET and GOTO_PRESET,
    /// and pan, tilt and zoom factors after ABSOLUTE_MOVE. The end of input closes the camera.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Relative is set only when a fourth argument is exactly "relative", with case kept.
            var controller = new PTZController { Relative = args.Length > 3 && args[3] == "relative" };
            controller.OnvifEvent += (sender, e) => Console.WriteLine(e);

            if (!controller.Initialise(args[0], args[1], args[2]))
            {
                Console.WriteLine("Initialise failed: " + controller.ErrorMessage.Split('\n')[0]);
                return 1;
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                PTZ_ENUM command;
                // Enum.TryParse ignores case here and also accepts a number, so "goto_preset" and
                // "3" both parse.
                if (words.Length == 0 || !Enum.TryParse(words[0], true, out command))
                {
                    Console.WriteLine("unknown command: " + line);
                    continue;
                }

                if (words.Length > 1)
                {
                    // Any second word becomes PresetName, even the pan factor of ABSOLUTE_MOVE.
                    controller.PTZCamera.PresetName = words[1];
                }
                if (command == PTZ_ENUM.ABSOLUTE_MOVE && words.Length > 3)
                {
                    // Invariant culture reads "0.5" with a dot on any locale. A word that is not a
                    // number throws and ends the program.
                    controller.PTZCamera.PanFactor = float.Parse(words[1], CultureInfo.InvariantCulture);
                    controller.PTZCamera.TiltFactor = float.Parse(words[2], CultureInfo.InvariantCulture);
                    controller.PTZCamera.ZoomFactor = float.Parse(words[3], CultureInfo.InvariantCulture);
                }

                controller.PTZProcess(command);

                var position = controller.PtzClient.GetStatus(controller.PTZParam.Profile.token).Position;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: pan {1:0.###} tilt {2:0.###} zoom {3:0.###}", command, position.PanTilt.x, position.PanTilt.y, position.Zoom.x));
            }

            controller.Close();
            return 0;
        }
    }
}
