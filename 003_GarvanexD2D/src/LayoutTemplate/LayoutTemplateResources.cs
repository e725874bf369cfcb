/*
 * Holds the Direct2D brushes and the text format that the layout template and screen renderers
 * use. All of them are created in OnInitialize from a render target and a DirectWrite factory.
 * Each is passed to Add as it is made. The public fields stay null until OnInitialize has run, so
 * drawing needs initialized resources.
 */
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using FontStyle = SharpDX.DirectWrite.FontStyle;
using FontWeight = SharpDX.DirectWrite.FontWeight;
using TextAlignment = SharpDX.DirectWrite.TextAlignment;

namespace Garvanex.D2D.LayoutTemplate
{
    public class LayoutTemplateResources : Resources
    {
        /// <summary>
        /// The color is nullable and white by default. The renderer passes it straight to Clear
        /// before each frame.
        /// </summary>
        public Color4? BackColor = Color4.White;
        public Brush CellFrameBrush;
        public Brush DottedGridBrush;
        public Brush ItemTitleBrush;
        public TextFormat PlaceholderTitleTextFormat;
        public Brush SelectionFillBrush;
        public Brush SelectionFrameBrush;
        public Brush ViewportBrush;

        protected override void OnInitialize(RenderTarget renderTarget, SharpDX.DirectWrite.Factory directWriteFactory)
        {
            Add(DottedGridBrush = new SolidColorBrush(renderTarget, new Color4(0xFFCCCCCC)));
            Add(CellFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xFF808080)));
            // Opacity 1 leaves the viewport brush fully opaque.
            var brushProperties = new BrushProperties { Opacity = 1f };
            Add(ViewportBrush = new SolidColorBrush(renderTarget, new Color4(Color.White.ToRgba()), brushProperties));
            Add(SelectionFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xFF795D1C), new BrushProperties { Opacity = 1f }));
            // Half opacity lets the grid lines and items under a selected area show through its
            // fill.
            Add(SelectionFillBrush = new SolidColorBrush(renderTarget, new Color4(0xFFE1F1D9), new BrushProperties { Opacity = 0.5f }));
            Add(ItemTitleBrush = new SolidColorBrush(renderTarget, new Color4(0xFF808080)));
            // Centering the text both horizontally and vertically means that drawing a title into
            // an item's rectangle puts it in the middle of that rectangle.
            Add(PlaceholderTitleTextFormat = new TextFormat(directWriteFactory, "Segoe UI", FontWeight.Normal, FontStyle.Normal, 20f) { TextAlignment = TextAlignment.Center, ParagraphAlignment = ParagraphAlignment.Center });
        }
    }
}
