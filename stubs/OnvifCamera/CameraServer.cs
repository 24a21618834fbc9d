// Stand-in for an ONVIF PTZ camera: a small HTTP SOAP 1.2 server on 127.0.0.1 that answers the
// media (ver10) and PTZ (ver20) calls that ObdeNix.ALPR.Onvif makes, with HTTP Digest
// authentication for the user name and password it was started with. It keeps pan, tilt and zoom
// (continuous moves change them until Stop or their timeout), the home position and the presets,
// refuses a translation outside its translation space and a position outside its ranges, and
// prints each command it gets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    public class CameraServer
    {
        private const string Tt = "http://www.onvif.org/ver10/schema";
        private const string Realm = "onvif-camera";
        private static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace TtNs = Tt;
        private const string PanTiltGeneric = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/";
        private const string ZoomGeneric = "http://www.onvif.org/ver10/tptz/ZoomSpaces/";

        private readonly string _user;
        private readonly string _password;
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _nonces = new HashSet<string>();
        private readonly object _lock = new object();

        private float[] _position = new float[3];
        private float[] _home = new float[3];
        private float[] _velocity = new float[3];
        private DateTime _moveFrom;
        private DateTime _moveUntil;
        private readonly Dictionary<string, Tuple<string, float[]>> _presets = new Dictionary<string, Tuple<string, float[]>>();
        private int _nextPreset = 1;

        public Action<string> Log = Console.WriteLine;

        public CameraServer(int port, string user, string password)
        {
            _user = user;
            _password = password;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>Pan, tilt and zoom now.</summary>
        public float[] Position
        {
            get { lock (_lock) { Advance(DateTime.UtcNow); return (float[])_position.Clone(); } }
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                Handle(context);
            }
            catch (Exception exception)
            {
                Log("error: " + exception.Message);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            if (!Authorised(context.Request))
            {
                var nonce = Guid.NewGuid().ToString("N");
                lock (_nonces) _nonces.Add(nonce);
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Digest realm=\"" + Realm + "\", qop=\"auth\", nonce=\"" + nonce + "\", algorithm=MD5");
                return;
            }

            XElement request;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                request = XDocument.Parse(reader.ReadToEnd()).Root.Element(S + "Body").Elements().First();
            }

            XElement reply;
            lock (_lock)
            {
                Advance(DateTime.UtcNow);
                reply = Answer(request);
                Log(request.Name.LocalName + " " + string.Join(" ", request.Elements().Select(Describe)) + "  => pan " + F(_position[0]) + " tilt " + F(_position[1]) + " zoom " + F(_position[2]));
            }

            var body = Encoding.UTF8.GetBytes(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S.NamespaceName), new XElement(S + "Body", reply)).ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = reply.Name == S + "Fault" ? 500 : 200;
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static string Describe(XElement element)
        {
            var attributes = element.Descendants().SelectMany(e => e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.LocalName != "space").Select(a => e.Name.LocalName + "." + a.Name.LocalName + "=" + a.Value));
            return element.Name.LocalName + "=" + (element.HasElements ? "{" + string.Join(",", attributes) + "}" : element.Value);
        }

        private bool Authorised(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Digest "))
            {
                return false;
            }

            var fields = new Dictionary<string, string>();
            foreach (var part in SplitFields(header.Substring(7)))
            {
                var equals = part.IndexOf('=');
                if (equals > 0)
                {
                    fields[part.Substring(0, equals).Trim()] = part.Substring(equals + 1).Trim().Trim('"');
                }
            }

            string nonce, uri, response;
            if (!fields.TryGetValue("nonce", out nonce) || !fields.TryGetValue("uri", out uri) || !fields.TryGetValue("response", out response))
            {
                return false;
            }
            lock (_nonces)
            {
                if (!_nonces.Contains(nonce)) return false;
            }

            string user, qop, nc, cnonce;
            fields.TryGetValue("username", out user);
            var ha1 = Md5(_user + ":" + Realm + ":" + _password);
            var ha2 = Md5(request.HttpMethod + ":" + uri);
            var expected = fields.TryGetValue("qop", out qop) && fields.TryGetValue("nc", out nc) && fields.TryGetValue("cnonce", out cnonce)
                ? Md5(ha1 + ":" + nonce + ":" + nc + ":" + cnonce + ":" + qop + ":" + ha2)
                : Md5(ha1 + ":" + nonce + ":" + ha2);
            return user == _user && response == expected;
        }

        private static IEnumerable<string> SplitFields(string text)
        {
            var current = new StringBuilder();
            var quoted = false;
            foreach (var c in text)
            {
                if (c == '"') quoted = !quoted;
                if (c == ',' && !quoted)
                {
                    yield return current.ToString();
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
            yield return current.ToString();
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Moves by the velocity of a continuous move up to now or its timeout: a speed of 1 covers
        /// 0.5 of the normalised range a second.
        /// </summary>
        private void Advance(DateTime now)
        {
            var until = now < _moveUntil ? now : _moveUntil;
            var seconds = (float)(until - _moveFrom).TotalSeconds;
            if (seconds > 0)
            {
                for (var i = 0; i < 3; i++)
                {
                    _position[i] += _velocity[i] * 0.5f * seconds;
                }
                Clamp(_position);
            }
            if (now >= _moveUntil)
            {
                _velocity = new float[3];
            }
            _moveFrom = now;
        }

        private static void Clamp(float[] position)
        {
            position[0] = Math.Max(-1f, Math.Min(1f, position[0]));
            position[1] = Math.Max(-1f, Math.Min(1f, position[1]));
            position[2] = Math.Max(0f, Math.Min(1f, position[2]));
        }

        private XElement Answer(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            var op = request.Name.LocalName;
            Func<string, string> value = name => (string)request.Element(ns + name);

            switch (op)
            {
                // Returns the same three profiles whatever the request. Only profile_main and
                // profile_third carry a PTZConfiguration, and both use the token ptz_config.
                case "GetProfiles":
                    return new XElement(ns + "GetProfilesResponse", Profile(ns, "profile_sub", "SubStream", 640, 360, false), Profile(ns, "profile_main", "MainStream", 1920, 1080, true), Profile(ns, "profile_third", "ThirdStream", 1280, 720, true));
                // The StreamSetup is ignored; the URI is just the profile token under a fixed rtsp
                // address.
                case "GetStreamUri":
                    return new XElement(ns + "GetStreamUriResponse", new XElement(ns + "MediaUri",
                        new XElement(TtNs + "Uri", "rtsp://127.0.0.1:554/" + value("ProfileToken")),
                        new XElement(TtNs + "InvalidAfterConnect", "false"), new XElement(TtNs + "InvalidAfterReboot", "false"), new XElement(TtNs + "Timeout", "PT0S")));
                // The ConfigurationToken is ignored: every configuration gets the same generic
                // spaces and a PT1S to PT1M timeout range.
                case "GetConfigurationOptions":
                    return new XElement(ns + "GetConfigurationOptionsResponse", new XElement(ns + "PTZConfigurationOptions",
                        new XElement(TtNs + "Spaces",
                            Space("AbsolutePanTiltPositionSpace", PanTiltGeneric + "PositionGenericSpace", -1, 1, -1, 1),
                            Space("AbsoluteZoomPositionSpace", ZoomGeneric + "PositionGenericSpace", 0, 1),
                            Space("RelativePanTiltTranslationSpace", PanTiltGeneric + "TranslationGenericSpace", -1, 1, -1, 1),
                            Space("RelativeZoomTranslationSpace", ZoomGeneric + "TranslationGenericSpace", -1, 1),
                            Space("ContinuousPanTiltVelocitySpace", PanTiltGeneric + "VelocityGenericSpace", -1, 1, -1, 1),
                            Space("ContinuousZoomVelocitySpace", ZoomGeneric + "VelocityGenericSpace", -1, 1)),
                        new XElement(TtNs + "PTZTimeout", new XElement(TtNs + "Min", "PT1S"), new XElement(TtNs + "Max", "PT1M"))));
                // The ProfileToken is ignored, so every profile sees the one preset list.
                case "GetPresets":
                    return new XElement(ns + "GetPresetsResponse", _presets.Select(p => new XElement(ns + "Preset", new XAttribute("token", p.Key),
                        new XElement(TtNs + "Name", p.Value.Item1), Vector(TtNs + "PTZPosition", p.Value.Item2))));
                case "GetStatus":
                    return new XElement(ns + "GetStatusResponse", new XElement(ns + "PTZStatus", Vector(TtNs + "Position", _position),
                        new XElement(TtNs + "MoveStatus", new XElement(TtNs + "PanTilt", _velocity[0] != 0 || _velocity[1] != 0 ? "MOVING" : "IDLE"), new XElement(TtNs + "Zoom", _velocity[2] != 0 ? "MOVING" : "IDLE")),
                        new XElement(TtNs + "UtcTime", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc))));
                case "ContinuousMove":
                    _velocity = Read(request.Element(ns + "Velocity"), new float[3]);
                    _moveUntil = _moveFrom + (value("Timeout") != null ? XmlConvert.ToTimeSpan(value("Timeout")) : TimeSpan.FromSeconds(5));
                    break;
                case "Stop":
                    if (value("PanTilt") != "false") { _velocity[0] = 0; _velocity[1] = 0; }
                    if (value("Zoom") != "false") { _velocity[2] = 0; }
                    break;
                // The Speed is ignored and the step is added at once, then clamped into range,
                // where a camera moves there over time. Only the pan/tilt space is checked, not
                // the zoom space.
                case "RelativeMove":
                    var space = (string)request.Element(ns + "Translation")?.Element(TtNs + "PanTilt")?.Attribute("space");
                    if (space != null && space != PanTiltGeneric + "TranslationGenericSpace")
                    {
                        return Fault("Space not supported for a translation: " + space);
                    }
                    var step = Read(request.Element(ns + "Translation"), new float[3]);
                    for (var i = 0; i < 3; i++) _position[i] += step[i];
                    Clamp(_position);
                    break;
                // Speed and space attributes are ignored. The target is read as generic
                // coordinates and taken at once, so GetStatus never shows MOVING after it, where a
                // camera travels there at the given speed.
                case "AbsoluteMove":
                    var target = Read(request.Element(ns + "Position"), (float[])_position.Clone());
                    if (target[0] < -1 || target[0] > 1 || target[1] < -1 || target[1] > 1 || target[2] < 0 || target[2] > 1)
                    {
                        return Fault("Position out of range");
                    }
                    _position = target;
                    break;
                case "GotoHomePosition":
                    _position = (float[])_home.Clone();
                    break;
                case "SetHomePosition":
                    _home = (float[])_position.Clone();
                    break;
                case "SetPreset":
                    var token = value("PresetToken") ?? "preset_" + _nextPreset++;
                    _presets[token] = Tuple.Create(value("PresetName") ?? token, (float[])_position.Clone());
                    return new XElement(ns + "SetPresetResponse", new XElement(ns + "PresetToken", token));
                case "GotoPreset":
                    if (!_presets.ContainsKey(value("PresetToken") ?? ""))
                    {
                        return Fault("No such preset: " + value("PresetToken"));
                    }
                    _position = (float[])_presets[value("PresetToken")].Item2.Clone();
                    break;
                case "RemovePreset":
                    if (!_presets.Remove(value("PresetToken") ?? ""))
                    {
                        return Fault("No such preset: " + value("PresetToken"));
                    }
                    break;
                default:
                    return Fault("Action not supported: " + op);
            }

            return new XElement(ns + (op + "Response"));
        }

        private static XElement Fault(string reason)
        {
            return new XElement(S + "Fault",
                new XElement(S + "Code", new XElement(S + "Value", "s:Sender")),
                new XElement(S + "Reason", new XElement(S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), reason)));
        }

        private static XElement Profile(XNamespace ns, string token, string name, int width, int height, bool ptz)
        {
            return new XElement(ns + "Profiles", new XAttribute("token", token), new XAttribute("fixed", "true"),
                new XElement(TtNs + "Name", name),
                new XElement(TtNs + "VideoEncoderConfiguration", new XAttribute("token", token + "_video"),
                    new XElement(TtNs + "Name", name), new XElement(TtNs + "UseCount", 1), new XElement(TtNs + "Encoding", "H264"),
                    new XElement(TtNs + "Resolution", new XElement(TtNs + "Width", width), new XElement(TtNs + "Height", height))),
                ptz ? new XElement(TtNs + "PTZConfiguration", new XAttribute("token", "ptz_config"),
                    new XElement(TtNs + "Name", "PTZ"), new XElement(TtNs + "UseCount", 1), new XElement(TtNs + "NodeToken", "ptz_node"),
                    new XElement(TtNs + "DefaultPTZTimeout", "PT5S")) : null);
        }

        private static XElement Space(string element, string uri, float xMin, float xMax, float? yMin = null, float? yMax = null)
        {
            return new XElement(TtNs + element, new XElement(TtNs + "URI", uri),
                new XElement(TtNs + "XRange", new XElement(TtNs + "Min", F(xMin)), new XElement(TtNs + "Max", F(xMax))),
                yMin.HasValue ? new XElement(TtNs + "YRange", new XElement(TtNs + "Min", F(yMin.Value)), new XElement(TtNs + "Max", F(yMax.Value))) : null);
        }

        private static XElement Vector(XName name, float[] position)
        {
            return new XElement(name,
                new XElement(TtNs + "PanTilt", new XAttribute("x", F(position[0])), new XAttribute("y", F(position[1])), new XAttribute("space", PanTiltGeneric + "PositionGenericSpace")),
                new XElement(TtNs + "Zoom", new XAttribute("x", F(position[2])), new XAttribute("space", ZoomGeneric + "PositionGenericSpace")));
        }

        /// <summary>
        /// Pan, tilt and zoom of a PTZVector or PTZSpeed element; what it leaves out keeps the given
        /// values.
        /// </summary>
        private static float[] Read(XElement vector, float[] values)
        {
            var panTilt = vector?.Element(TtNs + "PanTilt");
            var zoom = vector?.Element(TtNs + "Zoom");
            if (panTilt != null)
            {
                values[0] = (float?)panTilt.Attribute("x") ?? values[0];
                values[1] = (float?)panTilt.Attribute("y") ?? values[1];
            }
            if (zoom != null)
            {
                values[2] = (float?)zoom.Attribute("x") ?? values[2];
            }
            return values;
        }

        private static string F(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
