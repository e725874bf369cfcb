/*
 * Keeps four radio buttons and the view model's FinishOptions.Option in step in both directions,
 * and binds the footer buttons and OK to the model's commands. On binding, the stored option
 * checks its button; after that, each choice the user makes writes the matching option back.
 * GetButton and the conditional in Option_CheckedChanged are two halves of one mapping, and both
 * fall back to Continue, so a new option must be added to both.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Shown when an unfinished backup is left: continue it, save the session for later, keep the
    /// files copied so far, or delete them.
    /// </summary>
    public partial class FinishOptionPageView : PageView
    {
        public FinishOptionPageView()
        {
            InitializeComponent();
            ViewModelBinding += FinishOptionPageView_ViewModelBinding;
            ViewModelUnbinding += FinishOptionPageView_ViewModelUnbinding;

            _continue.CheckedChanged += Option_CheckedChanged;
            _saveSession.CheckedChanged += Option_CheckedChanged;
            _saveFiles.CheckedChanged += Option_CheckedChanged;
            _cleanup.CheckedChanged += Option_CheckedChanged;
        }

        private void FinishOptionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = ArchiveBackupViewModel;

            ControlBindings.AddCommandBinding(_previous, viewModel, x => x.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, viewModel, x => x.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel, x => x.CancelCommand);
            ControlBindings.AddCommandBinding(_finish, viewModel, x => x.ExitCommand);
            ControlBindings.AddCommandBinding(_ok, viewModel.FinishOptions.OkCommand);

            // Checking one button unchecks the others in the same table; it also raises
            // CheckedChanged, which writes the same option back if IsBound is already true,
            // leaving the option unchanged.
            GetButton(viewModel.FinishOptions.Option).Checked = true;
        }

        private void FinishOptionPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }

        private RadioButton GetButton(FinishOption option)
        {
            switch (option)
            {
                case FinishOption.SaveSession:
                    return _saveSession;
                case FinishOption.SaveFiles:
                    return _saveFiles;
                case FinishOption.Cleanup:
                    return _cleanup;
                default:
                    return _continue;
            }
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            // Switching between radio buttons raises CheckedChanged for both the button that was
            // unchecked and the one that was checked; only the checked one is handled, and nothing
            // is written while no model is bound.
            if (!IsBound || !button.Checked)
                return;

            ArchiveBackupViewModel.FinishOptions.Option =
                button == _saveSession ? FinishOption.SaveSession :
                button == _saveFiles ? FinishOption.SaveFiles :
                button == _cleanup ? FinishOption.Cleanup :
                FinishOption.Continue;
        }
    }
}
