/*
 * Edits one storage directory entry in a form. Assigning a DirectoriesTableItem to TableItem loads
 * a working copy of its data into _data and copies its fields into bound, validated properties.
 * Commands let the user pick a local directory, choose server storage, change the encryption
 * password, apply or cancel. For a new directory, Apply first asks the server through the parent's
 * connection for directory information, prompting for a password as often as needed, and imports
 * the result. Save then writes the properties into _data, hands _data to the table item, raises
 * Saved and reloads. The properties are created in the constructor before any item is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Views;
using Garvanex.Views.Passwords;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Storage {
	/// <summary>
	///     View model for <see cref="DirectoryEditorView" />.
	/// </summary>
	public class DirectoryEditorViewModel : ChangeableViewModel {
		#region Fields

		private bool _busy;
		/// <summary>
		/// Working copy of the table item's directory data, taken in Read and null while there is
		/// no item. Edits go here and reach the item only in Save.
		/// </summary>
		private StorageDirectoryData _data;
		private DirectoriesTableItem _tableItem;

		#endregion Fields

		#region Constructors

		/// <summary>
		///     Constructs a new instance of <see cref="DirectoryEditorViewModel" />.
		/// </summary>
		public DirectoryEditorViewModel(DirectoriesPageViewModel parent) {
			Validation = ValidationType.ValidateOnUpdate;
			// Every property is registered here before the closing TableItem assignment calls
			// Read, which resets each of them. Moving that assignment earlier would reset
			// properties that do not exist yet.
			AssignSubmodel(this, x => x.Path, new BaseProperty<string>(null) {
				Validation = ValidationType.ValidateOnUpdate
			});
			AssignSubmodel(this, x => x.Username, new BaseProperty<string>(null) {
				Validation = ValidationType.ValidateOnUpdate
			});
			AssignSubmodel(this, x => x.QuotaGB, new BaseProperty<double>(0) {
				Validation = ValidationType.ValidateOnUpdate
			});
			AssignSubmodel(this, x => x.Password, new PasswordBlockProperty() {
				Validation = ValidationType.ValidateOnUpdate
			});
			// A null value gives no image; any other value is cast to int and passed to
			// GetStorageImage.
			AssignSubmodel(this, x => x.ServerStorage, new ObjectImageTextProperty(null) {
					TextFormatter = Globals.Formatters.ServerStorageDisplayNameFormatter,
					GetImage = x => (int?)x == null ? null : GetStorageImage((int)x),
					Validation = ValidationType.ValidateOnUpdate
				});
			AssignSubmodel(this, x => x.IsEncryptionEnabled, new BaseProperty<bool>(false));

			SetCommand(this, x => x.ChangeServerStorageCommand, new HardCommand(ExecuteChangeServerStorageCommand, CanExecuteChangeServerStorageCommand));
			SetCommand(this, x => x.ChangeEncryptionPasswordCommand, new HardCommand(ExecuteChangeEncryptionPasswordCommand, CanExecuteChangeEncryptionPasswordCommand));
			SetCommand(this, x => x.ApplyCommand, new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand));
			// Cancel has no can-execute check, so it stays enabled even without an item.
			SetCommand(this, x => x.CanceCommand, new HardCommand(ExecuteCancelCommmand));
			SetCommand(this, x => x.SelectDirectoryCommand, new HardCommand(ExecuteSelectDirectoryCommand, CanExecuteSelectDirectoryCommand));

			// Parent must be set before TableItem is assigned, because the setter may call
			// Parent.TableViewModel.
			Parent = parent;

			// First path rule: an empty or whitespace-only path is rejected for every item.
			Path.AddValidationRule(() => Path.Value, () => this, x => !string.IsNullOrWhiteSpace(Path.ValueT), x => Properties.Resources.DirectoryEditorViewModel_PathField_EmptyError);
			// Second path rule applies only to new directories; existing ones always pass. For a
			// Shared drive, "\\server\share\dir" has root "\\server\share", which starts with two
			// backslashes, so it passes. For a Local drive, "C:\data" has root "C:\" and passes,
			// while a UNC path or "\dir" (root "\") fails. Any other drive type is always
			// rejected.
			Path.AddValidationRule(() => Path.Value, () => this, x => {
				if (!IsNew) {
					return true;
				}
				if (!ValidationHelpers.IsValidPath(x.Path.ValueT)) {
					return false;
				}
				if (!System.IO.Path.IsPathRooted(x.Path.ValueT)) {
					return false;
				}
				string pathRoot = System.IO.Path.GetPathRoot(x.Path.ValueT);
				if (pathRoot == null) {
					return false;
				}

				if (StorageDriveType == StorageDriveType.Shared && pathRoot.StartsWith("\\\\")) {
					return true;
				}

				if (StorageDriveType == StorageDriveType.Local && !pathRoot.StartsWith("\\")) {
					return true;
				}

				return false;
			}, x => Properties.Resources.DirectoryEditorViewModel_PathField_MalformedError);

			// Quota is checked against 20 and 2097151 through ValidationHelpers.IsInRange, and the
			// error message is formatted with the same two bounds.
			QuotaGB.AddValidationRule(() => QuotaGB.Value, () => this, x => ValidationHelpers.IsInRange(QuotaGB.ValueT, 20d, 2097151d),
				x => string.Format(Properties.Resources.DirectoryEditorViewModel_QuotaField_RangeError_Format, 20, 2097151));
			ValidateOnStateChange = true;
			
			// Assigning null runs Read with no item: _data becomes null, changes are reset and the
			// state is updated, so commands that need an item start disabled.
			TableItem = null;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		///     Gets the <see cref="ICommand" /> that applies the changes.
		/// </summary>
		public ICommand ApplyCommand {
			get;
			private set;
		}

		/// <summary>
		///     Gets the <see cref="ICommand" /> that cancels the changes.
		/// </summary>
		public ICommand CanceCommand {
			get;
			private set;
		}

		/// <summary>
		///     Gets the <see cref="ICommand" /> that changes encryption password for this directory.
		/// </summary>
		public ICommand ChangeEncryptionPasswordCommand {
			get;
			private set;
		}

		/// <summary>
		///     Gets the <see cref="ICommand" /> that changes server storage for this directory.
		/// </summary>
		public ICommand ChangeServerStorageCommand {
			get;
			private set;
		}

		/// <summary>
		///     Gets a value indicating whether this instance has item.
		/// </summary>
		[NotifyPropertyChanged(false)]
		public bool HasItem {
			get { return _tableItem != null; }
		}

		/// <summary>
		///     Gets a value indicating whether encryption enable property.
		/// </summary>
		[TrackChanges]
		public BaseProperty<bool> IsEncryptionEnabled {
			get;
			private set;
		}

		/// <summary>
		///     Gets value indicating whether this instance is a new directory.
		/// </summary>
		[NotifyPropertyChanged(false)]
		public bool IsNew {
			// Copied from the table item in Read; it switches the path format rule, the apply flow
			// and the automatic directory selector.
			get;
			private set;
		}

		/// <summary>
		///     Gets a value indicating the parent.
		/// </summary>
		public DirectoriesPageViewModel Parent {
			get;
			private set;
		}

		/// <summary>
		///     Gets the encryption password property.
		/// </summary>
		[TrackChanges]
		public PasswordBlockProperty Password {
			get;
			private set;
		}

		/// <summary>
		///     Gets the path property.
		/// </summary>
		[TrackChanges]
		public BaseProperty<string> Path {
			get;
			private set;
		}

		/// <summary>
		///     Gets the quota property.
		/// </summary>
		[TrackChanges]
		public BaseProperty<double> QuotaGB {
			get;
			private set;
		}

		/// <summary>
		///     Gets the <see cref="ICommand" /> that changes selected directory.
		/// </summary>
		public ICommand SelectDirectoryCommand {
			get;
			private set;
		}

		/// <summary>
		///     Gets the server storage property.
		/// </summary>
		[TrackChanges]
		public ObjectImageTextProperty ServerStorage {
			get;
			private set;
		}

		/// <summary>
		///     Gets drive type.
		/// </summary>
		[NotifyPropertyChanged(false)]
		public StorageDriveType StorageDriveType {
			// Copied from _data in Read; it decides both the accepted path form and whether the
			// local directory selector can be used.
			get;
			private set;
		}

		/// <summary>
		///     Gets or sets the table item.
		/// </summary>
		[UsedImplicitly]
		public DirectoriesTableItem TableItem {
			get { return _tableItem; }
			set {
				// The item is stored and loaded first. Then, only for a new Local item with more
				// than one available local directory, the selector opens by itself; with exactly
				// one available directory nothing opens.
				_tableItem = value;
				Read();

				if (!HasItem) {
					return;
				}

				if (!IsNew) {
					return;
				}

				if (StorageDriveType != StorageDriveType.Local) {
					return;
				}

				if (Parent.TableViewModel.GetAvailableLocalDirectores().Count <= 1) {
					return;
				}

				// CanExecute checks HasItem, IsNew and the Local drive type again before the
				// selector runs.
				if (SelectDirectoryCommand != null && SelectDirectoryCommand.CanExecute(null)) {
					SelectDirectoryCommand.Execute(null);
				}
			}
		}

		/// <summary>
		///     Gets the username property.
		/// </summary>
		[TrackChanges]
		public BaseProperty<string> Username {
			get;
			private set;
		}

		#endregion Properties

		#region Events

		/// <summary>
		///     Occurs when user cancels the changes.
		/// </summary>
		public event EventHandler<EditItemEventArgs> Cancelled;

		/// <summary>
		///     Disables encryption.
		/// </summary>
		public void DisableEncryption() {
			// The flag is read back from _data after the change, so the property shows what the
			// directory reports, not an assumed false.
			_data.DisableEncryption();
			IsEncryptionEnabled.Value = _data.Directory.IsEncryptionEnabled;
		}

		/// <summary>
		///     Enables encryption.
		/// </summary>
		public void EnableEncryption() {
			// The password dialog runs without an existing-password field, and Pass1 gets a rule
			// that rejects an empty value. If the dialog does not succeed, _data and the flag stay
			// unchanged.
			var vm = new SetPasswordDialogViewModel();
			vm.ExistingPass.IsApplicable = false;
			vm.Pass1.AddValidationRule(() => vm.Pass1.Value, () => vm.Pass1.ValueT, x => !String.IsNullOrEmpty(x), x => Properties.Resources.DirectoryEditorViewModel_EnableEncryption_Password_cannot_be_empty);
			// Updates the state after adding the rule, so the dialog opens with validation already
			// applied.
			vm.UpdateState();

			var view = new SetPasswordView {ViewModel = vm};

			ViewDialogResult res = DialogUtils.ShowDialogView(view);

			if (!res.IsSuccess) {
				return;
			}

			_data.EnableEncryption(vm.Pass1.ValueT, vm.Hint.ValueT);
			IsEncryptionEnabled.Value = _data.Directory.IsEncryptionEnabled;
		}

		/// <summary>
		///     Occurs when changes are saved.
		/// </summary>
		public event EventHandler<EditItemEventArgs> Saved;

		#endregion Events

		/// <summary>
		///     Raises the <see cref="Cancelled" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EditItemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnCancelled([NotNull] EditItemEventArgs e) {
			// The handler is copied to a local variable before the null check, so a handler
			// removed at the same moment cannot cause a null call.
			EventHandler<EditItemEventArgs> cancelled = Cancelled;
			if (cancelled != null) {
				cancelled(this, e);
			}
		}

		/// <summary>
		///     Raises the <see cref="Saved" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EditItemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnSaved([NotNull] EditItemEventArgs e) {
			EventHandler<EditItemEventArgs> saved = Saved;
			if (saved != null) {
				saved(this, e);
			}
		}

		private bool CanExecuteApplyCommand() {
			return HasItem;
		}

		private bool CanExecuteChangeEncryptionPasswordCommand() {
			// The password can be changed only while encryption is on.
			return IsEncryptionEnabled.ValueT;
		}

		private bool CanExecuteChangeServerStorageCommand() {
			return _tableItem != null;
		}

		private bool CanExecuteSelectDirectoryCommand() {
			return HasItem && IsNew && StorageDriveType == StorageDriveType.Local;
		}

		/// <summary>
		/// If validation fails, nothing is written and the validation error is raised instead.
		/// </summary>
		private void ExecuteApplyCommand() {
			if (!Validate()) {
				RaiseValidationError();
				return;
			}

			if (IsNew) {
				GarvanexConnection conn = Parent.Parent.Connection;

				// The request describes the new directory from the current form values, on the
				// parent's server, with the id already held in _data.
				var dir = new StorageDirectory {
						Path = Path.ValueT,
						UserName = Username.ValueT,
						ServerId = Parent.Parent.Server.Id,
						Id = _data.Directory.Id
					};

				// A password is sent only if the user set one in the password block.
				if (Password.IsPasswordSet.ValueT) {
					dir.Password = Password.Password1.ValueT;
				}

				// The first query is sent without an archive password. Any result other than
				// ErrorType.Empty shows the formatted error and stops the apply.
				DirectoryInfoResult res = conn.DataManager.Do(x => x.GetDirectoryInfo(dir, null));
				if (res.Result != ErrorType.Empty) {
					DialogUtils.ShowError(string.Format(Properties.Resources.Strings_ErrorFormat, res.Result.FormatWith(Globals.Formatters.ResultFormatter)));
					return;
				}

				// The directory asks for a password: the user confirms first, then each attempt
				// shows the hint, if any, and queries again with the entered password. An error or
				// a cancelled dialog ends the apply without saving; a still-required password
				// shows a warning and repeats the loop.
				if (res.IsPasswordReqired) {
					DialogResult conf = DialogUtils.ShowConfirmation(Properties.Resources.DirectoryEditorViewModel_AttachArchieveWarning, Properties.Resources.DirectoryEditorViewModel_AttachArchieveWarningText,
						Properties.Resources.DirectoryEditorViewModel_AttachArchieveWarningCaption, MessageBoxIcon.Question);

					if (conf != DialogResult.Yes) {
						return;
					}

					var ep = new EnterPasswordDialogViewModel();
					var w = new EnterPasswordView { ViewModel = ep };

					// The dialog is created once, reused for every attempt and disposed when the
					// loop ends.
					using (ViewDialog d = DialogUtils.CreateDialog(w, new DialogOptions(false, FormStartPosition.CenterParent, null, FormWindowState.Normal))) {
						while (true) {
							ep.Hint = String.IsNullOrEmpty(res.Hint) ? null : res.Hint;
							DialogUtils.ShowDialog(d, FormWindowState.Normal);

							if (!d.Result.IsSuccess) {
								return;
							}

							res = conn.DataManager.Do(x => x.GetDirectoryInfo(dir, ep.Pass.ValueT));
							if (res.Result != ErrorType.Empty) {
								DialogUtils.ShowError(string.Format(Properties.Resources.Strings_ErrorFormat, res.Result.FormatWith(Globals.Formatters.ResultFormatter)));
								return;
							}

							if (!res.IsPasswordReqired) {
								break;
							}
							// Else wrong password. Go one
							DialogUtils.ShowWarning("Wrong password");
						}
					}
				}

				// Imports the last successful result into _data before Save. Existing directories
				// go straight to Save.
				_data.ImportDirectory(res);
			}

			Save();
		}

		private void ExecuteCancelCommmand() {
			OnCancelled(new EditItemEventArgs(_tableItem));
		}

		private void ExecuteChangeEncryptionPasswordCommand() {
			EnableEncryption();
			UpdateState();
		}

		private void ExecuteChangeServerStorageCommand() {
			int storageId = (int)ServerStorage.Value;

			// The current id is passed by reference and the selector may replace it.
			// Storages-changed is raised whether or not the id changed, and the id is written back
			// afterwards.
			Common.Utils.SelectServerStorageId(ref storageId, Parent.Parent.ResourceContext, true, true);

			Parent.Parent.RaiseStoragesChanged();

			ServerStorage.Value = storageId;
		}

		private void ExecuteSelectDirectoryCommand() {
			try {
				_busy = true;

				IList<RecordingDiskInformation> available = Parent.TableViewModel.GetAvailableLocalDirectores();
				// Each available disk is wrapped for the selector, and the entry whose path equals
				// the current path is preselected; none is preselected if nothing matches.
				var available2 = available.Select(x => new LocalDirectoryInfo(x)).ToList();

				LocalDirectoryInfo current = available2.FirstOrDefault(x => x.Path == Path.ValueT);

				var dialogViewModel = new SingleItemSelectorViewModel<LocalDirectoryInfo>(() => available2) { Current = current };

				var dialogView = new LocalDirectorySelectorView { 
					ViewModel = dialogViewModel,
					TableCaption = Properties.Resources.DirectoryEditorViewModel_Available_directories
				};

				var view = new ViewWrapper {
					View = dialogView,
					ViewHeaderControlMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Notify
				};

				// The path changes only when the dialog succeeds and an entry is selected. The
				// finally block clears _busy and updates the state even if the dialog throws.
				if ((bool)DialogUtils.ShowDialogView(view) && dialogViewModel.Current != null) {
					Path.Value = dialogViewModel.Current.Path;
				}
			} finally {
				_busy = false;
				UpdateState();
			}
		}

		private Image GetStorageImage(int id) {
			// Any id of 0 or more gets the same storage-directory type image; negative ids get
			// none.
			return id >= 0 ? ImageHelper.GetImage16(ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.StorageDirectory).ImageType) : null;
		}

		private void Read() {
			if (_tableItem != null) {
				// The editor works on the result of Clone(); the item receives _data again only in
				// Save.
				_data = _tableItem.DirectoryData.Clone();
				IsNew = _tableItem.IsNew;
				StorageDriveType = _data.StorageDriveType;

				Path.Reset(_data.Directory.Path);
				Username.Reset(_data.Directory.UserName);
				QuotaGB.Reset(_data.QuotaGB);
				ServerStorage.Reset(_data.Directory.StorageId);
				// The password block starts unset, and the encryption toggle is not applicable to
				// new items.
				Password.Reset(false);
				IsEncryptionEnabled.Reset(_data.Directory.IsEncryptionEnabled);
				IsEncryptionEnabled.IsApplicable = !_tableItem.IsNew;
			} else {
				_data = null;
			}
			// Runs in both branches after all properties have been reset, followed by a state
			// update.
			ResetChanges();
			UpdateState();
		}

		private void Save() {
			if (!HasItem) {
				return;
			}

			// Each directory key gets a new id from the session generator on every save.
			foreach (var key in _data.GetDirectoryKeys()) {
				key.Id = Globals.CurrentSession.IdGenerator.GetNextId();
			}

			// The storage id, quota, path and username are written to _data here.
			_data.Directory.Path = Path.ValueT;
			_data.Directory.UserName = Username.ValueT;
			_data.Directory.StorageId = (int)ServerStorage.Value;

			_data.QuotaGB = QuotaGB.ValueT;
			// Force to item
			_tableItem.DirectoryData = _data;

			// Subscribers are notified before the editor reloads.
			OnSaved(new EditItemEventArgs(_tableItem));

			Read();
		}

		/// <summary>
		///     Holds arguments for event <see cref="DirectoryEditorViewModel.Saved" />.
		/// </summary>
		public class EditItemEventArgs : EventArgs {
			#region Constructors

			/// <summary>
			///     Constructs a new instance of <see cref="EditItemEventArgs" />.
			/// </summary>
			/// <param name="item">The edited item.</param>
			public EditItemEventArgs(DirectoriesTableItem item) {
				// The same argument type is used for Saved and Cancelled; on cancel the item is
				// null if none was loaded.
				Item = item;
			}

			#endregion Constructors

			#region Properties

			/// <summary>
			///     Gets the edited item.
			/// </summary>
			public DirectoriesTableItem Item {
				get;
				private set;
			}

			#endregion Properties
		}
	}
}
