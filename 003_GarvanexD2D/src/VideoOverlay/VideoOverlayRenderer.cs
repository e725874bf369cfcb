/*
 * Renders a video overlay scene layer by layer. For each layer it visits every scene item that
 * says it can be drawn there, and hands it to the per-type renderer from the static Renderers
 * table. Clearing happens only when AutoClear is set, and the scene is clipped to the render
 * target enlarged by 2 on each side.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using System.Collections;
using System.Windows;


using SharpDX;
using SharpDX.Direct2D1;

using GdiPoint = System.Drawing.Point;

namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayRenderer : SceneRenderer<VideoOverlayResources, Scene, VideoOverlayLayer>
    {
            #region Dictionaries

            /// <summary>
            /// Looked up by the item's exact runtime type, so a subclass of one of these items has
            /// no entry of its own.
            /// </summary>
            public static readonly IDictionary<Type, ISceneItemRenderer> Renderers =
                new Dictionary<Type, ISceneItemRenderer>
            {
                { typeof(PosOutput), new PosOutputRenderer() },
                { typeof(Fisheye), new FisheyeRenderer() },
                { typeof(Portal), new PortalRenderer() }
            };

            #endregion
        public VideoOverlayRenderer()
            : base(VideoOverlayLayer.CreateLayers())
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto clear].
        /// </summary>
        /// <value><c>true</c> if [auto clear]; otherwise, <c>false</c>.</value>
        public bool AutoClear { get; set; }

        #region protected overrides

        /// <inherited />
        protected override ISceneItemRenderer GetRenderer(ISceneItem item)
        {
            // Any type not in the table returns the dictionary's default value, null.
            return Renderers.GetValueOrDefault(item.GetType());
        }

        /// <inherited />
        protected override RectangleF? GetSceneClip(RenderingEventArgs<VideoOverlayResources, Scene> e)
        {
            // Starts from the render target's size, then grows it by 2 on every side: a 100x50
            // target gives a clip from (-2,-2) measuring 104x54.
            RectangleF clip = HelpersD2D.ToRectangleF(e.RenderTarget.Size);
            clip.Inflate(2.0f, 2.0f);
            return clip;
        }

        /// <inherited />
        protected override void OnClearing(RenderingEventArgs<VideoOverlayResources, Scene> e)
        {
            // With AutoClear false the target is not cleared, so whatever it already holds stays
            // under the overlay.
            if (!AutoClear) return;
            base.OnClearing(e);
        }

        /// <inherited />
        protected override void OnLayerRendering(LayerRenderingEventArgs<VideoOverlayResources, Scene, VideoOverlayLayer> e)
        {
            // All items are visited for every layer, and each item decides through
            // IsDrawableOnLayer.
            foreach (var sceneItem in e.Scene.Items)
            {
                if (sceneItem.IsDrawableOnLayer(e.Layer))
                {
                    SafeRender(e.RenderTarget, e.Scene, sceneItem, e.Resources, e.Layer);
                }
            }
        }
        #endregion
    }//class VideoOverlayRenderer
}//namespace Garvanex.D2D.VideoOverlay
