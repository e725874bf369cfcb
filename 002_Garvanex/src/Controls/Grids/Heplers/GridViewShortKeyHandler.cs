/*
 * Hooks a GridView's KeyDown in the constructor. Ctrl+A selects all rows, and Delete raises the
 * Delete event unless a cell editor is open. Either key is then marked Handled with
 * SuppressKeyPress so the grid does not process it further.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers
{
	public class GridViewShortKeyHandler
	{
		private readonly GridView _gridView;

		public GridViewShortKeyHandler(GridView gridView)
		{
			_gridView = gridView;
			gridView.KeyDown += GridViewKeyDown;
		}

		private void GridViewKeyDown(object sender, KeyEventArgs e)
		{
			HandleEvent(e);
		}

		public void HandleEvent(KeyEventArgs e)
		{
			bool handled = false;

			if (e.Control && e.KeyCode == Keys.A)
			{
				_gridView.SelectAll();
				handled = true;
			}
			else if (e.KeyCode == Keys.Delete && !_gridView.IsEditing)
			{
				OnDelete();
				handled = true;
			}

			if (handled)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		public event EventHandler Delete;

		protected virtual void OnDelete()
		{
			// Copying to a local keeps the null check and the call on the same delegate even if a
			// handler unsubscribes in between.
			EventHandler handler = Delete;
			if (handler != null) handler(this, EventArgs.Empty);
		}
	}
}
