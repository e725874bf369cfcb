/*
 * Edits a server's storage settings and its storage directories, and turns those edits into
 * update-request objects on save. FillObjectRequest asks for StorageDirectory objects. Load wraps
 * the returned directories in StorageDirectoryData and keeps the loaded list as the baseline. The
 * properties command edits clones of the server and of the directory list, and swaps them in as
 * the current state only when the dialog is accepted. Save copies the edited server settings onto
 * the target, then diffs the current directories against the baseline by directory Id to emit
 * delete, update and insert objects.
 */
#region

using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.Common;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Server
{
	public class StorageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
	{
        /// <summary>
        /// This comparer matches items by Directory.Id, which is the identity used to pair baseline
        /// and current items in Save.
        /// </summary>
        private class StorageDirectoryDataComparer : IEqualityComparer<StorageDirectoryData>
        {
            public bool Equals(StorageDirectoryData x, StorageDirectoryData y)
            {
                return x.Directory.Id == y.Directory.Id;
            }

            public int GetHashCode(StorageDirectoryData obj)
            {
                return obj.Directory.Id.GetHashCode();
            }
        }

        private class StorageDirectoryDataUpdateComparer : IEqualityComparer<StorageDirectoryData>
        {
            public bool Equals(StorageDirectoryData x, StorageDirectoryData y)
            {
                // Equals always returns false, so no two items ever count as equal under this
                // comparer.
                return false;
            }

            public int GetHashCode(StorageDirectoryData obj)
            {
                return obj.Directory.Id.GetHashCode();
            }
        }

		#region Constructors

        public StorageViewModel()
        {
            // Assigns OpenStoragePropertiesCommand through the property selector, with its execute
            // method and its can-execute predicate.
            CommandViewModel.SetCommand(this, x=> x.OpenStoragePropertiesCommand, new HardCommand(ExecuteOpenStoragePropertiesCommand, CanExecuteOpenStoragePropertiesCommand));
        }

		#endregion

		#region Public Members

		#region Commands

        public ICommand OpenStoragePropertiesCommand { get; private set; }

		#endregion

		#region IPageViewModel Members

		public void Load(ICSObject resource, ObjectResult response)
		{
			_resource = (CentralServer.Server)resource;
		    // _server starts as the same object as _resource and is replaced by an edited clone
		    // when the properties dialog is accepted.
		    _server = _resource;
			// A null response yields an empty directory list.
			var data = response != null ?
				response.GetCsObjects<StorageDirectory>().ToList() : new System.Collections.Generic.List<StorageDirectory>();
            _originalDirectories = data.Select(StorageDirectoryData.CreateFrom).ToList();
            // Both fields share one list until an accepted edit replaces _directories, so the
            // baseline stays as it was loaded.
            _directories = _originalDirectories;
			ResetChanges();
			UpdateState();
		}

		public void Save(ICSObject resource, UpdateRequest request)
		{
            var server = (CentralServer.Server)resource;

            // These five settings come from _server, which after an accepted edit is the clone
            // rather than the loaded object.
            server.IsEraserTimeIntervalAvailable = _server.IsEraserTimeIntervalAvailable;
            server.EraserTimeIntervalFromTime = _server.EraserTimeIntervalFromTime;
            server.EraserTimeIntervalToTime = _server.EraserTimeIntervalToTime;
            server.MaximalDuration = _server.MaximalDuration;
            server.FallbackStorageActivationTimeout = _server.FallbackStorageActivationTimeout;

		    IList<StorageDirectoryData> updateList;
		    IList<StorageDirectoryData> insertList;
		    IList<StorageDirectoryData> deleteList;
		    IList<StorageDirectoryData> unchangedList;
            CollectionHelpers.Compare(_originalDirectories, _directories, new StorageDirectoryDataComparer(), new StorageDirectoryDataUpdateComparer(),
                out updateList, out deleteList, out insertList, out unchangedList);

            // Deletes are added first, then updates, then inserts. Updates and inserts both use
            // ToUpdateRequestObject, and each also adds update objects for the directory's keys.
            foreach (var item in deleteList)
            {
                request.UpdateRequestObjects.Add(item.Directory.ToDeleteRequestObject());
            }

            foreach (var item in updateList)
            {
                request.UpdateRequestObjects.Add(item.Directory.ToUpdateRequestObject());
                foreach (var x in item.GetDirectoryKeys())
                {
                    request.UpdateRequestObjects.Add(x.ToUpdateRequestObject());                    
                }
            }

            foreach (var item in insertList)
            {
                request.UpdateRequestObjects.Add(item.Directory.ToUpdateRequestObject());
                foreach (var x in item.GetDirectoryKeys())
                {
                    request.UpdateRequestObjects.Add(x.ToUpdateRequestObject());
                }
            }
		}

        public override void FillObjectRequest(ObjectRequestEx request)
        {
            request.ObjectTypes.Add(CSObjectTypes.StorageDirectory);
        }

		#endregion

		#endregion

		#region Private Members

		#region Command Handlers

        public bool CanExecuteOpenStoragePropertiesCommand()
        {
            // Disabled while the loaded server IsNew(); this also requires Load to have set
            // _resource.
            return !_resource.IsNew();
        }

        public void ExecuteOpenStoragePropertiesCommand()
	    {
            // Editing clones leaves the current state untouched when EditStorageProperties returns
            // false.
            var server = _server.CloneEx();
            var directories = _directories.Select(x => x.Clone()).ToList();
	        if (Utils.EditStorageProperties(server, directories))
	        {
	            _server = server;
	            _directories = directories;
	            UpdateState();
	        }
	    }
		#endregion
		#endregion

        /// <summary>
        /// Holds the directories as loaded; only Load sets it, and Save diffs against it.
        /// </summary>
        private List<StorageDirectoryData> _originalDirectories;
        [TrackChanges]
        private List<StorageDirectoryData> _directories;
	    private CentralServer.Server _resource;
        [TrackChanges]
        private CentralServer.Server _server;
	}
}
