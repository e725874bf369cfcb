/*
 * Builds the users page of the setup wizard: a user list on the left and a permissions editor for
 * the chosen user. The page view model creates both child view models from the parent wizard's
 * users and data set. Each time the list's current item changes, it passes that item's User, or
 * null when there is none, to the permissions view model. The view hands these child view models
 * to its controls on bind, forwards header search text to the permissions view, and undoes all of
 * this on unbind.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    [View(typeof(UserResourcesPageView))]
    public class UserResourcesPageViewModel : Garvanex.Views.PageViewModel
    {
        public UserResourcesPageViewModel(UserWizardViewModel parent)
        {
            ListViewModel = new ListViewModel<UserTableItem>(parent.Users);
            ResourcesViewModel = new UserResourcesViewModel(parent.DataSet);

            ListViewModel.CurrentChanged += ListViewModelCurrentChanged;
        }

        public ListViewModel<UserTableItem> ListViewModel { get; private set; }
        public UserResourcesViewModel ResourcesViewModel { get; private set; }

        private void ListViewModelCurrentChanged(object sender, System.EventArgs e)
        {
            ResourcesViewModel.Current = ListViewModel.Current != null ? ListViewModel.Current.User : null;
        }
    }

    public partial class UserResourcesPageView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        public UserResourcesPageView()
        {
            InitializeComponent();
        }

        public UserResourcesPageViewModel PagePageViewModel
        {
            get { return (UserResourcesPageViewModel) ViewModel; }
        }

        protected override void BindViewModel()
        {
            _listView.ViewModel = PagePageViewModel.ListViewModel;
            _resourcesView.ViewModel = PagePageViewModel.ResourcesViewModel;
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        private void SearchControl_SearchTextChanged(object sender, Controls.Controls.SearchTextChangedEventArgs e)
        {
            _resourcesView.Search(e.SearchString);
        }

        protected override void UnbindViewModel()
        {
            _listView.ViewModel = null;
            _resourcesView.ViewModel = null;
            // Detaching the handler here keeps a later rebind from forwarding each search twice.
            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;
            ControlBindings.Clear();
        }
    }
}
