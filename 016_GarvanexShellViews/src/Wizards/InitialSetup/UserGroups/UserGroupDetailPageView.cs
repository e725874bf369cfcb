/*
 * Shows the wizard's user group page. Binding hands the page model's table and editor models to
 * the child views, wires the table's create button to CreateCommand and sends header search text
 * to the table's search. Unbinding detaches all of these again.
 */
using Garvanex.Controls.Controls;
using Garvanex.Views;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public partial class UserGroupDetailPageView : GarvanexXtraView
    {
        public UserGroupDetailPageView()
        {
            InitializeComponent();
        }

        public UserGroupDetailPageViewModel PageViewModel
        {
            // Throws if ViewModel holds some other type.
            get { return (UserGroupDetailPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _tableView.ViewModel = PageViewModel.TableViewModel;
            _editorView.ViewModel = PageViewModel.EditorViewModel;

            ControlBindings.AddCommandBinding(_tableView.CreateButton, PageViewModel.CreateCommand);
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            _tableView.UserGroupTableViewModel.Search(e.SearchString);
        }

        protected override void UnbindViewModel()
        {
            _tableView.ViewModel = null;
            _editorView.ViewModel = null;
            // Unsubscribing here keeps a later rebind from adding a second handler that would run
            // every search twice.
            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;
            ControlBindings.Clear();
        }
    }
}
