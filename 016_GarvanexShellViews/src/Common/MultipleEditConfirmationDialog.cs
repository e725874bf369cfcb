using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Tools;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Asks whether the listed fields are to be changed on all the selected objects. With "Do not
    /// show again" checked, the answer is kept under the dialog's id and used next time without
    /// asking.
    /// </summary>
    public class MultipleEditConfirmationDialog : GarvanexXtraForm, IDefaultDialogResultProvider
    {
        private readonly Label _label;
        private readonly ListBox _fields;
        private readonly CheckBox _doNotShowAgain;

        private MultipleEditConfirmationDialog(string label, IEnumerable<string> fields, string id)
        {
            Id = id;
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 260);

            _label = new Label { Text = label, Dock = DockStyle.Top, Height = 40, Name = "_label" };
            _fields = new ListBox { Dock = DockStyle.Fill, Name = "_fields" };
            foreach (var field in fields)
            {
                _fields.Items.Add(field);
            }
            _doNotShowAgain = new CheckBox { Text = "Do not show again", Dock = DockStyle.Bottom, Name = "_doNotShowAgain" };

            var footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var no = new Button { Text = "No", DialogResult = DialogResult.No, Name = "_no" };
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Name = "_yes" };
            footer.Controls.Add(no);
            footer.Controls.Add(yes);
            AcceptButton = yes;
            CancelButton = no;

            Controls.Add(_fields);
            Controls.Add(_label);
            Controls.Add(_doNotShowAgain);
            Controls.Add(footer);
        }

        public string Id { get; private set; }

        public bool IsBypass
        {
            get { return _doNotShowAgain.Checked; }
        }

        public static MultipleEditConfirmationDialog CreateForm(string label, IEnumerable<string> fields, string id)
        {
            return new MultipleEditConfirmationDialog(label, fields, id);
        }

        /// <summary>
        /// A stored Yes or No is taken as the answer; anything else shows the dialog.
        /// </summary>
        public bool Apply(DialogResult dialogResult)
        {
            if (dialogResult != DialogResult.Yes && dialogResult != DialogResult.No)
            {
                return false;
            }
            DialogResult = dialogResult;
            return true;
        }
    }
}
