/*
 * Lists resources for single selection in a fixed order, and can optionally edit and delete them.
 * The list can also offer create actions. Successful edits and deletes reload the list through the
 * base RefreshData, which calls the supplied delegate again. The list is sorted by four keys in
 * turn: the default surrogate first, then other surrogates, then the remaining resources. Within
 * each group, items are sorted by ObjectType and then by Title. For example, a default surrogate
 * gets keys (false, false), a non-default surrogate (true, false) and a plain resource (true,
 * true). False sorts before true, so the three appear in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Common
{
    public class EditableResourceSelectorViewModel : SingleItemSelectorViewModel<IResource>
    {
        public EditableResourceSelectorViewModel(Func<IEnumerable<IResource>> getObjectsDelegate)
            : base(() => getObjectsDelegate()
                .OrderBy(x => !(x is ICsObjectSurrogate) || !((ICsObjectSurrogate)x).IsDefault)
                .ThenBy(x => !(x is ICsObjectSurrogate))
                .ThenBy(x => x.ObjectType)
                .ThenBy(x => x.Title, UiGlobals.Comparers.DefaultStringComparer))
        {
        }

        /// <summary>
        /// With isEditable the selector can also edit and delete the listed objects; a create
        /// action is offered for each of newObjectTypes.
        /// </summary>
        public EditableResourceSelectorViewModel(bool isEditable, Func<IEnumerable<IResource>> getObjectsDelegate, IEnumerable<CSObjectTypes> newObjectTypes)
            : this(getObjectsDelegate)
        {
            // When isEditable is false, EditCommand and DeleteCommand stay null.
            if (isEditable)
            {
                EditCommand = new HardCommand(ExecuteEditCommand, CanExecuteEditCommand);
                RegisterCommand(EditCommand);
                DeleteCommand = new HardCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand);
                RegisterCommand(DeleteCommand);
            }

            // AddCreateAction skips types not in Globals.AllowedObjectTypes, so fewer actions than
            // types may appear.
            foreach (var objectType in newObjectTypes)
            {
                AddCreateAction(objectType);
            }
        }

        Boolean CanExecuteEditCommand()
        {
            // System objects can be neither edited nor deleted; delete uses the same check.
            return Current != null && Current.IsSystemObject == false;
        }

        void ExecuteEditCommand()
        {
            var result = Utils.EditCSObject(Current);

            // The list is reloaded only when the edit was applied.
            if (result.IsApplied)
            {
                RefreshData();
            }
        }

        Boolean CanExecuteDeleteCommand()
        {
            return Current != null && Current.IsSystemObject == false;
        }

        void ExecuteDeleteCommand()
        {
            var request = new UpdateRequest();
            var updateRequestObject = new UpdateRequestObject(RequestOperationType.Delete, Current);
            request.UpdateRequestObjects.Add(updateRequestObject);

            var updateResult = Utils.UpdateObjects(request);

            // A null result or a nonzero ErrorCode leaves the list as it was.
            if (updateResult != null && updateResult.ErrorCode == 0)
            {
                RefreshData();
            }
        }
    }
}
