/*
 * Provides a button editor that selects a door configuration resource and shows its icon and
 * title. EditValue exposes the chosen resource's id as a boxed int, with 0 meaning none. Setting
 * EditValue looks the id up in the session's data cache. Clicking the button runs the shared
 * selection dialog and raises EditValueChanged only when a selection is made.
 */
using System;
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Map.Editors
{
    public class DoorEditor : GarvanexIconTextEditButton, IEditValue
    {
        /// <summary>
        /// Holds the selected resource. The button handler overwrites it through the ref argument,
        /// and the EditValue setter replaces it from the cache.
        /// </summary>
        private CentralServer.IResource _resource;

        public DoorEditor()
        {
            InitializeComponent();
            SimpleButton.Click += this.SimpleButton_Click;
        }

        /// <summary>
        /// Any value that is not a nonzero boxed int, such as null, 0 or a string, clears the
        /// resource. The setter refreshes the display only for a found resource and never raises
        /// EditValueChanged. For example, setting 7 loads cached resource 7 and shows its icon and
        /// title.
        /// </summary>
        public Object EditValue { get { return _resource != null ? _resource.Id : 0; } set { _resource = (value as int? ?? 0) != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>((int)value) : null; if (_resource != null) UpdateControl(); } }

        public event System.EventHandler EditValueChanged;

        void UpdateControl()
        {
            IconTextEdit.Properties.Image = Garvanex.Shell.Helpers.ImageHelper.GetImage16(_resource);
            IconTextEdit.Text = Garvanex.Shell.Helpers.CsObjectHelpers.GetDisplayTitle(_resource);
        }

        protected virtual void OnEditValueChanged()
        {
            var handler = EditValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void SimpleButton_Click(object sender, System.EventArgs e)
        {
            // Offers only DoorConfig resources plus a default DoorConfig entry, and passes the
            // same caption string for both text arguments.
            if (Utils.SelectAddableResource
                (
                ref _resource,
                Garvanex.Shell.Properties.Resources.DoorEditor_SelectAddableResource_Caption,
                Garvanex.Shell.Properties.Resources.DoorEditor_SelectAddableResource_Caption,
                x => x.Type == CentralServer.ResourceType.DoorConfig,
                new DefaultResource
                    (
                    CentralServer.CSObjectTypes.DoorConfig,
                    CentralServer.ResourceType.DoorConfig,
                    Garvanex.Shell.Properties.Resources.DoorEditor_DefaultTitle,
                    0
                    )
                ))
            {
                // Refreshes the display before raising the event, so listeners see the new title
                // and image along with the new EditValue.
                UpdateControl();
                OnEditValueChanged();
            }
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Flat;
            this.MinimumSize = new System.Drawing.Size(0, 30);
            this.Name = "DoorEditor";
            this.Size = new System.Drawing.Size(0, 30);
            ((System.ComponentModel.ISupportInitialize)(this.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
