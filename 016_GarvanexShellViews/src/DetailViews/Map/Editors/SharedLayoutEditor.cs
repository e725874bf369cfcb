/*
 * Provides a button editor that selects a Layout resource and shows its icon and display title.
 * EditValue reads and writes the selected resource's id, with 0 standing for no selection. Writes
 * go through the session's cached item lookup. The button path uses the shared selection dialog
 * and notifies listeners through EditValueChanged only after a confirmed choice.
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
    public class SharedLayoutEditor : GarvanexIconTextEditButton, IEditValue
    {
        /// <summary>
        /// Replaced either by the cache lookup in the EditValue setter or in place by the selection
        /// dialog through the ref argument.
        /// </summary>
        private CentralServer.IResource _resource;

        public SharedLayoutEditor()
        {
            InitializeComponent();
            SimpleButton.Click += this.SimpleButton_Click;
        }

        public object EditValue
        {
            get { return this._resource != null ? this._resource.Id : 0; }
            // The value is read as a nullable int, so null, 0 and non-int values all clear the
            // selection. The display is updated only when a resource is found, and the setter
            // raises no change event. For example, assigning 12 loads cached resource 12 and shows
            // its title.
            set { _resource = (value as int? ?? 0) != 0 ? Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>((int)value) : null; if (_resource != null) UpdateControl(); }
        }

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
            // The filter limits candidates to Layout resources, and the default entry adds a
            // Layout-typed choice with the default title.
            if (Utils.SelectAddableResource
                (
                ref _resource,
                Garvanex.Shell.Properties.Resources.SharedLayoutEditor_SelectAddableResource_Caption,
                Garvanex.Shell.Properties.Resources.SharedLayoutEditor_SelectAddableResource_Caption,
                x => x.Type == CentralServer.ResourceType.Layout,
                new DefaultResource
                    (
                    CentralServer.CSObjectTypes.Layout,
                    CentralServer.ResourceType.Layout,
                    Garvanex.Shell.Properties.Resources.SharedLayoutEditor_DefaultTitle,
                    0
                    )
                ))
            {
                // The control is redrawn first, then EditValueChanged fires, so handlers reading
                // EditValue or the text see the selection already applied.
                UpdateControl();
                OnEditValueChanged();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Flat;
            this.MinimumSize = new System.Drawing.Size(0, 30);
            this.Name = "SharedLayoutEditor";
            this.Size = new System.Drawing.Size(0, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
