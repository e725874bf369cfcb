// Stand-in for the archive-download engine ArchiveBackup: the session's progress as XML text, so
// that a later session resumes it. The text holds the time range, the tracks, streams and files
// with what was written of each, and the encryption salt, a check value derived from the password
// and the salt (never the password itself) and the password hint.
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CentralServer;

namespace ArchiveBackup
{
    public sealed partial class ArchiveBackupSession
    {
        private const int SerializationVersion = 1;

        public string GetSerializedProgress()
        {
            lock (_lock)
            {
                var root = new XElement("ArchiveBackupSession",
                    new XAttribute("version", XmlConvert.ToString(SerializationVersion)),
                    new XAttribute("status", _progress.Status),
                    new XAttribute("hResult", XmlConvert.ToString(_progress.hResult)),
                    new XAttribute("from", XmlConvert.ToString(_start.Ticks)),
                    new XAttribute("to", XmlConvert.ToString(_end.Ticks)),
                    new XAttribute("kind", _start.Kind));

                var encryption = new XElement("Encryption", new XAttribute("salt", Convert.ToBase64String(_salt)));
                if (_password != null)
                {
                    encryption.Add(new XAttribute("check", Convert.ToBase64String(DeriveKey(_password, _salt).Item2)));
                    if (_hint != null)
                        encryption.Add(new XAttribute("hint", _hint));
                }
                root.Add(encryption);

                foreach (var track in _progress.Tracks)
                {
                    root.Add(new XElement("Track",
                        new XAttribute("guid", track.Guid ?? ""),
                        new XAttribute("title", track.Title ?? ""),
                        new XAttribute("server", track.Server ?? ""),
                        new XAttribute("status", track.Status),
                        new XAttribute("hResult", XmlConvert.ToString(track.hResult))));
                }

                foreach (var stream in _progress.Streams)
                {
                    root.Add(new XElement("Stream",
                        new XAttribute("id", stream.Id),
                        new XAttribute("track", stream.TrackGuid ?? ""),
                        new XAttribute("server", stream.Server ?? ""),
                        new XAttribute("type", stream.Type),
                        new XAttribute("enabled", stream.Enabled),
                        new XAttribute("totalSize", XmlConvert.ToString(stream.TotalSize)),
                        new XAttribute("processedSize", XmlConvert.ToString(stream.ProcessedSize)),
                        new XAttribute("hResult", XmlConvert.ToString(stream.hResult)),
                        stream.Files.Select(file => new XElement("File",
                            new XAttribute("mdat", file.MdatFileName),
                            new XAttribute("mixt", file.MixtFileName),
                            new XAttribute("offsetFrom", XmlConvert.ToString(file.OffsetFrom)),
                            new XAttribute("offsetTo", XmlConvert.ToString(file.OffsetTo)),
                            new XAttribute("totalSize", XmlConvert.ToString(file.TotalSize)),
                            new XAttribute("processedSize", XmlConvert.ToString(file.ProcessedSize)),
                            new XAttribute("hResult", XmlConvert.ToString(file.hResult))))));
                }

                return root.ToString(SaveOptions.DisableFormatting);
            }
        }

