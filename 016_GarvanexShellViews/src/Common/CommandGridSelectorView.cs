/*
 * Adds a strip of command buttons above the selector grid, one for each action of the bound view
 * model, and builds three unbound columns that read each row's icon, id and type name. The buttons
 * are created when a view model is bound and disposed when it is unbound, so the strip only holds
 * the actions of the current view model.
 */
using System.Drawing;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Grid selector of resources with the view model's actions (such as creating a new object) as
    /// buttons above the grid. The image, id and type columns are made here; derived views add
    /// them to the grid in the order they want.
    /// </summary>
    public class CommandGridSelectorView<T> : GridSelectorViewBase<T> where T : class, IResource
    {
        protected readonly GridColumnBinder _imageColumn;
        protected readonly GridColumnBinder _idColumn;
        protected readonly GridColumnBinder _typeColumn;
        private readonly FlowLayoutPanel _commands;

        public CommandGridSelectorView()
        {
            // The grid is docked Fill, so it must end up frontmost: bringing the strip to the
            // front and then the grid lays out the strip below the caption, and the grid takes the
            // space that is left.
            _commands = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "_commands" };
            Controls.Add(_commands);
            _commands.BringToFront();
            _gridControl.BringToFront();

            // The icon column has no caption, is 30 pixels wide and takes its 16-pixel image from
            // the row's type.
            _imageColumn = GridViewBinder.NewColumn<T, Image>(GridColumnType.Image, null, 30,
                DevExpress.Data.UnboundColumnType.Object, x => ImageHelper.GetImage16(x.Type));
            _idColumn = GridViewBinder.NewColumn<T, int>(GridColumnType.Number, Resources.ResourceGridControl_UnboundColumnId_Caption, 75,
                DevExpress.Data.UnboundColumnType.Integer, x => x.Id);
            // ShowIds is read once here, so changing the setting does not affect views that
            // already exist.
            _idColumn.GridColumn.Visible = Settings.Default.ShowIds;
            _typeColumn = GridViewBinder.NewColumn<T, string>(GridColumnType.Text, Resources.ResourceGridControl_TypeColumn_Caption, 200,
                DevExpress.Data.UnboundColumnType.String, x => x.Type.GetCsObjectInfo().Name);

            ViewModelBinding += CommandGridSelectorView_ViewModelBinding;
            ViewModelUnbinding += CommandGridSelectorView_ViewModelUnbinding;
        }

        private void CommandGridSelectorView_ViewModelBinding(object sender, System.EventArgs e)
        {
            // The grid's selection mode follows the view model on each bind.
            _gridView.OptionsSelection.MultiSelect = SelectorViewModel.IsMultiSelect;
            foreach (var action in SelectorViewModel.Actions)
            {
                // Each action gets its own button, bound to the action as a command.
                var button = new GarvanexSimpleButton { Text = action.Text, AutoSize = true };
                ControlBindings.AddCommandBinding(button, action);
                _commands.Controls.Add(button);
            }
        }

        private void CommandGridSelectorView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            // Each button is disposed and the strip is emptied, so the next binding builds a fresh
            // set.
            foreach (Control button in _commands.Controls)
            {
                button.Dispose();
            }
            _commands.Controls.Clear();
        }
    }
}
