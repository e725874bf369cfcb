/*
 * A DynamicIconEditor fixed as read-only with its button hidden, both set after
 * InitializeComponent runs.
 */
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.Map.Editors {
    public class ReadonlyIconEditor : DynamicIconEditor {
        public ReadonlyIconEditor() {
            InitializeComponent();
            IsReadOnly = true;
            ShowButton = false;
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ReadonlyIconEditor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
