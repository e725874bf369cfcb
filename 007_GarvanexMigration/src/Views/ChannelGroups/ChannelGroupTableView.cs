/*
 * Sets up the read-only, single-select grid that lists channel group migrations, with an image,
 * title, migration action and selection checkbox per row. Columns are declared through
 * GridViewBinder and grid behaviour through fluent calls on _gridView, both after
 * InitializeComponent has created the controls.
 */
using System.Windows.Forms;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using CentralServer;
using Garvanex.Views.Grids;
using ImageType = Garvanex.ImageType;
using Garvanex.Data.Localization;
using Garvanex.Controls.Helpers;
using Garvanex.Migration.Properties;

namespace Garvanex.Migration.Views.ChannelGroups
{
    public partial class ChannelGroupTableView : TableView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelGroupTableView"/> class.
        /// </summary>
        public ChannelGroupTableView()
        {
            this.InitializeComponent();

            this._gridView.DefaultUi();

            // Selection is restricted to the focused row.
            _gridView.IsSelectionRestrictedToFocused = true;


            // The 30-pixel image column draws ImageType as HTML from ImageStore16, keeps a fixed
            // width and takes no part in search or sort; Title and MigrationAction are text
            // columns of 200 and 100, the action shown through its enum display name, and
            // IsSelected drives the checkbox column.
            this.GridViewBinder
                .AddColumn(b => b.NewColumn<ChannelGroupMigration, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                .FormatWith(FormaterCollection.ImageTypeToHtmlStringFormatter, null)
                .AllowHtmlDraw(ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Sort(false))
                .AddColumn(b => b.NewTextColumn<ChannelGroupMigration, string>(Resources.ChannelGroupTableView_Title_ColumnCaption, 200, x => x.Title))
                .AddColumn(b => b.NewTextColumn<ChannelGroupMigration, MigrationAction>(Resources.ChannelGroupTableView_Action_ColumnCaption, 100, x => x.MigrationAction)
                    .FormatWith(FormaterCollection.EnumDisplayNameFormatter, null))
                .AddColumn(b => b.NewCheckedColumn<ChannelGroupMigration, bool>(x => x.IsSelected));

            this._gridView
                .SingleSelect()
                .Readonly()
                .ColumnAutoWidth(true)
                .CapitalizeColumnCaptions();
        }
    }
}
