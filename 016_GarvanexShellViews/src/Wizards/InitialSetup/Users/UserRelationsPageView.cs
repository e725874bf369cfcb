/*
 * Places a user list beside a group selector. Binding hands the page view model's list and
 * relations models to the two child views and routes header search text to the selector. Unbinding
 * clears both views and detaches the handler.
 */
using Garvanex.Shell.ViewModels;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
	public partial class UserRelationsPageView : Garvanex.Controls.Controls.GarvanexXtraView
    {
		public UserRelationsPageView()
		{
			//needed by designer
			InitializeComponent();
		}

        public UserRelationsPageViewModel PagePageViewModel
        {
            get { return (UserRelationsPageViewModel) ViewModel; }
        }

		protected override void BindViewModel()
		{
            _listView.ViewModel = PagePageViewModel.ListViewModel;
            _resourcesView.ViewModel = PagePageViewModel.RelationsViewModel;

            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
		}

        /// <summary>
        /// Search text filters only the group selector, not the user list.
        /// </summary>
        void SearchControl_SearchTextChanged(object sender, Garvanex.Controls.Controls.SearchTextChangedEventArgs e)
        {
            _resourcesView.Search(e.SearchString);
        }

        protected override void UnbindViewModel()
		{
            _listView.ViewModel = null;
            _resourcesView.ViewModel = null;

            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;

            ControlBindings.Clear();
		}
	}
}
