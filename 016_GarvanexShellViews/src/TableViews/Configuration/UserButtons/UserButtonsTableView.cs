/*
 * Builds the grid for user buttons and user button groups. The constructor adds four columns to
 * the inherited GridViewBinder and installs a banner factory, while rows and actions come from
 * UserButtonsTableViewModel. Each row is a UserButtonsTableItem that wraps either a UserButton or
 * a UserButtonGroup. That item class adds nothing to ResourceTableItem, so every column reads a
 * property of the base item.
 */
using System.Drawing;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

using Garvanex.Shell.Properties;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Infrastructure;

namespace Garvanex.Shell.Views.TableViews.Configuration.UserButtons
{
    /// <summary>
    /// Represents the user buttons view
    /// </summary>
    public class UserButtonsTableView : TableView<UserButtonsTableItem, UserButtonsTableViewModel>
    {
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="UserButtonsTableView"/> class.
        /// </summary>
        public UserButtonsTableView()
        {            
            // The image column is set up as in the reports view: it draws an HTML icon at a fixed
            // width, is left out of search, and sorts and groups by ItemType. The organization
            // column shows OrganizationId through the resource display-name formatter and is
            // hidden while the session is in organization mode. That check, like the ShowIds check
            // on the Id column, runs only once, when the view is constructed.
            GridViewBinder
                // Bind the image type property and define a special drawer for the column
                .AddColumn(c => c
                               .NewColumn<UserButtonsTableItem, ImageType>(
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
                    .NewColumn(Resources.UserButtonsTableView_IdColumn_Caption, 75, (UserButtonsTableItem x) => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                
                .AddColumn(c => c
                    .NewColumn(Resources.UserButtonsTableView_TitleColumn_Caption, 200, (UserButtonsTableItem x) => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                
                .AddColumn(c => c
                   .NewColumn(Resources.UserButtonsTableView_OrganizationTitleColumn_Caption, 200, (UserButtonsTableItem x) => x.OrganizationId)
                   .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                   .CompareWith(UiGlobals.Comparers.DefaultStringComparer)                  
                   .Do(x => x.GridColumn.Visible = !Globals.CurrentSession.IsOrganizationMode));
                
             
            // A new banner is built on each call of the delegate. Its information and limitation
            // panels take the display name of ViewType.UserButtons as their first argument and
            // pass their resource text through ToUi.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(
                new InformationViewModel(ViewType.UserButtons.GetEnumDisplayName(),
                                         Resources.UserButtonsTableView_TableViewBanner_Infomration_Content.ToUi()),
                new LimitiationViewModel(ViewType.UserButtons.GetEnumDisplayName(),
                                         Resources.UserButtonsTableView_TableViewBanner_Limitiation_Content.ToUi())
                )
            };
        }

        #endregion Constructors 
    }
}
