using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Migration of a video wall group.
    /// </summary>
    public class VideoWallGroupMigration : ResourceMigration<VideoWallGroup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoWallGroupMigration"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public VideoWallGroupMigration(VideoWallGroup source)
            : base(source, null)
        {
        }

        /// <summary>
        /// Gets the merge target.
        /// </summary>
        /// <returns></returns>
        protected override ICSObject GetMergeTarget()
        {
            // Video wall groups merge with an existing target group of the same title instead of
            // being created anew.
            return GetMergeTargetByTitle();
        }
    }
}
