/*
 * Protobuf message holding a one-byte format version in field 1 and a license hash string in field
 * 2.
 */
using System;
using System.Security.Cryptography;
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class ActivationConfirmation
    {
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public string LicenseHash { get; set; }
    }
}
