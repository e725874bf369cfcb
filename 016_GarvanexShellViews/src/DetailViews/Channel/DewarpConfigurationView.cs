/*
 * The channel's dewarp page, built with the base page's helpers: a check box, a mount-type combo
 * and three text boxes. Once a DewarpConfigurationViewModel is bound, each control is bound to the
 * matching view model property, and the view model checks the ranges.
 */
using System;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// The channel's Dewarp page.
    /// </summary>
    public class DewarpConfigurationView : SimpleDetailPageView
    {
        private readonly GarvanexCheckBox _isEnabled;
        private readonly GarvanexImageComboBox _mountType;
        private readonly GarvanexTextBox _centerX;
        private readonly GarvanexTextBox _centerY;
        private readonly GarvanexTextBox _diameter;

        public DewarpConfigurationView()
        {
            _isEnabled = AddCheckBox(Resources.DewarpConfigurationView_IsEnabled_Caption);
            _mountType = AddComboBox(Resources.FisheyePropertiesView_MountType_Caption);
            // Lists every MountTypes member, with its name as the text and the enum value itself
            // as the item value. This lets the combo's EditValue bind directly to the view model's
            // MountType.
            foreach (MountTypes type in Enum.GetValues(typeof(MountTypes)))
                _mountType.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(type.ToString(), type));
            _centerX = AddTextBox(Resources.FisheyePropertiesView_X_Caption);
            _centerY = AddTextBox(Resources.FisheyePropertiesView_Y_Caption);
            _diameter = AddTextBox(Resources.FisheyePropertiesView_Diameter_Caption);
        }

        /// <summary>
        /// The heading is hidden when the title is empty. The bindings use AddBinding, unlike the
        /// link pages' one-way bindings, so edits in the controls reach the view model, where the
        /// 0-to-1 rules apply.
        /// </summary>
        protected override void OnBindViewModel()
        {
            var vm = (DewarpConfigurationViewModel)ViewModel;
            Header.Text = vm.Title;
            Header.Visible = !string.IsNullOrEmpty(vm.Title);
            ControlBindings.AddBinding(_isEnabled.CheckEdit, x => x.Checked, vm, x => x.IsEnabled);
            ControlBindings.AddBinding(_mountType.ImageComboBoxEdit, x => x.EditValue, vm, x => x.MountType);
            ControlBindings.AddBinding(_centerX.TextEdit, x => x.EditValue, vm, x => x.CenterX);
            ControlBindings.AddBinding(_centerY.TextEdit, x => x.EditValue, vm, x => x.CenterY);
            ControlBindings.AddBinding(_diameter.TextEdit, x => x.EditValue, vm, x => x.Diameter);
        }
    }
}
