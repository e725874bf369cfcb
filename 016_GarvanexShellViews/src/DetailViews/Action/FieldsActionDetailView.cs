using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// An action page laid out as a column of captioned fields, each bound by name to a property of
    /// its view model: the action type first, then the title; the target row shows the target and
    /// opens the target picker.
    /// </summary>
    public class FieldsActionDetailView : ActionDetailView
    {
        private readonly ImageComboBoxEdit _actionType;

        public FieldsActionDetailView()
        {
            Fields = new FieldTable(Panel);
            _actionType = Fields.AddImageChoice(Properties.Resources.ActionsTableView_ActionTypeDisplayNameColumn_Caption, "ActionType");
            Fields.AddText(Properties.Resources.ActionsTableView_TitleColumn_Caption, "Title");
        }

        protected FieldTable Fields { get; private set; }

        protected void AddTarget(string caption)
        {
            Fields.AddPicker(caption, "TargetTitle", "ChangeTargetCommand");
        }

        protected override void OnBindViewModel()
        {
            // A new action offers the types that may be created, an existing one every known type;
            // the type can be changed only while the action is new.
            var viewModel = ViewModel as ActionDetailViewModel;
            var parent = viewModel == null ? null : viewModel.ParentViewModel as ActionViewModel;
            if (parent != null)
            {
                _actionType.Properties.Items.Clear();
                foreach (var type in viewModel.IsNew ? parent.KnownNewActionTypes : parent.KnownActionTypes)
                    _actionType.Properties.Items.Add(new ImageComboBoxItem(Garvanex.Data.Localization.Utils.GetDisplayName(type), type, -1));
                _actionType.Enabled = viewModel.IsActionTypeChangeAllowed;
            }
            Fields.Bind(ControlBindings, ViewModel);
        }
    }
}
