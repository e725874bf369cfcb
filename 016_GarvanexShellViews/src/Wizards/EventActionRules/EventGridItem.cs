using CentralServer;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// An event of the configurator's event grid, raised by one source resource.
    /// </summary>
    public class EventGridItem : ConfiguratorGridItem<Event>
    {
        public EventGridItem(Event item, int resourceId) : base(item, resourceId)
        {
        }
    }
}
