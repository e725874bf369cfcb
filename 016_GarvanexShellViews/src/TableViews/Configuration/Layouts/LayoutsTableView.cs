/*
 * Builds the grid and banner for the layouts table. The constructor chains three columns onto the
 * inherited binder: an icon, a title and an id. It then stores a factory for the information and
 * limitation banner, which the base view can call when it needs one.
 */
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using DevExpress.XtraGrid.Columns;
using Settings = Garvanex.Shell.Properties.Settings;

namespace Garvanex.Shell.Views.TableViews.Configuration.Layouts
{
	public class LayoutsTableView: TableView<LayoutsTableItem, LayoutsTableViewModel>
	{
		public LayoutsTableView()
		{
			// The icon column shows the item's image type as HTML with 16-pixel images, at a fixed
			// width of 30 and excluded from search. Its sort and group field is redirected to
			// ItemType, so sorting by the icon orders rows by resource type. The id column is
			// shown only if ShowIds was on when this view was constructed.
			this.GridViewBinder
				.AddColumn(c => c.NewColumn<LayoutsTableItem, ImageType>(
					GridColumnType.Image,
					null,
					30,
					x => x.ImageType)
					.FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
					.AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
					.SetFixedWidth()
					.Search(false)
					.Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType>(i => i.ItemType)))
				.AddColumn(c => c.NewColumn<LayoutsTableItem, string>(Garvanex.Shell.Properties.Resources.LayoutsTableView_TitleColumn_Caption, 200, x => x.Title).CompareWith(UiGlobals.Comparers.DefaultStringComparer))
				.AddColumn(c => c.NewColumn<LayoutsTableItem, int>(Garvanex.Shell.Properties.Resources.LayoutsTableView_IdColumn_Caption, 75, x => x.Id).FormatWith(Globals.Formatters.IdFormatter).Do(x => x.GridColumn.Visible = Settings.Default.ShowIds));

			// A lambda rather than an instance, so each call builds a fresh banner view and view
			// model from the localized resource texts.
			this.BannerDelegate = (() => new TableViewBannerView
			                            {
				                            ViewModel = new TableViewBannerViewModel(
					                            new InformationViewModel(
						                            ViewType.Layouts.GetEnumDisplayName(),
						                            Resources.LayoutsTableView_TableViewBanner_Infomration_Content.ToUi()),
					                            new LimitiationViewModel(
						                            ViewType.Layouts.GetEnumDisplayName(),
						                            Resources.LayoutsTableView_TableViewBanner_Limitiation_Content.ToUi()))
			                            });
		}
	}
}
