/*
 * Wizard page shown after a failed backup. It hides the cancel, next and previous buttons. It
 * binds the exit and restart buttons to commands of the shared backup/restore view model, and it
 * binds the description label to that model's error code.
 */
using System;
using System.Windows.Forms;

using Garvanex.Infrastructure.Bindings;

using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
    public partial class BackupFailedView : BackupRestorePageView
    {
        public BackupFailedView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Overrides
        protected override void BindViewModel()
        {
            // Base bindings are set up first, and then this page adds its own.
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel.ExitCommand);
            ControlBindings.AddCommandBinding(_restart, BackupRestoreViewModel.RestartCommand);

            // The description is rebuilt whenever ErrorCode changes: the code is formatted with
            // the result formatter and inserted into the resource format string.
            ControlBindings.AddOneWayBinding(
                _description,
                x => x.Text,
                BackupRestoreViewModel,
                x => x.ErrorCode,
                x => String.Format(Resources.BackupFailedViewl_Backup_failed_format, x.FormatWith(FormaterCollection.ResultFormatter)));
        }
        #endregion
    }
}
