/*
 * Channel page that wires the table and detail views to parts of the page view model. The import
 * action shares the detail view model, and UnbindViewModel clears all three.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;

namespace Garvanex.Migration.Views.Channels
{
  public partial class ChannelPageView : GarvanexXtraView
  {
    public ChannelPageView()
    {
      InitializeComponent();
    }

    private ChannelPageViewModel PageViewModel
    {
      get
      {
        // A ViewModel of any other type makes this cast throw.
        return (ChannelPageViewModel)this.ViewModel;
      }
    }

    protected override void BindViewModel()
    {
      _table.ViewModel = this.PageViewModel.TableViewModel;
      _detail.ViewModel = this.PageViewModel.DetailViewModel;
      _importAction.ViewModel = this.PageViewModel.DetailViewModel;
    }

    protected override void UnbindViewModel()
    {
      _table.ViewModel = null;
      _detail.ViewModel = null;
      _importAction.ViewModel = null;
    }
  }
}
