/*
 * Base for renderers of exclusion-grid items, fixing their resource and layer types.
 */
namespace Garvanex.D2D.ExclusionGrid
{
  public abstract class ExclusionGridItemRenderer : SceneItemRender<ExclusionGridResources, ExclusionGridLayer>
  {
  }
}
