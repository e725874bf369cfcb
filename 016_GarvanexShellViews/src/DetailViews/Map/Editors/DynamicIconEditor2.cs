/*
 * A DynamicIconEditor whose constructor turns ShowButton off after its own layout setup.
 */
namespace Garvanex.Shell.Views.DetailViews.Map.Editors
{
    public class DynamicIconEditor2 : Garvanex.Shell.Views.DetailViews.Map.Editors.DynamicIconEditor
    {
        public DynamicIconEditor2()
        {
            this.InitializeComponent();
            this.ShowButton = false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ReadonlyIconEditor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
