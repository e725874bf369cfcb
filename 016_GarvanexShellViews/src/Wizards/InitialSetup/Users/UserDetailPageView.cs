/*
 * Places a user grid, with Login and Full name columns, docked on the left with Create and Delete
 * beneath it inside the grid's panel; the user editor fills the rest. Binding hands the page's
 * table and editor view models to those child views, ties Create to the page's command and Delete
 * to the table's own DeleteCommand. Unbinding detaches both child views and clears the bindings.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// The users made in the wizard on the left, with Create and Delete, and the editor of the
    /// chosen user on the right.
    /// </summary>
    public class UserDetailPageView : GarvanexXtraView
    {
        private UsersTableView _tableView;
        private UserEditorView _editorView;
        private FlowLayoutPanel _tableButtons;
        private GarvanexSimpleButton _create;
        private GarvanexSimpleButton _delete;

        public UserDetailPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(UserDetailPageViewModel);
        }

        public UserDetailPageViewModel PageViewModel
        {
            get { return (UserDetailPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _tableView.ViewModel = PageViewModel.TableViewModel;
            _editorView.ViewModel = PageViewModel.EditorViewModel;
            ControlBindings.AddCommandBinding(_create, PageViewModel.CreateCommand);
            ControlBindings.AddCommandBinding(_delete, PageViewModel.TableViewModel.DeleteCommand);
        }

        protected override void UnbindViewModel()
        {
            _tableView.ViewModel = null;
            _editorView.ViewModel = null;
            ControlBindings.Clear();
        }

        /// <summary>
        /// The Fill editor is added before the left-docked grid, so the grid docks first and the
        /// editor takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            _tableView = new UsersTableView { Name = "_tableView", Dock = DockStyle.Left, Width = 300 };
            _editorView = new UserEditorView { Name = "_editorView", Dock = DockStyle.Fill };
            _tableButtons = new FlowLayoutPanel { Name = "_tableButtons", Dock = DockStyle.Bottom, Height = 34 };
            _create = new GarvanexSimpleButton { Name = "_create", Text = "Create", Width = 90 };
            _delete = new GarvanexSimpleButton { Name = "_delete", Text = "Delete", Width = 90 };
            _tableButtons.Controls.Add(_create);
            _tableButtons.Controls.Add(_delete);
            _tableView.Controls.Add(_tableButtons);
            Controls.Add(_editorView);
            Controls.Add(_tableView);
            Name = "UserDetailPageView";
            Size = new Size(740, 360);
        }

        private class UsersTableView : TableView
        {
            public UsersTableView()
            {
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UserTableItem, string>("Login", 120, x => x.Title));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UserTableItem, string>("Full name", 160, x => x.FullName));
            }
        }
    }
}
