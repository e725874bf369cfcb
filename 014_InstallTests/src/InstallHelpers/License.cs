using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace InstallHelpers
{
    /// <summary>
    /// Reads a product license file. The file holds one "Name=Value" pair per line; blank lines
    /// and lines starting with '#' are skipped:
    ///   Type=Central            (Central for a global server license, Standalone otherwise)
    ///   Channels=16
    ///   ExpirationDate=2027-12-31    (optional; no line means the license does not expire)
    ///   EndOfSupportDate=2027-06-30  (optional; no line means support does not end)
    /// Dates are written as yyyy-MM-dd. The file is only read: whether the license may be used is
    /// decided by the caller from these values.
    /// </summary>
    public class License
    {
        public const int ErrorSuccess = 0;
        public const int ErrorFileNotFound = 2;
        public const int ErrorInvalidData = 13;

        const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Ticks of 0 means the license has no expiration date.
        /// </summary>
        public DateTime ExpirationDate { get; private set; }
        public bool IsExpirationDateValid { get; private set; }

        /// <summary>
        /// Ticks of 0 means the license has no end of support.
        /// </summary>
        public DateTime EndOfSupportDate { get; private set; }
        public bool IsEndOfSupportDateValid { get; private set; }

        /// <summary>
        /// The date this build of the installer was made: the last write time of this assembly.
        /// </summary>
        public DateTime BuildDate
        {
            get { return File.GetLastWriteTime(typeof(License).Assembly.Location); }
        }

        public bool IsGlobal { get; private set; }
        public int ChannelCount { get; private set; }

        /// <summary>
        /// Returns 0 when the file was read, ErrorFileNotFound when it is missing and
        /// ErrorInvalidData when a line cannot be read (an unknown name, a bad number or date, or
        /// no Type line). The properties keep their values only after a successful load.
        /// </summary>
        public int Load(string fileName)
        {
            Reset();
            if (!File.Exists(fileName))
                return ErrorFileNotFound;

            bool hasType = false;
            foreach (string rawLine in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                int separator = line.IndexOf('=');
                if (separator <= 0)
                    return Fail();

                string name = line.Substring(0, separator).Trim();
                string value = line.Substring(separator + 1).Trim();
                DateTime date;
                int number;

                switch (name)
                {
                    case "Type":
                        if (value == "Central")
                            IsGlobal = true;
                        else if (value == "Standalone")
                            IsGlobal = false;
                        else
                            return Fail();
                        hasType = true;
                        break;

                    case "Channels":
                        if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out number))
                            return Fail();
                        ChannelCount = number;
                        break;

                    case "ExpirationDate":
                        if (!TryParseDate(value, out date))
                            return Fail();
                        ExpirationDate = date;
                        IsExpirationDateValid = true;
                        break;

                    case "EndOfSupportDate":
                        if (!TryParseDate(value, out date))
                            return Fail();
                        EndOfSupportDate = date;
                        IsEndOfSupportDateValid = true;
                        break;

                    default:
                        return Fail();
                }
            }

            return hasType ? ErrorSuccess : Fail();
        }

        private static bool TryParseDate(string value, out DateTime date)
        {
            return DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && date.Ticks != 0;
        }

        private int Fail()
        {
            Reset();
            return ErrorInvalidData;
        }

        private void Reset()
        {
            ExpirationDate = default(DateTime);
            IsExpirationDateValid = false;
            EndOfSupportDate = default(DateTime);
            IsEndOfSupportDateValid = false;
            IsGlobal = false;
            ChannelCount = 0;
        }
    }
}
