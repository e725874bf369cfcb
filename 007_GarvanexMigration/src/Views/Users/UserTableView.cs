/*
 * Sets up the read-only, single-select grid that lists user migrations. Five columns are bound in
 * this order: an icon drawn as HTML from the image type, the login, the full name, the migration
 * action shown through its display name, and a checkbox bound to IsSelected.
 */
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views.Grids;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Migration.Views.Users
{
    public partial class UserTableView : TableView
    {
        public UserTableView()
        {
            InitializeComponent();

            _gridView.DefaultUi();
            _gridView.IsSelectionRestrictedToFocused = true;
            
            // The first four columns are 30, 150, 200 and 100 wide. The icon column has a fixed
            // width and is left out of search and sort, while the login and name columns sort with
            // the default string comparer.
            GridViewBinder
                .AddColumn(c => c.NewColumn<UserMigration, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(FormaterCollection.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false))
                .AddColumn(c => CreateSecondColumn(c))
                .AddColumn(c => c.NewColumn(Resources.UserTableView_Name_ColumnCaption, 200, (UserMigration x) => x.SourceFullName)
                        .CompareWith(Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewTextColumn(Resources.UserTableView_Action_ColumnCaption, 100, (UserMigration x) => x.MigrationAction)
                    .FormatWith(FormaterCollection.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewCheckedColumn<UserMigration, bool>(x => x.IsSelected));
            
            // Applied once all five columns are bound: single row selection, read-only cells,
            // automatic column width and capitalized captions.
            _gridView.SingleSelect()
                .Readonly()
                .ColumnAutoWidth()
                .CapitalizeColumnCaptions();
        }

        /// <summary>
        /// The login column: the user's title.
        /// </summary>
        private GridColumnBinder CreateSecondColumn(GridViewBinder binder)
        {
            // Sorting uses the displayed text, not the raw value, compared with the default string
            // comparer.
            return binder.NewTextColumn<UserMigration, string>(Resources.UserTableView_Login_ColumnCaption, 150, x => x.Title)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText);
        }
    }
}
