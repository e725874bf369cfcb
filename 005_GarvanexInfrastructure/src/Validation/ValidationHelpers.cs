using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Garvanex.Infrastructure.Validation
{
    /// <summary>
    /// Checks of entered values: host names, addresses, ports, e-mail addresses, user names,
    /// paths and ranges.
    /// </summary>
    public static class ValidationHelpers
    {
        private static readonly Regex HostNameRegex = new Regex(
            @"^(?=.{1,253}$)([A-Za-z0-9]([A-Za-z0-9\-]{0,61}[A-Za-z0-9])?)(\.[A-Za-z0-9]([A-Za-z0-9\-]{0,61}[A-Za-z0-9])?)*\.?$",
            RegexOptions.Compiled);

        private static readonly Regex EmailRegex = new Regex(
            @"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        private static readonly Regex UserNameRegex = new Regex(
            @"^[^\s\\/:*?""<>|\[\]=+;,@]([^\\/:*?""<>|\[\]=+;,@]*[^\s\\/:*?""<>|\[\]=+;,@])?$", RegexOptions.Compiled);

        /// <summary>A DNS host name such as "server-1.example.com", or an IP address.</summary>
        public static bool IsValidHostName(string host)
        {
            if (string.IsNullOrEmpty(host))
                return false;
            return IsValidIpAddress(host) || HostNameRegex.IsMatch(host);
        }

        /// <summary>A host name or address followed by a port, such as "server:8080" or "[::1]:8080".</summary>
        public static bool IsValidHostPort(string hostPort)
        {
            if (string.IsNullOrEmpty(hostPort))
                return false;

            int colon = hostPort.LastIndexOf(':');
            if (colon <= 0 || colon == hostPort.Length - 1)
                return false;

            string host = hostPort.Substring(0, colon);
            if (host.StartsWith("[") && host.EndsWith("]"))
                host = host.Substring(1, host.Length - 2);

            int port;
            return int.TryParse(hostPort.Substring(colon + 1), out port) && IsValidPort(port) && IsValidHostName(host);
        }

        /// <summary>An IPv4 address in dotted form (four parts) or an IPv6 address.</summary>
        public static bool IsValidIpAddress(string address)
        {
            IPAddress ip;
            if (string.IsNullOrEmpty(address) || !IPAddress.TryParse(address, out ip))
                return false;
            return ip.AddressFamily == AddressFamily.InterNetworkV6 || address.Split('.').Length == 4;
        }

        public static bool IsValidPort(int port)
        {
            return port >= 0 && port <= 65535;
        }

        public static bool IsValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && EmailRegex.IsMatch(email);
        }

        /// <summary>A user name without leading or trailing spaces and without the characters \ / : * ? " &lt; &gt; | [ ] = + ; , @.</summary>
        public static bool IsValidUserName(string userName)
        {
            return !string.IsNullOrEmpty(userName) && UserNameRegex.IsMatch(userName);
        }

        public static bool IsInRange<T>(T value, T min, T max) where T : IComparable<T>
        {
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }

        /// <summary>A local path ("C:\Video") or a network path ("\\server\share").</summary>
        public static bool IsValidPath(string path)
        {
            return IsValidLocalPath(path) || IsValidUncPath(path);
        }

        /// <summary>A rooted local path with a drive letter, such as "D:\Archive", of valid characters.</summary>
        public static bool IsValidLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            return Regex.IsMatch(path, @"^[A-Za-z]:\\([^\\/:*?""<>|]+\\?)*$") || (Path.DirectorySeparatorChar == '/' && path.StartsWith("/"));
        }

        /// <summary>A network path "\\server\share", optionally with further folders.</summary>
        public static bool IsValidUncPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            return Regex.IsMatch(path, @"^\\\\[^\\/:*?""<>|]+\\[^\\/:*?""<>|]+(\\[^\\/:*?""<>|]+)*\\?$");
        }
    }
}
