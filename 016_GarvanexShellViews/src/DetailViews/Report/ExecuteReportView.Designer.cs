using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using DevExpress.XtraPdfViewer;

using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Helpers;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	partial class ExecuteReportView
	{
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ExecuteReportView));
			this._footer = new GarvanexViewFooterControl();
			this._buttons = new GarvanexFlowLayoutPanel();
			this._ok = new GarvanexSimpleButton();
			this._header = new GarvanexViewHeaderControl();
			this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._progress = new Garvanex.Controls.Controls.GarvanexMarqueeProgressbar();
			this._pdfViewer = new Garvanex.Controls.UserControls.GarvanexPdfViewerControl();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this._buttons.SuspendLayout();
			this.garvanexTableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._progress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _footer
			// 
			resources.ApplyResources(this._footer, "_footer");
			this._footer.Name = "_footer";
			// 
			// _footer.Panel
			// 
			resources.ApplyResources(this._footer.Panel, "_footer.Panel");
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add(this._buttons);
			this._footer.Panel.Name = "Panel";
			// 
			// _buttons
			// 
			resources.ApplyResources(this._buttons, "_buttons");
			this._buttons.Controls.Add(this._ok);
			this._buttons.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleDialog;
			this._buttons.Name = "_buttons";
			// 
			// _ok
			// 
			this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Toolbar;
			resources.ApplyResources(this._ok, "_ok");
			this._ok.Name = "_ok";
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// _header.Panel
			// 
			resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
			this._header.ControlPanel.Name = "Panel";
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.TitleAndLogo;
			this._header.IsFormHeader = false;
			this._header.Name = "_header";
			// 
			// garvanexTableLayoutPanel1
			// 
			resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
			this.garvanexTableLayoutPanel1.Controls.Add(this._progress, 1, 1);
			this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
			// 
			// _progress
			// 
			this._progress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Progressbar;
			this._progress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Report;
			resources.ApplyResources(this._progress, "_progress");
			this._progress.Name = "_progress";
			this._progress.Properties.ShowTitle = true;
			// 
			// _pdfViewer
			// 
			resources.ApplyResources(this._pdfViewer, "_pdfViewer");
			this._pdfViewer.Name = "_pdfViewer";
			// 
			// ExecuteReportView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._pdfViewer);
			this.Controls.Add(this.garvanexTableLayoutPanel1);
			this.Controls.Add(this._footer);
			this.Controls.Add(this._header);
			this.Name = "ExecuteReportView";
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this._buttons.ResumeLayout(false);
			this.garvanexTableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._progress.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private IContainer components;

		private GarvanexViewHeaderControl _header;
		private GarvanexViewFooterControl _footer;

		private GarvanexFlowLayoutPanel _buttons;
		private GarvanexSimpleButton _ok;
		private GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
		private GarvanexMarqueeProgressbar _progress;


		private GarvanexPdfViewerControl _pdfViewer;



	}
}
