using Garvanex.D2D;

namespace Garvanex.D2D.ExclusionGrid
{
    /// <summary>
    /// Describes layer for the grid renderer.
    /// </summary>
    /// <seealso cref="Garvanex.D2D.EnumLayer{Garvanex.D2D.ExclusionGrid.ExclusionGridLayer.ExclusionGridLayerType, Garvanex.D2D.ExclusionGrid.ExclusionGridLayer}" />
    public class ExclusionGridLayer : EnumLayer<ExclusionGridLayer.ExclusionGridLayerType, ExclusionGridLayer>
    {
        /// <summary>
        /// Describes the scope of exclusion grid renderer.
        /// </summary>
        public enum ExclusionGridLayerType
        {
            /// <summary>
            /// The values set the order in which layers are created: grid, then items, then the
            /// selection frame on top.
            /// </summary>
            Grid = 0,
            Items = 1,
            Selection = 2,
        } // ExclusionGridLayerType
    } // ExclusionGridLayer
} // Garvanex.D2D.ExclusionGrid
