using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Hash codes combined from several values, and the MD5 of a file.
    /// </summary>
    public static class HashHelper
    {
        public static int GetHashCode(params object[] values)
        {
            unchecked
            {
                int hash = 17;
                foreach (var value in values)
                {
                    hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
                }

                return hash;
            }
        }

        /// <summary>
        /// The MD5 of the file's content as lower-case hex digits.
        /// </summary>
        public static string GetMd5HashFromFile(string fileName)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(fileName))
            {
                var builder = new StringBuilder();
                foreach (var b in md5.ComputeHash(stream))
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }
    }
}
