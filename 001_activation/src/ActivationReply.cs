/*
 * Protobuf reply to an activation request. Fields 1 to 4 carry the format version, the license
 * bytes, the request kind copied from the request, and an error code. GetErrorText turns an error
 * code into the message shown to the user.
 */
using System;
using ProtoBuf;

namespace activation
{
    [ProtoContract]
    public class ActivationReply
    {
        [ProtoMember(1)]
        public byte Version { get; set; }
        [ProtoMember(2)]
        public byte[] LicenseBytes { get; set; }
        [ProtoMember(3)]
        public RequestType RequestType { get; set; }
        [ProtoMember(4)]
        public RequestError Error { get; set; }

        /// <summary>
        /// None returns an empty string. Internal, and any value outside the enum such as
        /// (RequestError)42, fall through to the default internal-error message.
        /// </summary>
        public static string GetErrorText(RequestError re)
        {
            switch (re)
            {
                case RequestError.None: return "";
                case RequestError.Input: return "There was an error processing request";
                case RequestError.Hardware: return "Incompatible system configuration, please contact support";
                case RequestError.PurchaseId: return "Supplied license key does not appear to be valid, sorry";
                case RequestError.Activated: return "Re-activation is not possible";
                // In C#, where default sits among the labels makes no difference: it is chosen
                // only when no case matches, so the cases below it are still reached.
                default : return "There was an internal error processing request";                
                case RequestError.Retry: return "Retry in 5 minutes";
                case RequestError.Incompatible: return "Distribution is not compatible with supplied license key";
                case RequestError.VirtualMachine: return "[ProductNameServer] does not support running in a Virtual Environment";
                case RequestError.SupportExpired:
                    return "Activation is not possible because the installed software version is newer than allowed by your subscription.\nPlease acquire a subscription upgrade for your license and try again.";
            }
        }
    }
}
