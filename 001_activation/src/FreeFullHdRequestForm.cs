/*
 * Protobuf message of personal and contact details, carried as field 5 of ActivationRequest.
 * Country and FieldOfApplication are integer codes, while the other details are free text plus a
 * newsletter flag.
 */
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class FreeFullHdRequestForm
    {
        [ProtoMember(1)]
        public string FirstName { get; set; }
        [ProtoMember(2)]
        public string LastName { get; set; }
        [ProtoMember(3)]
        public string Email { get; set; }
        [ProtoMember(4)]
        public string Phone { get; set; }
        [ProtoMember(5)]
        public int Country { get; set; }
        [ProtoMember(6)]
        public string City { get; set; }
        [ProtoMember(7)]
        public int FieldOfApplication { get; set; }
        [ProtoMember(8)]
        public string Name { get; set; }
        [ProtoMember(9)]
        public bool SubscribeToNewsletter { get; set; }
    }
}
