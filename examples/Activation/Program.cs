using System;
using System.IO;
using activation;
using ProtoBuf;

namespace Activation.Example
{
    /// <summary>
    /// Writes a free-licence activation request as the console sends it, reads it back as the licence server
    /// would, and prints the error text of the reply. The licence server itself is outside this project:
    /// the reply here is the request's own default reply, which is a refusal.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var request = new ActivationRequest
            {
                Version = 1,
                PuId = Guid.NewGuid(),
                RequestType = RequestType.Free,
                SoftwareVersion = "1.0",
                FreeFullHdRequestForm = new FreeFullHdRequestForm { FirstName = "Ann", LastName = "Lee", Email = "ann@example.org" }
            };

            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, request);
                bytes = stream.ToArray();
            }

            Console.WriteLine("Request: {0} bytes", bytes.Length);

            ActivationRequest received;
            using (var stream = new MemoryStream(bytes))
                received = Serializer.Deserialize<ActivationRequest>(stream);

            var reply = received.Reply();
            Console.WriteLine("Reply to {0} request for {1}: {2}", reply.RequestType, received.FreeFullHdRequestForm.Email,
                ActivationReply.GetErrorText(reply.Error));
        }
    }
}
