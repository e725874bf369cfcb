/*
 * A video wall screen covering a block of grid cells, placed in wall pixels from its cell and
 * handed to rendering as a ScreenSceneItem.
 */
using System.Windows;
using System.Xml.Serialization;

namespace Garvanex.D2D.VideoWall
{
	public class Screen : SceneItem, IUiPropertiesProvider
	{
		public readonly SharpDX.Rectangle Cell;

		
		public Screen(SharpDX.Rectangle cell, VideoWallData sceneData)
		{
			Cell = cell;

			// Pixel size of one cell is the wall size over the grid size. An 800x600 wall on a 4x3
			// grid with Cell (1,2,2,1) gives Rect (200,400,400,200).
			var screenHeight = sceneData.Size.Height/sceneData.GridSize.Height;
			var screenWidth = sceneData.Size.Width/sceneData.GridSize.Width;
			var rectangle = new Rect(screenWidth*Cell.Left, screenHeight*Cell.Top,
				screenWidth*Cell.Width, screenHeight*Cell.Height);
			
			Location = rectangle.Location;
			Size = rectangle.Size;
		}

		public Screen(Screen other) : base(other)
		{
			Cell = other.Cell;
			Title = other.Title;
			Size = other.Size;
			IsUsed = other.IsUsed;
			Index = other.Index;

		}


		public string Title { get; set; }


		public int Index { get; set; }
		public bool IsUsed { get; set; }

		IUiProperties IUiPropertiesProvider.GetUiProperties(object context)
		{
			return new ScreenUiProperties(this);
		}

		/// <summary>
		/// Used screens show their index: Index 3 gives "3 - Lobby", or just "3" without a title.
		/// </summary>
		public string GetTitle()
		{
			if (!IsUsed)
				return Title;

			if (!string.IsNullOrEmpty(Title))
				return $"{Index} - {Title}";

			return $"{Index}";
		}

		public override object Clone()
		{
			return new Screen(this);
		}

		public override ISceneItem Compute(ISceneData sceneData, System.TimeSpan renderTime)
		{
			var item = new ScreenSceneItem(this);
			return item;
		}
	}
}
