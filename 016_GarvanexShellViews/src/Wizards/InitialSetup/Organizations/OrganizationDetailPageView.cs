/*
 * Lays out the organization page: a captioned list fills the view, and a bottom strip holds a
 * title box with Add and Remove buttons. Binding hands the list the page's ListViewModel, ties the
 * box to NewTitle and the buttons to the page's commands. Unbinding detaches the list and clears
 * all bindings so another view model can be bound afresh.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// The organizations, a title box with Add, and Remove for a new one.
    /// </summary>
    public class OrganizationDetailPageView : GarvanexXtraView
    {
        private ListView _listView;
        private FlowLayoutPanel _commands;
        private TextEdit _newTitle;
        private GarvanexSimpleButton _add;
        private GarvanexSimpleButton _remove;

        public OrganizationDetailPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(OrganizationDetailPageViewModel);
        }

        /// <summary>
        /// The cast throws if the bound view model is of any other type.
        /// </summary>
        private OrganizationDetailPageViewModel PageViewModel
        {
            get { return (OrganizationDetailPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = PageViewModel;
            _listView.ViewModel = viewModel.ListViewModel;
            // The box updates NewTitle on every keystroke, so Add becomes enabled as soon as the
            // text is not blank.
            ControlBindings.AddBinding(_newTitle, x => x.Text, viewModel, x => x.NewTitle, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_add, viewModel.AddCommand);
            ControlBindings.AddCommandBinding(_remove, viewModel.RemoveCommand);
        }

        protected override void UnbindViewModel()
        {
            _listView.ViewModel = null;
            ControlBindings.Clear();
        }

        private void InitializeComponent()
        {
            _listView = new ListView { Name = "_listView", Caption = "Organizations", Dock = DockStyle.Fill };
            _commands = new FlowLayoutPanel { Name = "_commands", Dock = DockStyle.Bottom, Height = 34 };
            _newTitle = new TextEdit { Name = "_newTitle", Width = 220 };
            _add = new GarvanexSimpleButton { Name = "_add", Text = "Add", Width = 80 };
            _remove = new GarvanexSimpleButton { Name = "_remove", Text = "Remove", Width = 80 };
            _commands.Controls.Add(_newTitle);
            _commands.Controls.Add(_add);
            _commands.Controls.Add(_remove);
            Controls.Add(_listView);
            Controls.Add(_commands);
            Name = "OrganizationDetailPageView";
            Size = new Size(480, 320);
        }
    }
}
