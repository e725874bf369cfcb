/*
 * Configures a grid picker over AccessControlEventRaw rows, adding Code and Description text
 * columns, each 200 wide, through the inherited GridViewBinder when the view is constructed.
 */
using System.Linq.Expressions;

using CentralServer;
using Garvanex.Shell.Views.Common;
using Garvanex.Controls.Grids.Heplers;


namespace Garvanex.Shell.Views.DetailViews.Event
{
	public class AccessControlCodeSelectorView : GridSelectorViewBase<AccessControlEventRaw>
	{
		public AccessControlCodeSelectorView()
		{
			GridViewBinder gridViewBinder = this.GridViewBinder;
			gridViewBinder.AddColumn((GridViewBinder c) => c.NewColumn<AccessControlEventRaw, int>(GridColumnType.Text, "Code", 200, (AccessControlEventRaw x) => x.Code))
				.AddColumn((GridViewBinder c) => c.NewColumn<AccessControlEventRaw, string>(GridColumnType.Text, "Description", 200, (AccessControlEventRaw x) => x.Description));
			// Limits the grid so only one code row can be selected at a time.
			this._gridView.SingleSelect();
		}
	}
}
