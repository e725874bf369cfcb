/*
 * Channel-group page that gives each child control its part of the page view model: the group
 * table, the detail view, the member relations table, and the import action, which shares the
 * detail view model.
 */
using Garvanex.Controls.Controls;

namespace Garvanex.Migration.Views.ChannelGroups
{
  public partial class ChannelGroupPageView : GarvanexXtraView
  {
    public ChannelGroupPageView()
    {
      InitializeComponent();
    }

    private ChannelGroupPageViewModel PageViewModel
    {
      get
      {
        // A ViewModel of any other type makes this cast throw.
        return (ChannelGroupPageViewModel)this.ViewModel;
      }
    }

    protected override void BindViewModel()
    {
      _table.ViewModel = this.PageViewModel.TableViewModel;
      _detail.ViewModel = this.PageViewModel.DetailViewModel;
      _importAction.ViewModel = this.PageViewModel.DetailViewModel;
      _members.ViewModel = this.PageViewModel.MembersTableViewModel;
    }

    protected override void UnbindViewModel()
    {
      _table.ViewModel = null;
      _detail.ViewModel = null;
      _importAction.ViewModel = null;
      _members.ViewModel = null;
    }
  }
}
