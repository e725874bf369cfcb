/*
 * Lists the three drawing layers of a video wall: grid, items and selection.
 */
namespace Garvanex.D2D.VideoWall
{
	public class VideoWallLayer : EnumLayer<VideoWallLayer.VideoWallLayerType, VideoWallLayer>
	{
		public enum VideoWallLayerType
		{
			Grid,
			Items,
			Selection
		}
	}
}
