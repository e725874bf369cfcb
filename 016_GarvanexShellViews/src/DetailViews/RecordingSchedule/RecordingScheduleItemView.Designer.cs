namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
	partial class RecordingScheduleItemView
	{
		/// <summary>
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный компонентом Windows Form Designer

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingScheduleItemView));
			this._dayWrapper = new Controls.UserControls.GarvanexWrapper();
			this._day = new Controls.Controls.GarvanexLookupEdit();
			this._garvanexTimeWrapper = new Controls.UserControls.GarvanexWrapper();
			this._garvanexTimeEdit = new Controls.Controls.GarvanexTimeEdit();
			this._tableLayout = new Controls.Layouts.GarvanexTableLayoutPanel();
			this.flowLayoutPanel1 = new Controls.Layouts.GarvanexFlowLayoutPanel();
			this._recordingProfileEditBox = new Controls.UserControls.GarvanexIconEditBox();
			this.Panel.SuspendLayout();
			this._dayWrapper.Panel.SuspendLayout();
			this._dayWrapper.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._day.Properties)).BeginInit();
			this._garvanexTimeWrapper.Panel.SuspendLayout();
			this._garvanexTimeWrapper.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._garvanexTimeEdit.Properties)).BeginInit();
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
			// Panel
			// 
			resources.ApplyResources(this._dayWrapper.Panel, "_dayWrapper.Panel");
			this._dayWrapper.Panel.Controls.Add(this._day);
			this._dayWrapper.Panel.Name = "Panel";
			// 
			// _day
			// 
			this._day.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Classic;
			this._day.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.UpDown;
			resources.ApplyResources(this._day, "_day");
			this._day.Name = "_day";
			this._day.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) (resources.GetObject("_day.Properties.Buttons"))))});
			// 
			// _garvanexTimeWrapper
			// 
			resources.ApplyResources(this._garvanexTimeWrapper, "_garvanexTimeWrapper");
			this._garvanexTimeWrapper.Name = "_garvanexTimeWrapper";
			// 
			// Panel
			// 
			resources.ApplyResources(this._garvanexTimeWrapper.Panel, "_garvanexTimeWrapper.Panel");
			this._garvanexTimeWrapper.Panel.Controls.Add(this._garvanexTimeEdit);
			this._garvanexTimeWrapper.Panel.Name = "Panel";
			// 
			// _garvanexTimeEdit
			// 
			this._garvanexTimeEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Classic;
			this._garvanexTimeEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.UpDown;
			resources.ApplyResources(this._garvanexTimeEdit, "_garvanexTimeEdit");
			this._garvanexTimeEdit.Name = "_garvanexTimeEdit";
			this._garvanexTimeEdit.Properties.Appearance.Font = ((System.Drawing.Font) (resources.GetObject("_garvanexTimeEdit.Properties.Appearance.Font")));
			this._garvanexTimeEdit.Properties.Appearance.Options.UseFont = true;
			this._garvanexTimeEdit.Properties.AutoHeight = ((bool) (resources.GetObject("_garvanexTimeEdit.Properties.AutoHeight")));
			this._garvanexTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) (resources.GetObject("_garvanexTimeEdit.Properties.Buttons"))))});
			// 
			// _tableLayout
			// 
			resources.ApplyResources(this._tableLayout, "_tableLayout");
			this._tableLayout.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this._tableLayout.Controls.Add(this._recordingProfileEditBox, 0, 1);
			this._tableLayout.Name = "_tableLayout";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._dayWrapper);
			this.flowLayoutPanel1.Controls.Add(this._garvanexTimeWrapper);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _recordingProfileEditBox
			// 
			resources.ApplyResources(this._recordingProfileEditBox, "_recordingProfileEditBox");
			this._recordingProfileEditBox.EditMaximumSize = new System.Drawing.Size(0, 0);
			this._recordingProfileEditBox.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
			this._recordingProfileEditBox.IsButtonVisible = true;
			this._recordingProfileEditBox.Name = "_recordingProfileEditBox";
			// 
			// RecordingScheduleItemView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RecordingScheduleItemView";
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this._dayWrapper.Panel.ResumeLayout(false);
			this._dayWrapper.ResumeLayout(false);
			this._dayWrapper.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this._day.Properties)).EndInit();
			this._garvanexTimeWrapper.Panel.ResumeLayout(false);
			this._garvanexTimeWrapper.ResumeLayout(false);
			this._garvanexTimeWrapper.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this._garvanexTimeEdit.Properties)).EndInit();
			this._tableLayout.ResumeLayout(false);
			this._tableLayout.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Controls.UserControls.GarvanexWrapper _dayWrapper;
		private Controls.UserControls.GarvanexWrapper _garvanexTimeWrapper;
		private Controls.Controls.GarvanexTimeEdit _garvanexTimeEdit;
		private Controls.Layouts.GarvanexTableLayoutPanel _tableLayout;
		private Controls.UserControls.GarvanexIconEditBox _recordingProfileEditBox;
		private Controls.Layouts.GarvanexFlowLayoutPanel flowLayoutPanel1;
		private Controls.Controls.GarvanexLookupEdit _day;
	}
}
