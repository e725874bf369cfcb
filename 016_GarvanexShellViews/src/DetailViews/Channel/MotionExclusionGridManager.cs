using System.Windows.Forms;
using Garvanex.D2D.ExclusionGrid;
using Garvanex.Shell.Helpers.Rendering;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// Draws the motion exclusion grid over the channel's video.
    /// </summary>
    public class MotionExclusionGridManager : VideoHostManager
    {
        private readonly ExclusionGridController _controller;

        public MotionExclusionGridManager(Control control, VideoSource videoSource, ExclusionGridController controller)
            : base(control, videoSource)
        {
            _controller = controller;
        }

        /// <summary>
        /// Both the resources and the handler go into DisposableCollection so they are disposed
        /// with this manager.
        /// </summary>
        protected override void OnRendererCreated(ViewPortRendering.ManagedViewPortRender render, Clt.Channel channel)
        {
            var resources = new ExclusionGridResources();
            DisposableCollection.Add(resources);

            // With no video under the grid the renderer clears its own target.
            var renderer = new ExclusionGridRenderer { AutoClear = channel == null };

            var handler = new ManagedViewPortRenderHandler(render, renderer, resources, _controller);
            DisposableCollection.Add(handler);
        }
    }
}
