namespace Garvanex.Shell.Views
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Garvanex.Infrastructure.Annotations;
	using DevExpress.XtraBars.Alerter;
	using DevExpress.XtraBars.Docking;
	using DevExpress.XtraEditors;
	using DevExpress.XtraTreeList;
	using Garvanex.Controls.Controls;
	public partial class  DialogControlBase : GarvanexXtraUserControl
	{
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Panel Panel;
		private Garvanex.Controls.Controls.GarvanexPanel _bottomPanel;
		protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
		protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _okButton;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancelButton;
		protected internal System.Windows.Forms.Panel _commandPanel;
		protected internal System.Windows.Forms.Panel LeftCommandPanel;
		private Garvanex.Controls.UserControls.GarvanexLine _line;
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogControlBase));
			this.Panel = new System.Windows.Forms.Panel();
			this._bottomPanel = new Garvanex.Controls.Controls.GarvanexPanel();
			this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._line = new Garvanex.Controls.UserControls.GarvanexLine();
			this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._commandPanel = new System.Windows.Forms.Panel();
			this.LeftCommandPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).BeginInit();
			this._bottomPanel.SuspendLayout();
			this._bottomTableLayout.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			this._commandPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			resources.ApplyResources(this.Panel, "Panel");
			this.Panel.Name = "Panel";
			// 
			// _bottomPanel
			// 
			resources.ApplyResources(this._bottomPanel, "_bottomPanel");
			this._bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._bottomPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
			this._bottomPanel.Controls.Add(this._bottomTableLayout);
			this._bottomPanel.Name = "_bottomPanel";
			// 
			// _bottomTableLayout
			// 
			resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
			this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
			this._bottomTableLayout.Controls.Add(this._line, 0, 0);
			this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 1);
			this._bottomTableLayout.Controls.Add(this._commandPanel, 0, 1);
			this._bottomTableLayout.Name = "_bottomTableLayout";
			// 
			// _line
			// 
			resources.ApplyResources(this._line, "_line");
			this._bottomTableLayout.SetColumnSpan(this._line, 2);
			this._line.LineWidth = 1;
			this._line.Name = "_line";
			this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			// 
			// RightCommandPanel 
			// 
			resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
			this.RightCommandPanel.Controls.Add(this._okButton);
			this.RightCommandPanel.Controls.Add(this._cancelButton);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CustomControl;
			this.RightCommandPanel.Name = "RightCommandPanel";
			// 
			// _okButton
			//             
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CustomStyle;
			this._okButton.Name = "_okButton";
			this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _cancelButton 
			// 
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CustomStyle;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _commandPanel 
			//
			resources.ApplyResources(this._commandPanel, "_commandPanel");
			this._commandPanel.Controls.Add(this.LeftCommandPanel);
			this._commandPanel.Name = "_commandPanel";
			// 
			// LeftCommandPanel 
			// 
			resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
			this.LeftCommandPanel.BackColor = System.Drawing.Color.Transparent;
			this.LeftCommandPanel.Name = "LeftCommandPanel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Panel);
			this.Controls.Add(this._bottomPanel);
			this.Name = "DialogControlBase";
			((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).EndInit();
			this._bottomPanel.ResumeLayout(false);
			this._bottomPanel.PerformLayout();
			this._bottomTableLayout.ResumeLayout(false);
			this._bottomTableLayout.PerformLayout();
			this.RightCommandPanel.ResumeLayout(false);
			this.RightCommandPanel.PerformLayout();
			this._commandPanel.ResumeLayout(false);
			this._commandPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
