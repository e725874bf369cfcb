using Garvanex.Controls.Grids.Heplers;
using Garvanex.Migration.Migrations;
using Garvanex.Views.Grids;
using static Garvanex.Controls.UiGlobals;

namespace Garvanex.Migration.Views.UserGroups
{
    /// <summary>
    /// Read-only grid of user group migrations with columns for icon, title, planned action and
    /// selection.
    /// </summary>
    public class UserGroupTableView : TableView
    {
        public UserGroupTableView()
        {
            ViewModelType = typeof(UserGroupTableViewModel);

            _gridView.DefaultUi();
            _gridView.IsSelectionRestrictedToFocused = true;

            // The image column is fixed at 30 and excluded from search and sort. The title column
            // sorts by display text with the default string comparer.
            GridViewBinder
                .AddColumn(c => c.NewColumn<UserGroupMigration, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(FormaterCollection.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false))
                .AddColumn(c => c.NewTextColumn<UserGroupMigration, string>(Properties.Resources.UserGroupTableView_Title_ColumnCaption, 200, x => x.Title)
                    .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<UserGroupMigration, MigrationAction>(Properties.Resources.UserGroupTableView_Action_ColumnCaption, 100, x => x.MigrationAction)
                    .FormatWith(FormaterCollection.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewCheckedColumn<UserGroupMigration, bool>(x => x.IsSelected));

            // The grid allows single selection and no in-place editing, and its columns share the
            // width automatically.
            _gridView.SingleSelect()
                .Readonly()
                .ColumnAutoWidth(true)
                .CapitalizeColumnCaptions();
        }
    }
}
