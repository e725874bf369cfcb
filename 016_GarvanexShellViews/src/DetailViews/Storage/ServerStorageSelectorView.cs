/*
 * Lists server storages in a grid with a title column 250 wide and an id column 75 wide. Only one
 * row can be selected at a time, so a single storage is picked.
 */
using CentralServer;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    /// <summary>
    /// Grid from which a storage of the server is picked.
    /// </summary>
    public class ServerStorageSelectorView : GridSelectorViewBase<CentralServer.ServerStorage>
    {
        public ServerStorageSelectorView()
        {
            // Each column reads its value from a ServerStorage row through its lambda. The id
            // column holds an int but is shown as a text column.
            GridViewBinder
                .AddColumn(c => c.NewColumn<CentralServer.ServerStorage, string>(GridColumnType.Text, Resources.TableView_TitleColumn_Caption, 250, x => x.Title))
                .AddColumn(c => c.NewColumn<CentralServer.ServerStorage, int>(GridColumnType.Text, Resources.TableView_IdColumn_Caption, 75, x => x.Id));
            _gridView.SingleSelect();
        }
    }
}