        /// <summary>
        /// Resumes a saved session. The encryption password set before must be the one the saved
        /// session was encrypted with (none if it was not encrypted); otherwise this throws.
        /// </summary>
        public void SetSerializedProgress(string serializedProgress)
        {
            var root = Parse(serializedProgress);
            var encryption = root.Element("Encryption");
            var salt = Convert.FromBase64String((string)encryption.Attribute("salt"));
            var check = (string)encryption.Attribute("check");

            if (!CheckPassword(check, salt, _password))
                throw new UnauthorizedAccessException("The encryption password does not match the saved session.");

            var kind = (DateTimeKind)Enum.Parse(typeof(DateTimeKind), (string)root.Attribute("kind"));
            var progress = new SessionProgress
            {
                Status = (SessionProgressStatus)Enum.Parse(typeof(SessionProgressStatus), (string)root.Attribute("status")),
                hResult = (int)root.Attribute("hResult"),
                Tracks = root.Elements("Track").Select(x => new TrackProgress
                {
                    Guid = (string)x.Attribute("guid"),
                    Title = (string)x.Attribute("title"),
                    Server = (string)x.Attribute("server"),
                    Status = (TrackProgressStatus)Enum.Parse(typeof(TrackProgressStatus), (string)x.Attribute("status")),
                    hResult = (int)x.Attribute("hResult")
                }).ToList(),
                Streams = root.Elements("Stream").Select(x => new StreamProgress
                {
                    Id = (string)x.Attribute("id"),
                    TrackGuid = (string)x.Attribute("track"),
                    Server = (string)x.Attribute("server"),
                    Type = (RecordingStreamTypes)Enum.Parse(typeof(RecordingStreamTypes), (string)x.Attribute("type")),
                    Enabled = (bool)x.Attribute("enabled"),
                    TotalSize = (ulong)x.Attribute("totalSize"),
                    ProcessedSize = (ulong)x.Attribute("processedSize"),
                    hResult = (int)x.Attribute("hResult"),
                    Files = x.Elements("File").Select(f => new FileProgress
                    {
                        MdatFileName = (string)f.Attribute("mdat"),
                        MixtFileName = (string)f.Attribute("mixt"),
                        OffsetFrom = (ulong)f.Attribute("offsetFrom"),
                        OffsetTo = (ulong)f.Attribute("offsetTo"),
                        TotalSize = (ulong)f.Attribute("totalSize"),
                        ProcessedSize = (ulong)f.Attribute("processedSize"),
                        hResult = (int)f.Attribute("hResult")
                    }).ToList()
                }).ToList()
            };

            // Nothing runs in the new session: an operation that was under way counts as stopped.
            switch (progress.Status)
            {
                case SessionProgressStatus.Creating:
                case SessionProgressStatus.Downloading:
                case SessionProgressStatus.Stopping:
                    progress.Status = SessionProgressStatus.Stopped;
                    break;
            }

            lock (_lock)
            {
                ThrowIfBusy();

                _salt = salt;
                _hint = check == null ? null : (string)encryption.Attribute("hint");
                _start = new DateTime((long)root.Attribute("from"), kind);
                _end = new DateTime((long)root.Attribute("to"), kind);
                _progress = progress;
                Recount();
            }
        }

        /// <summary>
        /// Whether password opens the saved session: the check value derived from it and the
        /// saved salt must equal the saved one; a session saved without encryption takes no
        /// password. hint gives the saved password hint.
        /// </summary>
        public static bool IsEncryptionPasswordValid(string folder, string serializedProgress, string password, out string hint)
        {
            var encryption = Parse(serializedProgress).Element("Encryption");
            var check = (string)encryption.Attribute("check");

            hint = check == null ? null : (string)encryption.Attribute("hint");
            return CheckPassword(check, Convert.FromBase64String((string)encryption.Attribute("salt")), password);
        }

        private static bool CheckPassword(string check, byte[] salt, string password)
        {
            if (check == null)
                return string.IsNullOrEmpty(password);

            if (string.IsNullOrEmpty(password))
                return false;

            return SameBytes(DeriveKey(password, salt).Item2, Convert.FromBase64String(check));
        }

        private static XElement Parse(string serializedProgress)
        {
            if (string.IsNullOrEmpty(serializedProgress))
                throw new ArgumentException("No saved progress.", "serializedProgress");

            var root = XElement.Parse(serializedProgress);
            var version = (int?)root.Attribute("version");
            if (root.Name != "ArchiveBackupSession" || version != SerializationVersion || root.Element("Encryption") == null)
                throw new FormatException("The saved progress is not that of an archive backup session.");

            return root;
        }
    }
}
