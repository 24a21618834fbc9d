/*
 * Drives one ONVIF pan-tilt-zoom camera through SOAP clients for its media and PTZ services.
 * Initialise connects with HTTP digest credentials, picks the camIndex-th media profile that has a
 * PTZ configuration, and fills PTZParam with that profile, its option spaces, reusable speed and
 * vector objects and a cached preset list. In continuous mode the direction and zoom methods send
 * a ContinuousMove at the edge of the reported range. In Relative mode they set a direction and
 * call Move, which sends one RelativeMove step and re-arms a timer so steps repeat until Stop or
 * Close. PTZProcess maps a PTZ_ENUM command to these methods under PtzLock, then re-arms a view
 * timer whose handler is given Stop. Status reports and errors go out through OnvifEvent, by
 * default on a new background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Discovery;
using System.Timers;


namespace ObdeNix.ALPR.Onvif
{
    /// <summary>
    /// Commands taken by PTZProcess. VIEW has no case in its switch, so like CONTINUE it sends
    /// nothing to the camera and only re-arms the view timer.
    /// </summary>
    public enum PTZ_ENUM
    {
        LEFT,
        LEFT_UP,
        UP,
        UP_RIGHT,
        RIGHT,
        RIGHT_DOWN,
        DOWN,
        DOWN_LEFT,
        ZOOM_IN,
        ZOOM_OUT,
        STOP,
        ABSOLUTE_MOVE,
        GOTO_HOME,
        SET_HOME,
        GOTO_PRESET,
        SET_PRESET,
        VIEW,
        CONTINUE
    }

    /// <summary>
    /// The move methods write into the same PTZParam request objects before each call. PTZProcess
    /// and Timer_Elapsed take PtzLock around that work, so their writes do not interleave.
    /// </summary>
    public class PTZController
    {
        /// <summary>
        /// PTZ滑动pan的分辨率
        /// </summary>
        public int PanIncrements { get; set; } = 20;
        /// <summary>
        /// PTZ倾斜Tilt的分辨率
        /// </summary>
        public int TiltIncrements { get; set; } = 20;
        /// <summary>
        /// Milliseconds between relative steps. It is read only when Initialise creates the step
        /// timer, so a new value takes effect after the next Initialise.
        /// </summary>
        public double TimerInterval { get; set; } = 1500;

        /// <summary>
        /// Used by Initialise to read profiles and stream URIs, and closed by Close.
        /// </summary>
        private OnvifMedia10.MediaClient _mediaClient;
        /// <summary>
        /// Null until Initialise reaches the client setup. It is assigned before the profile
        /// search, so it can be non-null even when Initialise returns false.
        /// </summary>
        public OnvifPTZService.PTZClient PtzClient { get; private set; } = null;
      
        /// <summary>
        /// Settings PTZProcess falls back to when it is called without a PtzCamera.
        /// </summary>
        public Models.PtzCamera PTZCamera { get; set; } = new Models.PtzCamera();
        /// <summary>
        /// Holds the selected profile, its PTZ options, the Velocity, Vector, AbsVelocity and
        /// AbsVector request objects, and the cached presets. The Initialised flag also lives here.
        /// </summary>
        public PTZParam PTZParam { get; private set; } = new PTZParam();

        public PTZParam[] PTZParams { get; set; }
        /// <summary>
        /// Read by Initialise, which uses it to compute step distances and to create the step
        /// timer. Each direction method reads it again to choose between a relative step and a
        /// continuous move.
        /// </summary>
        public bool Relative { get; set; } = false;
        /// <summary>
        /// Holds the message and stack trace of the exception that ended the last Initialise.
        /// Initialise sets it to empty when it finishes without throwing, even if no PTZ profile
        /// matched.
        /// </summary>
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// Forwards to PTZParam, so replacing PTZParam would change what this reports.
        /// </summary>
        public bool Initialised
        {
            get => PTZParam.Initialised; private set => PTZParam.Initialised = value;
        }

        private object _ptzLock = new object();
        /// <summary>
        /// Setting this lets several controllers share one lock object. Initialise, Timer_Elapsed
        /// and PTZProcess each lock whatever object it holds at the moment they run.
        /// </summary>
        public object PtzLock
        {
            get => _ptzLock; set => _ptzLock = value;
        }
        /// <summary>
        /// True while an Initialise call is in progress; it makes other Initialise calls return
        /// false at once.
        /// </summary>
        public bool Initialising { get; private set; } = false;

        /// <summary>
        /// Returns true only when a profile at camIndex among the PTZ-capable profiles was set up.
        /// It returns false when another Initialise is running, when no profile matched, or when
        /// any call threw.
        /// </summary>
        public bool Initialise(string cameraAddress, string userName, string password, int camIndex = 0)
        {
            // Testing and setting Initialising inside one lock means two concurrent callers cannot
            // both get past the check. The network work then runs outside the lock, so PtzLock is
            // not held during it.
            lock (_ptzLock)
            {
                if (Initialising) return false;

                Initialising = true;
            }

            var result = false;

            try
            {
                // SOAP 1.2 envelopes with no WS-Addressing headers, sent over plain HTTP with
                // digest authentication.
                var messageEncoding = new TextMessageEncodingBindingElement() { MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None) };
                var transportElement = new HttpTransportBindingElement { AuthenticationScheme = System.Net.AuthenticationSchemes.Digest };

                // One binding is shared by both clients, so both use the same encoding and
                // authentication.
                var customBinding = new CustomBinding(new BindingElement[] { messageEncoding, transportElement });

                // cameraAddress is placed straight after the scheme, so it is the host with an
                // optional port. The service path is fixed.
                _mediaClient = new OnvifMedia10.MediaClient(customBinding, new EndpointAddress("http://" + cameraAddress + "/onvif/media_service"));
                // Credentials are set both for HTTP digest and for the user-name client
                // credential, so either one is available to the binding.
                _mediaClient.ClientCredentials.HttpDigest.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                _mediaClient.ClientCredentials.HttpDigest.ClientCredential.UserName = userName;
                _mediaClient.ClientCredentials.HttpDigest.ClientCredential.Password = password;
                _mediaClient.ClientCredentials.UserName.UserName = userName;
                _mediaClient.ClientCredentials.UserName.Password = password;

                PtzClient = new OnvifPTZService.PTZClient(customBinding, new EndpointAddress("http://" + cameraAddress + "/onvif/ptz_service"));
                PtzClient.ClientCredentials.HttpDigest.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                PtzClient.ClientCredentials.HttpDigest.ClientCredential.UserName = userName;
                PtzClient.ClientCredentials.HttpDigest.ClientCredential.Password = password;
                PtzClient.ClientCredentials.UserName.UserName = userName;
                PtzClient.ClientCredentials.UserName.Password = password;

                // The profile list drives everything below. Each profile also costs one
                // GetStreamUri request, whose URI is only written into the report.
                var profiles = _mediaClient.GetProfiles();
                // tmpStr builds the text report that is raised through OnvifEvent. Concatenating
                // onto the initial null gives the appended text, because C# treats a null string
                // as empty in concatenation.
                string tmpStr = null;
                // i counts every profile for the report. j counts only profiles with a PTZ
                // configuration, and only those that did not match.
                var i = 0;
                var j = 0;
                foreach (var profile in profiles)
                {
                    // Requests the RTP unicast over UDP stream URI for each profile.
                    var streamSetup = new OnvifMedia10.StreamSetup();
                    streamSetup.Stream = OnvifMedia10.StreamType.RTPUnicast;
                    streamSetup.Transport = new OnvifMedia10.Transport();
                    streamSetup.Transport.Protocol = OnvifMedia10.TransportProtocol.UDP;
                    var uri = _mediaClient.GetStreamUri(streamSetup, profile.token);

                    // For example, the third profile, seen after one non-matching PTZ profile,
                    // reports "Index 2 channel index 1".
                    tmpStr += "Index " + i.ToString() + " channel index " + j.ToString() + "\n";

                    // The resolution line appears only when the profile has a video encoder
                    // configuration.
                    if (profile.VideoEncoderConfiguration != null)
                    {
                        tmpStr += string.Format("Resolution: {0}x{1}", profile.VideoEncoderConfiguration.Resolution.Width, profile.VideoEncoderConfiguration.Resolution.Height) + "\n";
                    }

                    tmpStr += profile.Name.ToString() + "\n";
                    tmpStr += uri.Uri + "\n";

                    if (profile.PTZConfiguration != null)
                    {
                        tmpStr += profile.PTZConfiguration.Name + "\n";
                        // j counts the profiles with a PTZ configuration, so camIndex picks the
                        // camIndex-th of them.
                        if (camIndex == j) // index==cameraindex
                        {
                            // The token of this profile is sent with every later PTZ request.
                            this.PTZParam.Profile = profile;
                            this.PTZParam.DefaultPTZTimeout = profile.PTZConfiguration.DefaultPTZTimeout;
                            // The option spaces fetched here supply every range and space URI used
                            // by the move methods.
                            this.PTZParam.Options = PtzClient.GetConfigurationOptions(profile.PTZConfiguration.token);

                            // Velocity starts at zero speed and is rewritten in place by every
                            // continuous and relative move.
                            this.PTZParam.Velocity = new OnvifPTZService.PTZSpeed();
                            this.PTZParam.Velocity.PanTilt = new OnvifPTZService.Vector2D();
                            this.PTZParam.Velocity.PanTilt.x = 0;
                            this.PTZParam.Velocity.PanTilt.y = 0;
                            // This assumes the camera reports at least one continuous pan-tilt
                            // space. If it reports none, the indexing throws, the exception goes
                            // to ErrorMessage, and Initialise returns false. A camera without zoom
                            // leaves the zoom space null.
                            this.PTZParam.Velocity.PanTilt.space = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].URI;
                            this.PTZParam.Velocity.Zoom = new OnvifPTZService.Vector1D();
                            this.PTZParam.Velocity.Zoom.x = 0;
                            // The null-conditional guards only a missing array. An empty array
                            // would still throw inside the try and make Initialise return false.
                            this.PTZParam.Velocity.Zoom.space = this.PTZParam.Options.Spaces.ContinuousZoomVelocitySpace?[0].URI;

                            // AbsVelocity carries the speeds for AbsoluteMove, GotoHome and
                            // GotoPreset. Its spaces come from the absolute position spaces when
                            // the camera lists them, otherwise they stay null.
                            this.PTZParam.AbsVelocity = new OnvifPTZService.PTZSpeed();
                            this.PTZParam.AbsVelocity.PanTilt = new OnvifPTZService.Vector2D();
                            this.PTZParam.AbsVelocity.PanTilt.x = 0;
                            this.PTZParam.AbsVelocity.PanTilt.y = 0;
                            this.PTZParam.AbsVelocity.PanTilt.space = this.PTZParam.Options.Spaces.AbsolutePanTiltPositionSpace?[0].URI;
                            this.PTZParam.AbsVelocity.Zoom = new OnvifPTZService.Vector1D();
                            this.PTZParam.AbsVelocity.Zoom.x = 0;
                            this.PTZParam.AbsVelocity.Zoom.space = this.PTZParam.Options.Spaces.AbsoluteZoomPositionSpace?[0].URI;
                            // In Relative mode one step is the full range of the chosen space
                            // divided by the increments.
                            if (Relative)
                            {
                                if (this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace != null)
                                {
                                    this.PTZParam.Velocity.PanTilt.space = this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace[0].URI;
                                    // For example, an XRange of -1 to 1 with PanIncrements 20
                                    // gives (1 - (-1)) / 20 = 0.1 per step.
                                    this._panDistance = (this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace[0].XRange.Max - this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace[0].XRange.Min) / PanIncrements;
                                    this._tiltDistance = (this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace[0].YRange.Max - this.PTZParam.Options.Spaces.RelativePanTiltTranslationSpace[0].YRange.Min) / TiltIncrements;
                                }
                                else if (this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace != null)
                                {
                                    // This is the fallback when the camera lists no relative
                                    // translation space. If neither space is listed, both
                                    // distances stay 0 and each step moves by 0.
                                    this.PTZParam.Velocity.PanTilt.space = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].URI;
                                    this._panDistance = (this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max - this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Min) / PanIncrements;
                                    this._tiltDistance = (this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max - this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Min) / TiltIncrements;
                                }
                            }

                            // Vector is the step that Move sends with RelativeMove. Its Zoom is
                            // never assigned, so steps carry pan and tilt only.
                            this.PTZParam.Vector = new OnvifPTZService.PTZVector();
                            this.PTZParam.Vector.PanTilt = new OnvifPTZService.Vector2D();
                            this.PTZParam.Vector.PanTilt.x = 0;
                            this.PTZParam.Vector.PanTilt.y = 0;
                            // The step takes the space chosen above for relative mode (the
                            // translation space when the camera has one), and the velocity keeps
                            // the continuous velocity space.
                            this.PTZParam.Vector.PanTilt.space = this.PTZParam.Velocity.PanTilt.space;
                            this.PTZParam.Velocity.PanTilt.space = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].URI;

                            // AbsVector is the target position that AbsoluteMove fills in and
                            // sends.
                            this.PTZParam.AbsVector = new OnvifPTZService.PTZVector();
                            this.PTZParam.AbsVector.PanTilt = new OnvifPTZService.Vector2D();
                            this.PTZParam.AbsVector.PanTilt.x = 0;
                            this.PTZParam.AbsVector.PanTilt.y = 0;
                            this.PTZParam.AbsVector.PanTilt.space = this.PTZParam.Options.Spaces.AbsolutePanTiltPositionSpace?[0].URI;
                            this.PTZParam.AbsVector.Zoom = new OnvifPTZService.Vector1D();
                            this.PTZParam.AbsVector.Zoom.x = 0;
                            this.PTZParam.AbsVector.Zoom.space = this.PTZParam.Options.Spaces.AbsoluteZoomPositionSpace?[0].URI;

                            // Only presets that have a name, a pan-tilt position and a pan x
                            // different from exactly 0 are cached. For example, a preset stored at
                            // pan 0.0 is left out, so GotoPreset cannot find it by name.
                            List<OnvifPTZService.PTZPreset> presetPtz = new List<OnvifPTZService.PTZPreset>();
                            var presets = PtzClient.GetPresets(profile.token);
                            if (presets != null)
                            {
                                foreach (var preset in presets)
                                {
                                    if (preset != null && preset.Name != null && preset.PTZPosition != null && preset.PTZPosition.PanTilt != null && preset.PTZPosition.PanTilt.x != 0)
                                    {
                                        presetPtz.Add(preset);
                                    }
                                }
                            }
                            // Replaces any list cached by an earlier Initialise.
                            PTZParam.Presets = presetPtz;

                            // Set only here, after every request object is built. A throw earlier
                            // in this block leaves the flag as it was before.
                            this.PTZParam.Initialised = true;

                            // The scan stops at the selected profile, so later profiles do not
                            // appear in the report.
                            break;
                        }
                        // Advanced only for PTZ profiles that were not selected. With camIndex 1,
                        // the first PTZ profile moves j from 0 to 1 and the second one is chosen.
                        j++;
                    }

                    tmpStr += "---------------------------------\n";
                    i++;
                }

                // The timer is created on every successful Initialise when Relative is true;
                // calling Initialise again disposes the earlier one.
                if (Relative)
                {
                    _timer?.Dispose();
                    _timer = new Timer(TimerInterval);

                    // A System.Timers.Timer built from an interval starts disabled. Move is what
                    // enables it.
                    _timer.Elapsed += Timer_Elapsed;
                }

                ErrorMessage = "";
                // False when no profile matched camIndex, even though the connection and profile
                // listing worked.
                result = Initialised;

                tmpStr += "Connect successful \n";

                if (!Initialised) tmpStr += "Initialize ptz failed\n";
                else tmpStr += "Initialize ptz success\n";

                // Sent with the default isSync false, so subscribers get the report on another
                // thread after Initialise has moved on.
                OnOnvifEvent(tmpStr);
            }
            catch (Exception ex)
            {
                // result stays false on this path. The error text is both stored and raised.
                ErrorMessage = ex.Message + "\r\n" + ex.StackTrace;

                OnOnvifEvent(ErrorMessage);
            }
            finally
            {
                // Cleared in finally, so a failed or throwing attempt does not block later
                // Initialise calls.
                lock (_ptzLock) Initialising = false;
            }

            return result;
        } // end: init.
                
        /// <summary>
        /// Raised with a string: either the Initialise report or the error text.
        /// </summary>
        public event EventHandler<object> OnvifEvent;
        /// <summary>
        /// The handler is copied to a local so a subscriber removed during the call cannot leave a
        /// null delegate between the check and the invocation.
        /// </summary>
        public virtual void OnOnvifEvent(object e, bool isSync = false)
        {
            var handler = OnvifEvent;
            if (handler != null)
            {
                // With isSync true the handlers run on the caller's thread before this method
                // returns.
                if (isSync)
                {
                    handler(this, e);
                }
                else
                {
                    // Each event gets its own background thread, so two reports may reach
                    // subscribers in either order. The try covers only creating and starting the
                    // thread, not the handlers.
                    try
                    {
                        System.Threading.Thread t = new System.Threading.Thread(() => { handler(this, e); });
                        t.IsBackground = true;
                        t.Start();
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread each time the step timer fires. Taking PtzLock keeps the
        /// step from overlapping a PTZProcess command.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (PtzLock) Move();
        }
        
        /// <summary>
        /// Zooms in at the top of the continuous zoom speed range with pan and tilt at zero. The
        /// camera keeps moving until Stop or until DefaultPTZTimeout runs out. The returned task is
        /// not awaited, so a failed request is not seen here.
        /// </summary>
        public void ZoomIn()
        {
            if (this.Initialised)
            {
                this.PTZParam.Velocity.PanTilt.x = 0;
                this.PTZParam.Velocity.PanTilt.y = 0;
                // The zoom space is restored here because the pan and tilt methods set it to null.
                this.PTZParam.Velocity.Zoom.x = this.PTZParam.Options.Spaces.ContinuousZoomVelocitySpace[0].XRange.Max;
                this.PTZParam.Velocity.Zoom.space = this.PTZParam.Options.Spaces.ContinuousZoomVelocitySpace[0].URI;

                PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
            }
        }

        /// <summary>
        /// 镜头缩小
        /// </summary>
        public void ZoomOut()
        {
            // Same as ZoomIn but with the low end of the zoom speed range, which reverses the zoom
            // direction when the range spans zero.
            if (this.Initialised)
            {
                this.PTZParam.Velocity.PanTilt.x = 0;
                this.PTZParam.Velocity.PanTilt.y = 0;
                this.PTZParam.Velocity.Zoom.x = this.PTZParam.Options.Spaces.ContinuousZoomVelocitySpace[0].XRange.Min;
                this.PTZParam.Velocity.Zoom.space = this.PTZParam.Options.Spaces.ContinuousZoomVelocitySpace[0].URI;

                PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
            }
        }

        /// <summary>
        /// 镜头向左
        /// </summary>
        public void PanLeft()
        {
            // Relative mode sends the first step at once through Move and leaves the timer to
            // repeat it. Continuous mode moves at the low end of the pan speed range with no tilt.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.Left;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Min;
                    this.PTZParam.Velocity.PanTilt.y = 0;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    // A null zoom space with zero speed sends the request without a zoom
                    // component, so only pan and tilt move.
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向左上
        /// </summary>
        public void LeftUp()
        {
            // The continuous branch combines the low pan speed with the high tilt speed.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.LeftUp;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Min;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向上
        /// </summary>
        public void TiltUp()
        {
            // The continuous branch sends no pan and the high end of the tilt speed range.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.Up;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = 0;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向右上
        /// </summary>
        public void UpRight()
        {
            // The continuous branch uses the high end of both the pan and the tilt speed ranges.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.UpRight;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向右
        /// </summary>
        public void PanRight()
        {
            // The continuous branch uses the high end of the pan speed range with no tilt.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.Right;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = 0;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向右下
        /// </summary>
        public void RightDown()
        {
            // The continuous branch pairs the high pan speed with the low tilt speed.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.RightDown;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Min;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向下
        /// </summary>
        public void TiltDown()
        {
            // The continuous branch sends no pan and the low end of the tilt speed range.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.Down;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = 0;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Min;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头向左下
        /// </summary>
        public void DownLeft()
        {
            // The continuous branch uses the low end of both speed ranges.
            if (this.Initialised)
            {
                if (Relative)
                {
                    this.MDirection = Direction.DownLeft;
                    Move();
                }
                else
                {
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Min;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Min;
                    this.PTZParam.Velocity.Zoom.x = 0.0F;
                    this.PTZParam.Velocity.Zoom.space = null;

                    PtzClient.ContinuousMoveAsync(this.PTZParam.Profile.token, this.PTZParam.Velocity, this.PTZParam.DefaultPTZTimeout);
                }
            }
        }

        /// <summary>
        /// 镜头设置为停止状态
        /// </summary>
        public void Stop()
        {
            // The timer is disabled and the direction cleared before the camera request. A timer
            // tick already waiting on the lock then runs Move with None, which sends nothing. Stop
            // is called with true, true, covering both pan-tilt and zoom.
            if (this.Initialised)
            {
                if (Relative)
                {
                    _timer.Enabled = false;
                }
                this.MDirection = Direction.None;
                PtzClient.Stop(this.PTZParam.Profile.token, true, true);
            }
        }

        /// <summary>
        /// 关闭链接
        /// </summary>
        public void Close()
        {
            // Stops motion the same way as Stop, then closes both clients and clears Initialised.
            // Every later command does nothing until Initialise builds new clients.
            if (Initialised)
            {
                if (Relative)
                {
                    _timer.Enabled = false;
                }
                MDirection = Direction.None;
                PtzClient.Stop(this.PTZParam.Profile.token, true, true);
                PtzClient.Close();
                _mediaClient.Close();
                Initialised = false;
            }
        }

        /// <summary>
        /// Relative-mode step timer. Initialise creates it and subscribes Timer_Elapsed, and Move
        /// enables or disables it after each step.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Written by the direction methods, Stop and Close, and read by Move on each step.
        /// </summary>
        private Direction _direction;
        private Direction MDirection
        {
            get => _direction; set => _direction = value;
        }

        /// <summary>
        /// 枚举意义
        /// </summary>
        private enum Direction
        {
            /// <summary>
            /// The value that makes Move send nothing and stop the timer.
            /// </summary>
            None,
            Left,
            LeftUp,
            Up,
            UpRight,
            Right,
            RightDown,
            Down,
            DownLeft
        }

        /// <summary>
        /// Each case sets Velocity to the speed and Vector to a step whose signs give the
        /// direction. For example, UpRight with both distances at 0.1 sends the vector (0.1, 0.1).
        /// </summary>
        private void Move()
        {
            bool loop = true;
            switch (MDirection)
            {
                case Direction.Left:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = 0;
                    // The step sign sets the direction. With _panDistance 0.1 the camera is asked
                    // to move by -0.1 in pan.
                    this.PTZParam.Vector.PanTilt.x = -1 * _panDistance;
                    this.PTZParam.Vector.PanTilt.y = 0;
                    break;
                case Direction.LeftUp:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = -1 * _panDistance;
                    this.PTZParam.Vector.PanTilt.y = _tiltDistance;
                    break;
                case Direction.Up:
                    this.PTZParam.Velocity.PanTilt.x = 0;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = 0;
                    this.PTZParam.Vector.PanTilt.y = _tiltDistance;
                    break;
                case Direction.UpRight:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = _panDistance;
                    this.PTZParam.Vector.PanTilt.y = _tiltDistance;
                    break;
                case Direction.Right:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = 0;
                    this.PTZParam.Vector.PanTilt.x = _panDistance;
                    this.PTZParam.Vector.PanTilt.y = 0;
                    break;
                case Direction.RightDown:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = _panDistance;
                    this.PTZParam.Vector.PanTilt.y = -1 * _tiltDistance;
                    break;
                case Direction.Down:
                    this.PTZParam.Velocity.PanTilt.x = 0;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = 0;
                    this.PTZParam.Vector.PanTilt.y = -1 * _tiltDistance;
                    break;
                case Direction.DownLeft:
                    this.PTZParam.Velocity.PanTilt.x = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max;
                    this.PTZParam.Velocity.PanTilt.y = this.PTZParam.Options.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max;
                    this.PTZParam.Vector.PanTilt.x = -1 * _panDistance;
                    this.PTZParam.Vector.PanTilt.y = (-1 * _tiltDistance);
                    break;
                case Direction.None:
                default:
                    // With no direction set, no move is sent and the timer is left disabled below.
                    loop = false;
                    break;
            }
            if (loop)
            {
                // Clearing the zoom speed and space makes the step request carry only pan and tilt
                // speeds.
                this.PTZParam.Velocity.Zoom.x = 0.0F;
                this.PTZParam.Velocity.Zoom.space = null;
                // RelativeMove is a blocking call, so the caller, and PtzLock when called through
                // PTZProcess or the timer, is held until the camera answers.
                PtzClient.RelativeMove(this.PTZParam.Profile.token, this.PTZParam.Vector, this.PTZParam.Velocity);
            }
            // Re-enabling the timer after every step is what keeps a relative move repeating every
            // TimerInterval milliseconds until Stop or Close clears MDirection and disables it.
            // The timer is only created in Initialise when Relative is true.
            _timer.Enabled = loop;
        }

        /// <summary>
        /// Both distances stay 0 unless Relative was true during Initialise.
        /// </summary>
        private float _panDistance = 0; //镜头每次移动的距离
        private float _tiltDistance = 0; //镜头每次移动的距离

        /// <summary>
        /// Moves to an absolute target offset from the current position by a field-of-view based
        /// amount. Any exception is swallowed, so a failed request or a missing PTZFov silently
        /// leaves the camera where it is.
        /// </summary>
        public void AbsoluteMove(Models.PtzCamera ptz)
        {
            try
            {
                if (this.Initialised)
                {
                    // The current position is fetched on every call. When the camera reports no
                    // position, nothing is sent.
                    var ptzStatus = PtzClient.GetStatus(this.PTZParam.Profile.token);
                    if (ptzStatus != null && ptzStatus.Position != null)
                    {
                        // The field of view is interpolated linearly from wide (W) to tele (T) by
                        // the current zoom. For example, HFovW 60, HFovT 6 and zoom 0.5 give (6 -
                        // 60) * 0.5 + 60 = 33.
                        var hfov = (ptz.PTZFov.HFovT - ptz.PTZFov.HFovW) * ptzStatus.Position.Zoom.x + ptz.PTZFov.HFovW;
                        var vfov = (ptz.PTZFov.VFovT - ptz.PTZFov.VFovW) * ptzStatus.Position.Zoom.x + ptz.PTZFov.VFovW;

                        // Converts one field of view into a fraction of the position range. For
                        // example, hfov 33 with HRange 360 gives 66 / 360, about 0.183, so a
                        // PanFactor of 1 shifts pan by about 0.183.
                        var panupFactor = (hfov * 2.0f) / ptz.PTZFov.HRange;
                        var tiltupFactor = (vfov * 2.0f) / ptz.PTZFov.VRange;

                        this.PTZParam.AbsVelocity.PanTilt.x = ptz.PanSpeed;
                        this.PTZParam.AbsVelocity.PanTilt.y = ptz.TiltSpeed;
                        this.PTZParam.AbsVelocity.Zoom.x = ptz.ZoomSpeed;

                        // Target is PanFactor * panupFactor plus the current pan plus PanDelta.
                        // Tilt is built the same way.
                        this.PTZParam.AbsVector.PanTilt.x = ptz.PanFactor * panupFactor + ptzStatus.Position.PanTilt.x + ptz.PanDelta;
                        this.PTZParam.AbsVector.PanTilt.y = ptz.TiltFactor * tiltupFactor + ptzStatus.Position.PanTilt.y + ptz.TiltDelta;

                        // Pan and tilt are then clamped to -1..1. For example, 1.2 becomes 1.0.
                        this.PTZParam.AbsVector.PanTilt.x = this.PTZParam.AbsVector.PanTilt.x > 1 ? 1.0f : this.PTZParam.AbsVector.PanTilt.x;
                        this.PTZParam.AbsVector.PanTilt.x = this.PTZParam.AbsVector.PanTilt.x < -1 ? -1.0f : this.PTZParam.AbsVector.PanTilt.x;
                        this.PTZParam.AbsVector.PanTilt.y = this.PTZParam.AbsVector.PanTilt.y > 1 ? 1.0f : this.PTZParam.AbsVector.PanTilt.y;
                        this.PTZParam.AbsVector.PanTilt.y = this.PTZParam.AbsVector.PanTilt.y < -1 ? -1.0f : this.PTZParam.AbsVector.PanTilt.y;

                        // A ZoomFactor of -1 means keep the current zoom. Otherwise the result is
                        // clamped to the 0..1 absolute zoom range.
                        if (ptz.ZoomFactor != -1.0f)
                        {
                            // Maps the wanted field of view back through the same linear model.
                            // For example, ZoomFactor 0.5 with hfov 33 gives 16.5, and (16.5 - 60)
                            // / (6 - 60) is about 0.806, before ZoomDelta is added.
                            this.PTZParam.AbsVector.Zoom.x = (ptz.ZoomFactor * hfov - ptz.PTZFov.HFovW) / (ptz.PTZFov.HFovT - ptz.PTZFov.HFovW) + ptz.ZoomDelta;
                            this.PTZParam.AbsVector.Zoom.x = this.PTZParam.AbsVector.Zoom.x > 1.0f ? 1.0f : this.PTZParam.AbsVector.Zoom.x;
                            this.PTZParam.AbsVector.Zoom.x = this.PTZParam.AbsVector.Zoom.x < 0.0f ? 0.0f : this.PTZParam.AbsVector.Zoom.x;
                        }
                        else
                        {
                            this.PTZParam.AbsVector.Zoom.x = ptzStatus.Position.Zoom.x;
                        }
                        // Blocking request using the speeds from ptz that were set above.
                        PtzClient.AbsoluteMove(this.PTZParam.Profile.token, this.PTZParam.AbsVector, this.PTZParam.AbsVelocity);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets only the pan and tilt speeds. The zoom speed is whatever AbsVelocity last held, 0
        /// after Initialise. There is no Initialised check, so it relies on Initialise having built
        /// PtzClient and PTZParam.
        /// </summary>
        private void GotoHome(Models.PtzCamera ptz)
        {
            this.PTZParam.AbsVelocity.PanTilt.x = ptz.PanSpeed;
            this.PTZParam.AbsVelocity.PanTilt.y = ptz.TiltSpeed;
            PtzClient.GotoHomePosition(this.PTZParam.Profile.token, this.PTZParam.AbsVelocity);
        }

        /// <summary>
        /// Asks the camera to store its current position as home.
        /// </summary>
        private void SetHome()
        {
            PtzClient.SetHomePosition(this.PTZParam.Profile.token);
        }

        /// <summary>
        /// Looks the name up in the cached list, not on the camera. It returns false without
        /// sending anything when no cached preset has that name, otherwise it sends the request and
        /// returns true.
        /// </summary>
        public bool GotoPreset(string presetName, Models.PtzCamera ptz = null)
        {
            if (ptz == null)
            {
                ptz = new Models.PtzCamera();
            }
            string presetToken = GetPresetTokenFromName(presetName);
            if (!string.IsNullOrEmpty(presetToken))
            {
                this.PTZParam.AbsVelocity.PanTilt.x = ptz.PanSpeed;
                this.PTZParam.AbsVelocity.PanTilt.y = ptz.TiltSpeed;
                this.PTZParam.AbsVelocity.Zoom.x = ptz.ZoomSpeed;
                PtzClient.GotoPreset(this.PTZParam.Profile.token, presetToken, this.PTZParam.AbsVelocity);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exact, case-sensitive name match, and the first match wins. Returns null when the cache
        /// is empty or missing.
        /// </summary>
        private string GetPresetTokenFromName(string presetName)
        {
            if (this.PTZParam.Presets != null && this.PTZParam.Presets.Count > 0)
            {
                for (var i = 0; i < this.PTZParam.Presets.Count; i++)
                {
                    if (this.PTZParam.Presets[i].Name == presetName)
                    {
                        return this.PTZParam.Presets[i].token;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when the camera gives back no token. On success the new entry is appended
        /// without checking the cache for the same name, so lookup by that name still returns any
        /// earlier entry.
        /// </summary>
        public bool SetPreset(string presetName)
        {
            string presetToken = null;
            PtzClient.SetPreset(this.PTZParam.Profile.token, presetName, out presetToken);
            if (presetToken == null)
            {
                return false;
            }
            if (this.PTZParam.Presets == null)
            {
                this.PTZParam.Presets = new List<OnvifPTZService.PTZPreset>();
            }
            // The cached preset records the camera's position.
            this.PTZParam.Presets.Add(new OnvifPTZService.PTZPreset
            {
                Name = presetName,
                token = presetToken,
                PTZPosition = PtzClient.GetStatus(this.PTZParam.Profile.token).Position
            });

            return true;
        }

        /// <summary>
        /// Removes by token from the camera and the cache, and returns true whenever the camera
        /// call does not throw. Removing a token that is not cached changes nothing locally.
        /// </summary>
        public bool RemovePreset(string presetToken)
        {
            PtzClient.RemovePreset(this.PTZParam.Profile.token, presetToken);
            if (this.PTZParam.Presets == null)
            {
                this.PTZParam.Presets = new List<OnvifPTZService.PTZPreset>();
            }
            this.PTZParam.Presets.RemoveAll(x => x.token == presetToken);

            return true;
        }

        /// <summary>
        /// Re-armed by every PTZProcess call. Each arming passes Stop as the action to
        /// MyElapsedMethod.
        /// </summary>
        Models.TimerEx _viewTimer = new Models.TimerEx();
        /// <summary>
        /// Kept so the next PTZProcess call can unsubscribe the previous handler before adding its
        /// own.
        /// </summary>
        ElapsedEventHandler _viewTimerElapsed;

        /// <summary>
        /// Runs one command under PtzLock and then re-arms the view timer, including after STOP,
        /// CONTINUE and VIEW. This lets CONTINUE refresh the timer without sending a command. A
        /// null ptz falls back to PTZCamera, which GOTO_PRESET and SET_PRESET read PresetName from.
        /// </summary>
        public void PTZProcess(PTZ_ENUM ptzMode, Models.PtzCamera ptz = null)
        {
            try
            {
                if (ptz == null)
                    ptz = PTZCamera;

                lock (PtzLock)
                {
                    switch (ptzMode)
                    {
                        case PTZ_ENUM.LEFT:
                            PanLeft();
                            break;
                        case PTZ_ENUM.LEFT_UP:
                            LeftUp();
                            break;
                        case PTZ_ENUM.UP:
                            TiltUp();
                            break;
                        case PTZ_ENUM.UP_RIGHT:
                            UpRight();
                            break;
                        case PTZ_ENUM.RIGHT:
                            PanRight();
                            break;
                        case PTZ_ENUM.RIGHT_DOWN:
                            RightDown();
                            break;
                        case PTZ_ENUM.DOWN:
                            TiltDown();
                            break;
                        case PTZ_ENUM.DOWN_LEFT:
                            DownLeft();
                            break;
                        case PTZ_ENUM.ZOOM_IN:
                            ZoomIn();
                            break;
                        case PTZ_ENUM.ZOOM_OUT:
                            ZoomOut();
                            break;
                        case PTZ_ENUM.STOP:
                            Stop();
                            break;
                        case PTZ_ENUM.ABSOLUTE_MOVE:
                            AbsoluteMove(ptz);
                            break;
                        case PTZ_ENUM.GOTO_HOME:
                            GotoHome(ptz);
                            break;
                        case PTZ_ENUM.SET_HOME:
                            SetHome();
                            break;
                        case PTZ_ENUM.GOTO_PRESET:
                            GotoPreset(ptz.PresetName, ptz);
                            break;
                        case PTZ_ENUM.SET_PRESET:
                            SetPreset(ptz.PresetName);
                            break;
                        case PTZ_ENUM.CONTINUE:
                            break;
                    }
                }

                // The timer's own lock keeps two callers from swapping handlers at the same time.
                lock (_viewTimer.TimerLock)
                {
                    _viewTimer.Interval = 5000;
                    _viewTimer.TimeFire = DateTime.Now;

                    // Copying TimeFire into a local fixes the time of this call inside the
                    // closure, even if a later call changes TimeFire.
                    var dt = _viewTimer.TimeFire;

                    // Each call replaces the handler of the call before. The handler captures the
                    // TimeFire of its own call, which MyElapsedMethod is handed with each firing.
                    _viewTimer.Elapsed -= _viewTimerElapsed;
                    _viewTimerElapsed = (sender, e) =>
                       _viewTimer.MyElapsedMethod(
                           sender,
                           e,
                           dt,
                           null,
                           () =>
                           {
                               Stop();
                           }
                       );
                    _viewTimer.Elapsed += _viewTimerElapsed;

                    // Enabled after every command, so each call starts a new 5000 ms interval.
                    _viewTimer.Enabled = true;
                }
            }
            catch(Exception ex)
            {
                // Errors from any command or from the timer setup are written to the console and
                // not rethrown, so callers get no failure signal.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
