/*
 * Event data carrying a double-clicked row's data item and its grid row handle, both fixed at
 * construction.
 */
using System;

namespace Garvanex.Controls.Grids.Heplers
{
	public class RowDoubleClickedEventArgs : EventArgs
	{
		public RowDoubleClickedEventArgs(object item, int rowHandle)
		{
			Item = item;
			RowHandle = rowHandle;
		}

		public int RowHandle { get; private set; }

		public object Item { get; private set; }
	}
}
