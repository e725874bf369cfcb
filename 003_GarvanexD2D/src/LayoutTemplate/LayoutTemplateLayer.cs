/*
 * Defines the three layout template layers, Grid, Items and Selection, through the generic enum
 * layer base.
 */
namespace Garvanex.D2D.LayoutTemplate
{
    public class LayoutTemplateLayer : EnumLayer<LayoutTemplateLayer.LayoutTemplateLayerType, LayoutTemplateLayer>
    {
        public enum LayoutTemplateLayerType
        {
            Grid,
            Items,
            Selection
        }
    }
}
