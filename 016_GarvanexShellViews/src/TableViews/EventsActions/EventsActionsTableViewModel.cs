/*
 * Base view model for event and action tables. It is enabled only when the EventsActions feature
 * is present, opens no detail view for its items, and allows editing only for resources that are
 * not system objects. It sorts rows by resource type, then by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.EventsActions
{
    public abstract class EventsActionsTableViewModel<T> : ResourceTableViewModel<T>
        where T : class, IResourceTableItem
    {
        protected EventsActionsTableViewModel()
        {
            // The feature is checked only once, when the view model is built.
            IsEnabled = Globals.Features.Contains(Feature.EventsActions);
        }

        protected override ViewType GetViewTypeForItem(T item)
        {
            return ViewType.None;
        }

        protected override bool CanExecuteEditCommand(T o)
        {
            // A null row, a row with no resource, or a system object all turn the edit command
            // off.
            return o != null && o.Resource != null && !o.Resource.IsSystemObject;
        }

        protected override void SortData(ref IList<T> data)
        {
            if (data == null) return;

            // Through ref, the caller's list is replaced by a new sorted list; a null list stays
            // null.
            data = data
                .OrderBy(x => x.Resource.Type)
                .ThenBy(x => x.Resource.Title, UiGlobals.Comparers.DefaultStringComparer)
                .ToList();
        }
    }
}
