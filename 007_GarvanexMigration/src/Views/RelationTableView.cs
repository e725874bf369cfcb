/*
 * Shows relation migrations in a read-only, single-select grid with an image column and a title
 * column. The constructor first lets the designer code build the grid, then applies the default
 * look, binds the columns and hooks RowStyle. Rows whose child is not selected are drawn in the
 * disabled text colour.
 */
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views.Grids;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Migration.Views
{
	public partial class RelationTableView : TableView
	{
		public RelationTableView()
		{
			InitializeComponent();

			_gridView.DefaultUi();
		    _gridView.IsSelectionRestrictedToFocused = true;

            _gridView.OptionsView.AllowGlyphSkinning = true;

		    // The image column has no caption and a fixed width of 30. Its value is turned into an
		    // HTML string drawn with the 16-pixel image collection, and it is left out of search
		    // and sort. The title column sorts by its displayed text.
		    GridViewBinder
		        .AddColumn(c => c.NewColumn<RelationMigration, ImageType>(GridColumnType.Image, null, 30,x => x.ImageType)
		                        .FormatWith(UiGlobals.FormaterCollection.ImageTypeToHtmlStringFormatter)
		                        .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
		                        .SetFixedWidth()
		                        .Search(false)
		                        .Sort(false))
		        .AddColumn(c => c.NewColumn<RelationMigration, string>(Resources.RelationTableView_Title_ColumnCaption, 200, x => x.ChildTitle).CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText));

		    _gridView.SingleSelect()
                  .Readonly()
                  .ColumnAutoWidth(true)
                  .CapitalizeColumnCaptions();

            _gridView.RowStyle += _gridView_RowStyle;
		}

        /// <summary>
        /// Dims each row whose RelationMigration has IsChildSelected false.
        /// </summary>
        private void _gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // The "as" cast gives null for a handle with no RelationMigration behind it, and such
            // rows keep their normal style.
            var row = _gridView.GetRow(e.RowHandle) as RelationMigration;
            if(row != null && !row.IsChildSelected)
            {
                e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                // This keeps the dim colour on focused and selected rows too.
                e.HighPriority = true;
            }           
        }
	}
}
