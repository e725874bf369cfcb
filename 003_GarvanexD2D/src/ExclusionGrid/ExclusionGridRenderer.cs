/*
 * Draws exclusion-grid scenes through the generic scene renderer. For each visible layer, every
 * scene item whose IsDrawableOnLayer accepts that layer is passed to SafeRender, which uses the
 * renderer that the static table maps to the item's runtime type. The target is cleared only when
 * AutoClear is set, and drawing is clipped to the target area grown by two units.
 * ExclusionGridResources builds the brushes and the centred title format against one render target
 * and registers each with Add.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Regin = System.Drawing.RectangleF;
using Vector = System.Drawing.PointF;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Garvanex.D2D.ExclusionGrid {
    public class ExclusionGridRenderer : SceneRenderer<ExclusionGridResources, Scene, ExclusionGridLayer> {
        /// <summary>
        /// Lookup uses the exact GetType result, so a subclass of a listed item type finds no
        /// renderer and SafeRender skips it; the table is static, so every grid renderer shares
        /// these renderer instances.
        /// </summary>
        public static readonly IDictionary<Type, ISceneItemRenderer> Renderers = new Dictionary<Type, ISceneItemRenderer> {
            {typeof (GridSceneItem), new GridRenderer()},
            {typeof (GridCellSceneItem), new GridCellRenderer()},
            {typeof(SelectionSceneSceneItem), new SelectionRectangleRenderer()}
        };

        /// <summary>
        /// The layer list built here is walked in order by the base OnRendering, so its order is
        /// the drawing order.
        /// </summary>
        public ExclusionGridRenderer()
            : base(EnumLayer<ExclusionGridLayer.ExclusionGridLayerType, ExclusionGridLayer>.CreateLayers()) {
        }

        public bool AutoClear { get; set; }

        protected override void OnClearing(RenderingEventArgs<ExclusionGridResources, Scene> e) {
            // With AutoClear false, which is the default, the target keeps its previous pixels and
            // the scene is drawn over them.
            if (AutoClear) {
                base.OnClearing(e);
            }
        }

        protected override void OnLayerRendering(
            LayerRenderingEventArgs<ExclusionGridResources, Scene, ExclusionGridLayer> e) {
            foreach (var item in e.Scene.Items) {
                if (item.IsDrawableOnLayer(e.Layer)) {
                    SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
                }
            }
        }

        protected override RectangleF? GetSceneClip(RenderingEventArgs<ExclusionGridResources, Scene> e) {
            // The base sets the scene transform before asking for this clip, so the rectangle is
            // taken in scene coordinates.
            var a = HelpersD2D.ToRectangleF(e.RenderTarget.Size);
            // Inflate grows each side by 2, e.g. an 800 x 600 target gives a clip 804 x 604 wide
            // reaching 2 units past every edge.
            a.Inflate(2, 2);
            return a;
        }

        protected override ISceneItemRenderer GetRenderer(ISceneItem item) {
            return Renderers.GetValueOrDefault(item.GetType());
        }
    }

    public class ExclusionGridResources : Resources {
        public Color4? BackColor = Color4.White;
        public Brush CellFrameBrush;
        public Brush DottedGridBrush;
        public Brush ExculdedGridCellBrush;
        public Brush ItemTitleBrush;
        public TextFormat PlaceholderTitleTextFormat;
        public Brush SelectedExcludedGridCellBrush;
        public Brush SelectedIncludedGridCellBrush;
        public Brush SelectionFrameBrush;

        protected override void OnInitialize(RenderTarget renderTarget, SharpDX.DirectWrite.Factory directWriteFactory) {
            Add(DottedGridBrush = new SolidColorBrush(renderTarget, new Color4(0xFFCCCCCC)));
            Add(CellFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xFF808080)));
            // The three cell fills share one colour and differ only in opacity: 0.75 for excluded
            // cells, 0.5 for selected excluded and 0.25 for selected included.
            Add(ExculdedGridCellBrush = new SolidColorBrush(renderTarget, new Color4(0xFFE1F1D9),
                new BrushProperties {Opacity = 0.75f}));
            Add(SelectedIncludedGridCellBrush = new SolidColorBrush(renderTarget, new Color4(0xFFE1F1D9),
                new BrushProperties {Opacity = 0.25f}));
            Add(SelectedExcludedGridCellBrush = new SolidColorBrush(renderTarget, new Color4(0xFFE1F1D9),
                new BrushProperties {Opacity = 0.5f}));
            Add(SelectionFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xFF795D1C),
                new BrushProperties {Opacity = 1}));
            Add(ItemTitleBrush = new SolidColorBrush(renderTarget, new Color4(0xFF808080)));
            // Title text is centred both across and down its layout box, at a DirectWrite size of
            // 20 device-independent pixels.
            Add(
                PlaceholderTitleTextFormat = new TextFormat(directWriteFactory, "Segoe UI",
                    FontWeight.Normal, FontStyle.Normal, 20) {
                        TextAlignment = TextAlignment.Center, ParagraphAlignment = ParagraphAlignment.Center
                    });
        }
    }
}
