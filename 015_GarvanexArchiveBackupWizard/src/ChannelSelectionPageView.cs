/*
 * Binds the channel page to the wizard's view model: footer buttons to its navigation commands,
 * the two date pickers to the selection's start and end, an error label to the range, and the
 * track list to the selection's item table. The error label is empty only when the end is strictly
 * later than the start, so 10:00 to 10:00 still shows the message. Everything is set up on
 * ViewModelBinding and torn down on ViewModelUnbinding, so the page can be bound again later.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// First page: the channels to export, each with its tracks per server, and the time range.
    /// </summary>
    public partial class ChannelSelectionPageView : PageView
    {
        public ChannelSelectionPageView()
        {
            InitializeComponent();
            ViewModelBinding += ChannelSelectionPageView_ViewModelBinding;
            ViewModelUnbinding += ChannelSelectionPageView_ViewModelUnbinding;
        }

        private void ChannelSelectionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = ArchiveBackupViewModel;

            ControlBindings.AddCommandBinding(_previous, viewModel, x => x.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, viewModel, x => x.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel, x => x.CancelCommand);
            ControlBindings.AddCommandBinding(_finish, viewModel, x => x.ExitCommand);

            // OnPropertyChanged pushes each picker change into the model at once, not only when
            // the control loses focus.
            ControlBindings.AddBinding(_start, x => x.Value, viewModel.ChannelSelection.StartDateTime, x => x.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_end, x => x.Value, viewModel.ChannelSelection.EndDateTime, x => x.Value, DataSourceUpdateMode.OnPropertyChanged);

            // The range error is written under the editors while the range is wrong.
            ControlBindings.AddActionBinding(_error, viewModel.ChannelSelection, (control, model) =>
                control.Text = model.EndDateTime.Value > model.StartDateTime.Value
                    ? string.Empty
                    : Properties.Resources.ChannelSelectionViewModel_End_time_must_be_greater_than_Start_time);

            _trackList.ViewModel = viewModel.ChannelSelection.ItemTable;
        }

        private void ChannelSelectionPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // The list is detached from the item table before the remaining bindings are cleared.
            _trackList.ViewModel = null;
            ControlBindings.Clear();
        }
    }
}
