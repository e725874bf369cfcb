/*
 * Defines the grid for the access control monitoring table, binding each column to a property of
 * AccessControlResourceTableItem. The columns are an icon, then title, id, status, open state,
 * lock state, alert flags and status time. All columns are set up once in the constructor through
 * the fluent GridViewBinder chain, which also sets a factory for the table's banner. Rows and
 * behaviour come from AccessControlTableViewModel through the generic TableView base.
 */
using System;
using CentralServer;
using Clt.DomainResources;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.Monitoring.AccessControl
{
    public class AccessControlTableView : TableView<AccessControlResourceTableItem, AccessControlTableViewModel>
    {
        #region Constructors (1)

        public AccessControlTableView()
        {
            // Columns show in the order they are added. The icon column is 30 wide, fixed,
            // unsearchable and left out of printing. It sorts and groups by
            // ResourceTableItem.ItemType rather than by the image, so its header orders rows by
            // resource type. The title column sorts by display text with the default string
            // comparer. The id column's visibility reads the ShowIds setting once, when the view
            // is built.
            GridViewBinder
                .AddColumn(c => c.NewColumn<AccessControlResourceTableItem, ImageType>(
                                    GridColumnType.Image,
                                    null,
                                    30,
                                    x => x.ImageType)
                                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                                    .SetFixedWidth()
                                    .Search(false)
                                    .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<AccessControlResourceTableItem, string>(
                                    Resources.TableView_TitleColumn_Caption,
                                    200,
                                    x => x.Title)
                                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<AccessControlResourceTableItem, int>(
                                    Resources.TableView_IdColumn_Caption,
                                    75,
                                    x => x.Id).FormatWith(Globals.Formatters.IdFormatter)
                                .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<AccessControlResourceTableItem, TableItemStatus>(
                                    Resources.TableView_StatusColumn_Caption,
                                    100,
                                    x => x.TableItemStatus)
                                .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                                .Do(x =>
                                {
                                    // Export writes the status as its formatted display name
                                    // rather than the raw enum value, matching what the grid
                                    // shows.
                                    x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
                                }))
                .AddColumn(c => c.NewTextColumn<AccessControlResourceTableItem, DoorOpenStates?>(
                                    Resources.AccessControlTableView_OpenStateColumn_Caption, 
                                    200,
                                    x => x.OpenState)
                                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter)
                                .Do(x =>
                                {
                                    // The open state is nullable, since rows built without a door
                                    // status carry no value; export uses the formatted text.
                                    x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
                                }))
                .AddColumn(c => c.NewTextColumn<AccessControlResourceTableItem, DoorLockStates?>(
                                    Resources.AccessControlTableView_LockStateColumn_Caption,
                                    200,
                                    x => x.LockState)
                                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter)
                                .Do(x =>
                                {
                                    // The lock state follows the same nullable, display-text
                                    // export rule as the open state column.
                                    x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
                                }))
                .AddColumn(c => c.NewTextColumn<AccessControlResourceTableItem, DoorAlertFlags?>(
                                    Resources.AccessControlTableView_AlertFlgasColumn_Caption,
                                    200,
                                    x => x.AlertFlags)
                                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter)
                                .Do(x =>
                                {
                                    // Alert flags go through the same enum display name formatter
                                    // and export as that text.
                                    x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
                                }))
                .AddColumn(c => c.NewTextColumn<AccessControlResourceTableItem, DateTime?>(
                                    Resources.TableView_StatusTimeColumn_Caption, 
                                    100,
                                    x => x.StatusTime)
                                .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                                .Do(x =>
                                {
                                    // Status time exports as the text from
                                    // GeneralDateTimeFormatter, so exported dates read the same as
                                    // the grid cells rather than as raw DateTime values.
                                    x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
                                }));

            // BannerDelegate is a factory, so each call builds a new banner view. The information
            // part uses the access control content text, while the limitation part takes its text
            // from the reports table view resource.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(new InformationViewModel(ViewType.AccessControl.GetEnumDisplayName(), Resources.AccessControlTableView_TableViewBanner_Infomration_Content.ToUi()),
                      new LimitiationViewModel(ViewType.AccessControl.GetEnumDisplayName(), Resources.ReprotsTableView_TableViewBanner_Limitiation_Content.ToUi()))
            };
        }

        #endregion Constructors
    }
}
