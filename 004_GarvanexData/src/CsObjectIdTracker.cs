/*
 * Keeps a running record of which object ids were created and which were updated through a
 * DataManager, fed by that manager's DataUpdated event. ProcessUpdates first collects the ids of
 * one request into local sets without locking, then merges them under _lock, the same lock the
 * queries and Reset use. Reset empties both sets but keeps the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace Garvanex.Data
{
    public class CsObjectIdTracker
    {
        private readonly HashSet<int> _createdIds = new HashSet<int>();
        private readonly HashSet<int> _updatedIds = new HashSet<int>();
        private DataManager _dataManager;
        private readonly object _lock = new object();

        public DataManager DataManager
        {
            get { return _dataManager; }
            // Detaches from the previous manager before attaching to the new one, so only the
            // current manager feeds the tracker; assigning null just detaches.
            set
            {
                if (_dataManager != null)
                {
                    _dataManager.DataUpdated -= _dataManager_DataUpdated;
                }

                _dataManager = value;

                if (_dataManager != null)
                {
                    _dataManager.DataUpdated += _dataManager_DataUpdated;
                }
            }
        }

        public bool GetIsCreated(int id)
        {
            lock (_lock)
            {
                return _createdIds.Contains(id);    
            }
        }

        public bool GetIsUpdated(int id)
        {
            lock (_lock)
            {
                return _updatedIds.Contains(id);    
            }
        }

        private void _dataManager_DataUpdated(object sender, DataManager.DataUpdatedEventArgs e)
        {
            ProcessUpdates(e.UpdateRequest, e.UpdateResult);            
        }

        private void ProcessUpdates(UpdateRequest request, UpdateResult result)
        {
            var createIds = new HashSet<int>();
            var updateIds = new HashSet<int>();
            
            foreach (var updateRequestObject in request.UpdateRequestObjects)
            {
                var csObject = updateRequestObject.CSObject;
                if (csObject == null)
                    continue;

                switch (updateRequestObject.OperationType)
                {
                    case RequestOperationType.Delete:
                        continue;

                    // csObject.Id is the id used in the request; result.Map translates it to the
                    // id the create produced, and a create without a map entry is not recorded.
                    // For example, a mapping from 7 to 120 records 120.
                    case RequestOperationType.Create:
                        int newId;
                        if (result.Map.TryGetValue(csObject.Id, out newId))
                        {
                            createIds.Add(newId);
                        }
                        break;
                    
                    case RequestOperationType.Update:
                        if (!updateIds.Contains(csObject.Id))
                        {
                            updateIds.Add(csObject.Id);    
                        }
                        break;
                    
                    default:
                        // Throwing here leaves the merge below unreached, so nothing from this
                        // request is recorded.
                        throw new ArgumentOutOfRangeException();
                }
            }

            lock (_lock)
            {
                foreach (var id in createIds.Where(id => !_createdIds.Contains(id)))
                {
                    _createdIds.Add(id);
                }

                // Creates are merged first, so an id created in this same request is already in
                // _createdIds and is kept out of the updated set.
                foreach (var id in updateIds.Where(id => !_updatedIds.Contains(id) && !_createdIds.Contains(id)))
                {
                    _updatedIds.Add(id);
                }
            }
        }

        public void Reset()
        {
            lock (_lock)
            {
                _createdIds.Clear();
                _updatedIds.Clear();
            }
        }
    }
}
