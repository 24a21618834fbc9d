// The part of the ONVIF PTZ service (ver20) that PTZController calls, as a service reference
// gives it: operations, actions and element names of the real service.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ObdeNix.ALPR.Onvif.OnvifPTZService
{
    /// <summary>
    /// Operations use the ver20 PTZ namespace, while the types below, as in the media contract,
    /// belong to the ver10 schema namespace.
    /// </summary>
    [ServiceContract(Namespace = Ns.PTZ, ConfigurationName = "OnvifPTZService.PTZ")]
    public interface PTZ
    {
        /// <summary>
        /// Takes the token of a PTZ configuration, such as Profile.PTZConfiguration.token, not a
        /// profile token.
        /// </summary>
        [OperationContract(Action = Ns.PTZ + "/GetConfigurationOptions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "PTZConfigurationOptions")]
        PTZConfigurationOptions GetConfigurationOptions(string ConfigurationToken);

        [OperationContract(Action = Ns.PTZ + "/GetPresets", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetPresetsResponse GetPresets(GetPresetsRequest request);

        /// <summary>
        /// Timeout is xs:duration text, for example PT1S, passed through unparsed.
        /// </summary>
        [OperationContract(Action = Ns.PTZ + "/ContinuousMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void ContinuousMove(string ProfileToken, PTZSpeed Velocity, [XmlElement(DataType = "duration")] string Timeout);

        /// <summary>
        /// The two flags choose whether pan/tilt, zoom or both are stopped.
        /// </summary>
        [OperationContract(Action = Ns.PTZ + "/Stop", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void Stop(string ProfileToken, bool PanTilt, bool Zoom);

        /// <summary>
        /// Translation is an offset from the current position, in the space its vectors name.
        /// </summary>
        [OperationContract(Action = Ns.PTZ + "/RelativeMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void RelativeMove(string ProfileToken, PTZVector Translation, PTZSpeed Speed);

        [OperationContract(Action = Ns.PTZ + "/GetStatus", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "PTZStatus")]
        PTZStatus GetStatus(string ProfileToken);

        [OperationContract(Action = Ns.PTZ + "/AbsoluteMove", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void AbsoluteMove(string ProfileToken, PTZVector Position, PTZSpeed Speed);

        [OperationContract(Action = Ns.PTZ + "/GotoHomePosition", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void GotoHomePosition(string ProfileToken, PTZSpeed Speed);

        [OperationContract(Action = Ns.PTZ + "/SetHomePosition", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void SetHomePosition(string ProfileToken);

        [OperationContract(Action = Ns.PTZ + "/GotoPreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void GotoPreset(string ProfileToken, string PresetToken, PTZSpeed Speed);

        /// <summary>
        /// Only ProfileToken and PresetName are sent, so the camera picks the token. The reply's
        /// PresetToken element is the return value.
        /// </summary>
        [OperationContract(Action = Ns.PTZ + "/SetPreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "PresetToken")]
        string SetPreset(string ProfileToken, string PresetName);

        [OperationContract(Action = Ns.PTZ + "/RemovePreset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        void RemovePreset(string ProfileToken, string PresetToken);
    }

    /// <summary>
    /// Each method forwards to Channel, the proxy ClientBase creates for the contract. Every call
    /// blocks until the camera replies, except ContinuousMoveAsync.
    /// </summary>
    public class PTZClient : ClientBase<PTZ>
    {
        public PTZClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public PTZConfigurationOptions GetConfigurationOptions(string ConfigurationToken) => Channel.GetConfigurationOptions(ConfigurationToken);

        /// <summary>
        /// Builds the wrapped GetPresets request and returns the repeated Preset elements of the
        /// reply as an array.
        /// </summary>
        public PTZPreset[] GetPresets(string ProfileToken) => Channel.GetPresets(new GetPresetsRequest { ProfileToken = ProfileToken }).Preset;

        /// <summary>
        /// Task.Run puts the blocking call on a thread-pool thread, so a fault or timeout surfaces
        /// only when the returned task is awaited or waited on.
        /// </summary>
        public Task ContinuousMoveAsync(string ProfileToken, PTZSpeed Velocity, string Timeout) => Task.Run(() => Channel.ContinuousMove(ProfileToken, Velocity, Timeout));

        public void Stop(string ProfileToken, bool PanTilt, bool Zoom) => Channel.Stop(ProfileToken, PanTilt, Zoom);

        public void RelativeMove(string ProfileToken, PTZVector Translation, PTZSpeed Speed) => Channel.RelativeMove(ProfileToken, Translation, Speed);

        public PTZStatus GetStatus(string ProfileToken) => Channel.GetStatus(ProfileToken);

        public void AbsoluteMove(string ProfileToken, PTZVector Position, PTZSpeed Speed) => Channel.AbsoluteMove(ProfileToken, Position, Speed);

        public void GotoHomePosition(string ProfileToken, PTZSpeed Speed) => Channel.GotoHomePosition(ProfileToken, Speed);

        public void SetHomePosition(string ProfileToken) => Channel.SetHomePosition(ProfileToken);

        public void GotoPreset(string ProfileToken, string PresetToken, PTZSpeed Speed) => Channel.GotoPreset(ProfileToken, PresetToken, Speed);

        /// <summary>
        /// The camera's token comes back through the out parameter rather than as a return value.
        /// </summary>
        public void SetPreset(string ProfileToken, string PresetName, out string PresetToken)
        {
            PresetToken = Channel.SetPreset(ProfileToken, PresetName);
        }

        public void RemovePreset(string ProfileToken, string PresetToken) => Channel.RemovePreset(ProfileToken, PresetToken);
    }

    /// <summary>
    /// A second Ns class, allowed because it sits in a different namespace from the media one; the
    /// schema namespace is the same in both.
    /// </summary>
    internal static class Ns
    {
        public const string PTZ = "http://www.onvif.org/ver20/ptz/wsdl";
        public const string Schema = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = Ns.PTZ, IsWrapped = true)]
    public class GetPresetsRequest
    {
        [MessageBodyMember(Namespace = Ns.PTZ, Order = 0)]
        public string ProfileToken;
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = Ns.PTZ, IsWrapped = true)]
    public class GetPresetsResponse
    {
        /// <summary>
        /// Each preset arrives as its own Preset element directly inside the response.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.PTZ, Order = 0)]
        [XmlElement("Preset")]
        public PTZPreset[] Preset;
    }

    [XmlType(Namespace = Ns.Schema)]
    public class PTZConfigurationOptions
    {
        /// <summary>
        /// Only the spaces declared here are read. Any other kind in the reply, such as a relative
        /// zoom translation space, is skipped.
        /// </summary>
        public PTZSpaces Spaces { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class PTZSpaces
    {
        /// <summary>
        /// XmlElement on the array reads repeated siblings, since a camera may list several spaces
        /// of one kind, each with its own URI and ranges.
        /// </summary>
        [XmlElement("AbsolutePanTiltPositionSpace")]
        public Space2DDescription[] AbsolutePanTiltPositionSpace { get; set; }

        [XmlElement("AbsoluteZoomPositionSpace")]
        public Space1DDescription[] AbsoluteZoomPositionSpace { get; set; }

        [XmlElement("RelativePanTiltTranslationSpace")]
        public Space2DDescription[] RelativePanTiltTranslationSpace { get; set; }

        [XmlElement("ContinuousPanTiltVelocitySpace")]
        public Space2DDescription[] ContinuousPanTiltVelocitySpace { get; set; }

        [XmlElement("ContinuousZoomVelocitySpace")]
        public Space1DDescription[] ContinuousZoomVelocitySpace { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class Space1DDescription
    {
        /// <summary>
        /// The URI names the coordinate space; vectors refer to it through their space attribute.
        /// </summary>
        [XmlElement(DataType = "anyURI")]
        public string URI { get; set; }

        public FloatRange XRange { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class Space2DDescription
    {
        [XmlElement(DataType = "anyURI")]
        public string URI { get; set; }

        public FloatRange XRange { get; set; }

        public FloatRange YRange { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class FloatRange
    {
        public float Min { get; set; }

        public float Max { get; set; }
    }

    /// <summary>
    /// Same shape as PTZVector: PanTilt and Zoom are reference properties, and XmlSerializer leaves
    /// a null one out of the message.
    /// </summary>
    [XmlType(Namespace = Ns.Schema)]
    public class PTZSpeed
    {
        public Vector2D PanTilt { get; set; }

        public Vector1D Zoom { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class PTZVector
    {
        public Vector2D PanTilt { get; set; }

        public Vector1D Zoom { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class Vector2D
    {
        /// <summary>
        /// x and y are always written, zero included, because a float attribute cannot be null.
        /// </summary>
        [XmlAttribute]
        public float x { get; set; }

        [XmlAttribute]
        public float y { get; set; }

        /// <summary>
        /// A null space leaves the attribute out of the message.
        /// </summary>
        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class Vector1D
    {
        [XmlAttribute]
        public float x { get; set; }

        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class PTZPreset
    {
        public string Name { get; set; }

        public PTZVector PTZPosition { get; set; }

        /// <summary>
        /// The token is what GotoPreset and RemovePreset take, while Name is the label given to
        /// SetPreset.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }
    }

    /// <summary>
    /// Only Position is read. MoveStatus, UtcTime and other elements of the reply are skipped.
    /// </summary>
    [XmlType(Namespace = Ns.Schema)]
    public class PTZStatus
    {
        public PTZVector Position { get; set; }
    }
}
