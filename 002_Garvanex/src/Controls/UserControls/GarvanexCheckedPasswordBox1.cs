using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Editors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control implements the descriptive <see cref="GarvanexCheckEdit"/> object. Including object <see cref="TextEdit" />.
    /// Characters entered in the TextEdit are shown as the system password character.
    /// </summary>
    public partial class GarvanexCheckedPasswordBox1 : GarvanexCheckedTextBox1
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexCheckedPasswordBox1"/> class.
        /// </summary>
        public GarvanexCheckedPasswordBox1()
        {
            this.InitializeComponent();
            // The base constructor has already created the text edit, so it can be masked here.
            this.TextEdit.Properties.UseSystemPasswordChar = true;
            this.CheckEdit.CheckStateChanged += this.CheckEditCheckStateChanged;
        }
        #endregion

        #region Private Methods
        private void CheckEditCheckStateChanged(object sender, EventArgs e)
        {
            // Leaving Checked, to either Unchecked or Indeterminate, discards the typed password.
            // The empty test skips a redundant Text assignment.
            if (this.CheckEdit.CheckState != CheckState.Checked && !string.IsNullOrEmpty(this.TextEdit.Text))
            {
                this.TextEdit.Text = string.Empty;
            }
        }
        #endregion
    }
}
