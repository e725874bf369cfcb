using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Garvanex.Infrastructure.Web
{
    public static class Helpers
    {
        /// <summary>
        /// Downloads the text at the address (http, https or file), read as UTF-8.
        /// </summary>
        public static async Task<string> ReadContent(string address)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return await client.DownloadStringTaskAsync(address);
            }
        }
    }
}
