using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Map;
using Garvanex.Controls.Helpers;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
    public partial class GeoMapMarkingDetailView
    {
        #region Fields

        private IContainer components;
        private GarvanexGeoMapEditor _mapEditor;

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoMapMarkingDetailView));
            this._mapEditor = new Garvanex.Controls.Map.GarvanexGeoMapEditor();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.ScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this._mapEditor);
            resources.ApplyResources(this.Panel, "Panel");
            // 
            // ScrollableControl
            // 
            this.ScrollableControl.ControlDockStyle = DockStyle.Fill;
            resources.ApplyResources(this.ScrollableControl, "ScrollableControl");
            // 
            // _mapEditor
            // 
            resources.ApplyResources(this._mapEditor, "_mapEditor");
            this._mapEditor.Name = "_mapEditor";
            // 
            // GeoMapMarkingDetailView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "GeoMapMarkingDetailView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.ScrollableControl.ResumeLayout(false);
            this.ScrollableControl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
