namespace Garvanex.D2D.Maps.GeoMap
{
    using System;

    using SharpDX;

    /// <summary>
    ///     The attribution.
    /// </summary>
    public class Attribution : MapItem, ISceneItem
    {
        /// <summary>The text.</summary>
        public static readonly string Text = "© OpenStreetMap contributors";

        /// <summary>The link.</summary>
        public readonly string Link = "http://www.openstreetmap.org/copyright/en";

        /// <summary>Gets or sets the real size.</summary>
        public Size2F RealSize { get; set; }

        /// <summary>Clone.</summary>
        /// <returns>The <see cref="object"/>.</returns>
        public override object Clone()
        {
            // Shallow copy; both copies share the RealSize value and link string.
            return MemberwiseClone();
        }

        /// <summary>Compute.</summary>
        /// <param name="sceneData">The scene data.</param>
        /// <param name="renderTime">The render time.</param>
        /// <returns>The <see cref="ISceneItem"/>.</returns>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // The attribution has no per-frame state, so the same instance is reused for every
            // render.
            return this;
        }

        /// <summary>Is drawable.</summary>
        /// <param name="layer">Layer</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((MapLayer)layer).LayerType == MapLayer.MapLayerType.Attribution;
        }

        /// <summary>The hit test client.</summary>
        /// <param name="sceneData">The scene data.</param>
        /// <param name="point">The point.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool HitTestClient(ISceneData sceneData, System.Windows.Point point)
        {
            // The hit area is the bottom-right corner of the client area, RealSize wide and high,
            // matching where the renderer draws the notice.
            var size = sceneData.ClientSize;
            var rect = new RectangleF(
                (float)(size.Width - this.RealSize.Width),
                (float)(sceneData.ClientSize.Height - this.RealSize.Height),
                this.RealSize.Width,
                this.RealSize.Height);

            return rect.Contains(Helpers.ToVector2(point));
        }
    }
}
