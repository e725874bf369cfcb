using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// An action of the configurator's action grid, on one target resource.
    /// </summary>
    public class ActionGridItem : ICalculatable
    {
        public ActionGridItem(CentralServer.Action item, int resourceId)
        {
            Item = item;
            ResourceId = resourceId;
        }

        public CentralServer.Action Item { get; private set; }

        public int ResourceId { get; private set; }

        /// <summary>The target resource; set by CalculateFields.</summary>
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
