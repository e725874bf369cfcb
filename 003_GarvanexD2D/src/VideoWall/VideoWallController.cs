/*
 * Applies mouse drags and editing commands to VideoWallData. A left-button drag selects every
 * screen touched by the rectangle between the press and the current point. Add, Remove, Merge,
 * Normalize and Resize act on that selection and renumber the screens. Public entry points take
 * Lock(), and OnUpdated raises DataUpdated once after a data change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace Garvanex.D2D.VideoWall
{
	public class VideoWallController : Controller<VideoWallData>, IController
	{
		private readonly IUiEventSource _ui;
		private Rect _clientRect = new Rect(0, 0, 10, 10);
		private Mode _mode;

		private Point _startVector;
		/// <summary>
		/// Set by operations that change screens or the selection; OnUpdated consumes it so
		/// DataUpdated is raised once.
		/// </summary>
		private bool _updateData;

		public VideoWallController(IUiEventSource ui)
		{
			_ui = ui;
			_ui.MouseDown += _ui_MouseDown;
			_ui.MouseUp += _ui_MouseUp;
			_ui.MouseMove += _ui_MouseMove;

			_ui.MouseLeave += _ui_MouseLeave;
			_ui.Resize += _ui_Resize;
			SelectedItems = new List<Screen>();
			// SetData runs while _clientRect still holds its 10x10 start value; the assignment
			// below then lays the wall out for the real client size.
			SetData(new VideoWallData());

			ClientRect = new Rect(0, 0, _ui.ClientSize.Width, _ui.ClientSize.Height);
		}

		public IList<Screen> SelectedItems { get; private set; }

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
					// An equal rectangle skips the relayout, and no layout happens while no data
					// is set.
					if (_clientRect == value)
						return;
					_clientRect = value;

					if (_data == null)
						return;

					ApplyClientRect();

					RequestUpdate();
				}
			}
		}


		/// <summary>
		/// Marks every selected screen used and renumbers, so these screens get indices from 1
		/// upward.
		/// </summary>
		public void Add()
		{
			using (Lock())
			{
				foreach (var item in SelectedItems)
					item.IsUsed = true;

				Rename();
				_updateData = true;
				RequestUpdate();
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
		/// Needs a non-empty selection, as First throws otherwise. The selected screens become one
		/// screen over the union of their cells, used if any of them was, with the first non-empty
		/// title, and that screen becomes the selection.
		/// </summary>
		public void Merge()
		{
			using (Lock())
			{
				var use = SelectedItems.Any(x => x.IsUsed);
				foreach (var item in SelectedItems)
					_data.Items.Remove(item);

				var rectangle = SelectedItems.First().Cell;
				SelectedItems.ToList().ForEach(x => { rectangle = SharpDX.Rectangle.Union(rectangle, x.Cell); });
				var screen = new Screen(rectangle, _data)
				{
					IsUsed = use,
					Title = SelectedItems.Select(x => x.Title).FirstOrDefault(x => !string.IsNullOrEmpty(x))
				};
				_data.Items.Add(screen);
				SelectedItems.Clear();
				SelectedItems.Add(screen);
				Rename();
				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Clips each screen to the grid and drops any left empty, then fills every Split cell that
		/// no kept screen touches with a new screen marked use. Shrinking a 4x4 grid to 3x3 turns a
		/// screen on cells (2,2,2,2) into (2,2,1,1).
		/// </summary>
		public void Normalize(bool use)
		{
			using (Lock())
			{
				var allScreenItems = _data.Items.OfType<Screen>().ToList();
				foreach (var item in allScreenItems)
					_data.Items.Remove(item);

			
				var gridSize = _data.GridSize.ToRectangle();
				var screens = new List<Screen>();
				foreach (var item in allScreenItems)
				{
					var intersect = SharpDX.Rectangle.Intersect(gridSize, item.Cell);
					if (intersect.IsEmpty)
						continue;
					var screen = new Screen(intersect, _data)
					{
						IsUsed = item.IsUsed,
						Title = item.Title
					};
					screens.Add(screen);
					_data.Items.Add(screen);
				}


				foreach (var cell in gridSize.Split())
				{
					if (screens.Any(x => cell.Intersects(x.Cell)))
						continue;
					var screen = new Screen(cell, _data) { IsUsed = use };
					_data.Items.Add(screen);
				}

				Rename();

				// The selection is clipped to the new grid too and reselected, which also regrows
				// it to cover whole screens.
				if (_data.SelectionSceneItem != null)
				{
					var rectangle = SharpDX.Rectangle.Intersect(gridSize, _data.SelectionSceneItem.Cell);
					Select(rectangle);
				}


				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Needs a non-empty selection. The union of the selected cells is refilled with single
		/// unused screens from Split and then reselected.
		/// </summary>
		public void Remove()
		{
			using (Lock())
			{
				foreach (var item in SelectedItems)
					_data.Items.Remove(item);

				var rectangle = SelectedItems.First().Cell;
				SelectedItems.ToList().ForEach(x => { rectangle = SharpDX.Rectangle.Union(rectangle, x.Cell); });
				foreach (var cell in rectangle.Split())
				{
					_data.Items.Add(new Screen(cell, _data) { IsUsed = false });
				}
				Select(rectangle);
				Rename();
				_updateData = true;
				RequestUpdate();
			}
		}

		/// <summary>
		/// Setting GridSize first lets Normalize clip against the new grid and size the new screens
		/// with it.
		/// </summary>
		public void Resize(int width, int height, bool include)
		{
			using (Lock())
			{
				_data.GridSize = new SharpDX.Size2(width, height);
				Normalize(include);
				RequestUpdate();
			}
		}

		public void SetData(VideoWallData data)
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

		protected virtual IEnumerable<ISceneDataItem> GetItemsByHitPoint(Point point)
		{
			return _data.GetAllItems().Reverse().Where(item => item.HitTest(_data, point));
		}

		protected virtual void OnDataUpdated()
		{
			var handler = DataUpdated;
			handler?.Invoke(this, EventArgs.Empty);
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

		protected override void OnUpdated()
		{
			if (_updateData)
			{
				_updateData = false;
				OnDataUpdated();
			}

			base.OnUpdated();
		}

		/// <summary>
		/// Only the left button starts a drag, and only when the press lands on a screen; otherwise
		/// the mode stays None and moves are ignored.
		/// </summary>
		private void _ui_MouseDown(object sender, MouseEventArgs e)
		{
			using (Lock())
			{
				if (e.Button != MouseButtons.Left)
					return;

				RequestUpdate();
				_mode = Mode.None;
				var point = e.Location.ToPoint();
				var result = Helpers.TransformClientPoint(_data, point);

				_startVector = result;
				if (Select(_startVector, _startVector))
				{
					_mode = Mode.Select;
				}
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
				if (_mode == Mode.Select)
				{
					var point = e.Location.ToPoint();
					var result = Helpers.TransformClientPoint(_data, point);
					Select(_startVector, result);
					RequestUpdate();
				}
			}
		}

		private void _ui_MouseUp(object sender, MouseEventArgs e)
		{
			using (Lock())
			{
				if (e.Button != MouseButtons.Left)
					return;

				if (_mode == Mode.Select)
				{
					var point = e.Location.ToPoint();
					var result = Helpers.TransformClientPoint(_data, point);
					Select(_startVector, result);
				}
				_mode = Mode.None;
				RequestUpdate();
			}
		}

		private void _ui_Resize(object sender, EventArgs e)
		{
			using (Lock())
			{
				ClientRect = new Rect(0, 0, _ui.ClientSize.Width, _ui.ClientSize.Height);
			}
		}

		private void ApplyClientRect()
		{
			_data.ClientSize = _clientRect.Size;

			// Leaves a 4-pixel margin, with a lower limit of 1 passed to CheckBounds, so an
			// 804x604 client gives an 800x600 wall.
			var width = _clientRect.Width - 4;
			var height = _clientRect.Height - 4;

			Helpers.CheckBounds(ref width, 1, double.MaxValue);
			Helpers.CheckBounds(ref height, 1, double.MaxValue);
			_data.Size = new Size(width, height);

			Center();
		}

		private void Center()
		{
			using (Lock())
			{
				var center = _data.Bounds.Center();
				_data.ViewPort = new Rect(center.X - _data.ViewPort.Width / 2,
					center.Y - _data.ViewPort.Height / 2,
					_data.ViewPort.Width, _data.ViewPort.Height);
				RequestUpdate();
			}
		}

		private void Rename()
		{
			var index = 0;
			// Used screens are numbered 1, 2, ... ordered by Cell.Top and then Cell.Right; unused
			// screens get -1.
			foreach (var screen in _data.Items.OfType<Screen>().OrderBy(x => x.Cell.Top).ThenBy(x => x.Cell.Right))
			{
				if (screen.IsUsed)
				{
					screen.Index = ++index;
				}
				else
				{
					screen.Index = -1;
				}
			}
		}


		private void Select(SharpDX.Rectangle rectangle)
		{
			using (Lock())
			{
				RequestUpdate();
				// Any previous selection is cleared even when the new rectangle is empty.
				ClearSelection();

				if (rectangle.IsEmpty)
					return;

				rectangle = SharpDX.Rectangle.Intersect(_data.GridSize.ToRectangle(), rectangle);
				IList<Screen> screens = new List<Screen>();
				// Repeats until a pass adds nothing, growing the rectangle over every screen it
				// touches so the selection ends on whole screens. Selecting cell (1,1,1,1) under a
				// merged screen on (1,0,2,2) grows the rectangle to (1,0,2,2).
				do
				{
				} while (SelectScreens(ref screens, ref rectangle));
				if (screens.Count > 0)
				{
					SelectedItems.Clear();
					foreach (var item in screens)
						SelectedItems.Add(item);

					_data.SelectionSceneItem = new SelectionScene(rectangle, _data);
				}

				_updateData = true;
			}
		}

		private bool Select(Point p1, Point p2)
		{
			// Uses the topmost screen at each point; a point on no screen leaves the selection
			// unchanged and returns false.
			var item = GetItemsByHitPoint(p1).OfType<Screen>().FirstOrDefault();
			if (item == null)
				return false;


			var item2 = GetItemsByHitPoint(p2).OfType<Screen>().FirstOrDefault();
			if (item2 == null)
				return false;

			var rectangle = SharpDX.Rectangle.Union(item.Cell, item2.Cell);

			Select(rectangle);

			return true;
		}

		/// <summary>
		/// Returns true if any screen was added; screens already listed are skipped, so the loop in
		/// Select ends.
		/// </summary>
		private bool SelectScreens(ref IList<Screen> screens, ref SharpDX.Rectangle rectangle)
		{
			var found = false;
			foreach (var item in _data.GetAllItems().OfType<Screen>().ToList())
			{
				if (screens.Contains(item))
					continue;

				if (!rectangle.Intersects(item.Cell))
					continue;

				screens.Add(item);
				rectangle = SharpDX.Rectangle.Union(item.Cell, rectangle);
				found = true;
			}

			return found;
		}

		private enum Mode
		{
			None,

			Select
		}
	}
}
