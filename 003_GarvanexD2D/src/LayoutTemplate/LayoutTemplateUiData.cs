using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SharpDX;

namespace Garvanex.D2D.LayoutTemplate
{
	/// <summary>
	/// A layout template as it is stored (XML text in the template's UIData, as the map items keep
	/// theirs): the grid size and the cell of each viewport.
	/// </summary>
	[Serializable]
	[XmlRoot("CsLayoutTemplateUiData")]
	public class LayoutTemplateUiData
	{
		public Size2 GridSize = new Size2(1, 1);

		[XmlArrayItem("Cell")]
		public List<Rectangle> Cells = new List<Rectangle>();

		public static LayoutTemplateUiData FromData(LayoutTemplateData data)
		{
			return new LayoutTemplateUiData
			{
				GridSize = data.GridSize,
				Cells = data.Viewports.Select(x => x.Cell).OrderBy(x => x.Y).ThenBy(x => x.X).ToList()
			};
		}

		/// <summary>
		/// The scene of these cells; the controller lays the viewports out for its client size when
		/// it is given the scene and normalizes it.
		/// </summary>
		public LayoutTemplateData ToData()
		{
			var data = new LayoutTemplateData { GridSize = GridSize };
			foreach (var cell in Cells)
				data.Items.Add(new Viewport(cell, data));
			return data;
		}
	}
}
