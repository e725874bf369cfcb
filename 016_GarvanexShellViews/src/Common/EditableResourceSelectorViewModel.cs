using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Common
{
    public class EditableResourceSelectorViewModel : SingleItemSelectorViewModel<IResource>
    {
        /// <summary>
        /// Sort order: default surrogates first, then other surrogates, then non-surrogate
        /// resources, each group by object type and then by title.
        /// </summary>
        public EditableResourceSelectorViewModel(Func<IEnumerable<IResource>> getObjectsDelegate)
            : base(() => getObjectsDelegate()
                .OrderBy(x => !(x is ICsObjectSurrogate) || !((ICsObjectSurrogate)x).IsDefault)
                .ThenBy(x => !(x is ICsObjectSurrogate))
                .ThenBy(x => x.ObjectType)
                .ThenBy(x => x.Title, UiGlobals.Comparers.DefaultStringComparer))
        {
        }

        Boolean CanExecuteEditCommand()
        {
            // System objects can be neither edited nor deleted.
            return Current != null && Current.IsSystemObject == false;
        }

        void ExecuteEditCommand()
        {
            var result = Utils.EditCSObject(Current);

            // The list is reloaded only when the edit was applied; a cancelled edit leaves it as
            // is.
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

            // Reload only on a non-null result with error code 0; on failure the list keeps the
            // item.
            if (updateResult != null && updateResult.ErrorCode == 0)
            {
                RefreshData();
            }
        }
    }
}
