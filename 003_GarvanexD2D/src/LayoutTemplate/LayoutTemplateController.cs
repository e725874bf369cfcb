/*
 * Keeps a grid-based layout template in step with a UI surface and lets the user select, merge and
 * split its viewport cells. Mouse handlers turn client points into scene points, hit-test
 * viewports and grow a rectangular selection. Merge, Unmerge, Normalize and SetGridSize then
 * rewrite the viewport list in the shared LayoutTemplateData. Every public entry point runs under
 * Lock, and structural edits set _updateData so that the next OnUpdated raises DataUpdated once.
 * Resizes flow through ClientSize and ClientRect into ApplyClientRect, which resizes and recenters
 * the data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using SharpDX;
using Point = System.Windows.Point;

namespace Garvanex.D2D.LayoutTemplate
{
	public class LayoutTemplateController : Controller<LayoutTemplateData>, IController
	{
		public LayoutTemplateController(IUiEventSource ui)
		{
			_ui = ui;

			_ui.MouseDown += _ui_MouseDown;
			_ui.MouseUp += _ui_MouseUp;
			_ui.MouseMove += _ui_MouseMove;
			_ui.MouseLeave += _ui_MouseLeave;
			_ui.Resize += _ui_Resize;

			// _data must exist before ClientSize is set, or the ClientRect setter would store the
			// rectangle without calling ApplyClientRect.
			_data = new LayoutTemplateData();

			ClientSize = _ui.ClientSize.ToSize();

			SelectedItems = new List<Viewport>();
		}

		public Size ClientSize
		{
			get
			{
				using (Lock())
				{
					return _clientRect.Size;
				}
			}
			set
			{
				using (Lock())
				{
					ClientRect = new Rect(_clientRect.X, _clientRect.Y, value.Width, value.Height);
					// An update is requested even when the rectangle was unchanged and
					// ApplyClientRect did not run.
					RequestUpdate();
				}
			}
		}

		public IList<Viewport> SelectedItems { get; private set; }

		public Rect ClientRect
		{
			get
			{
				using (Lock())
				{
					return _clientRect;
				}
			}
			set
			{
				using (Lock())
				{
					if (_clientRect != value)
					{
						_clientRect = value;
						// Without data only the rectangle is stored; SetData applies it later
						// through ApplyClientRect.
						if (_data == null)
							return;
						ApplyClientRect();
					}
				}
			}
		}

		public void ClearSelection()
		{
			using (Lock())
			{
				SelectedItems.Clear();
				_data.SelectionSceneItem = null;
				RequestUpdate();
			}
		}

		public event EventHandler DataUpdated;

		/// <summary>
		/// Replaces all selected viewports with one viewport spanning the union of their cells,
		/// makes it the only selection and renumbers. Expects at least one selected item. Example:
		/// cells (0,0,1,1) and (1,0,1,1) become one viewport (0,0,2,1).
		/// </summary>
		public void Merge()
		{
			using (Lock())
			{
				foreach (var item in SelectedItems)
					_data.Items.Remove(item);

				var cell = SelectedItems.First().Cell;
				SelectedItems.ToList().ForEach(x => cell = Rectangle.Union(cell, x.Cell));

				var viewport = new Viewport(cell, _data);

				_data.Items.Add(viewport);

				SelectedItems.Clear();
				SelectedItems.Add(viewport);

				Rename();

				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Clips every viewport to the current grid and drops any left empty. It then adds a
		/// viewport for each piece of the grid's Split that no clipped viewport intersects, so a
		/// larger grid gains new cells and a smaller one loses the parts cut off.
		/// </summary>
		public void Normalize()
		{
			using (Lock())
			{
				var old = _data.Items.OfType<Viewport>().ToList();
				foreach (var item in old)
					_data.Items.Remove(item);

				var gridBounds = _data.GridSize.ToRectangle();

				var result = new List<Viewport>();
				foreach (var viewport in old)
				{
					var cell = Rectangle.Intersect(gridBounds, viewport.Cell);
					if (!cell.IsEmpty)
					{
						var newViewport = new Viewport(cell, _data);
						result.Add(newViewport);
						_data.Items.Add(newViewport);
					}
				}

				foreach (var cell in gridBounds.Split())
				{
					if (!result.Any(x => cell.Intersects(x.Cell)))
					{
						var newViewport = new Viewport(cell, _data);
						_data.Items.Add(newViewport);
					}
				}

				Rename();

				// The selection is rebuilt from its clipped cell; Select clears the old selection
				// first.
				if (_data.SelectionSceneItem != null)
				{
					var rectangle = Rectangle.Intersect(gridBounds, _data.SelectionSceneItem.Cell);
					Select(rectangle);
				}

				_updateData = true;
				RequestUpdate();
			}
		}

		public void SetData(LayoutTemplateData data)
		{
			using (Lock())
			{
				_data = data;
				ApplyClientRect();

				SelectedItems.Clear();

				_updateData = true;
				RequestUpdate();
			}
		}

		public void SetGridSize(int width, int height)
		{
			using (Lock())
			{
				_data.GridSize = new Size2(width, height);
				// Normalize adapts the existing viewports to the new grid size.
				Normalize();
				RequestUpdate();
			}
		}

		/// <summary>
		/// Removes the selected viewports and refills the union of their cells with one viewport
		/// per piece from Split. It then selects that whole area so it can be merged again.
		/// </summary>
		public void Unmerge()
		{
			using (Lock())
			{
				foreach (var item in SelectedItems)
					_data.Items.Remove(item);

				var cell = SelectedItems.First().Cell;
				SelectedItems.ToList().ForEach(x => cell = Rectangle.Union(cell, x.Cell));

				foreach (var rectangle in cell.Split())
					_data.Items.Add(new Viewport(rectangle, _data));

				Select(cell);
				Rename();

				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Items are checked from the end of GetAllItems backwards, so later items are found first.
		/// </summary>
		protected virtual IEnumerable<ISceneDataItem> GetItemsByHitPoint(Point point)
		{
			return _data.GetAllItems()
				.Reverse()
				.Where(item => item.HitTest(_data, point));
		}

		protected virtual void OnDataUpdated()
		{
			var handler = DataUpdated;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		protected override void OnDispose()
		{
			_ui.MouseDown -= _ui_MouseDown;
			_ui.MouseUp -= _ui_MouseUp;
			_ui.MouseMove -= _ui_MouseMove;
			_ui.MouseLeave -= _ui_MouseLeave;
			_ui.Resize -= _ui_Resize;

			base.OnDispose();
		}

		/// <summary>
		/// Raises DataUpdated at most once per update pass, and only after an edit that set
		/// _updateData; resizing alone never sets it.
		/// </summary>
		protected override void OnUpdated()
		{
			if (_updateData)
			{
				_updateData = false;
				OnDataUpdated();
			}

			base.OnUpdated();
		}

		private readonly IUiEventSource _ui;
		private Rect _clientRect = new Rect(0, 0, 10, 10);
		private Mode _mode;
		private Point _startVector;
		private bool _updateData;

		/// <summary>
		/// A left press enters selection mode only when it lands on a viewport. _startVector keeps
		/// that scene point as the anchor for the drag.
		/// </summary>
		private void _ui_MouseDown(object sender, MouseEventArgs e)
		{
			using (Lock())
			{
				if (e.Button != MouseButtons.Left)
					return;

				_mode = Mode.None;

				var point = e.Location.ToPoint();
				var vector = Helpers.TransformClientPoint(_data, point);

				_startVector = vector;

				if (Select(_startVector, _startVector))
					_mode = Mode.Select;
			}
		}

		private void _ui_MouseLeave(object sender, EventArgs e)
		{
			using (Lock())
			{
				RequestUpdate();
			}
		}

		private void _ui_MouseMove(object sender, MouseEventArgs e)
		{
			using (Lock())
			{
				switch (_mode)
				{
					case Mode.Select:
						{
							var point = e.Location.ToPoint();
							var vector = Helpers.TransformClientPoint(_data, point);
							Select(_startVector, vector);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Finishes the drag at the release point and leaves selection mode. A release outside
		/// every viewport keeps the last selection.
		/// </summary>
		private void _ui_MouseUp(object sender, MouseEventArgs e)
		{
			using (Lock())
			{
				if (e.Button != MouseButtons.Left)
					return;

				switch (_mode)
				{
					case Mode.Select:
						{
							var point = e.Location.ToPoint();
							var vector = Helpers.TransformClientPoint(_data, point);
							Select(_startVector, vector);
							break;
						}
				}

				_mode = Mode.None;
			}
		}

		private void _ui_Resize(object sender, EventArgs e)
		{
			ClientSize = _ui.ClientSize.ToSize();
		}

		/// <summary>
		/// Example: a 204×104 client gives a 200×100 data size. A side of 5 or less is clamped to
		/// 1, so the grid never gets zero or negative size.
		/// </summary>
		private void ApplyClientRect()
		{
			_data.ClientSize = _clientRect.Size;

			double width, height;
			width = ClientSize.Width - 4;
			height = ClientSize.Height - 4;

			Helpers.CheckBounds(ref width, 1, double.MaxValue);
			Helpers.CheckBounds(ref height, 1, double.MaxValue);

			_data.Size = new Size(width, height);

			Center();
		}

		/// <summary>
		/// Keeps the current view size and moves the view so its center matches the center of the
		/// data bounds.
		/// </summary>
		private void Center()
		{
			using (Lock())
			{
				var center = _data.Bounds.Center();

				_data.ViewPort = new Rect(
					center.X - _data.ViewPort.Width / 2,
					center.Y - _data.ViewPort.Height / 2,
					_data.ViewPort.Width,
					_data.ViewPort.Height);

				RequestUpdate();
			}
		}

		/// <summary>
		/// Numbers viewports from 1, ordered by top edge and then by right edge. In a 2×2 grid of
		/// single cells the top-left is 1, top-right 2, bottom-left 3 and bottom-right 4.
		/// </summary>
		private void Rename()
		{
			var index = 0;
			foreach (var sceneDataItem in _data.Items
				.OfType<Viewport>()
				.OrderBy(x => x.Cell.Top)
				.ThenBy(x => x.Cell.Right))
			{
				var i = ++index;
				sceneDataItem.Title = i.ToString(CultureInfo.InvariantCulture);
			}
		}

		private void Reset()
		{
			using (Lock())
			{
				var olds = _data.Items.OfType<Viewport>().ToArray();
				foreach (var item in olds)
					_data.Items.Remove(item);

				var gridBounds = _data.GridSize.ToRectangle();
				var index = 0;
				foreach (var cell in gridBounds.Split())
					_data.Items.Add(new Viewport(cell, _data) { Title = (++index).ToString(CultureInfo.InvariantCulture) });

				if (_data.SelectionSceneItem != null)
				{
					Select(_data.SelectionSceneItem.Cell);
				}

				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Replaces the selection with every viewport reachable from the rectangle once it is
		/// clipped to the grid. SelectViewports repeats until a pass adds nothing, because each
		/// viewport it joins widens the rectangle and may reach more. Example: a drag over
		/// (0,0,2,1) with a merged viewport at (1,0,1,2) grows to (0,0,2,2), which then takes in
		/// (0,1,1,1) too.
		/// </summary>
		private void Select(Rectangle rectangle)
		{
			using (Lock())
			{
				ClearSelection();

				if (rectangle.IsEmpty)
					return;

				rectangle = Rectangle.Intersect(_data.GridSize.ToRectangle(), rectangle);

				IList<Viewport> viewports = new List<Viewport>();
				while (SelectViewports(ref viewports, ref rectangle))
				{
				}

				if (viewports.Count > 0)
				{
					SelectedItems.Clear();
					foreach (var viewport in viewports)
						SelectedItems.Add(viewport);
					// The overlay uses the grown rectangle, not the one passed in.
					_data.SelectionSceneItem = new SelectionScene(rectangle, _data);
				}

				RequestUpdate();
			}
		}

		/// <summary>
		/// Returns false and leaves the selection unchanged when either point misses every
		/// viewport. Otherwise it selects the union of the two cells that were hit.
		/// </summary>
		private bool Select(Point p1, Point p2)
		{
			var start = GetItemsByHitPoint(p1).OfType<Viewport>().FirstOrDefault();
			if (start == null)
				return false;

			var end = GetItemsByHitPoint(p2).OfType<Viewport>().FirstOrDefault();
			if (end == null)
				return false;

			var rectangle = Rectangle.Union(start.Cell, end.Cell);
			Select(rectangle);
			return true;
		}

		/// <summary>
		/// Adds each viewport that is not yet listed and overlaps the rectangle, and unions its
		/// cell into the rectangle. Returns whether anything was added.
		/// </summary>
		private bool SelectViewports(ref IList<Viewport> viewports, ref Rectangle rectangle)
		{
			var selected = false;

			foreach (var item in _data.GetAllItems().OfType<Viewport>())
			{
				if (!viewports.Contains(item) && rectangle.Intersects(item.Cell))
				{
					viewports.Add(item);
					rectangle = Rectangle.Union(item.Cell, rectangle);
					selected = true;
				}
			}

			return selected;
		}

		private enum Mode
		{
			None,
			Select
		}
	}
}
