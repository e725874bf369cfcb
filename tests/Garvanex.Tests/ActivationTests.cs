/*
 * Round-trips an activation request through protobuf-net and checks that its fields, including the
 * nested free request form, come back unchanged; it then checks that a reply built from the copy
 * carries the request type and an internal-error refusal, along with the texts given for error
 * codes.
 */
using System;
using System.IO;
using activation;
using ProtoBuf;
using Xunit;

namespace Garvanex.Tests
{
    public class ActivationTests
    {
        [Fact]
        public void RequestSurvivesSerializationAndItsReplyCarriesARefusal()
        {
            var request = new ActivationRequest
            {
                Version = 1,
                PuId = Guid.NewGuid(),
                RequestType = RequestType.Free,
                InstallType = 'C',
                SoftwareVersion = "1.0.0",
                FreeFullHdRequestForm = new FreeFullHdRequestForm { FirstName = "Ann", Email = "ann@example.org", Country = 49, SubscribeToNewsletter = true }
            };

            ActivationRequest copy;
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, request);
                // The stream must be rewound after writing, or deserialization would start at its
                // end and read nothing.
                stream.Position = 0;
                copy = Serializer.Deserialize<ActivationRequest>(stream);
            }

            Assert.Equal(request.PuId, copy.PuId);
            Assert.Equal('C', copy.InstallType);
            Assert.Equal("ann@example.org", copy.FreeFullHdRequestForm.Email);
            Assert.True(copy.FreeFullHdRequestForm.SubscribeToNewsletter);

            var reply = copy.Reply();
            Assert.Equal(RequestType.Free, reply.RequestType);
            Assert.Equal(RequestError.Internal, reply.Error);
            Assert.Equal("There was an internal error processing request", ActivationReply.GetErrorText(reply.Error));
            Assert.Equal("Retry in 5 minutes", ActivationReply.GetErrorText(RequestError.Retry));
            // RequestError.None maps to an empty text rather than to null.
            Assert.Equal("", ActivationReply.GetErrorText(RequestError.None));
        }
    }
}
