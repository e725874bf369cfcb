/*
 * Reads a stream's whole content into a byte array. A seekable stream is rewound to the start
 * first and restored to its original position afterward, even if reading throws. A non-seekable
 * stream is read from its current position onward. The buffer starts at 4096 bytes and doubles
 * whenever it fills and more data remains.
 */
using System;
using System.IO;

namespace Garvanex.Infrastructure.Extensions
{
    public static class StreamExtensions
    {
        public static byte[] ReadToEnd(this Stream stream)
        {
            long originalPosition = 0;
            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                // Each Read fills only the space left in the buffer, and a return of 0 marks the
                // end of the stream.
                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    if (totalBytesRead == readBuffer.Length)
                    {
                        // When the buffer is exactly full, one byte is probed to tell
                        // end-of-stream from more data. A stream of exactly 4096 bytes therefore
                        // needs no resize.
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            // The probed byte goes into the first free slot so it is not lost.
                            // Example: after 4096 bytes the buffer grows to 8192 with 4097 bytes
                            // held.
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;

                            /* continue looping */
                        }
                    }
                }

                byte[] buffer = readBuffer;
                // The result is trimmed to the bytes actually read, so an empty stream returns a
                // zero-length array.
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                if (stream.CanSeek)
                {
                    stream.Position = originalPosition;
                }
            }
        }
    }
}
