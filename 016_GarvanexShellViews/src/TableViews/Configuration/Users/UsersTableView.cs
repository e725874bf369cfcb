/*
 * Builds the users grid from UsersTableItem rows by binding one column per property through
 * GridViewBinder.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.Users {
  using Garvanex.Controls.Grids.Heplers;
  using static Garvanex.Controls.UiGlobals;
  using Garvanex.Controls;
  using Garvanex.Data;
  using Garvanex.Infrastructure.Utililities;
  using Garvanex.Shell.Properties;
  using DevExpress.Utils;
  using DevExpress.XtraGrid;
  using System;



  /// <summary>
  /// The bound data and actions come from UsersTableViewModel.
  /// </summary>
  public class UsersTableView : TableView<UsersTableItem, UsersTableViewModel> {
    public UsersTableView() {
      // The columns are an icon, title, id, full name, organization, enabled checkbox and email.
      // Text columns sort by display text. The id column is visible only when the ShowIds setting
      // is on. The organization column is visible only outside organization mode with the
      // Organizations feature, and its ids are shown as resource names. Both of these visibilities
      // are read once, when the view is built.
      this.GridViewBinder
        .AddColumn(c => c.NewColumn<UsersTableItem, ImageType>(GridColumnType.SimpleHtmlText, null, 30, x => x.ImageType)
          .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
          .AllowHtmlDraw(ImageStore16.ImageCollection)
          .SetFixedWidth()
          .Search(false)
          .Do(x => {
            // The icon column sorts and groups by ItemType, not by the image, so rows cluster by
            // resource kind.
            x.GridColumn.FieldNameSortGroup =
            ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType>(i => i.ItemType);
          })
        )
        .AddColumn(c =>
          c.NewColumn<UsersTableItem, string>(Resources.UsersTableView_TitleColumn_Caption, 200, x => x.Title)
            .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
        )
        .AddColumn(c => c
          .NewColumn<UsersTableItem, int>(Resources.UsersTableView_IdColumn_Caption, 75, x => x.Id)
          .FormatWith(Globals.Formatters.IdFormatter)
          .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds)
        )
        .AddColumn(c =>
          c.NewColumn<UsersTableItem, string>(Resources.UsersTableView_FullNameColumn_Caption, 200, x => x.FullName)
            .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
        )
        .AddColumn(c =>
          c.NewColumn<UsersTableItem, int?>(Resources.UsersTableView_OrganizationTitleColumn_Caption, 200,
              x => x.OrganizationId)
            .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
            .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
            .Do(x => x.GridColumn.Visible = !Globals.CurrentSession.IsOrganizationMode &&
                                            Globals.Features.Contains(Feature.Organizations))
        )
        .AddColumn(c =>
          c.NewColumn<UsersTableItem, bool?>(GridColumnType.BooleanCheckbox, Resources.UsersTableView_IsEnabledColumn_Caption, 50, x => x.IsEnabled)
            .AlignText(HorzAlignment.Near, true)
            .FormatWith(Globals.Formatters.YesNoFormatter)
        )
        .AddColumn(c =>
          c.NewColumn<UsersTableItem, string>(Resources.UsersTableView_EmailColumn_Caption, 100, x => x.Email)
            .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
        );
    }
  }
}
