// The part of the ONVIF media service (ver10) that PTZController calls, as a service reference
// gives it: operations, actions and element names of the real service.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace ObdeNix.ALPR.Onvif.OnvifMedia10
{
    /// <summary>
    /// ConfigurationName names the contract for an endpoint in a config file. MediaClient is
    /// instead given its binding and address in code.
    /// </summary>
    [ServiceContract(Namespace = Ns.Media, ConfigurationName = "OnvifMedia10.Media")]
    public interface Media
    {
        /// <summary>
        /// XmlSerializerFormat makes XmlSerializer read and write the bodies, so the XmlType,
        /// XmlElement and XmlAttribute attributes below set the element names on the wire.
        /// ReplyAction "*" accepts a reply with any action.
        /// </summary>
        [OperationContract(Action = Ns.Media + "/GetProfiles", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetProfilesResponse GetProfiles(GetProfilesRequest request);

        /// <summary>
        /// With no message contract, the two parameters are wrapped in a GetStreamUri element and
        /// sent under their own names, so renaming them changes the request. The reply's MediaUri
        /// element is the return value.
        /// </summary>
        [OperationContract(Action = Ns.Media + "/GetStreamUri", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "MediaUri")]
        MediaUri GetStreamUri(StreamSetup StreamSetup, string ProfileToken);
    }

    public class MediaClient : ClientBase<Media>
    {
        public MediaClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public Profile[] GetProfiles()
        {
            // The empty request becomes an empty GetProfiles element in the media namespace. The
            // profiles come back from the response's repeated Profiles elements.
            return Channel.GetProfiles(new GetProfilesRequest()).Profiles;
        }

        public MediaUri GetStreamUri(StreamSetup StreamSetup, string ProfileToken)
        {
            return Channel.GetStreamUri(StreamSetup, ProfileToken);
        }
    }

    internal static class Ns
    {
        public const string Media = "http://www.onvif.org/ver10/media/wsdl";
        public const string Schema = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = Ns.Media, IsWrapped = true)]
    public class GetProfilesRequest
    {
    }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = Ns.Media, IsWrapped = true)]
    public class GetProfilesResponse
    {
        /// <summary>
        /// XmlElement makes each profile its own Profiles element rather than one array element
        /// holding them all.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Media, Order = 0)]
        [XmlElement("Profiles")]
        public Profile[] Profiles;
    }

    /// <summary>
    /// XmlSerializer skips reply elements that no property names, and properties whose elements are
    /// absent stay null.
    /// </summary>
    [XmlType(Namespace = Ns.Schema)]
    public class Profile
    {
        public string Name { get; set; }

        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }

        public PTZConfiguration PTZConfiguration { get; set; }

        /// <summary>
        /// The token attribute is what later media and PTZ calls take as ProfileToken.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class VideoEncoderConfiguration
    {
        public string Name { get; set; }

        public VideoResolution Resolution { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class VideoResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class PTZConfiguration
    {
        public string Name { get; set; }

        /// <summary>
        /// Kept as xs:duration text, such as PT5S, and not parsed into a TimeSpan.
        /// </summary>
        [XmlElement(DataType = "duration")]
        public string DefaultPTZTimeout { get; set; }

        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public class StreamSetup
    {
        public StreamType Stream { get; set; }

        public Transport Transport { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public enum StreamType
    {
        /// <summary>
        /// XmlEnum maps the member to the hyphenated value that goes over the wire.
        /// </summary>
        [XmlEnum("RTP-Unicast")]
        RTPUnicast,
        [XmlEnum("RTP-Multicast")]
        RTPMulticast
    }

    [XmlType(Namespace = Ns.Schema)]
    public class Transport
    {
        public TransportProtocol Protocol { get; set; }
    }

    [XmlType(Namespace = Ns.Schema)]
    public enum TransportProtocol
    {
        UDP,
        TCP,
        RTSP,
        HTTP
    }

    [XmlType(Namespace = Ns.Schema)]
    public class MediaUri
    {
        [XmlElement(DataType = "anyURI")]
        public string Uri { get; set; }
    }
}
