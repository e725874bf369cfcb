/*
 * Shows the wizard's page that links user groups to resources. Binding hands the page model's list
 * and resources models to the child views and sends header search text to the resources view.
 * Unbinding clears both models, removes the search handler and clears the control bindings.
 */
using Garvanex.Controls.Controls;
using Garvanex.Views;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public partial class UserGroupResourcesPageView : GarvanexXtraView
    {
        public UserGroupResourcesPageView()
        {
            InitializeComponent();
        }

        public UserGroupResourcesPageViewModel PagePageViewModel
        {
            get { return (UserGroupResourcesPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _listView.ViewModel = PagePageViewModel.ListViewModel;
            _resourcesView.ViewModel = PagePageViewModel.ResourcesViewModel;
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            // Search filters the resources view, not the group list.
            _resourcesView.Search(e.SearchString);
        }

        protected override void UnbindViewModel()
        {
            _listView.ViewModel = null;
            _resourcesView.ViewModel = null;
            // Removing the handler keeps a later bind from subscribing it twice.
            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;
            ControlBindings.Clear();
        }
    }
}
