/*
 * Runs the wizard page where the user chooses tracks, a destination folder, encryption and whether
 * to include the portable player. The constructor builds the controls and subscribes to
 * ViewModelBinding, where the buttons are bound to the wizard's commands and the editors to the
 * TrackSelection part of ArchiveBackupViewModel. The browse handler writes the chosen folder into
 * DestinationFolder, and the read-only location box picks it up through its binding. Both event
 * handlers do nothing until the view is bound.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
	public partial class TrackSelectionPageView : PageView
	{
		public TrackSelectionPageView()
		{
			InitializeComponent();

			_encrypt.EditValueChanging += _encrypt_EditValueChanging;

			ViewModelBinding += TrackPreSelectionPageView_ViewModelBinding;
		}

		/// <summary>
		/// Runs before the check box commits its new value. Turning encryption on asks the view
		/// model to enable it, and the change is cancelled if Encrypt is still false afterwards, so
		/// the box never shows checked while Encrypt is off. Turning it off is not checked.
		/// </summary>
		private void _encrypt_EditValueChanging(
			object sender,
			DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (!IsBound)
			{
				return;
			}

			if (Equals(e.NewValue, true))
			{
				var viewModel = (ArchiveBackupViewModel)ViewModel;

				viewModel.TrackSelection.EnableEncryption();

				if (!viewModel.TrackSelection.Encrypt)
				{
					e.Cancel = true;
				}
			}
		}

		private void TrackPreSelectionPageView_ViewModelBinding(object sender, EventArgs e)
		{
			var viewModel = (ArchiveBackupViewModel)ViewModel;

			ControlBindings.AddCommandBinding(
				_previous,
				ArchiveBackupViewModel,
				x => x.PreviousCommand,
				BindingOptions.Default,
				BindingOptions.WithoutAutoUpdateCommandStatus);
			ControlBindings.AddCommandBinding(
				_next,
				ArchiveBackupViewModel,
				x => x.NextCommand,
				BindingOptions.WithoutAutoUpdateCommandStatus,
				BindingOptions.WithoutAutoUpdateCommandStatus);
			ControlBindings.AddCommandBinding(
				_cancel,
				ArchiveBackupViewModel,
				x => x.CancelCommand,
				BindingOptions.WithoutAutoUpdateCommandStatus,
				BindingOptions.WithoutAutoUpdateCommandStatus);
			ControlBindings.AddCommandBinding(
				_finish,
				ArchiveBackupViewModel,
				x => x.ExitCommand,
				BindingOptions.Default,
				BindingOptions.WithoutAutoUpdateCommandStatus);

			ControlBindings.AddBinding(
				_location,
				x => x.EditValue,
				viewModel.TrackSelection,
				x => x.DestinationFolder,
				DataSourceUpdateMode.OnPropertyChanged);

			// The label is rebuilt from SelectedSize with a resource format string and the shared
			// byte formatter.
			ControlBindings.AddBinding(
				_totalSize,
				x => x.Text,
				viewModel,
				x => x.TrackSelection.SelectedSize,
				x => string.Format(Properties.Resources.TrackSelectionPageView_Estimated_size_Format, x.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.BytesFormatter)));

			ControlBindings.AddBinding(
				_includePortablePlayer,
				x => x.Enabled,
				viewModel,
				x => x.TrackSelection.IsPlayerAvailable,
				DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(
				_includePortablePlayer,
				x => x.EditValue,
				viewModel,
				x => x.TrackSelection.IsPlayerChecked,
				DataSourceUpdateMode.OnPropertyChanged);
			// A PortablePlayerSize of 0 gives the plain caption; any other size is formatted into
			// the caption.
			ControlBindings.AddBinding(
				_includePortablePlayer,
				x => x.Text,
				viewModel,
				x => x.TrackSelection.PortablePlayerSize,
				x => x == 0
					? Properties.Resources.TrackSelectionPageView_Include_portable_player
					: string.Format(Properties.Resources.TrackSelectionPageView_Include_portable_player_Format, x.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.BytesFormatter)));

			// The track list receives ItemTable directly instead of through ControlBindings.
			_trackList.ViewModel = viewModel.TrackSelection.ItemTable;

			ControlBindings.AddBinding(_encrypt, x=>x.EditValue, viewModel.TrackSelection, x=>x.Encrypt, DataSourceUpdateMode.OnPropertyChanged);

			// Two error managers are registered, one for TrackSelection's properties and one for
			// the whole view model.
			ControlBindings.Register(
				new DxPropertyErrorManager(this)
				{
					DataSource = viewModel.TrackSelection
				});
			ControlBindings.Register(
				new DxPropertyErrorManager(this)
				{
					DataSource = ViewModel
				});
		}

		private void _browse_Click(object sender, EventArgs e)
		{
			if (!IsBound)
			{
				return;
			}

			var viewModel = (ArchiveBackupViewModel)ViewModel;

			string defaultFolder;
			// With no destination set, browsing starts in the parent of the ExportFolder setting.
			// Any exception here, such as from an empty path or a root folder with no parent,
			// falls back to an empty start folder.
			try
			{
				defaultFolder = string.IsNullOrEmpty(viewModel.TrackSelection.DestinationFolder)
					? Directory.GetParent(Properties.Settings.Default.ExportFolder).FullName
					: viewModel.TrackSelection.DestinationFolder;
			}
			catch
			{
				defaultFolder = "";
			}

			// Cancelling the dialog leaves DestinationFolder unchanged. A missing or non-empty
			// folder shows a warning and reopens the dialog at that path, because the path is
			// passed by ref.
			while (true)
			{
				if (!Tools.BrowseForFolder(ref defaultFolder, this.FindForm()))
				{
					return;
				}

				if (!Directory.Exists(defaultFolder))
				{
					DialogUtils.ShowWarning(Properties.Resources.TrackSelectionPageView_Selected_directory_does_not_exist);
				}
				else if (Directory.EnumerateFileSystemEntries(defaultFolder).Any())
				{
					DialogUtils.ShowWarning(Properties.Resources.TrackSelectionPageView_Selected_directory_is_not_empty);
				}
				else
				{
					break;
				}
			}

			viewModel.TrackSelection.DestinationFolder = defaultFolder;
		}
	}
}
