using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// An action page laid out as a column of captioned fields, each bound by name to a property of
    /// its view model; the target row shows the target and opens the target picker.
    /// </summary>
    public class FieldsActionDetailView : ActionDetailView
    {
        private readonly TableLayoutPanel _table;
        private readonly List<KeyValuePair<Control, string[]>> _fields = new List<KeyValuePair<Control, string[]>>();
        private LabelControl _targetTitle;
        private SimpleButton _changeTarget;

        public FieldsActionDetailView()
        {
            _table = new TableLayoutPanel
            {
                Name = "_table",
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 2,
                Padding = new Padding(8)
            };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Panel.Controls.Add(_table);
            AddText(Properties.Resources.ActionsTableView_TitleColumn_Caption, "Title");
        }

        protected TextEdit AddText(string caption, string propertyName)
        {
            return AddField(new TextEdit(), caption, "EditValue", propertyName);
        }

        protected MemoEdit AddMemo(string caption, string propertyName)
        {
            var memo = AddField(new MemoEdit(), caption, "EditValue", propertyName);
            memo.Height = 90;
            return memo;
        }

        protected SpinEdit AddNumber(string caption, string propertyName)
        {
            return AddField(new SpinEdit(), caption, "EditValue", propertyName);
        }

        protected CheckEdit AddCheck(string caption, string propertyName)
        {
            var check = new CheckEdit { Text = caption, Name = "_" + propertyName, AutoSize = true };
            _table.Controls.Add(check, 1, _table.RowCount);
            _table.RowCount++;
            _fields.Add(new KeyValuePair<Control, string[]>(check, new[] { "Checked", propertyName }));
            return check;
        }

        /// <summary>Adds the row that shows the action's target and the button that changes it.</summary>
        protected void AddTarget(string caption)
        {
            _targetTitle = new LabelControl { Name = "_targetTitle", AutoSize = true };
            _changeTarget = new SimpleButton { Name = "_changeTarget", Text = "...", Width = 30 };
            var row = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
            row.Controls.Add(_targetTitle);
            row.Controls.Add(_changeTarget);
            _table.Controls.Add(new LabelControl { Text = caption, AutoSize = true }, 0, _table.RowCount);
            _table.Controls.Add(row, 1, _table.RowCount);
            _table.RowCount++;
        }

        private T AddField<T>(T control, string caption, string controlProperty, string propertyName) where T : Control
        {
            control.Name = "_" + propertyName;
            control.Dock = DockStyle.Fill;
            _table.Controls.Add(new LabelControl { Text = caption, AutoSize = true }, 0, _table.RowCount);
            _table.Controls.Add(control, 1, _table.RowCount);
            _table.RowCount++;
            _fields.Add(new KeyValuePair<Control, string[]>(control, new[] { controlProperty, propertyName }));
            return control;
        }

        protected override void OnBindViewModel()
        {
            var viewModel = ViewModel;
            if (viewModel == null)
                return;

            foreach (var field in _fields)
            {
                ControlBindings.AddBinding(field.Key, new Binding(field.Value[0], viewModel, field.Value[1], true, DataSourceUpdateMode.OnPropertyChanged));
            }

            var actionViewModel = viewModel as ActionDetailViewModel;
            if (actionViewModel != null && _targetTitle != null)
            {
                ControlBindings.AddBinding(_targetTitle, new Binding("Text", viewModel, "TargetTitle", true, DataSourceUpdateMode.Never));
                ControlBindings.AddCommandBinding(_changeTarget, actionViewModel.ChangeTargetCommand);
            }
        }
    }
}
