/*
 * Lists the two overlay layer kinds, Items and Handles, that items and renderers switch on.
 */
namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayLayer : EnumLayer<VideoOverlayLayer.VideoOverlayLayerType, VideoOverlayLayer>
    {
        public enum VideoOverlayLayerType
        {
            Items,
            Handles
        }  

        public VideoOverlayLayer()
        {
        }
    }//class VideoOverlayLayer
}//  namespace Garvanex.D2D.VideoOverlay
