/*
 * Generic base that draws a scene onto a Direct2D render target layer by layer. Render brackets
 * RenderPart with BeginDraw and EndDraw. RenderPart saves the drawing state, optionally clips to a
 * bounds rectangle and translates the scene into it, and calls OnClearing. It then sets the target
 * transform from the scene matrix, pushes any scene clip from GetSceneClip and calls OnRendering.
 * That walks the visible layers and hands each one to the subclass OnLayerRendering, which draws
 * items, as the exclusion grid does, through SafeRender. The interface overloads cast their
 * arguments to the type parameters, so arguments of another type throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Garvanex.Infrastructure.Utililities;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX;
using Regin = System.Drawing.RectangleF;
using Vector = System.Drawing.PointF;
using System.Windows.Media;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D {
    public abstract class SceneRenderer<TSceneResources, TScene, TLayer> : ISceneRenderer
        where TSceneResources : ISceneResources where TScene : IScene where TLayer : ILayer {
        private readonly IList<TLayer> _layers;

        protected SceneRenderer(IList<TLayer> layers) {
            _layers = layers;
        }

        public void Render(RenderTarget renderTarget, ISceneResources resources, IScene scene) {
            Render(renderTarget, (TSceneResources) resources, (TScene) scene);
        }

        public void RenderPart(RenderTarget renderTarget, ISceneResources resources, IScene scene,
            Rect? bounds) {
            RenderPart(renderTarget, (TSceneResources) resources, (TScene) scene, bounds);
        }

        /// <summary>
        /// EndDraw sits in finally so the BeginDraw is always closed, even when a layer throws.
        /// </summary>
        public void Render(RenderTarget renderTarget, TSceneResources resources, TScene scene) {
            renderTarget.BeginDraw();
            try {
                RenderPart(renderTarget, resources, scene, null);
            }
            finally {
                renderTarget.EndDraw();
            }
        }

        /// <summary>
        /// Unlike Render, this does not call BeginDraw, so a caller using it directly must already
        /// be inside a drawing pass.
        /// </summary>
        public void RenderPart(RenderTarget renderTarget, TSceneResources resources, TScene scene, Rect? bounds) {
            using(var f = renderTarget.Factory) {
                using(var s = new DrawingStateBlock(f)) {
                    // The saved block holds the target transform, so the scene transform set below
                    // is undone in finally.
                    renderTarget.SaveDrawingState(s);
                    try {
                        if (bounds.HasValue) {
                            // The bounds clip is pushed before OnClearing, and Direct2D limits
                            // Clear to the clip, so only the bounds area is cleared.
                            renderTarget.PushAxisAlignedClip(Helpers.ToRectangleF(bounds.Value), AntialiasMode.Aliased);
                        }

                        var e = new RenderingEventArgs<TSceneResources, TScene>(renderTarget, resources, scene);
                        
                        OnClearing(e);
                        if (scene != null) {
                            var sceneMatrix = scene.Matrix;
                            if (bounds.HasValue) {
                                // The translation to the bounds holds for this render only: the
                                // scene's own matrix is put back once its layers are drawn, so
                                // rendering one scene again does not move it further.
                                var matrix = scene.Matrix;
                                // Translate applies the offset after the scene's own transform:
                                // with a scale of 2 and bounds at (100, 50), scene point (10, 10)
                                // lands at (120, 70).
                                matrix.Translate(bounds.Value.Location.X, bounds.Value.Location.Y);
                                scene.Matrix = matrix;
                                scene.ClientRect = bounds.Value;
                            }
                            else {
                                // Without bounds the client rect is the whole target, starting at
                                // the origin.
                                scene.ClientRect = new Rect(new Size(renderTarget.Size.Width, renderTarget.Size.Height));    
                            }
                            renderTarget.Transform = Helpers.ToMatrix3X2(scene.Matrix);
                            // The scene clip is requested after the transform is set, so it is
                            // read in scene coordinates.
                            var sceneClipRect = GetSceneClip(e);
                            if (sceneClipRect != null) {
                                renderTarget.PushAxisAlignedClip(sceneClipRect.Value, AntialiasMode.Aliased);
                            }
                            OnRendering(e);
                            // Clips are popped in the reverse order of their pushes, the scene
                            // clip first and the bounds clip after it, as Direct2D's clip stack
                            // requires.
                            if (sceneClipRect != null) {
                                renderTarget.PopAxisAlignedClip();
                            }
                            scene.Matrix = sceneMatrix;
                        }
                        if (bounds.HasValue) {
                            renderTarget.PopAxisAlignedClip();
                        }
                    }
                    finally {
                        renderTarget.RestoreDrawingState(s);
                    }
                }
            }
        }

        /// <summary>
        /// Returning null means no scene clip is pushed.
        /// </summary>
        protected virtual RectangleF? GetSceneClip(RenderingEventArgs<TSceneResources, TScene> e) {
            return null;
        }

        protected virtual void OnClearing(RenderingEventArgs<TSceneResources, TScene> e) {
            // With no colour given, Direct2D clears to transparent black.
            e.RenderTarget.Clear(null);
        }

        protected virtual void OnRendering(RenderingEventArgs<TSceneResources, TScene> e) {
            // Layers are drawn in list order and invisible ones are skipped entirely.
            foreach(var layer in _layers) {
                if(layer.IsVisible) {
                    var le = new LayerRenderingEventArgs<TSceneResources, TScene, TLayer>(e.RenderTarget, e.Resources,
                                                                                          e.Scene, layer);
                    OnLayerRendering(le);
                }
            }
        }

        protected abstract void OnLayerRendering(LayerRenderingEventArgs<TSceneResources, TScene, TLayer> e);

        protected void SafeRender(RenderTarget renderTarget, TScene scene, ISceneItem item, TSceneResources resources,
            TLayer layer) {
            // An item with no renderer is skipped silently.
            var r = GetRenderer(item);
            if(r == null) {
                return;
            }
            using(var f = renderTarget.Factory) {
                using(var s = new DrawingStateBlock(f)) {
                    // Saving and restoring around each item keeps a renderer's transform changes
                    // from carrying over to the next item.
                    renderTarget.SaveDrawingState(s);
                    try {
                        r.Render(renderTarget, resources, scene, item, layer);
                    }
                    finally {
                        renderTarget.RestoreDrawingState(s);
                    }
                }
            }
        }

        protected abstract ISceneItemRenderer GetRenderer(ISceneItem item);
    }

    public class RenderingEventArgs<TSceneResources, TScene> : EventArgs
        where TSceneResources : ISceneResources where TScene : IScene {
        public RenderingEventArgs(RenderTarget renderTarget, TSceneResources resources, TScene scene) {
            Scene = scene;
            RenderTarget = renderTarget;
            Resources = resources;
        }

        public RenderTarget RenderTarget { get; private set; }

        public TScene Scene { get; private set; }

        public TSceneResources Resources { get; private set; }

        public SharpDX.DirectWrite.Factory DirectWriteFactory { get; private set; }
    }

    public class LayerRenderingEventArgs<TSceneResources, TScene, TLayer> : RenderingEventArgs<TSceneResources, TScene>
        where TSceneResources : ISceneResources where TScene : IScene where TLayer : ILayer {
        public LayerRenderingEventArgs(RenderTarget renderTarget, TSceneResources resources, TScene data, TLayer layer)
            : base(renderTarget, resources, data) {
            Layer = layer;
        }

        public TLayer Layer { get; private set; }
    }
}
