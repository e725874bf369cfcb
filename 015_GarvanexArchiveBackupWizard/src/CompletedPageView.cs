/*
 * Fills the last page from the view model's Completed part, setting the header, a bold caption and
 * a description, and binds the footer buttons to the navigation commands. The caption is a format
 * string whose {0} takes the session's export folder, and both texts have their line break tags
 * turned into new lines.
 */
using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Last page: how the backup ended and what was copied.
    /// </summary>
    public partial class CompletedPageView : PageView
    {
        public CompletedPageView()
        {
            InitializeComponent();
            ViewModelBinding += CompletedPageView_ViewModelBinding;
            ViewModelUnbinding += CompletedPageView_ViewModelUnbinding;
        }

        private void CompletedPageView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = ArchiveBackupViewModel;

            ControlBindings.AddCommandBinding(_previous, viewModel, x => x.PreviousCommand);
            ControlBindings.AddCommandBinding(_next, viewModel, x => x.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel, x => x.CancelCommand);
            ControlBindings.AddCommandBinding(_finish, viewModel, x => x.ExitCommand);

            ControlBindings.AddActionBinding(this, viewModel.Completed, (control, model) =>
            {
                _header.Text = model.Header;
                // A null caption becomes empty before formatting; for example "Saved to {0}" with
                // folder D:\Backup gives "Saved to D:\Backup".
                _caption.Text = PlainText(string.Format(model.Caption ?? string.Empty, viewModel.Session.ExportFolder));
                _description.Text = PlainText(model.Description);
            });
        }

        private void CompletedPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }

        private static string PlainText(string text)
        {
            // Null stays null; both "<br />" and "<br/>" become new lines, and any other markup is
            // left as it is.
            return text == null ? null : text.Replace("<br />", Environment.NewLine).Replace("<br/>", Environment.NewLine);
        }
    }
}
