using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.TableViews.Configuration
{
    /// <summary>
    /// Table of one kind of configuration object (TObject): creates, edits and deletes it and lists
    /// one row per object. Tables that also list other kinds (groups) name their types and add their
    /// rows in CreateItems.
    /// </summary>
    public abstract class ConfigurationObjectsTableViewModel<T, TObject> : ConfigurationResourceTableViewModel<T>
        where T : ResourceTableItem
        where TObject : ICSObject
    {
        private readonly Func<TObject, T> createItem;
        private readonly List<CSObjectTypes> listedTypes;

        protected ConfigurationObjectsTableViewModel(Func<TObject, T> createItem, params CSObjectTypes[] otherListedTypes)
        {
            this.createItem = createItem;
            // MapItem is read with the listed types but gives no row.
            this.listedTypes = new[] { ServerDataExtensions.GetCsObjectType<TObject>() }.Concat(otherListedTypes).Concat(new[] { CSObjectTypes.MapItem }).ToList();

            this.UpdateFilters();
            this.AddDefaultCreateAction<TObject>();
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        public override IList<T> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(this.listedTypes);
            if (entitySet == null)
            {
                return null;
            }

            return this.CreateItems(entitySet).ToList();
        }

        protected virtual IEnumerable<T> CreateItems(EntitySet entitySet)
        {
            return entitySet.GetEntityMap<TObject>().Select(x => this.createItem(x.Value));
        }
    }
}
