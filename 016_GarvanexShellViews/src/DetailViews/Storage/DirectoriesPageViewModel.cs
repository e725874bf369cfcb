/*
 * Manages editing of a storage directory list through a table of items and an editor for the
 * selected item, kept in step by event handlers wired in the constructor. Load reads the default
 * recording path and fills the table from the parent's directory list, and Save writes the table
 * back to that list. Any change to the table renumbers each item's priority to match its position.
 * When the parent's storages change, directories pointing at storages that are no longer cached
 * lose their storage id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using Garvanex;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
	/// <summary>
	/// The view model for <see cref="DirectoriesPageView"/>.
	/// </summary>
	[Infrastructure.Bindings.View(typeof(DirectoriesPageView))]
	public class DirectoriesPageViewModel : PageViewModel
	{
		/// <summary>
		/// Creates a new instance of the <see cref="DirectoriesPageViewModel"/> class.
		/// </summary>
		/// <param name="parent">Parent view model.</param>
		public DirectoriesPageViewModel(StorageViewModel parent)
		{
			Parent = parent;
			
			EditorViewModel = new DirectoryEditorViewModel(this);
			TableViewModel = new DirectoriesTableViewModel(this);
			// The editor always shows the table's current item, both on selection change and after
			// a cancelled edit.
			TableViewModel.CurrentChanged += DirectoriesTableViewModelCurrentChanged;
			TableViewModel.Items.ListChanged += Items_ListChanged;
			EditorViewModel.Saved += DirectoryEditorViewModel_Saved;
			EditorViewModel.Cancelled += DirectoryEditorViewModel_Cancelled;
			Parent.StoragesChanged += ServerStorages_ListChanged;

			// The page counts as changed whenever the table's data differs from the parent's list.
			RegisterGetIsChangedDelegate(GetIsListChanged);
		}

		public string DefaultPath { get; set; }

		/// <summary>
		/// Gets the editor view model.
		/// </summary>
		public DirectoryEditorViewModel EditorViewModel { get; private set; }

		/// <summary>
		/// Gets the parent view model.
		/// </summary>
		public StorageViewModel Parent { get; private set; }

		/// <summary>
		/// Gets the table view model.
		/// </summary>
		public DirectoriesTableViewModel TableViewModel { get; private set; }

		private bool GetIsListChanged()
		{
			List<StorageDirectoryData> newItems = TableViewModel.Items.Select(x => x.DirectoryData).ToList();
			// SequenceEqual compares in order, so a reordering alone also counts as a change.
			return !Parent.Directories.SequenceEqual(newItems);
		}

		/// <inheritdoc />
		public override void Load()
		{
			DefaultPath = Parent.Connection.DataManager.Do(x => x.GetDefaultRecordingPath());
			TableViewModel.Load(Parent.Connection, Parent.Server, Parent.Directories);
		}

		/// <inheritdoc />
		public override void Save()
		{
			// The parent's list is replaced as a whole, and items with a null Directory are
			// dropped.
			Parent.Directories.Clear();
			foreach (DirectoriesTableItem item in TableViewModel.Items)
				if (item.Directory != null)
					Parent.Directories.Add(item.DirectoryData);
		}
		
		private void DirectoriesTableViewModelCurrentChanged(object sender, EventArgs e)
		{
			EditorViewModel.TableItem = TableViewModel.Current;
		}

		private void DirectoryEditorViewModel_Cancelled(object sender, DirectoryEditorViewModel.EditItemEventArgs e)
		{
			EditorViewModel.TableItem = TableViewModel.Current;
		}

		private void DirectoryEditorViewModel_Saved(object sender, DirectoryEditorViewModel.EditItemEventArgs e)
		{
			if (e.Item.IsNew)
			{
				// A new item goes just after the current one; with no current item the index
				// becomes -1, then 0, so it goes first. With the current item at index 2, it is
				// inserted at 3.
				var index = TableViewModel.Current != null ? TableViewModel.Items.IndexOf(TableViewModel.Current) : -1;
				TableViewModel.Items.Insert(++index, e.Item);
				e.Item.IsNew = false;
				TableViewModel.Current = e.Item;
			}
			// Bindings are also reset for edits to existing items, so the table shows their new
			// values.
			TableViewModel.Items.ResetBindings();
		}

		private void Items_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Priorities are 1-based positions, so three items get 1, 2 and 3.
			var index = 0;

			foreach(var item in TableViewModel.Items)
			{
				index++;
				if (item.Directory.PriorityIndex != index)
				{
					// A clone is changed and assigned instead of editing the existing data object
					// in place.
					var data = item.DirectoryData.Clone();
					data.Directory.PriorityIndex = index;
					item.DirectoryData = data;
				}
			}

			UpdateState();
		}

		private void ServerStorages_ListChanged(object sender, EventArgs e)
		{
			foreach (var item in TableViewModel.Items)
			{
				// Items with storage id 0 are left alone, and any other id with no matching cached
				// ServerStorage key is reset to 0.
				if (item.Directory.StorageId != 0 &&
				    !Globals.CurrentSession.DataReader.GetCachedData<CentralServer.ServerStorage>().Any(x => x.Key == item.Directory.StorageId))
				{
					var data = item.DirectoryData.Clone();
					data.Directory.StorageId = 0;
					item.DirectoryData = data;
				}
			}
		}
	}
}
