/*
 * Ties SceneItemRender to video wall resources and layers; it adds no members.
 */
using SharpDX.Direct2D1;
using Brush = SharpDX.Direct2D1.Brush;

namespace Garvanex.D2D.VideoWall
{
    public abstract class VideoWallItemRenderer : SceneItemRender<VideoWallResources, VideoWallLayer>
    {
    }
}
