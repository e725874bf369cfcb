namespace Garvanex.Shell.Views.DetailViews.Storage
{
    partial class DurationQuotaPageView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DurationQuotaPageView));
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._enableDurationQuota = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._storageDurationLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._storageDuration = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._storageDurationUnit = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            this._storageDurationNote = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexViewHeaderControl1 = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._enableDurationQuota.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._storageDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._storageDurationUnit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._panel);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._panel.Controls.Add(this._table);
            this._panel.Name = "_panel";
            this._panel.OverrideGetPreferredSize = true;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._enableDurationQuota, 0, 1);
            this._table.Controls.Add(this.garvanexLabel1, 0, 0);
            this._table.Controls.Add(this._storageDurationLabel, 0, 2);
            this._table.Controls.Add(this._storageDuration, 1, 2);
            this._table.Controls.Add(this._storageDurationUnit, 2, 2);
            this._table.Controls.Add(this._storageDurationNote, 0, 3);
            this._table.Name = "_table";
            // 
            // _enableDurationQuota
            // 
            this._table.SetColumnSpan(this._enableDurationQuota, 4);
            this._enableDurationQuota.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._enableDurationQuota.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._enableDurationQuota, "_enableDurationQuota");
            this._enableDurationQuota.Name = "_enableDurationQuota";
            this._enableDurationQuota.Properties.AutoHeight = ((bool)(resources.GetObject("_enableDurationQuota.Properties.AutoHeight")));
            this._enableDurationQuota.Properties.AutoWidth = true;
            this._enableDurationQuota.Properties.Caption = resources.GetString("_enableDurationQuota.Properties.Caption");
            // 
            // garvanexLabel1
            // 
            resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
            this._table.SetColumnSpan(this.garvanexLabel1, 4);
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Title;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            this.garvanexLabel1.Name = "garvanexLabel1";
            // 
            // _storageDurationLabel
            // 
            this._storageDurationLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._storageDurationLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            resources.ApplyResources(this._storageDurationLabel, "_storageDurationLabel");
            this._storageDurationLabel.Name = "_storageDurationLabel";
            // 
            // _storageDuration
            // 
            this._storageDuration.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._storageDuration.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._storageDuration, "_storageDuration");
            this._storageDuration.Name = "_storageDuration";
            this._storageDuration.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("_storageDuration.Properties.Mask.AutoComplete")));
            this._storageDuration.Properties.Mask.EditMask = resources.GetString("_storageDuration.Properties.Mask.EditMask");
            this._storageDuration.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("_storageDuration.Properties.Mask.MaskType")));
            this._storageDuration.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("_storageDuration.Properties.Mask.ShowPlaceHolders")));
            // 
            // _storageDurationUnit
            // 
            this._storageDurationUnit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._storageDurationUnit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._storageDurationUnit, "_storageDurationUnit");
            this._storageDurationUnit.Name = "_storageDurationUnit";
            this._storageDurationUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_storageDurationUnit.Properties.Buttons"))))});
            // 
            // _storageDurationNote
            // 
            this._storageDurationNote.Appearance.Image = Images.icon_16_yellow_alert;
            this._storageDurationNote.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            resources.ApplyResources(this._storageDurationNote, "_storageDurationNote");
            this._table.SetColumnSpan(this._storageDurationNote, 4);
            this._storageDurationNote.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Note;
            this._storageDurationNote.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Note;
            this._storageDurationNote.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this._storageDurationNote.Name = "_storageDurationNote";
            // 
            // garvanexViewHeaderControl1
            // 
            resources.ApplyResources(this.garvanexViewHeaderControl1, "garvanexViewHeaderControl1");
            resources.ApplyResources(this.garvanexViewHeaderControl1.ControlPanel, "garvanexViewHeaderControl1.Panel");
            this.garvanexViewHeaderControl1.ControlPanel.Name = "Panel";
            this.garvanexViewHeaderControl1.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
            this.garvanexViewHeaderControl1.IsFormHeader = true;
            this.garvanexViewHeaderControl1.Name = "garvanexViewHeaderControl1";
            // 
            // DurationQuotaPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Controls.Add(this.garvanexViewHeaderControl1);
            this.Name = "DurationQuotaPageView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._enableDurationQuota.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._storageDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._storageDurationUnit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl garvanexViewHeaderControl1;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel1;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _enableDurationQuota;
        private Garvanex.Controls.Controls.GarvanexLabel _storageDurationLabel;
        private Garvanex.Controls.Controls.GarvanexTextEdit _storageDuration;
        private Garvanex.Controls.Controls.GarvanexLookupEdit _storageDurationUnit;
        private Garvanex.Controls.Controls.GarvanexLabel _storageDurationNote;
        private Garvanex.Controls.Controls.GarvanexPanel _panel;
    }
}
