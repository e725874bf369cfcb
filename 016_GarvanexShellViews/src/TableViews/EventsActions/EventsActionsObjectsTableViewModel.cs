using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.TableViews.EventsActions
{
    /// <summary>
    /// Table of one kind of events-and-actions object (TObject): creates, edits and deletes it and
    /// lists the rows of CreateItems sorted by item type, then by title.
    /// </summary>
    public abstract class EventsActionsObjectsTableViewModel<T, TObject> : EventsActionsTableViewModel<T>
        where T : ResourceTableItem
        where TObject : ICSObject
    {
        private readonly List<CSObjectTypes> readTypes;

        /// <param name="otherReadTypes">Types read with TObject that CreateItems needs.</param>
        protected EventsActionsObjectsTableViewModel(params CSObjectTypes[] otherReadTypes)
        {
            readTypes = new[] { ServerDataExtensions.GetCsObjectType<TObject>() }.Concat(otherReadTypes).ToList();
            UpdateFilters();
            AddDefaultCreateAction<TObject>();
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        protected abstract IEnumerable<T> CreateItems(EntitySet dataSet);

        public override IList<T> GetResourceData()
        {
            var dataSet = Globals.CurrentSession.DataReader.GetData(readTypes);
            if (dataSet == null)
                return null;
            return CreateItems(dataSet)
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }
}
