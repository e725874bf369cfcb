// Stand-in for the central server's client API: the channel a client shows video of, and the stream it shows.
namespace Clt
{
    /// <summary>The stream of a channel a client shows.</summary>
    public enum SubstreamMode
    {
        Mainstream = 0,
        Substream1 = 1
    }

    /// <summary>A channel of a server that a client shows video of.</summary>
    public class Channel
    {
        /// <summary>The channel's object id.</summary>
        public int Id { get; set; }
    }
}
