/*
 * Sets up a single-selection picker grid of DoorRaw rows with two text columns. One shows the
 * door's SystemId under the caption Id at width 150, and the other shows its Title at width 250.
 */
using CentralServer;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.DoorConfig
{
    /// <summary>Grid from which a door of an access-control system is picked, one DoorRaw per row.</summary>
    public class DoorGridSelectorView : GridSelectorViewBase<DoorRaw>
    {
        public DoorGridSelectorView()
        {
            GridViewBinder gridViewBinder = this.GridViewBinder;
            gridViewBinder.AddColumn((GridViewBinder c) => c.NewColumn<DoorRaw, string>(GridColumnType.Text, "Id", 150, (DoorRaw x) => x.SystemId))
                .AddColumn((GridViewBinder c) => c.NewColumn<DoorRaw, string>(GridColumnType.Text, Properties.Resources.ActionsTableView_TitleColumn_Caption, 250, (DoorRaw x) => x.Title));
            this._gridView.SingleSelect();
        }
    }
}
