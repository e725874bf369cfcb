/*
 * Wraps a report model as a dialog. It takes the caption from the model and closes on OK, cancels
 * the report whenever the dialog closes, and on the model's Completed event stores the result and
 * closes.
 */
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Report
{
	public class ExecuteReportViewDialogViewModel : DialogViewModel
	{
		public ExecuteReportViewDialogViewModel(ExecuteReportViewModel model)
		{
			// The result is a ReportDialorResult so that ModelCompleted can cast it back.
			Result = new ReportDialorResult();

			CanClose = true;
			Caption = model.Caption;

			Model = model;

			ICommand command = OkCommand = new HardCommand(ExecuteOkCommand);
			RegisterCommand(command);

			Model.Completed += ModelCompleted;
			Closing += ExecuteReportViewDialogViewModel_Closing;
		}

		public override Bitmap IconBitmap { get { return (Bitmap)ImageHelper.GetImage16(ImageType.ReportPreview); } }
		public ExecuteReportViewModel Model { get; private set; }
		public ICommand OkCommand { get; private set; }

		protected virtual void ExecuteOkCommand()
		{
			Close(true);
		}

		protected override void OnRequestClose(ClosingEventArgs e)
		{
			// Cancel only acts while the report is running, so this call and the one in the
			// Closing handler can both run without harm.
			Model.Cancel();
		}

		private void ExecuteReportViewDialogViewModel_Closing(object sender, ClosingEventArgs e)
		{
			Model.Cancel();
		}

		/// <summary>
		/// ReportResult is null when the run ended through a disconnect or a failure.
		/// </summary>
		private void ModelCompleted(object sender, ReportCompletedEventArgs e)
		{
			((ReportDialorResult)Result).ReportResult = e.ReportResult;
			Close(true);
		}
	}
}
