/*
 * Shows the resources related to an object: when a view model binds, its ItemsModel goes to the
 * tree list, unbinding detaches it and clears bindings, and searches pass straight to the tree
 * list.
 */
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Shared.Relations
{
  public partial class RelatedResourcesPageView : GarvanexXtraView, ISearchable
  {
    public RelatedResourcesPageView()
    {
      InitializeComponent();
      this.ViewModelType = typeof (RelatedResourcesPageViewModel);

      this.ViewModelBinding += RelationsPageView_ViewModelBinding;
      this.ViewModelUnbinding += RelationsPageView_ViewModelUnbinding;
    }

    void RelationsPageView_ViewModelUnbinding(object sender, System.EventArgs e)
    {
      _treeList.ViewModel = null;
      this.ControlBindings.Clear();
    }

    void RelationsPageView_ViewModelBinding(object sender, System.EventArgs e)
    {
      // The cast assumes a RelatedResourcesPageViewModel, matching the ViewModelType set in the
      // constructor.
      var viewModel = (RelatedResourcesPageViewModel) this.ViewModel;

      _treeList.ViewModel = viewModel.ItemsModel;
    }

    public void Search(string criteria)
    {
      _treeList.Search(criteria);
    }
  }
}
