/*
 * Hosts a DevExpress PdfViewer docked to fill a user control and exposes it through PdfViewer, so
 * callers work with the viewer directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPdfViewer;

namespace Garvanex.Controls.UserControls {
	public class GarvanexPdfViewerControl : Garvanex.Controls.Controls.GarvanexXtraUserControl {
		private IContainer components;
		private DevExpress.XtraPdfViewer.PdfViewer _pdfViewer;

		public GarvanexPdfViewerControl() {
			InitializeComponent();
		}

		/// <summary>
		/// This returns the single viewer created in InitializeComponent, which is disposed along
		/// with this control as its child.
		/// </summary>
		public DevExpress.XtraPdfViewer.PdfViewer PdfViewer {
			get{
				return _pdfViewer;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			_pdfViewer = new DevExpress.XtraPdfViewer.PdfViewer();
			SuspendLayout();

			_pdfViewer.Dock = DockStyle.Fill;
			_pdfViewer.Location = new Point(0, 0);
			_pdfViewer.Name = "_pdfViewer";
			_pdfViewer.Size = new Size(517, 216);
			_pdfViewer.TabIndex = 0;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_pdfViewer);
			Name = "GarvanexPdfViewerControl";
			Size = new Size(517, 216);
			ResumeLayout(false);
		}
	}
}
