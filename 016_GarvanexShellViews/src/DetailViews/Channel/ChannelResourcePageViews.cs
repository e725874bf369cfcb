/*
 * A generic page for any ChannelLinkPageViewModel. It has a picker box that shows the linked
 * object's text and image, a button inside the box bound to SelectCommand, and a separate Clear
 * button bound to ClearCommand. The audio page and the data source page only supply the caption.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// A channel page showing the linked object with buttons to pick another or clear it.
    /// </summary>
    public class ChannelLinkPageView : SimpleDetailPageView
    {
        private readonly GarvanexIconEditBox _linked;
        private readonly GarvanexSimpleButton _clear;

        /// <summary>
        /// The caption labels the picker box. The controls are created here, before any view model
        /// is bound.
        /// </summary>
        public ChannelLinkPageView(string caption)
        {
            _linked = AddPickerBox(caption);
            _clear = AddButton(Resources.ChannelLinkPageView_Clear_Text);
        }

        /// <summary>
        /// The heading is hidden when Title is null or empty. The picker's text and image are bound
        /// one way, so the box only displays the link, and the link changes only through the two
        /// commands.
        /// </summary>
        protected override void OnBindViewModel()
        {
            var vm = (ChannelLinkPageViewModel)ViewModel;
            Header.Text = vm.Title;
            Header.Visible = !string.IsNullOrEmpty(vm.Title);
            ControlBindings.AddOneWayBinding(_linked.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.LinkedId.Text);
            ControlBindings.AddOneWayBinding(_linked.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.LinkedId.Image);
            ControlBindings.AddCommandBinding(_linked.GarvanexIconTextEditButton.SimpleButton, vm.SelectCommand);
            ControlBindings.AddCommandBinding(_clear, vm.ClearCommand);
        }
    }

    /// <summary>
    /// The channel's Audio page.
    /// </summary>
    public class AudioConfigurationView : ChannelLinkPageView
    {
        /// <summary>
        /// The only difference from the data source page is the caption. Which object is linked is
        /// decided by the view model bound to this view.
        /// </summary>
        public AudioConfigurationView()
            : base(Resources.AudioConfigurationView_AudioSource_Caption)
        {
        }
    }

    /// <summary>
    /// The channel's Data source page.
    /// </summary>
    public class DataSourceConfigurationView : ChannelLinkPageView
    {
        public DataSourceConfigurationView()
            : base(Resources.DataSourceConfigurationView_DataSource_Caption)
        {
        }
    }
}
