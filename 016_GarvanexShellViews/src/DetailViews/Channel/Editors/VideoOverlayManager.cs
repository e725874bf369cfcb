/*
 * Hosts a video control whose viewport renderer draws overlay items. When the base reports a
 * created renderer, this manager builds overlay resources, an overlay renderer and a handler that
 * joins them to the shared controller.
 */
using System.Windows.Forms;
using Garvanex.D2D.VideoOverlay;
using Garvanex.Shell.Helpers.Rendering;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
    public class VideoOverlayManager : VideoHostManager
    {
        private readonly VideoOverlayController _controller;

        public VideoOverlayManager(Control control, VideoSource videoSource, VideoOverlayController controller) 
            : base(control, videoSource)
        {
            _controller = controller;
        }

        protected override void OnRendererCreated(ViewPortRendering.ManagedViewPortRender render, Clt.Channel channel)
        {
            var resources = new VideoOverlayResources();
            // Resources and handler go into the base's disposable collection, which ties their
            // disposal to it; the renderer itself is not added.
            DisposableCollection.Add(resources);

            var renderer = new VideoOverlayRenderer { AutoClear = channel == null };

            var handler = new ManagedViewPortRenderHandler(render, renderer, resources, _controller);
            DisposableCollection.Add(handler);
        }
    }
}
