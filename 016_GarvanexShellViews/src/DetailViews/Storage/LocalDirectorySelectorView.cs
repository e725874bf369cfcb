/*
 * Grid selector listing local recording directories with path, free space and total size columns,
 * the two size columns formatted as bytes and aligned near; only one row can be selected at a
 * time.
 */
using System.Linq.Expressions;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public class LocalDirectorySelectorView: GridSelectorViewBase<LocalDirectoryInfo>
    {
        #region Constructors and Destructors
	    public LocalDirectorySelectorView()
        {
            // Each column takes a caption, a width (200 for the path, 100 for each size) and the
            // LocalDirectoryInfo property it shows.
            GridViewBinder
                .AddColumn(
                    c =>
                        c.NewColumn(Resources.DirectoriesTableView_PathColumn_Caption, 200, (LocalDirectoryInfo x) => x.Path))
                .AddColumn(
                    c =>
                        c.NewColumn(Resources.DirectoriesTableView_FreeSpaceColumn_Caption, 100, (LocalDirectoryInfo x) => x.FreeSpace)
                         .FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near))
                .AddColumn(
                    c =>
                        c.NewColumn(Resources.DirectoriesTableView_TotalSizeColumn_Caption, 100, (LocalDirectoryInfo x) => x.TotalSpace)
                         .FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near));

            _gridView.SingleSelect();
        }

        #endregion
    }
}
