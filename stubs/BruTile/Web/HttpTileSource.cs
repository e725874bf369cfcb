// Stand-in for BruTile's HttpTileSource: tiles fetched over HTTP from a URL template ({s} server node,
// {z} level, {x} column, {y} row, {k} key). Only hosts of this machine are reachable: for any other host
// the fetch fails with a WebException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using BruTile.Cache;

namespace BruTile.Web
{
    public class HttpTileSource : ITileSource
    {
        private readonly string _urlFormatter;
        private readonly string[] _serverNodes;
        private readonly string _apiKey;
        private readonly IPersistentCache<byte[]> _persistentCache;
        private readonly Func<Uri, byte[]> _tileFetcher;
        private int _nodeCounter;

        public HttpTileSource(ITileSchema tileSchema, string urlFormatter, IEnumerable<string> serverNodes = null,
            string apiKey = null, string name = null, IPersistentCache<byte[]> persistentCache = null,
            Func<Uri, byte[]> tileFetcher = null, Attribution attribution = null)
        {
            if (tileSchema == null) throw new ArgumentNullException("tileSchema");
            if (urlFormatter == null) throw new ArgumentNullException("urlFormatter");

            Schema = tileSchema;
            Name = name ?? string.Empty;
            Attribution = attribution ?? new Attribution();
            _urlFormatter = urlFormatter;
            _serverNodes = serverNodes == null ? new string[0] : serverNodes.ToArray();
            _apiKey = apiKey;
            _persistentCache = persistentCache;
            _tileFetcher = tileFetcher ?? FetchLocal;
        }

        public ITileSchema Schema { get; private set; }

        public string Name { get; private set; }

        public Attribution Attribution { get; private set; }

        public Uri GetUri(TileInfo info)
        {
            var url = _urlFormatter
                .Replace("{z}", info.Index.Level)
                .Replace("{x}", info.Index.Col.ToString(CultureInfo.InvariantCulture))
                .Replace("{y}", info.Index.Row.ToString(CultureInfo.InvariantCulture))
                .Replace("{k}", _apiKey ?? string.Empty);
            if (url.Contains("{s}") && _serverNodes.Length > 0)
            {
                var node = _serverNodes[(Interlocked.Increment(ref _nodeCounter) & int.MaxValue) % _serverNodes.Length];
                url = url.Replace("{s}", node);
            }
            return new Uri(url);
        }

        public byte[] GetTile(TileInfo tileInfo)
        {
            if (_persistentCache != null)
            {
                var cached = _persistentCache.Find(tileInfo.Index);
                if (cached != null) return cached;
            }

            var data = _tileFetcher(GetUri(tileInfo));
            if (_persistentCache != null && data != null) _persistentCache.Add(tileInfo.Index, data);
            return data;
        }

        private static byte[] FetchLocal(Uri uri)
        {
            if (!IsThisMachine(uri.Host))
                throw new WebException("Host unreachable: " + uri.Host, WebExceptionStatus.ConnectFailure);

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = 10000;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Counts as this machine: localhost, the DNS host name, a loopback address or an address
        /// of a local network interface. BruTile sends its request to whatever host the URL names.
        /// </summary>
        private static bool IsThisMachine(string host)
        {
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)) return true;

            IPAddress address;
            if (!IPAddress.TryParse(host.Trim('[', ']'), out address)) return false;
            if (IPAddress.IsLoopback(address)) return true;

            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Any(a => a.Address.Equals(address));
        }
    }
}
