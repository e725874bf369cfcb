/*
 * Protobuf activation request with seven numbered fields. Reply builds the matching
 * ActivationReply by copying this request's Version and RequestType.
 */
using System;
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class ActivationRequest
    {
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public byte[] Data { get; set; }
        [ProtoMember(3)]
        public Guid PuId { get; set; }
        [ProtoMember(4)]
        public RequestType RequestType { get; set; }
        [ProtoMember(5)]
        public FreeFullHdRequestForm FreeFullHdRequestForm { get; set; }
        [ProtoMember(6)]
        public char InstallType { get; set; }
        [ProtoMember(7)]
        public String SoftwareVersion { get; set; }
        /// <summary>
        /// The reply starts with Error set to Internal and no license bytes. If nothing changes it,
        /// GetErrorText reports the generic internal error rather than success.
        /// </summary>
        public ActivationReply Reply()
        {
            ActivationReply ar = new ActivationReply();
            ar.Version = Version;
            ar.RequestType = this.RequestType;
            ar.Error = RequestError.Internal;
            ar.LicenseBytes = null;
            return ar;
        }
    }
}
