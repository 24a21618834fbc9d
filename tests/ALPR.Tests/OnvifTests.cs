/*
 * Drives a PTZController against a CameraServer on a free loopback port, and checks the server's
 * pan, tilt and zoom position and its timestamped command log. Each test connects, sends
 * PTZProcess commands in continuous or relative mode, and sleeps so the controller's timers can
 * fire. It then compares the rounded position or the logged commands. xUnit builds a new instance
 * for each test, so each test gets its own server and log, and Dispose stops that server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ObdeNix.ALPR.Onvif;
using ObdeNix.ALPR.Onvif.Models;
using OnvifCamera;
using Xunit;

namespace ALPR.Tests
{
    /// <summary>
    /// PTZController against the camera stand-in on loopback, as a host program drives it.
    /// </summary>
    public class OnvifTests : IDisposable
    {
        /// <summary>
        /// A free port for this instance's server. The no-camera test asks TestNet for another free
        /// port, where nothing listens.
        /// </summary>
        private readonly int _port = TestNet.FreePort();
        private readonly CameraServer _camera;
        /// <summary>
        /// Each log line paired with the local time it arrived. Log is called from the server, so
        /// every access to the list takes a lock on it.
        /// </summary>
        private readonly List<Tuple<DateTime, string>> _commands = new List<Tuple<DateTime, string>>();

        public OnvifTests()
        {
            _camera = new CameraServer(_port, "admin", "secret");
            // The timestamp lets the stop-timing test measure how long after the first command the
            // Stop arrived.
            _camera.Log = line => { lock (_commands) _commands.Add(Tuple.Create(DateTime.Now, line)); };
            _camera.Start();
        }

        public void Dispose()
        {
            _camera.Stop();
        }

        private PTZController Connect(bool relative = false)
        {
            // TimerInterval 200 ms sets how often relative steps repeat.
            // RelativeMode_StepsAreRepeated counts on at least three steps in 700 ms.
            var controller = new PTZController { Relative = relative, TimerInterval = 200 };
            // ErrorMessage is the assertion message, so a failed connect shows the controller's
            // reason.
            Assert.True(controller.Initialise("127.0.0.1:" + _port, "admin", "secret"), controller.ErrorMessage);
            return controller;
        }

        private List<string> Commands(string name)
        {
            // Matching the name plus a space keeps a longer command name that starts with the same
            // text from counting.
            lock (_commands) return _commands.Where(c => c.Item2.StartsWith(name + " ")).Select(c => c.Item2).ToList();
        }

        private void AssertPosition(float pan, float tilt, float zoom)
        {
            // Each axis is rounded to three decimals, so float sums of repeated steps compare
            // equal to literals such as 0.1f.
            Assert.Equal(new[] { pan, tilt, zoom }, _camera.Position.Select(v => (float)Math.Round(v, 3)).ToArray());
        }

        [Fact]
        public void Initialise_ListsProfilesAndStreamsAndReadsPtzOptions()
        {
            var controller = new PTZController();
            string text = null;
            var raised = new ManualResetEventSlim();
            // The handler stores the text and sets the event, so the wait below can bound the
            // report to five seconds.
            controller.OnvifEvent += (sender, e) => { text = (string)e; raised.Set(); };

            Assert.True(controller.Initialise("127.0.0.1:" + _port, "admin", "secret"));

            Assert.True(raised.Wait(5000));
            Assert.Contains("Resolution: 640x360\nSubStream\nrtsp://127.0.0.1:554/profile_sub\n", text);
            Assert.Contains("MainStream\nrtsp://127.0.0.1:554/profile_main\nPTZ\n", text);
            Assert.EndsWith("Initialize ptz success\n", text);
            Assert.True(controller.Initialised);
            Assert.Equal("profile_main", controller.PTZParam.Profile.token);
            Assert.Equal("PT5S", controller.PTZParam.DefaultPTZTimeout);
            Assert.Equal(1f, controller.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max);
            Assert.Empty(controller.PTZParam.Presets);

            var second = new PTZController();
            // The extra argument 1 makes the controller bind profile_third instead of the default
            // profile_main.
            Assert.True(second.Initialise("127.0.0.1:" + _port, "admin", "secret", 1), second.ErrorMessage);
            Assert.Equal("profile_third", second.PTZParam.Profile.token);
        }

        [Fact]
        public void Initialise_FailsWithWrongPasswordOrNoCamera()
        {
            var wrongPassword = new PTZController();
            // With a wrong password the camera answers 401, and Initialise returns false and
            // leaves Initialised unset.
            Assert.False(wrongPassword.Initialise("127.0.0.1:" + _port, "admin", "wrong"));
            Assert.Contains("401", wrongPassword.ErrorMessage);
            Assert.False(wrongPassword.Initialised);

            var noCamera = new PTZController();
            // No listener on a fresh free port, so the connection fails; the test asks only for a
            // non-empty message.
            Assert.False(noCamera.Initialise("127.0.0.1:" + TestNet.FreePort(), "admin", "secret"));
            Assert.False(string.IsNullOrEmpty(noCamera.ErrorMessage));
        }

        [Fact]
        public void ContinuousMode_EachDirectionAndZoomMovesTheCameraUntilStop()
        {
            var controller = Connect();
            // Expected sign of change in pan, tilt and zoom for each command. ZOOM_OUT is checked
            // after the loop.
            var expected = new Dictionary<PTZ_ENUM, int[]>
            {
                { PTZ_ENUM.LEFT, new[] { -1, 0, 0 } }, { PTZ_ENUM.LEFT_UP, new[] { -1, 1, 0 } }, { PTZ_ENUM.UP, new[] { 0, 1, 0 } },
                { PTZ_ENUM.UP_RIGHT, new[] { 1, 1, 0 } }, { PTZ_ENUM.RIGHT, new[] { 1, 0, 0 } }, { PTZ_ENUM.RIGHT_DOWN, new[] { 1, -1, 0 } },
                { PTZ_ENUM.DOWN, new[] { 0, -1, 0 } }, { PTZ_ENUM.DOWN_LEFT, new[] { -1, -1, 0 } }, { PTZ_ENUM.ZOOM_IN, new[] { 0, 0, 1 } },
            };

            foreach (var command in expected)
            {
                var before = _camera.Position;
                controller.PTZProcess(command.Key);
                // Moves for 300 ms, then stops. The 200 ms wait after reading lets a late move
                // show up in the check that the position held.
                Thread.Sleep(300);
                controller.PTZProcess(PTZ_ENUM.STOP);
                var after = _camera.Position;
                Thread.Sleep(200);

                // LEFT lowers pan, so after minus before is negative and gives -1, while tilt and
                // zoom give 0. Rounding keeps float noise from giving ±1.
                Assert.Equal(command.Value, after.Zip(before, (a, b) => Math.Sign(Math.Round(a - b, 3))).ToArray());
                Assert.Equal(after, _camera.Position);
            }

            // Zoom has been raised by ZOOM_IN, so a fall is observable.
            var zoom = _camera.Position[2];
            controller.PTZProcess(PTZ_ENUM.ZOOM_OUT);
            Thread.Sleep(300);
            Assert.True(_camera.Position[2] < zoom);
        }

        [Fact]
        public void RelativeMode_StepsAreRepeatedByTheTimerUntilStop()
        {
            var controller = Connect(relative: true);

            // In relative mode the first step is sent at once, so the position shows one 0.1 step
            // before any timer tick.
            controller.PTZProcess(PTZ_ENUM.RIGHT_DOWN);
            AssertPosition(0.1f, -0.1f, 0f);

            Thread.Sleep(700);
            controller.PTZProcess(PTZ_ENUM.STOP);
            var stopped = _camera.Position;
            // In 700 ms at a 200 ms interval, the immediate step plus the repeats reach pan 0.3 or
            // more. The 0.001 allows for float error.
            Assert.True(stopped[0] >= 0.3f - 0.001f, "steps repeated: " + stopped[0]);
            // A diagonal step moves tilt down by as much as pan moves right.
            Assert.Equal(-stopped[0], stopped[1], 3);

            Thread.Sleep(500);
            // After STOP the timer no longer sends steps.
            Assert.Equal(stopped, _camera.Position);

            controller.PTZProcess(PTZ_ENUM.LEFT);
            controller.PTZProcess(PTZ_ENUM.STOP);
            // LEFT followed at once by STOP still moves exactly one step, the one sent
            // immediately.
            Assert.Equal(stopped[0] - 0.1f, _camera.Position[0], 3);
        }

        [Fact]
        public void AbsoluteMove_FromFieldOfViewFactorsClampedAndKeepingZoom()
        {
            var controller = Connect(relative: true);
            // One UP step leaves tilt at 0.1, which the tilt formula adds to. Pan stays 0.
            controller.PTZProcess(PTZ_ENUM.UP);
            controller.PTZProcess(PTZ_ENUM.STOP);

            // pan: 1 * (60 * 2 / 360) + 0 = 0.333; tilt: 0.1 + 0.5 * (34 * 2 / 180) = 0.289;
            // zoom: (0.5 * 60 - 60) / (6 - 60) = 0.556.
            controller.PTZProcess(PTZ_ENUM.ABSOLUTE_MOVE, new PtzCamera { PanFactor = 1f, TiltFactor = 0.5f, ZoomFactor = 0.5f });
            AssertPosition(0.333f, 0.289f, 0.556f);

            // Factors are added to the current pan and tilt: 0.333 + 10 × 0.333 and 0.289 - 20 ×
            // 0.378 both leave the range and clamp to 1 and -1. A negative ZoomFactor keeps zoom
            // at 0.556.
            controller.PTZProcess(PTZ_ENUM.ABSOLUTE_MOVE, new PtzCamera { PanFactor = 10f, TiltFactor = -20f, ZoomFactor = -1f });
            AssertPosition(1f, -1f, 0.556f);

            // zoom: (4 * 30 - 60) / (6 - 60) = -1.111, below the range, so the widest zoom.
            controller.PTZProcess(PTZ_ENUM.ABSOLUTE_MOVE, new PtzCamera { ZoomFactor = 4f });
            // Pan and tilt factors default to zero and add nothing, so both stay at their limits.
            AssertPosition(1f, -1f, 0f);
        }

        [Fact]
        public void Home_IsSetAndReturnedTo()
        {
            var controller = Connect(relative: true);
            controller.PTZProcess(PTZ_ENUM.LEFT);
            controller.PTZProcess(PTZ_ENUM.STOP);
            // Home is stored at pan -0.1. The UP step afterwards moves only tilt.
            controller.PTZProcess(PTZ_ENUM.SET_HOME);
            controller.PTZProcess(PTZ_ENUM.UP);
            controller.PTZProcess(PTZ_ENUM.STOP);
            AssertPosition(-0.1f, 0.1f, 0f);

            controller.PTZProcess(PTZ_ENUM.GOTO_HOME);

            // GOTO_HOME restores the stored tilt 0.
            AssertPosition(-0.1f, 0f, 0f);
        }

        [Fact]
        public void Presets_SetGoneToByNameFilteredAndRemoved()
        {
            var first = Connect(relative: true);
            // "centre" is saved at pan 0 and "gate" at pan 0.1. The last RIGHT leaves the camera
            // at 0.2, so going to "gate" is a real move.
            first.PTZProcess(PTZ_ENUM.SET_PRESET, new PtzCamera { PresetName = "centre" });
            first.PTZProcess(PTZ_ENUM.RIGHT);
            first.PTZProcess(PTZ_ENUM.STOP);
            first.PTZProcess(PTZ_ENUM.SET_PRESET, new PtzCamera { PresetName = "gate" });
            first.PTZProcess(PTZ_ENUM.RIGHT);
            first.PTZProcess(PTZ_ENUM.STOP);

            // A camera's presets at pan 0 are left out when they are read.
            var second = Connect();
            // A new connection reads the presets again during Initialise.
            Assert.Equal(new[] { "gate" }, second.PTZParam.Presets.Select(p => p.Name));

            Assert.True(second.GotoPreset("gate"));
            AssertPosition(0.1f, 0f, 0f);
            // "centre" was filtered out, so lookup by name fails just as it does for an unknown
            // name.
            Assert.False(second.GotoPreset("centre"));
            Assert.False(second.GotoPreset("nowhere"));

            var token = second.PTZParam.Presets[0].token;
            Assert.True(second.RemovePreset(token));
            Assert.Empty(second.PTZParam.Presets);
            Assert.False(second.GotoPreset("gate"));
            Assert.DoesNotContain("gate", string.Concat(Commands("GetPresets")));
            Assert.Single(Commands("RemovePreset"));
        }

        [Fact]
        public void Commands_AreFollowedByStopFiveSecondsAfterTheLastOne()
        {
            var controller = Connect();
            // Start time. The Stop should come about five seconds after the CONTINUE at two
            // seconds, so the window is 6.5 to 8.5 s.
            var first = DateTime.Now;
            controller.PTZProcess(PTZ_ENUM.LEFT);
            Thread.Sleep(2000);
            // CONTINUE re-arms the view timer. The next lines check that it still has a single
            // Elapsed handler, so re-arming added no duplicate.
            controller.PTZProcess(PTZ_ENUM.CONTINUE);
            var viewTimer = Ui.Field<TimerEx>(controller, "_viewTimer");
            // Reads the Elapsed handlers by reflection from System.Timers.Timer's private delegate
            // field.
            var handlers = (System.Timers.ElapsedEventHandler)typeof(System.Timers.Timer).GetField("onIntervalElapsed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewTimer);
            Assert.Single(handlers.GetInvocationList());

            // Six seconds after the first command and four after CONTINUE, so no Stop may have
            // been sent yet.
            Thread.Sleep(4000);
            Assert.Empty(Commands("Stop"));

            Thread.Sleep(2500);
            List<Tuple<DateTime, string>> stops;
            lock (_commands) stops = _commands.Where(c => c.Item2.StartsWith("Stop ")).ToList();
            Assert.Single(stops);
            Assert.InRange((stops[0].Item1 - first).TotalSeconds, 6.5, 8.5);
        }

        [Fact]
        public void Close_StopsAndEndsTheSession()
        {
            var controller = Connect();
            // Close sends one Stop and clears Initialised. A command sent afterwards must not
            // reach the camera.
            controller.Close();

            Assert.False(controller.Initialised);
            Assert.Single(Commands("Stop"));
            controller.PTZProcess(PTZ_ENUM.LEFT);
            Assert.Empty(Commands("ContinuousMove"));
        }
    }
}
