/*
 * Creates the Direct2D brushes used to draw the video overlay and registers each one with the base
 * Resources through Add. Brush creation needs a render target, so the public brush fields stay
 * null until OnInitialize has run.
 */
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayResources : Resources
    {
        public SharpDX.Direct2D1.Brush ControlBrush;

        public SharpDX.Direct2D1.Brush FillBrush;
        public SharpDX.Direct2D1.Brush HandleActiveBrush;
        public SharpDX.Direct2D1.Brush HandleInactiveBrush;

        protected override void OnInitialize(RenderTarget renderTarget, SharpDX.DirectWrite.Factory directWriteFactory)
        {
            SharpDX.Direct2D1.Brush brush = ControlBrush = new SolidColorBrush(renderTarget,
                 new SharpDX.Color4(SharpDX.ColorBGRA.FromRgba(0xFFC4CBDB).ToVector4()));
            // Each brush goes to Add right after it is created; the chained assignment through
            // brush only serves that call.
            Add(brush);

            //Area fill
            brush = FillBrush = new SolidColorBrush(renderTarget, new SharpDX.Color4(0f, 0.6784314f, 1f, 0.15f));
            Add(brush);

            //Handle
            brush = HandleActiveBrush = new SolidColorBrush(renderTarget, new SharpDX.Color4(1f, 0f, 0.5f, 0.8f));
            Add(brush);

            // Uses the same packed colour as ControlBrush, with alpha set to 0.8 to match the
            // active handle's opacity.
            brush = HandleInactiveBrush = new SolidColorBrush(renderTarget,
                new SharpDX.Color4(SharpDX.ColorBGRA.FromRgba(0xFFC4CBDB).ToColor3(), 0.8f));
            Add(brush);
        }
    }
}
