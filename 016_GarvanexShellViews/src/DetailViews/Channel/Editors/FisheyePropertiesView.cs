/*
 * A property editor for a GarvanexFisheyeUiProperties object. When one is bound, the X, Y and
 * diameter text boxes and the mount-type combo are bound to its properties. The layout places the
 * four controls in a single-column table that sizes itself to their heights.
 */
using System;
using System.Windows.Forms;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
    /// <summary>
    /// Edits the fisheye circle of the dewarp page: its center, its diameter and how the camera is
    /// mounted.
    /// </summary>
    public class FisheyePropertiesView : GarvanexXtraView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _x;
        private GarvanexTextBox _y;
        private GarvanexTextBox _diameter;
        private GarvanexImageComboBox _mountType;

        public FisheyePropertiesView()
        {
            InitializeComponent();
            ViewModelBinding += FisheyePropertiesView_ViewModelBinding;
        }

        /// <summary>
        /// The cast expects the bound view model to be a GarvanexFisheyeUiProperties. The combo's
        /// EditValue is bound to the enum value stored in each item.
        /// </summary>
        private void FisheyePropertiesView_ViewModelBinding(object sender, EventArgs e)
        {
            var vm = (GarvanexFisheyeUiProperties)ViewModel;
            ControlBindings.AddBinding(_x.TextEdit, x => x.EditValue, vm, x => x.X);
            ControlBindings.AddBinding(_y.TextEdit, x => x.EditValue, vm, x => x.Y);
            ControlBindings.AddBinding(_diameter.TextEdit, x => x.EditValue, vm, x => x.Diameter);
            ControlBindings.AddBinding(_mountType.ImageComboBoxEdit, x => x.EditValue, vm, x => x.MountType);
        }

        /// <summary>
        /// Adds the controls to the table in the order X, Y, diameter, mount type, one auto-sized
        /// row each, and hides their descriptions. RowCount is set from the number of rows added.
        /// Every MountTypes value is listed, and captions come from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new GarvanexTableLayoutPanel();
            _x = new GarvanexTextBox();
            _y = new GarvanexTextBox();
            _diameter = new GarvanexTextBox();
            _mountType = new GarvanexImageComboBox();
            _table.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _table.Dock = DockStyle.Top;
            _table.AutoSize = true;
            _table.Name = "_table";
            var row = 0;
            foreach (Control control in new Control[] { _x, _y, _diameter, _mountType })
            {
                _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                _table.Controls.Add(control, 0, row++);
                control.Dock = DockStyle.Fill;
                Shared.SimpleDetailPageView.HideDescription(control);
            }
            _table.RowCount = row;

            _x.Name = "_x";
            _x.Caption = Resources.FisheyePropertiesView_X_Caption;
            _y.Name = "_y";
            _y.Caption = Resources.FisheyePropertiesView_Y_Caption;
            _diameter.Name = "_diameter";
            _diameter.Caption = Resources.FisheyePropertiesView_Diameter_Caption;
            _mountType.Name = "_mountType";
            _mountType.Caption = Resources.FisheyePropertiesView_MountType_Caption;
            foreach (MountTypes type in Enum.GetValues(typeof(MountTypes)))
            {
                _mountType.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(type.ToString(), type));
            }

            Controls.Add(_table);
            Name = "FisheyePropertiesView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
