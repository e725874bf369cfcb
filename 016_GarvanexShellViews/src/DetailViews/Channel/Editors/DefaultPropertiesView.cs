using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomPropertyGrid;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
    /// <summary>
    /// Shows the properties of the selected overlay items in a property grid, for items whose
    /// properties name no view of their own. With several items selected the first one is shown.
    /// </summary>
    public class DefaultPropertiesView : GarvanexXtraView, IEditor
    {
        private GarvanexPropertyGridControl _propertyGrid;

        public DefaultPropertiesView()
        {
            InitializeComponent();
            ViewModelBinding += DefaultPropertiesView_ViewModelBinding;
            ViewModelUnbinding += DefaultPropertiesView_ViewModelUnbinding;
        }

        public new void Refresh()
        {
            _propertyGrid.Refresh();
        }

        public void Accept()
        {
            _propertyGrid.PostEditor(true);
        }

        private void DefaultPropertiesView_ViewModelBinding(object sender, EventArgs e)
        {
            var items = ViewModel as object[];
            _propertyGrid.SelectedObject = items == null ? ViewModel : (items.Length > 0 ? items[0] : null);
        }

        private void DefaultPropertiesView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _propertyGrid.SelectedObject = null;
        }

        private void InitializeComponent()
        {
            _propertyGrid = new GarvanexPropertyGridControl();
            SuspendLayout();

            _propertyGrid.Dock = DockStyle.Fill;
            _propertyGrid.Name = "_propertyGrid";

            Controls.Add(_propertyGrid);
            Name = "DefaultPropertiesView";
            ResumeLayout(false);
        }
    }
}
