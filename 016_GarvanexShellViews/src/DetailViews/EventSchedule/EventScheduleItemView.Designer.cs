namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    partial class EventScheduleItemView
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventScheduleItemView));
            this._tableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._dayTo = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._wrapperTimeFrom = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._timeFrom = new Garvanex.Controls.Controls.GarvanexTimeEdit();
            this._wrapperTimeTo = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._timeTo = new Garvanex.Controls.Controls.GarvanexTimeEdit();
            this._dayFrom = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this.Panel.SuspendLayout();
            this._tableLayout.SuspendLayout();
            this._wrapperTimeFrom.Panel.SuspendLayout();
            this._wrapperTimeFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeFrom.Properties)).BeginInit();
            this._wrapperTimeTo.Panel.SuspendLayout();
            this._wrapperTimeTo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeTo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.Controls.Add(this._tableLayout);
            // 
            // LeftCommandPanel
            // 
            resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
            // 
            // _tableLayout
            // 
            resources.ApplyResources(this._tableLayout, "_tableLayout");
            this._tableLayout.Controls.Add(this._dayTo, 0, 1);
            this._tableLayout.Controls.Add(this._wrapperTimeFrom, 1, 0);
            this._tableLayout.Controls.Add(this._wrapperTimeTo, 1, 1);
            this._tableLayout.Controls.Add(this._dayFrom, 0, 0);
            this._tableLayout.Name = "_tableLayout";
            // 
            // _dayTo
            // 
            resources.ApplyResources(this._dayTo, "_dayTo");
            this._dayTo.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._dayTo.Name = "_dayTo";
            // 
            // _wrapperTimeFrom
            // 
            resources.ApplyResources(this._wrapperTimeFrom, "_wrapperTimeFrom");
            this._wrapperTimeFrom.Name = "_wrapperTimeFrom";
            // 
            // _wrapperTimeFrom.Panel
            // 
            resources.ApplyResources(this._wrapperTimeFrom.Panel, "_wrapperTimeFrom.Panel");
            this._wrapperTimeFrom.Panel.Controls.Add(this._timeFrom);
            this._wrapperTimeFrom.Panel.Name = "Panel";
            // 
            // _timeFrom
            // 
            this._timeFrom.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Edit;
            this._timeFrom.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.TimeEdit;
            resources.ApplyResources(this._timeFrom, "_timeFrom");
            this._timeFrom.Name = "_timeFrom";
            this._timeFrom.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_timeFrom.Properties.Appearance.Font")));
            this._timeFrom.Properties.Appearance.Options.UseFont = true;
            this._timeFrom.Properties.AutoHeight = ((bool)(resources.GetObject("_timeFrom.Properties.AutoHeight")));
            this._timeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_timeFrom.Properties.Buttons"))))});
            // 
            // _wrapperTimeTo
            // 
            resources.ApplyResources(this._wrapperTimeTo, "_wrapperTimeTo");
            this._wrapperTimeTo.Name = "_wrapperTimeTo";
            // 
            // _wrapperTimeTo.Panel
            // 
            resources.ApplyResources(this._wrapperTimeTo.Panel, "_wrapperTimeTo.Panel");
            this._wrapperTimeTo.Panel.Controls.Add(this._timeTo);
            this._wrapperTimeTo.Panel.Name = "Panel";
            // 
            // _timeTo
            // 
            this._timeTo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Edit;
            this._timeTo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.TimeEdit;
            resources.ApplyResources(this._timeTo, "_timeTo");
            this._timeTo.Name = "_timeTo";
            this._timeTo.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_timeTo.Properties.Appearance.Font")));
            this._timeTo.Properties.Appearance.Options.UseFont = true;
            this._timeTo.Properties.AutoHeight = ((bool)(resources.GetObject("_timeTo.Properties.AutoHeight")));
            this._timeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_timeTo.Properties.Buttons"))))});
            // 
            // _dayFrom
            // 
            resources.ApplyResources(this._dayFrom, "_dayFrom");
            this._dayFrom.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._dayFrom.Name = "_dayFrom";
            // 
            // EventScheduleItemView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EventScheduleItemView";
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this._tableLayout.ResumeLayout(false);
            this._tableLayout.PerformLayout();
            this._wrapperTimeFrom.Panel.ResumeLayout(false);
            this._wrapperTimeFrom.ResumeLayout(false);
            this._wrapperTimeFrom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeFrom.Properties)).EndInit();
            this._wrapperTimeTo.Panel.ResumeLayout(false);
            this._wrapperTimeTo.ResumeLayout(false);
            this._wrapperTimeTo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeTo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _tableLayout;
        private Garvanex.Controls.UserControls.GarvanexWrapper _wrapperTimeTo;
        private Garvanex.Controls.Controls.GarvanexTimeEdit _timeTo;
        private Garvanex.Controls.UserControls.GarvanexWrapper _wrapperTimeFrom;
        private Garvanex.Controls.Controls.GarvanexTimeEdit _timeFrom;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _dayFrom;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _dayTo;
    }
}
