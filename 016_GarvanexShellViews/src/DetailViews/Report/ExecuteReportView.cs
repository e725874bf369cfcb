/*
 * Shows report generation as a progress bar and then the resulting PDF, bound to the report model
 * held by the dialog view model. Bindings are created when the view model binds and are all
 * cleared when it unbinds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;
using DevExpress.Office;

using DevExpress.XtraPdfViewer;



namespace Garvanex.Shell.Views.DetailViews.Report
{
	public partial class ExecuteReportView : GarvanexXtraView, IDialogView
	{
		public ExecuteReportView()
		{
			InitializeComponent();

			ViewModelType = typeof(ExecuteReportViewDialogViewModel);
			ViewModelBinding += ExecuteReportView_ViewModelBinding;
			ViewModelUnbinding += ExecuteReportView_ViewModelUnbinding;
		}

		ExecuteReportViewModel InternalViewModel
		{
			// Casts ViewModel to the dialog view model type, so it only works while a view model
			// of that type is bound.
			get { return ((ExecuteReportViewDialogViewModel)ViewModel).Model; }
		}

		public IDialogViewModel DialogViewModel { get { return (IDialogViewModel)ViewModel; } }
		public IButtonControl AcceptButton { get { return null; } }
		/// <summary>
		/// The OK button serves as the cancel button, and there is no accept button.
		/// </summary>
		public IButtonControl CancelButton { get { return _ok; } }

		private void ExecuteReportView_ViewModelBinding(object sender, EventArgs e)
		{
			// The progress bar shows while ShowProgress is true, and its marquee pauses when
			// IsBusy is false.
			ControlBindings.AddBinding(_progress, x => x.Visible, InternalViewModel, x => x.ShowProgress, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddOneWayBinding(_progress, x => x.EditValue, InternalViewModel, x => x.ProgressText);
			ControlBindings.AddOneWayBinding(_progress, x => x.Paused, InternalViewModel, x => x.IsBusy, x => !x);

			// The PDF viewer's visibility is the inverse of ShowProgress, so only one of the two
			// controls is visible at a time.
			ControlBindings.AddBinding(_pdfViewer, x => x.Visible, InternalViewModel, x => x.ShowProgress, x => !x);

			ControlBindings.AddActionBinding(_pdfViewer.PdfViewer, InternalViewModel, x => x.PdfData, (viewer, model) =>
				{
					// The current document is closed on every PdfData change. Null data therefore
					// leaves an empty viewer.
					viewer.CloseDocument();
					if (model.PdfData != null)
					{
						viewer.LoadDocument(new MemoryStream(model.PdfData));
						viewer.ZoomMode = PdfZoomMode.FitToWidth;
					}
				});
		}

		private void ExecuteReportView_ViewModelUnbinding(object sender, EventArgs e)
		{
			// Removes every binding, so the view no longer reacts to the old model.
			ControlBindings.Clear();
		}
	}
}
