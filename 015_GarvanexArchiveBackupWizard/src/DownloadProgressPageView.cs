/*
 * View for the download progress page. When a view model is bound, it ties the footer buttons to
 * wizard commands and the marquee, progress bar and track list to the model's DownloadProgress.
 * Unbinding turns taskbar progress off and detaches the track list.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard {
  public partial class DownloadProgressPageView : PageView {
    public DownloadProgressPageView() {
      InitializeComponent();
      ViewModelBinding += TrackPreSelectionPageView_ViewModelBinding;
      ViewModelUnbinding += SessionProgressPageView_ViewModelUnbinding;
    }

    private void SessionProgressPageView_ViewModelUnbinding(object sender, EventArgs e) {
      // Pairs with the binding handler, which turns taskbar progress back on, so only a bound page
      // shows it.
      _progress.ShowProgressInTaskBar = false;
      _trackList.ViewModel = null;
    }

    private void TrackPreSelectionPageView_ViewModelBinding(object sender, EventArgs e) {
      // The cast throws if the bound model is not an ArchiveBackupViewModel.
      var viewModel = (ArchiveBackupViewModel)ViewModel;

      _progress.ShowProgressInTaskBar = true;

      ControlBindings.AddCommandBinding(_previous, ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.OneTime, BindingOptions.Visible);
      ControlBindings.AddCommandBinding(_next, ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.OneTime, BindingOptions.Visible);
      ControlBindings.AddCommandBinding(_cancel, ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.Visible, BindingOptions.Visible);
      ControlBindings.AddCommandBinding(_finish, ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.OneTime, BindingOptions.Visible);

      // The same ProgressText feeds both the marquee and the progress bar's display text.
      ControlBindings.AddOneWayBinding(_marque, x => x.EditValue, viewModel, x => x.DownloadProgress.ProgressText, false);
      // Negated so the marquee animates only while the download is busy.
      ControlBindings.AddOneWayBinding(_marque, x => x.Stopped, viewModel, x => x.DownloadProgress.IsBusy, x => !x);
      ControlBindings.AddOneWayBinding(_progress, x => x.FlowAnimationEnabled, viewModel, x => x.DownloadProgress.IsBusy, false);
      ControlBindings.AddOneWayBinding(_progress, x => x.EditValue, viewModel, x => x.DownloadProgress.Progress, false);
      ControlBindings.AddOneWayBinding(_progress, x => x.DisplayText, viewModel, x => x.DownloadProgress.ProgressText, false);

      ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });

      // Set last, after all bindings; cleared again on unbind.
      _trackList.ViewModel = viewModel.DownloadProgress.Table;
    }
  }
}
