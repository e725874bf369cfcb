/*
 * Builds the grid and banner for the networks table. The constructor chains five columns onto the
 * inherited binder: icon, title, public IP, local mask and id. It then stores a banner factory
 * with information and limitation texts, mirroring the other configuration table views.
 */
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Settings = Garvanex.Shell.Properties.Settings;

namespace Garvanex.Shell.Views.TableViews.Configuration.Networks
{
	public class NetworksTableView: TableView<NetworksTableItem, NetworksTableViewModel>
	{
		public NetworksTableView()
		{
			// The icon column renders the image type through the HTML formatter with 16-pixel
			// images and is excluded from search. Its sort and group field is ItemType, so sorting
			// it groups rows by resource type. The public IP and local mask columns sort by
			// displayed text with a natural comparer, so digit runs compare as numbers rather than
			// character by character. The id column's visibility comes from ShowIds once, at
			// construction.
			this.GridViewBinder
				.AddColumn(c => c.NewColumn<NetworksTableItem, ImageType>(
					GridColumnType.SimpleHtmlText,
					null,
					30,
					x => x.ImageType)
					.FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
					.AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
					.SetFixedWidth()
					.Search(false)
					.Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType>(i => i.ItemType)))
				.AddColumn(c => c.NewColumn<NetworksTableItem, string>(Garvanex.Shell.Properties.Resources.NetworksTableView_TitleColumn_Caption, 200, x => x.Title).CompareWith(UiGlobals.Comparers.DefaultStringComparer))
				.AddColumn(c => c.NewColumn<NetworksTableItem, string>(Garvanex.Shell.Properties.Resources.NetworksTableView_PublicIpColumn_Caption, 200, x => x.PublicIp).CompareWith(UiGlobals.Comparers.NaturalStringComparer, ColumnSortMode.DisplayText))
				.AddColumn(c => c.NewColumn<NetworksTableItem, string>(Garvanex.Shell.Properties.Resources.NetworksTableView_LocalMaskColumn_Caption, 200, x => x.LocalMask).CompareWith(UiGlobals.Comparers.NaturalStringComparer, ColumnSortMode.DisplayText))
				.AddColumn(c => c.NewColumn<NetworksTableItem, int>(Garvanex.Shell.Properties.Resources.NetworksTableView_IdColumn_Caption, 75, x => x.Id).FormatWith(Globals.Formatters.IdFormatter).Do(x => x.GridColumn.Visible = Settings.Default.ShowIds));

			// Deferred factory: every invocation creates a new banner view model from the
			// localized information and limitation strings.
			this.BannerDelegate = (() => new TableViewBannerView
			                            {
				                            ViewModel = new TableViewBannerViewModel(
					                            new InformationViewModel(
						                            ViewType.Networks.GetEnumDisplayName(),
						                            Resources.NetworksTableView_NetworksTableView_TableViewBanner_Infomration_Content.ToUi()),
					                            new LimitiationViewModel(
						                            ViewType.Networks.GetEnumDisplayName(),
						                            Resources.NetworksTableView_TableViewBanner_Limitiation_Content.ToUi()))
			                            });
		}
	}
}
