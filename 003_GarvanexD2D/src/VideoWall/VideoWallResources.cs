/*
 * Holds the Direct2D brushes and the DirectWrite text format for the video wall, created together
 * against a render target and each registered through Add.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

namespace Garvanex.D2D.VideoWall
{
	public class VideoWallResources : Resources
	{
		public Brush CellFrameBrush;
		/// <summary>
		/// Nullable so it can be passed straight to RenderTarget.Clear; it is white unless changed.
		/// </summary>
		public Color4? BackColor = Color4.White;
		public Brush DottedGridBrush;
		public Brush ItemTitleBrush;
		public TextFormat PlaceholderTitleTextFormat;
		public Brush ScreenBrush;
		public Brush SelectionFillBrush;
		public Brush SelectionFrameBrush;

		protected override void OnInitialize(RenderTarget renderTarget, SharpDX.DirectWrite.Factory directWriteFactory)
		{
			Add(DottedGridBrush = new SolidColorBrush(renderTarget, new Color4(0xffCCCCCC)));
			Add(CellFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xff808080)));
			Add(ScreenBrush = new SolidColorBrush(renderTarget, new Color4(Color.White.ToRgba()), new BrushProperties {Opacity = 1}));
			Add(SelectionFrameBrush = new SolidColorBrush(renderTarget, new Color4(0xff795D1C),
				new BrushProperties {Opacity = 1}));
			// Half opacity lets the screens under the selection show through its fill.
			Add(SelectionFillBrush = new SolidColorBrush(renderTarget, new Color4(0xffE1F1D9), new BrushProperties {Opacity = 0.5f}));
			Add(ItemTitleBrush = new SolidColorBrush(renderTarget, new Color4(0xff808080)));
			// Titles use 20-DIP Segoe UI, centered both horizontally and vertically in their
			// layout box.
			Add(PlaceholderTitleTextFormat = new TextFormat(directWriteFactory, "Segoe UI", FontWeight.Normal, FontStyle.Normal, 20)
			{
				TextAlignment = TextAlignment.Center,
				ParagraphAlignment = ParagraphAlignment.Center
			});
		}
	}
}
