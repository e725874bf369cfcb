/*
 * Lays out a two-column table with a Title label and text box in the first row and Save and Cancel
 * in the second. Binding ties the box to the editor view model's Title and the buttons to its Save
 * and Cancel commands.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    /// <summary>
    /// The title of the user group being edited, with Save and Cancel.
    /// </summary>
    public class UserGroupEditorView : GarvanexXtraView
    {
        private TableLayoutPanel _layout;
        private TextEdit _title;
        private GarvanexSimpleButton _save;
        private GarvanexSimpleButton _cancel;

        public UserGroupEditorView()
        {
            InitializeComponent();
            ViewModelType = typeof(UserGroupEditorViewModel);
        }

        private UserGroupEditorViewModel EditorViewModel
        {
            get { return (UserGroupEditorViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = EditorViewModel;
            // The binding updates on each change, and the Title setter re-evaluates the commands,
            // so Save follows the typed text.
            ControlBindings.AddBinding(_title, x => x.EditValue, viewModel, x => x.Title, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_save, viewModel.SaveCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// The buttons flow right to left, so Cancel, added first, sits at the right edge with Save
        /// to its left.
        /// </summary>
        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel { Name = "_layout", Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            _title = new TextEdit { Name = "_title", Dock = DockStyle.Fill };
            _save = new GarvanexSimpleButton { Name = "_save", Text = "Save", Width = 90 };
            _cancel = new GarvanexSimpleButton { Name = "_cancel", Text = "Cancel", Width = 90 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_save);
            _layout.Controls.Add(new Label { Text = "Title", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            _layout.Controls.Add(_title, 1, 0);
            _layout.Controls.Add(buttons, 1, 1);
            Controls.Add(_layout);
            Name = "UserGroupEditorView";
            Size = new Size(420, 70);
        }
    }
}
