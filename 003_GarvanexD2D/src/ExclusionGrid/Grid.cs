/*
 * Represents the whole grid as one scene item spanning the scene's size from the origin; Compute
 * turns it into a GridSceneItem carrying the line geometry.
 */
using System;

namespace Garvanex.D2D.ExclusionGrid
{
  public class Grid : SceneItem
  {
    public Grid(ExclusionGridData sceneData)
    {
      Location = new System.Windows.Point(0, 0);
      Size = sceneData.Size;
    }

    public Grid(Grid other)
      : base(other)
    {
      Size = other.Size;
      Location = other.Location;
    }

    protected override System.Windows.Rect GetVisibleBounds(ISceneData sceneData)
    {
      // Hit tests against the full scene bounds rather than the item rectangle.
      return sceneData.Bounds;
    }

    public override object Clone()
    {
      return new Grid(this);
    }

    public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
    {
      var item = new GridSceneItem(this, (ExclusionGridData)sceneData);

      return item;
    }
  }
}
