/*
 * Holds the wall's grid dimensions, its screens in Items, and optional grid and selection items,
 * and enumerates them in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using SharpDX;

namespace Garvanex.D2D.VideoWall
{
	public class VideoWallData : SceneData<ISceneDataItem>
	{
		public VideoWallData()
		{
		    // A new wall starts as a single 1x1 grid cell.
		    GridSize = new Size2(1,1);
			GridItem = new Grid(this);
		}

		public VideoWallData(VideoWallData other) : base(other)
		{
			GridSize = other.GridSize;
			if (other.SelectionSceneItem != null)
			{
				SelectionSceneItem = (SelectionScene) other.SelectionSceneItem.Clone();
			}


			if (other.GridItem != null)
			{
				GridItem = (Grid) other.GridItem.Clone();
			}
		}

		public Size2 GridSize { get; set; }
		public SelectionScene SelectionSceneItem { get; set; }
		public Grid GridItem { get; set; }
		public IEnumerable<Screen> Screens => Items.OfType<Screen>();

		/// <summary>
		/// The grid comes first and the selection last; the controller's hit test walks this order
		/// in reverse.
		/// </summary>
		public override IEnumerable<ISceneDataItem> GetAllItems()
		{
			if (GridItem != null)
				yield return GridItem;

			foreach (var item in Items)
				yield return item;

			if (SelectionSceneItem != null)
				yield return SelectionSceneItem;
		}

		public override object Clone()
		{
			return new VideoWallData(this);
		}
	}
}
