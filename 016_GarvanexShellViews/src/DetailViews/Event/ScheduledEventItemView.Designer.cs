namespace Garvanex.Shell.Views.DetailViews.Event
{
    partial class ScheduledEventItemView
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledEventItemView));
            this._dayWrapper = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._day = new Garvanex.Controls.Controls.GarvanexLookupEdit();
            this._garvanexTimeWrapper = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._garvanexTimeEdit = new Garvanex.Controls.Controls.GarvanexTimeEdit();
            this._tableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.flowLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this.Panel.SuspendLayout();
            this._dayWrapper.Panel.SuspendLayout();
            this._dayWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._day.Properties)).BeginInit();
            this._garvanexTimeWrapper.Panel.SuspendLayout();
            this._garvanexTimeWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexTimeEdit.Properties)).BeginInit();
            this._tableLayout.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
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
            // _dayWrapper
            // 
            resources.ApplyResources(this._dayWrapper, "_dayWrapper");
            this._dayWrapper.Name = "_dayWrapper";
            // 
            // _dayWrapper.Panel
            // 
            resources.ApplyResources(this._dayWrapper.Panel, "_dayWrapper.Panel");
            this._dayWrapper.Panel.Controls.Add(this._day);
            this._dayWrapper.Panel.Name = "Panel";
            // 
            // _day
            // 
            this._day.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editable;
            this._day.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(this._day, "_day");
            this._day.Name = "_day";
            this._day.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_day.Properties.Buttons"))))});
            // 
            // _garvanexTimeWrapper
            // 
            resources.ApplyResources(this._garvanexTimeWrapper, "_garvanexTimeWrapper");
            this._garvanexTimeWrapper.Name = "_garvanexTimeWrapper";
            // 
            // _garvanexTimeWrapper.Panel
            // 
            resources.ApplyResources(this._garvanexTimeWrapper.Panel, "_garvanexTimeWrapper.Panel");
            this._garvanexTimeWrapper.Panel.Controls.Add(this._garvanexTimeEdit);
            this._garvanexTimeWrapper.Panel.Name = "Panel";
            // 
            // _garvanexTimeEdit
            // 
            this._garvanexTimeEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editable;
            this._garvanexTimeEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(this._garvanexTimeEdit, "_garvanexTimeEdit");
            this._garvanexTimeEdit.Name = "_garvanexTimeEdit";
            this._garvanexTimeEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_garvanexTimeEdit.Properties.Appearance.Font")));
            this._garvanexTimeEdit.Properties.Appearance.Options.UseFont = true;
            this._garvanexTimeEdit.Properties.AutoHeight = ((bool)(resources.GetObject("_garvanexTimeEdit.Properties.AutoHeight")));
            this._garvanexTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_garvanexTimeEdit.Properties.Buttons"))))});
            // 
            // _tableLayout
            // 
            resources.ApplyResources(this._tableLayout, "_tableLayout");
            this._tableLayout.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this._tableLayout.Name = "_tableLayout";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._dayWrapper);
            this.flowLayoutPanel1.Controls.Add(this._garvanexTimeWrapper);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScheduledEventItemView";
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this._dayWrapper.Panel.ResumeLayout(false);
            this._dayWrapper.ResumeLayout(false);
            this._dayWrapper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._day.Properties)).EndInit();
            this._garvanexTimeWrapper.Panel.ResumeLayout(false);
            this._garvanexTimeWrapper.ResumeLayout(false);
            this._garvanexTimeWrapper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._garvanexTimeEdit.Properties)).EndInit();
            this._tableLayout.ResumeLayout(false);
            this._tableLayout.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion

        private Garvanex.Controls.UserControls.GarvanexWrapper _dayWrapper;
        private Garvanex.Controls.UserControls.GarvanexWrapper _garvanexTimeWrapper;
        private Garvanex.Controls.Controls.GarvanexTimeEdit _garvanexTimeEdit;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _tableLayout;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel flowLayoutPanel1;
        private Garvanex.Controls.Controls.GarvanexLookupEdit _day;
    }
}
