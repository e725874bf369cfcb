/*
 * Models one grid viewport: its cell in grid units, its bounds in scene units and a title. Compute
 * hands out a ViewportSceneItem snapshot for rendering.
 */
using System;
using System.Windows;

namespace Garvanex.D2D.LayoutTemplate
{
	public class Viewport : SceneItem
	{
		public readonly SharpDX.Rectangle Cell;

		public Viewport(SharpDX.Rectangle cell, LayoutTemplateData sceneData)
		{
			Cell = cell;

			// Example: a 400×300 size on a 4×3 grid gives 100 per column and row, so cell
			// (1,2,2,1) starts at (100,200) with size 200×100.
			double rowHeight = sceneData.Size.Height / sceneData.GridSize.Height;
			double widthHeight = sceneData.Size.Width / sceneData.GridSize.Width;

			var bounds = new Rect(
				widthHeight * Cell.Left,
				rowHeight * Cell.Top,
				widthHeight * Cell.Width,
				rowHeight * Cell.Height);

			Location = bounds.Location;
			Size = bounds.Size;
		}

		/// <summary>
		///   Копирующий конструктор
		/// </summary>
		public Viewport(Viewport other) : base(other)
		{
			Cell = other.Cell;
			Title = other.Title;
			Size = other.Size;
		}

		public string Title { get; set; }

		public override object Clone()
		{
			return new Viewport(this);
		}

		public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
		{
			var itemSceneItem = new ViewportSceneItem(this);
			return itemSceneItem;
		}
	}
}
