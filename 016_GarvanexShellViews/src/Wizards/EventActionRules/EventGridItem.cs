using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// An event of the configurator's event grid, raised by one source resource.
    /// </summary>
    public class EventGridItem : ICalculatable
    {
        public EventGridItem(Event item, int resourceId)
        {
            Item = item;
            ResourceId = resourceId;
        }

        public Event Item { get; private set; }

        public int ResourceId { get; private set; }

        /// <summary>The source resource; set by CalculateFields.</summary>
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
