/*
 * Scene item that covers the whole video wall: it sits at the origin with the scene's size and
 * reports the scene bounds as visible. Compute turns it into a GridSceneItem holding line
 * geometry; Clone goes through the copy constructor.
 */
using System;
using System.Windows;
using Garvanex.Data;
using Garvanex.Infrastructure;

namespace Garvanex.D2D.VideoWall
{
    public class Grid : SceneItem
    {        
        public Grid(VideoWallData sceneData)
        {
            this.Location = new Point(0, 0);
            this.Size = sceneData.Size;
        }

        protected Grid(Grid other)
            : base(other)
        {
          
        }

        protected override System.Windows.Rect GetVisibleBounds(ISceneData sceneData)
        {            
            return sceneData.Bounds;
        }

        public override object Clone()
        {
            return new Grid(this);
        }

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // Casts to VideoWallData, so scene data of any other type throws InvalidCastException.
            GridSceneItem item = new GridSceneItem(this, (VideoWallData)sceneData);      
            
            return item;
        }
    }
}
