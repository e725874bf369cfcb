using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Migration of a video wall.
    /// </summary>
    public class VideoWallMigration : ResourceMigration<VideoWall>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoWallMigration"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public VideoWallMigration(VideoWall source)
            : base(source, null)
        {
        }
    }
}
