/*
 * Backs the storage directories grid: it keeps the rows in a UI binding list, tracks the current
 * row and the selection for the page around it, and exposes commands to delete, reorder and create
 * directories. Load fills the list from directory data and then asks the server connection for
 * recording disk information. That disk information supplies each row's free and total space, and
 * it also decides which local disks can still be offered. The create commands do not add rows;
 * they build a new item and hand it to the parent page's editor. Any change of the current row
 * runs UpdateState again, and the grandparent's StoragesChanged event makes bound controls re-read
 * every row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.DetailViews.Server;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
	public class DirectoriesTableViewModel : ChangeableViewModel, ISearchable, ISelectItems, ICurrent, IDeleteItems
	{
		public DirectoriesTableViewModel([NotNull] DirectoriesPageViewModel parent)
		{
		    _items = new UiBindingList<DirectoriesTableItem>();

			Parent = parent;
			this.SetCommand(x => x.DeleteCommand, new HardCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand));
			this.SetCommand(x => x.MoveUpCommand, new HardCommand(ExecuteMoveUpCommand, CanExecuteMoveUpCommand));
			this.SetCommand(x => x.MoveDownCommand, new HardCommand(ExecuteMoveDownCommand, CanExecuteMoveDownCommand));
			this.SetCommand(x => x.CreateSharedDirectoryCommand, new HardCommand(ExecuteCreateSharedDirectoryCommand, CanExecuteCreateSharedDirectoryCommand));
			this.SetCommand(x => x.CreateLocalDirectoryCommand, new HardCommand(ExecuteCreateLocalDirectoryCommand, CanExecuteCreateLocalDirectoryCommand));

		    // Both the parent and the parent's own Parent must be non-null here, or construction
		    // throws.
		    Parent.Parent.StoragesChanged += Parent_StoragesChanged;
		}

	    public ICommand CreateLocalDirectoryCommand { get; private set; }
		public ICommand CreateSharedDirectoryCommand { get; private set; }

		/// <summary>
		/// Hides the base Current with a typed row. UpdateState and CurrentChanged run only when
		/// SetField reports that the value really changed.
		/// </summary>
		public new DirectoriesTableItem Current
		{
			get { return _current; }

			set
			{
				if (SetField(ref _current, value))
				{
					UpdateState();
					OnCurrentChanged();
				}
			}
		}

		public ICommand DeleteCommand { get; private set; }

        public BindingList<DirectoriesTableItem> Items
        {
            get { return this._items; }
        }

		public ICommand MoveDownCommand { get; private set; }
		public ICommand MoveUpCommand { get; private set; }
		public DirectoriesPageViewModel Parent { get; private set; }

        object ICurrent.Current
        {
            get { return Current; }
            set { Current = (DirectoriesTableItem) value; }
        }
		public void Search(string criteria)
		{
		}

		public IEnumerable GetSelectedItems()
		{
		    // Until SetSelectedItems is called, callers get an empty sequence instead of null.
		    return _selectedItems ?? Enumerable.Empty<DirectoriesTableItem>();
		}

		public void SetSelectedItems(IEnumerable items)
		{
			_selectedItems = items;
			OnSelectedItemsChanged();
		}

		public event EventHandler SelectedItemsChanged;

	    /// <summary>
	    /// Lists the recording disks reported by the server that no row uses yet, comparing full
	    /// paths exactly. Before Load has fetched disk information it returns an empty list.
	    /// Example: with disks C:\Rec and D:\Rec and one row at D:\Rec, only C:\Rec is returned.
	    /// </summary>
	    public IList<RecordingDiskInformation> GetAvailableLocalDirectores()
		{
		    var list = new List<RecordingDiskInformation>();

			if (_infos == null)
			{
				return list;
			}

			foreach (var recordingDiskInformation in _infos)
			{
				var found = Items.FirstOrDefault(x => x.Directory.Path == recordingDiskInformation.Path);

				if (found == null)
				{
					list.Add(recordingDiskInformation);
				}
			}

			return list;
		}

        public void Load(GarvanexConnection connection, CentralServer.Server server, IList<StorageDirectoryData> dirs)
        {
            _connection = connection;
            _server = server;
            _original = dirs;
		    using (Items.SuspendListChangedEvents(true))
		    {
                Items.Clear();
                foreach (var dir in dirs)
                {
                    var item = new DirectoriesTableItem(dir){DirectoryData = dir};
                    Items.Add(item);
                }
                UpdateRecordingInfo();
		    }
			// Runs after the suspend block has closed, so the loaded rows become the unchanged
			// baseline.
			ResetChanges();
            UpdateState();
		}

		public event EventHandler CurrentChanged;
		public event EventHandler<DeleteEventArgs> Deleted;

	    protected virtual void OnCurrentChanged()
		{
			EventHandler handler = CurrentChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDeleted(DeleteEventArgs e)
		{
			EventHandler<DeleteEventArgs> handler = Deleted;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnSelectedItemsChanged()
		{
			EventHandler handler = SelectedItemsChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private bool CanExecuteCreateLocalDirectoryCommand()
		{
			// The local command is enabled only while some reported disk has no row.
			return GetAvailableLocalDirectores().Any();
		}

		private bool CanExecuteCreateSharedDirectoryCommand()
		{
			return true;
		}

		private bool CanExecuteDeleteCommand()
		{
			return _current != null;
		}

		private bool CanExecuteMoveDownCommand()
		{
			return Current != null && Items.Last() != Current;
		}

		private bool CanExecuteMoveUpCommand()
		{
			return Current != null && Items.First() != Current;
		}

		private void ExecuteCreateLocalDirectoryCommand()
		{
			// Takes the last unused disk. Path stays null if none remains, a case the can-execute
			// check normally blocks.
			var directory = GetAvailableLocalDirectores().LastOrDefault();

		    // PriorityIndex places the new directory after the existing rows; for example, 3 rows
		    // give 4. QuotaSpace starts at 2048*10 = 20480.
		    StorageDirectory original = new StorageDirectory
		        {
		            Path = directory == null ? null : directory.Path,
		            StorageId = 0,
		            QuotaSpace = 2048*10,
		            PlaybackPriorityIndex = 1,
		            Id = Globals.CurrentSession.IdGenerator.GetNextId(),
		            PriorityIndex = Items.Count + 1
		        };
		    StorageDirectoryData data = StorageDirectoryData.CreateNew(StorageDriveType.Local, original);

		    // The item is not added to Items here. It only becomes the editor's subject, marked
		    // IsNew.
		    DirectoriesTableItem item = new DirectoriesTableItem(null){DirectoryData = data, IsNew = true};
		    Parent.EditorViewModel.TableItem = item;
		}

		private void ExecuteCreateSharedDirectoryCommand()
		{
            StorageDirectory original = new StorageDirectory
                {
                    Path = Path.GetFullPath(@"\\Server\Share\" + Parent.DefaultPath), 
		            StorageId = 0,
		            QuotaSpace = 2048*10,
		            PlaybackPriorityIndex = 1,
		            Id = Globals.CurrentSession.IdGenerator.GetNextId(),
		            PriorityIndex = Items.Count + 1
                };
            StorageDirectoryData data = StorageDirectoryData.CreateNew(StorageDriveType.Shared, original);

            DirectoriesTableItem item = new DirectoriesTableItem(null){DirectoryData = data, IsNew = true};
            Parent.EditorViewModel.TableItem = item;
		}

		private void ExecuteDeleteCommand()
		{
		    // Only directories that already exist with encryption enabled ask for confirmation,
		    // and any answer other than Yes cancels. New rows, which have no OriginalDirectory,
		    // are removed at once.
		    if (_current.DirectoryData.OriginalDirectory != null && _current.DirectoryData.OriginalDirectory.IsEncryptionEnabled &&
                DialogUtils.ShowConfirmation(Properties.Resources.DirectoriesTableViewModel_DeleteEncryptedDirectoryQuestion, Properties.Resources.DirectoriesTableViewModel_DeleteEncryptedDirectoryDescription, Properties.Resources.Dialog_Caption_Confirmation, MessageBoxIcon.Question, null) != DialogResult.Yes)
            {
                return;
            }

		    Items.Remove(_current);
		}

		private void ExecuteMoveDownCommand()
		{
			MoveItem(1);
		}

		private void ExecuteMoveUpCommand()
		{
			MoveItem(-1);
		}

		private void MoveItem(int delta)
		{
			// The can-execute checks make sure _current is in the list and is not at the edge in
			// the direction of the move.
			int index = Items.IndexOf(_current);
			var item = Items[index];

			// Removal and reinsertion run with list events suspended, and then only the two
			// affected rows are reset. Example: moving row 2 up gives delta -1, so rows 2 and 1
			// are refreshed.
			using (Items.SuspendListChangedEvents(false))
			{
				Items.RemoveAt(index);
				Items.Insert(index + delta, item);
			}
			Items.ResetItem(index);
			Items.ResetItem(index + delta);
			UpdateState();
		}

		private void Parent_StoragesChanged(object sender, EventArgs e)
		{
			// Makes bound controls re-read every row when the grandparent reports a storage
			// change.
			Items.ResetBindings();
		}

		private void UpdateRecordingInfo()
		{
			// Stores the disk list that GetAvailableLocalDirectores also reads. A null result
			// leaves the sizes untouched and makes that method return an empty list.
			_infos = _connection.DataManager.Do(x => x.GetRecordingDiskInformation());

			if (_infos == null)
			{
				return;
			}

			using (Items.SuspendListChangedEvents(true))
			{
				foreach (var recordingDiskInformation in _infos)
				{
					// Matches by drive root, not by full path, so every row on a drive gets that
					// drive's sizes; for example, D:\Rec and D:\Video both take the D:\ figures.
					var found = Items.FirstOrDefault(x => Path.GetPathRoot(x.Directory.Path) == Path.GetPathRoot(recordingDiskInformation.Path));

					if (found != null)
					{
						// Megabytes become bytes, and the long literal keeps the product in 64-bit
						// arithmetic; for example, 500 MB gives 524,288,000.
						found.FreeSpace = recordingDiskInformation.FreeSpaceMB*1024L*1024;
                        found.TotalSpace = recordingDiskInformation.TotalSpaceMB*1024L*1024;
					}
				}
			}
		}

		private readonly UiBindingList<DirectoriesTableItem> _items;
	    private GarvanexConnection _connection;
		private DirectoriesTableItem _current;
		private List<RecordingDiskInformation> _infos;
		private IEnumerable _selectedItems;
	    private IList<StorageDirectoryData> _original;
        private CentralServer.Server _server;
	}
}
