/*
 * Offers the server storages for selection, sorted by title with the UI's default string comparer.
 * In editable mode it also adds a Create action, which marks the dialog result as a request for a
 * new ServerStorage and closes the dialog with true, so the caller creates a storage instead of
 * taking a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    /// <summary>
    /// Picks the storage a recording directory belongs to. When editable, a new storage can be
    /// asked for instead: the dialog then closes with IsNewRequested.
    /// </summary>
    public class ServerStorageSelectorViewModel : SingleItemSelectorViewModel<CentralServer.ServerStorage>
    {
        /// <summary>
        /// getStorages is called each time the base invokes this lambda, so each call yields a
        /// freshly sorted list.
        /// </summary>
        public ServerStorageSelectorViewModel(bool isEditable, Func<IEnumerable<CentralServer.ServerStorage>> getStorages)
            : base(() => getStorages().OrderBy(x => x.Title, UiGlobals.Comparers.DefaultStringComparer))
        {
            IsEditable = isEditable;
            if (isEditable)
            {
                Actions.Add(new UserAction(ExecuteNewStorageCommand, null)
                {
                    Text = Resources.ServerStorageSelectorViewModel_NewStorage_Text,
                    ActionType = UserActionType.Create
                });
            }
        }

        public bool IsEditable { get; private set; }

        private void ExecuteNewStorageCommand()
        {
            // Result must be a CsObjectViewDialogResult; any other type throws
            // InvalidCastException here.
            var result = (CsObjectViewDialogResult)Result;
            result.IsNewRequested = true;
            result.NewObjectType = CSObjectTypes.ServerStorage;
            Close(true);
        }
    }
}
