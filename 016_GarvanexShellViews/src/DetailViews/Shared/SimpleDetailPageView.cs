using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Garvanex.Shell.Views.DetailViews.Shared
{
    /// <summary>
    /// A detail page whose controls stand one under another: the page adds its text boxes, check
    /// boxes, picker boxes and buttons in order and binds them to its view model.
    /// </summary>
    public class SimpleDetailPageView : DetailPageView
    {
        private readonly GarvanexTableLayoutPanel _table;

        public SimpleDetailPageView()
        {
            _table = new GarvanexTableLayoutPanel
            {
                ColumnCount = 1,
                Dock = DockStyle.Top,
                AutoSize = true,
                Name = "_table"
            };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Panel.Controls.Add(_table);
        }

        protected GarvanexTextBox AddTextBox(string caption, bool readOnly = false)
        {
            var box = new GarvanexTextBox { Caption = caption, Name = "_" + caption };
            box.TextEditProperties.ReadOnly = readOnly;
            return AddRow(box);
        }

        protected GarvanexTextBox AddPasswordBox(string caption)
        {
            var box = AddTextBox(caption);
            box.TextEditProperties.PasswordChar = '*';
            return box;
        }

        protected GarvanexCheckBox AddCheckBox(string caption)
        {
            return AddRow(new GarvanexCheckBox { Caption = caption, Name = "_" + caption });
        }

        /// <summary>
        /// A read-only box showing a picked object with a button that picks another.
        /// </summary>
        protected GarvanexIconEditBox AddPickerBox(string caption)
        {
            var box = new GarvanexIconEditBox { Caption = caption, Name = "_" + caption, IsButtonVisible = true };
            box.IconTextEditProperties.ReadOnly = true;
            return AddRow(box);
        }

        protected GarvanexImageComboBox AddComboBox(string caption)
        {
            return AddRow(new GarvanexImageComboBox { Caption = caption, Name = "_" + caption });
        }

        protected GarvanexSimpleButton AddButton(string text)
        {
            var button = AddRow(new GarvanexSimpleButton { Text = text, Name = "_" + text, AutoSize = true });
            button.Dock = DockStyle.None;
            return button;
        }

        private T AddRow<T>(T control) where T : Control
        {
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.Controls.Add(control, 0, _table.RowCount++);
            control.Dock = DockStyle.Fill;
            HideDescription(control);
            return control;
        }

        /// <summary>
        /// Hides the description line of a field that a page builds in code and gives no description.
        /// </summary>
        internal static void HideDescription(Control control)
        {
            var label = control as DetailedLabel;
            if (label != null) label.IsDescriptionVisible = false;
            var checkBox = control as DetailedCheckbox;
            if (checkBox != null) checkBox.IsDescriptionVisible = false;
        }
    }
}
