/*
 * Builds a two-column table of captions and editors in code, then binds them to a view model by
 * property name. Each Add method creates a control and places its caption in column 0 and the
 * control in column 1 of a new row. It records the control with its control property and the
 * view-model path in _fields; for picker buttons it records the command property name in
 * _commands. Bind turns these records into bindings on a ControlBindings once a view model exists.
 * FieldsDetailPageView puts one table in its page panel and binds it in OnBindViewModel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// A column of captioned editors, each bound by name to a property (or property path) of a view
    /// model; pages built in code put one into their panel.
    /// </summary>
    public class FieldTable
    {
        /// <summary>
        /// Each entry holds a control and a pair: the control property, then the view-model
        /// property path, in the order the fields were added.
        /// </summary>
        private readonly List<KeyValuePair<Control, string[]>> _fields = new List<KeyValuePair<Control, string[]>>();
        /// <summary>
        /// Each entry holds a picker button and the name of the view-model property that holds its
        /// command. Bind looks the name up by reflection.
        /// </summary>
        private readonly List<KeyValuePair<Control, string>> _commands = new List<KeyValuePair<Control, string>>();
        /// <summary>
        /// Controls whose bindings are created with formatting off.
        /// </summary>
        private readonly HashSet<Control> _unformatted = new HashSet<Control>();

        public FieldTable(Control parent)
        {
            // With AutoSize and Dock Top, the table grows with its rows instead of filling the
            // panel.
            Table = new TableLayoutPanel
            {
                Name = "_table",
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 2,
                Padding = new Padding(8)
            };
            // Column 0 fits the widest caption, and column 1 takes the rest of the width.
            Table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            Table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            parent.Controls.Add(Table);
        }

        public TableLayoutPanel Table { get; private set; }

        public TextEdit AddText(string caption, string propertyName)
        {
            return AddField(new TextEdit(), caption, "EditValue", propertyName);
        }

        public TextEdit AddPassword(string caption, string propertyName)
        {
            var edit = AddText(caption, propertyName);
            // The text is masked with '*'. The binding is the same as in AddText.
            edit.Properties.PasswordChar = '*';
            return edit;
        }

        public MemoEdit AddMemo(string caption, string propertyName)
        {
            var memo = AddField(new MemoEdit(), caption, "EditValue", propertyName);
            memo.Height = 90;
            return memo;
        }

        public SpinEdit AddNumber(string caption, string propertyName)
        {
            return AddField(new SpinEdit(), caption, "EditValue", propertyName);
        }

        /// <summary>A drop-down of the given values, its chosen value bound to the property.</summary>
        public ComboBoxEdit AddChoice(string caption, string propertyName, System.Collections.IEnumerable values)
        {
            var combo = AddField(new ComboBoxEdit(), caption, "EditValue", propertyName);
            // The user can only pick one of the listed values and cannot type one.
            combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            foreach (var value in values)
                combo.Properties.Items.Add(value);
            return combo;
        }

        /// <summary>A drop-down whose items the page adds, its chosen item's value bound to the property.</summary>
        public ImageComboBoxEdit AddImageChoice(string caption, string propertyName)
        {
            var combo = AddField(new ImageComboBoxEdit(), caption, "EditValue", propertyName);
            // The item values are passed as they are, not formatted.
            _unformatted.Add(combo);
            return combo;
        }

        public CheckEdit AddCheck(string caption, string propertyName)
        {
            // The check box carries its own caption, so column 0 stays empty. Its name replaces
            // dots, so "Settings.Enabled" becomes "_Settings_Enabled".
            var check = new CheckEdit { Text = caption, Name = "_" + propertyName.Replace(".", "_"), AutoSize = true };
            // RowCount serves as the next free row. After three rows, the check goes into row 3
            // and RowCount becomes 4.
            Table.Controls.Add(check, 1, Table.RowCount);
            Table.RowCount++;
            _fields.Add(new KeyValuePair<Control, string[]>(check, new[] { "Checked", propertyName }));
            return check;
        }

        /// <summary>
        /// A read-only text bound to the property and a button that runs the command named by
        /// commandName (a property of the view model holding an <see cref="ICommand"/>).
        /// </summary>
        public SimpleButton AddPicker(string caption, string textPropertyName, string commandName)
        {
            var text = new LabelControl { Name = "_" + textPropertyName.Replace(".", "_"), AutoSize = true };
            var button = new SimpleButton { Name = "_" + commandName, Text = "...", Width = 30 };
            var row = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
            row.Controls.Add(text);
            row.Controls.Add(button);
            Table.Controls.Add(new LabelControl { Text = caption, AutoSize = true }, 0, Table.RowCount);
            Table.Controls.Add(row, 1, Table.RowCount);
            Table.RowCount++;
            // Because the text is a LabelControl, Bind gives it update mode Never, so it only
            // displays the value.
            _fields.Add(new KeyValuePair<Control, string[]>(text, new[] { "Text", textPropertyName }));
            _commands.Add(new KeyValuePair<Control, string>(button, commandName));
            return button;
        }

        private T AddField<T>(T control, string caption, string controlProperty, string propertyName) where T : Control
        {
            // Names come from the bound path, so two fields bound to the same property would get
            // the same name.
            control.Name = "_" + propertyName.Replace(".", "_");
            control.Dock = DockStyle.Fill;
            Table.Controls.Add(new LabelControl { Text = caption, AutoSize = true }, 0, Table.RowCount);
            Table.Controls.Add(control, 1, Table.RowCount);
            Table.RowCount++;
            _fields.Add(new KeyValuePair<Control, string[]>(control, new[] { controlProperty, propertyName }));
            return control;
        }

        public void Bind(ControlBindings bindings, object viewModel)
        {
            // With no view model, no binding is created at all.
            if (viewModel == null)
                return;

            foreach (var field in _fields)
            {
                // Labels are one-way; editors write back every time their control property
                // changes.
                var mode = field.Key is LabelControl ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnPropertyChanged;
                // Formatting is on except for controls in _unformatted, whose item values go to
                // the property as they are.
                bindings.AddBinding(field.Key, new Binding(field.Value[0], viewModel, field.Value[1], !_unformatted.Contains(field.Key), mode));
            }

            foreach (var command in _commands)
            {
                // The command is looked up by name on the view model's runtime type. A missing
                // property, or a value that is not an ICommand, leaves the button unbound without
                // an error.
                var property = viewModel.GetType().GetProperty(command.Value);
                var value = property == null ? null : property.GetValue(viewModel, null) as ICommand;
                if (value != null)
                    bindings.AddCommandBinding(command.Key, value);
            }
        }
    }

    /// <summary>A detail page laid out as a <see cref="FieldTable"/>.</summary>
    public class FieldsDetailPageView : DetailPageView
    {
        public FieldsDetailPageView()
        {
            // The table exists once the constructor ends, so derived constructors can add fields
            // to it.
            Fields = new FieldTable(Panel);
        }

        protected FieldTable Fields { get; private set; }

        protected override void OnBindViewModel()
        {
            Fields.Bind(ControlBindings, ViewModel);
        }
    }
}
