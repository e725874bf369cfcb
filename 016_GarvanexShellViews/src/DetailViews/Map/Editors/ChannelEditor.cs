/*
 * An editor control that lets the user pick a device-channel resource and shows its 16-pixel icon
 * and display title. The value it exposes is the resource's Id, with 0 meaning no resource.
 * EditValueChanged fires only after a selection made through the button.
 */
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.Helpers;
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using System;
using System.Windows.Forms;
using Garvanex.Controls.CustomRepositoryItem;

namespace Garvanex.Shell.Views.DetailViews.Map.Editors {
    public class ChannelEditor : Controls.UserControls.GarvanexIconTextEditButton, IEditValue {

        public ChannelEditor() {
            InitializeComponent();
            this.SimpleButton.Click += SimpleButton_Click;
        }

        private IResource _resource;
        private void UpdateControl() {
            this.IconTextEdit.Properties.Image = ImageHelper.GetImage16(_resource);
            this.IconTextEdit.Text = CsObjectHelpers.GetDisplayTitle(_resource);
        }

        public object EditValue {
            get {
                // 0 means nothing is selected.
                return _resource != null ? _resource.Id : 0;
            }
            // Any value that is not a non-zero int clears the resource; a non-zero Id is looked up
            // in the session cache. The display refreshes only when a resource is found, and
            // setting the value never raises EditValueChanged.
            set { _resource = (value as int? ?? 0) != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>((int)value) : null; if (_resource != null) UpdateControl(); }
        }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged() {
            var handler = EditValueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }


        void SimpleButton_Click(object sender, EventArgs e) {
            // _resource is passed by ref so the dialog can replace it; the list is filtered to
            // device channels and offers a default device-channel entry.
            var result = Common.Utils.SelectAddableResource(
                ref _resource, Resources.ChannelEditor_SelectAddableResource_Caption,
                Resources.ChannelEditor_SelectAddableResource_TableCaption,
                x => x.Type == ResourceType.DeviceChannel, new DefaultResource(CSObjectTypes.DeviceChannel,
                    ResourceType.DeviceChannel, Resources.ChannelEditor_DefaultTitle, 0));

            // Only a confirmed selection refreshes the display and notifies listeners.
            if (result) {
                UpdateControl();
                OnEditValueChanged();
            }
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.GarvanexControlProperties.ControlStyle = ControlStyleKind.Editor;
            this.MinimumSize = new System.Drawing.Size(0, 30);
            this.Name = "ChannelEditor";
            this.Size = new System.Drawing.Size(0, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
