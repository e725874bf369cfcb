/*
 * Shows a read-only, multi-select grid of user group items with an image column and a title
 * column, plus create and delete buttons. The constructor builds the columns once. BindViewModel
 * then connects row visibility, the grid handler, the delete command and the search hook to the
 * current view model, and sets the grid's data source last. UnbindViewModel undoes each of these
 * steps.
 */
using System;
using System.Linq;
using Garvanex.Controls.Buttons;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using Garvanex.Controls.Controls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public partial class UserGroupTableView : GarvanexXtraView
    {
        protected readonly GridViewHandler GridViewHandler;
        protected readonly GridViewBinder GridViewBinder;
        public UserGroupTableView()
        {
            // needed by designer
            InitializeComponent();

            //UI setup
            _gridView.DefaultUi();

            // Columns are added in display order: a filler column, then a fixed-width image column
            // left out of search and sort, then the captioned title column at width 200.
            GridViewBinder = new GridViewBinder(_gridView);
            GridViewBinder
				.AddColumn(c => c.NewFillerColumn(0, "_dummy"))
				.AddColumn(c => c.NewColumn<UserGroupTableItem, ImageType>(GridColumnType.Image, null, 30 , x => x.ImageType )
				    .FormatWith(Garvanex.Shell.Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(ImageStore16.ImageCollection)
					.SetFixedWidth()
					.Search(false)
                    .Sort(false))
                .AddColumn(c => c.NewColumn<UserGroupTableItem, string>(Resources.UserGroupTableView_TitleColumn_Caption, 200, x => x.Title));

            _gridView.MultiSelect(true)
                .Readonly()
                .CapitalizeColumnCaptions();

            GridViewHandler = new GridViewHandler(_gridView);
        }

        public UserGroupTableViewModel UserGroupTableViewModel { get { return (UserGroupTableViewModel)ViewModel; } }
		public DevExpress.XtraEditors.SimpleButton CreateButton { get { return _create; } }

        protected override void BindViewModel()
        {
            // The grid asks the view model whether each row is visible by its data source row
            // index, so the filtering decision stays in the view model and the grid only hides
            // rows.
            GridViewBinder.SetRowVisibilityByDataSourceRowIndex(UserGroupTableViewModel.GetIsItemVisible);

            GridViewHandler.DataSource = UserGroupTableViewModel;

            ControlBindings.AddCommandBinding(_delete, UserGroupTableViewModel.DeleteCommand, BindingOptions.UseCommandCanExecute);

            UserGroupTableViewModel.Searching += UserGroupTableViewModel_Searching;

            _grid.DataSource = UserGroupTableViewModel.ItemsSource;
        }

        /// <summary>
        /// Gives the view model one text getter for each searchable column. The image column is
        /// excluded because it was built with Search(false).
        /// </summary>
        void UserGroupTableViewModel_Searching(object sender, SearchingEventArgs e)
        {
            e.SearchDelegates = GridViewBinder.GetSearchableColumnTextDelegates().ToList();
        }

        protected override void UnbindViewModel()
        {
            // Visibility is reset first so that the row filter tied to this view model does not
            // stay on the grid after the data source is cleared.
            GridViewBinder.ResetVisibility();

            GridViewHandler.DataSource = null;

            _grid.DataSource = null;

            UserGroupTableViewModel.Searching -= UserGroupTableViewModel_Searching;

            ControlBindings.Clear();
        }
    }
}
