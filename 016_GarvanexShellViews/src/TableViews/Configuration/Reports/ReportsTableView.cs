/*
 * Builds the grid for the report list. The constructor adds six columns to the inherited
 * GridViewBinder, each reading one property of ReportsTableItem. It also installs a factory for
 * the information banner shown with the table. Rows and actions come from ReportsTableViewModel,
 * the second type argument, so this class only decides how each property is shown, sized, sorted
 * and searched. Two settings, the Id column's visibility and the image column's sort field, are
 * fixed once, when the view is constructed.
 */
using System.Drawing;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;

using Garvanex.Shell.Views.Common;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using Garvanex.Shell.Properties;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Shell.Views.TableViews.Configuration.Reports
{
    /// <summary>
    /// Represents the reports view
    /// </summary>
    public class ReportsTableView : TableView<ReportsTableItem, ReportsTableViewModel>
    {
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableView"/> class.
        /// </summary>
        public ReportsTableView()
        {
            // Each AddColumn takes a builder lambda. The image column renders ImageType as HTML
            // using the UiGlobals.ImageStore16 image collection, keeps a fixed width and is left
            // out of search. Through FieldNameSortGroup it sorts and groups by ItemType, so rows
            // of the same type cluster together. Because the Id column reads
            // Settings.Default.ShowIds here, changing that setting later does not affect a view
            // already built. The interval, auto and mail server columns hold a nullable enum, a
            // nullable bool and a nullable id, and each passes through its own formatter before
            // display.
            GridViewBinder
                // Bind the image type property and define a special drawer for the column
                .AddColumn(c => c
                               .NewColumn<ReportsTableItem, ImageType>(
                               GridColumnType.Image,
                               null,
                               (int)ImageSize.Small + 14,
                               x => x.ImageType)
                               .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                               .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                               .SetFixedWidth()
                               .Search(false)
                               .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType))
                )
                .AddColumn(c => c
                           .NewColumn(Resources.ReportsTableView_IdColumn_Caption,
                                      75,
                                      (ReportsTableItem x) => x.Id)
                           .FormatWith(Globals.Formatters.IdFormatter)
                           .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds)
                )
                .AddColumn(c => c
                           .NewColumn(Resources.ReportsTableView_TitleColumn_Caption,
                                      200,
                                      (ReportsTableItem x) => x.Title)
                           .CompareWith(UiGlobals.Comparers.DefaultStringComparer))               
                .AddColumn(c => c
                            .NewTextColumn(Resources.Table_ReportExecutionIntervalColumn_Caption,
                                           100,
                                           (ReportsTableItem x) => x.ReportExecutionInterval)
                            .FormatWith(Globals.Formatters.EnumDisplayNameFormatter)                            
                            .CompareWith(UiGlobals.Comparers.DefaultStringComparer))  
                .AddColumn(c => c
                            .NewTextColumn(Resources.Table_AutoColumn_Caption,
                                           100,
                                           (ReportsTableItem x) => x.IsAutomated)
                            .FormatWith(Globals.Formatters.EnabledDisabledFormatter)
                            .CompareWith(UiGlobals.Comparers.DefaultStringComparer))  
                .AddColumn(c => c
                            .NewTextColumn(Resources.Table_MailServerIdColumn_Caption,
                                           200,
                                           (ReportsTableItem x) => x.MailServerId)
                            .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                            .CompareWith(UiGlobals.Comparers.DefaultStringComparer));
                



            // BannerDelegate holds a factory rather than a finished banner, so each call builds a
            // new TableViewBannerView with an information panel and a limitation panel. Both
            // panels take the display name of ViewType.Reports as their first argument and pass
            // their resource text through ToUi.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(
                new InformationViewModel(ViewType.Reports.GetEnumDisplayName(),
                                         Resources.ReportsTableView_TableViewBanner_Infomration_Content.ToUi()),
                new LimitiationViewModel(ViewType.Reports.GetEnumDisplayName(),
                                         Resources.ReprotsTableView_TableViewBanner_Limitiation_Content.ToUi())
                )
            };
        }

        #endregion Constructors 
    }
}
