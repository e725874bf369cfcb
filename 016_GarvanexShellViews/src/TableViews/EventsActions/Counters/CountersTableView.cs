/*
 * Lists software counters in a grid. CountersTableItem wraps a SoftwareCounter and adds its
 * ServerId to the standard resource row. The view's constructor declares four columns in order:
 * type image, title, id and server. It also sets a factory that builds the information and
 * limitation banner for the counters table.
 */
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Counters
{
    public class CountersTableItem : ResourceTableItem
    {
        public CountersTableItem(SoftwareCounter counter) : base(counter)
        {
        }

        public int ServerId
        {
            // The cast assumes CsObject is the SoftwareCounter passed to the constructor; any
            // other object throws InvalidCastException.
            get { return ((SoftwareCounter)CsObject).ServerId; }
        }
    }

    public class CountersTableView : TableView<CountersTableItem, CountersTableViewModel>
    {
        public CountersTableView()
        {
            // The image column is a fixed 30 pixels wide, draws the ImageType as HTML from the
            // 16-pixel image store, and is left out of search.
            GridViewBinder.AddColumn(c => c.NewColumn<CountersTableItem, ImageType>(GridColumnType.Image, null, 30,
                x => x.ImageType)
                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Do(x =>
                {
                    // Sorting and grouping on the image column use the ItemType property instead
                    // of the image, so rows order by resource type.
                    x.GridColumn.FieldNameSortGroup =
                        Infrastructure.Utililities.ReflectionHelpers
                            .GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType);
                }))
                .AddColumn(c => c.NewColumn<CountersTableItem, string>(Garvanex.Shell.Properties.Resources.CountersTableView_TitleColumn_Caption, 200,
                x => x.Title).CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<CountersTableItem, int>(Garvanex.Shell.Properties.Resources.CountersTableView_IdColumn_Caption, 75,
                x => x.Id).FormatWith(Globals.Formatters.IdFormatter).Do(x => { x.GridColumn.Visible = Settings.Default.ShowIds; }))
                .AddColumn(c => c.NewTextColumn<CountersTableItem, int>(Garvanex.Shell.Properties.Resources.Table_ServerColumn_Caption, 200,
                x => x.ServerId)
                .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText));


            // The delegate builds a new banner view and view model each time it is called, with
            // the counters caption used for both the information part and the limitation part.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(
                    new InformationViewModel(ViewType.Counters.GetEnumDisplayName(),UiGlobals.ToUi(Garvanex.Shell.Properties.Resources.CountersTableView_TableViewBanner_Infomration_Content)),
                    new LimitiationViewModel(ViewType.Counters.GetEnumDisplayName(), UiGlobals.ToUi(Garvanex.Shell.Properties.Resources.CountersTableView_TableViewBanner_Limitiation_Content)))
            };
        }
    }
}
