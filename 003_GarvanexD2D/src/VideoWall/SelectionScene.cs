/*
 * The highlighted block of grid cells, sized in wall pixels exactly like Screen and computed into
 * a SelectionSceneSceneItem for drawing.
 */
using System.Windows;
using System.Xml.Serialization;

namespace Garvanex.D2D.VideoWall
{
	public  class SelectionScene : SceneItem
	{
		public readonly SharpDX.Rectangle Cell;

		public SelectionScene(SharpDX.Rectangle cell, VideoWallData sceneData)
		{
			Cell = cell;

			// Uses the same cell-to-pixel math as Screen, so the highlight lines up with the
			// screens it covers.
			var screenHeight = sceneData.Size.Height/sceneData.GridSize.Height;
			var screenWidth = sceneData.Size.Width/sceneData.GridSize.Width;
			var rectangle = new Rect(screenWidth*Cell.Left, screenHeight*Cell.Top,
				screenWidth*Cell.Width, screenHeight*Cell.Height);

			
			Location = rectangle.Location;
			Size = rectangle.Size;
		}

		public SelectionScene(SelectionScene other) : base(other)
		{
			Cell = other.Cell;
		}
		

		public override object Clone()
		{
			return new SelectionScene(this);
		}

		public override ISceneItem Compute(ISceneData sceneData, System.TimeSpan renderTime)
		{
			var item = new SelectionSceneSceneItem(this);
			return item;
		}
	}
}
