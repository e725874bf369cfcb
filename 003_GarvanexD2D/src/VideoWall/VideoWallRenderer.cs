/*
 * Draws a video wall scene by clearing to the background color, then, for each layer, handing
 * every item that accepts the layer to the renderer mapped to its type.
 */
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.VideoWall
{
	public class VideoWallRenderer : SceneRenderer<VideoWallResources, Scene, VideoWallLayer>
	{
		/// <summary>
		/// Lookup is by exact runtime type, so a subclass of a mapped item type finds no renderer.
		/// </summary>
		private static readonly IDictionary<System.Type, ISceneItemRenderer> Renderers =
			new Dictionary<System.Type, ISceneItemRenderer>
			{
				{typeof(GridSceneItem), new GridRenderer()},
				{typeof(ScreenSceneItem), new ScreenRenderer()},
				{typeof(SelectionSceneSceneItem), new SelectionRectangleRenderer()}
			};
		public VideoWallRenderer()
			: base(EnumLayer<VideoWallLayer.VideoWallLayerType, VideoWallLayer>.CreateLayers())
		{
			
		}
		protected override void OnRendering(RenderingEventArgs<VideoWallResources, Scene> e)
		{
			e.RenderTarget.Clear(e.Resources.BackColor);
			base.OnRendering(e);
		}

		protected override void OnLayerRendering(LayerRenderingEventArgs<VideoWallResources, Scene, VideoWallLayer> e)
		{
			foreach (var item in e.Scene.Items)
			{
				if (item.IsDrawableOnLayer(e.Layer))
					SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
			}
		}

		protected override RectangleF? GetSceneClip(RenderingEventArgs<VideoWallResources, Scene> e)
		{
			// The clip is the target grown by 2 pixels on every side, so an 800x600 target becomes
			// (-2,-2,804,604).
			var inflate = e.RenderTarget.Size.ToRectangleF();
			inflate.Inflate(2, 2);
			return inflate;
		}


		protected override ISceneItemRenderer GetRenderer(ISceneItem item)
		{
			return Renderers.GetValueOrDefault(item.GetType());
		}
	}

	
}
