/*
 * Connects the statistics page's controls to the archive backup view model for as long as it is
 * bound. On binding, the four footer buttons get the wizard's navigation commands and the progress
 * button gets the statistics progress command. An action binding then copies the progress text,
 * the button caption and the busy state into the label, the button and the progress bar, and the
 * track list is given the statistics table. On unbinding, the track list is detached first and
 * then all bindings are cleared.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Second page: the statistics request running over the chosen tracks, with its stop and start
    /// button and the streams found so far.
    /// </summary>
    public partial class StatisticsProgressPageView : PageView
    {
        public StatisticsProgressPageView()
        {
            InitializeComponent();
            // Binding work is done in these handlers, where ArchiveBackupViewModel is read, rather
            // than in the constructor.
            ViewModelBinding += StatisticsProgressPageView_ViewModelBinding;
            ViewModelUnbinding += StatisticsProgressPageView_ViewModelUnbinding;
        }

        private void StatisticsProgressPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = ArchiveBackupViewModel;

            ControlBindings.AddCommandBinding(_previous, viewModel, x => x.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, viewModel, x => x.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel, x => x.CancelCommand);
            ControlBindings.AddCommandBinding(_finish, viewModel, x => x.ExitCommand);

            // The one button runs whichever command is current: Stop while busy, Start otherwise.
            ControlBindings.AddCommandBinding(_progressButton, viewModel.StatiscticsProgress, x => x.ProgressCommand);

            // The label, the button caption and the bar style are all refreshed together from the
            // StatiscticsProgress model, so they always reflect the same state.
            ControlBindings.AddActionBinding(this, viewModel.StatiscticsProgress, (control, model) =>
            {
                _progressText.Text = HtmlToPlainText(model.ProgressText);
                _progressButton.Text = model.ProgressCommand.Get(x => x.Text);
                // Marquee animates without a known amount of progress while busy, and Blocks shows
                // a still bar when idle.
                _marque.Style = model.IsBusy ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            });

            _trackList.ViewModel = viewModel.StatiscticsProgress.Table;
        }

        private void StatisticsProgressPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _trackList.ViewModel = null;
            ControlBindings.Clear();
        }

        private static string HtmlToPlainText(string text)
        {
            // Only the two literal break tags are replaced, and other markup stays in the text.
            // For example, "Found 3<br />Done" becomes "Found 3 Done", and a null text returns
            // null.
            return text == null ? null : text.Replace("<br />", " ").Replace("<br/>", " ");
        }
    }
}
