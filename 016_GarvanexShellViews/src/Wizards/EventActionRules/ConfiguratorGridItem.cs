using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// A row of the configurator's event or action grid: the object and the resource it is on.
    /// </summary>
    public abstract class ConfiguratorGridItem<T> : ICalculatable where T : Resource
    {
        protected ConfiguratorGridItem(T item, int resourceId)
        {
            Item = item;
            ResourceId = resourceId;
        }

        public T Item { get; private set; }

        public int ResourceId { get; private set; }

        /// <summary>The source or target resource; set by CalculateFields.</summary>
        public IResource Resource { get; private set; }

        public string Title
        {
            get { return Item.Title; }
        }

        public string ResourceTitle
        {
            get { return Resource != null ? Resource.Title : string.Empty; }
        }

        public void CalculateFields(EntitySet entitySet)
        {
            object resource;
            Resource = entitySet.TryGetItem(typeof(Resource), ResourceId, out resource) ? resource as IResource : null;
        }
    }
}
