// Stand-in for the archive-download engine ArchiveBackup: the recorded data of one export file.
// Each second of the file's time range is one frame of a fixed size holding its time, channel and
// stream as text; with an encryption password the bytes are XORed with a keystream computed from
// the key, the file name and the position, so any part of a file can be written on its own.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace ArchiveBackup
{
    internal sealed class ArchiveContent : IDisposable
    {
        private readonly DateTime _from;
        private readonly int _frameSize;
        private readonly string _label;
        private readonly HMACSHA256 _keystream;
        private readonly byte[] _fileId;
        private byte[] _frame;
        private ulong _frameIndex = ulong.MaxValue;
        private byte[] _block;
        private ulong _blockIndex = ulong.MaxValue;

        public ArchiveContent(string fileName, DateTime from, int frameSize, string channelGuid, int streamIndex, byte[] key)
        {
            _from = from;
            _frameSize = frameSize;
            _label = " " + ShortId(channelGuid) + " " + streamIndex.ToString(CultureInfo.InvariantCulture);

            if (key != null)
            {
                _keystream = new HMACSHA256(key);
                _fileId = Encoding.UTF8.GetBytes(fileName);
            }
        }

        public static string ShortId(string guid)
        {
            var id = (guid ?? "").Replace("-", "").Replace("{", "").Replace("}", "");
            return id.Length > 8 ? id.Substring(0, 8) : id;
        }

        /// <summary>
        /// Fills buffer[0..count) with the file's bytes from position on.
        /// </summary>
        public void Read(ulong position, byte[] buffer, int count)
        {
            for (var i = 0; i < count; i++)
            {
                var p = position + (ulong)i;
                var b = GetFrame(p / (ulong)_frameSize)[p % (ulong)_frameSize];

                if (_keystream != null)
                {
                    b ^= GetBlock(p / 32)[p % 32];
                }

                buffer[i] = b;
            }
        }

        private byte[] GetFrame(ulong index)
        {
            if (index == _frameIndex)
                return _frame;

            var text = _from.AddSeconds(index).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + _label;
            var frame = new byte[_frameSize];
            for (var i = 0; i < frame.Length - 1; i++)
            {
                frame[i] = i < text.Length ? (byte)text[i] : (byte)'.';
            }
            frame[frame.Length - 1] = (byte)'\n';

            _frame = frame;
            _frameIndex = index;
            return frame;
        }

        private byte[] GetBlock(ulong index)
        {
            if (index == _blockIndex)
                return _block;

            var input = new byte[_fileId.Length + 8];
            Buffer.BlockCopy(_fileId, 0, input, 0, _fileId.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(index), 0, input, _fileId.Length, 8);

            _block = _keystream.ComputeHash(input);
            _blockIndex = index;
            return _block;
        }

        public void Dispose()
        {
            if (_keystream != null)
                _keystream.Dispose();
        }
    }
}
