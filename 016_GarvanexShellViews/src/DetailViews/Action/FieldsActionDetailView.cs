namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// An action page laid out as a column of captioned fields, each bound by name to a property of
    /// its view model; the target row shows the target and opens the target picker.
    /// </summary>
    public class FieldsActionDetailView : ActionDetailView
    {
        public FieldsActionDetailView()
        {
            Fields = new FieldTable(Panel);
            Fields.AddText(Properties.Resources.ActionsTableView_TitleColumn_Caption, "Title");
        }

        protected FieldTable Fields { get; private set; }

        protected void AddTarget(string caption)
        {
            Fields.AddPicker(caption, "TargetTitle", "ChangeTargetCommand");
        }

        protected override void OnBindViewModel()
        {
            Fields.Bind(ControlBindings, ViewModel);
        }
    }
}
