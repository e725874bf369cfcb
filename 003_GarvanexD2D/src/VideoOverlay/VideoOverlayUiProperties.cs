/*
 * Wraps a VideoOverlayData scene for the UiProperties base and adds no properties.
 */
namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayUiProperties : UiProperties<VideoOverlayData>
    {
        public VideoOverlayUiProperties(VideoOverlayData scene)
            : base(scene)
        {
        }
    }
}
