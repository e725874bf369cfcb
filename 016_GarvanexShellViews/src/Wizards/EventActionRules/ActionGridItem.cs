namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// An action of the configurator's action grid, on one target resource.
    /// </summary>
    public class ActionGridItem : ConfiguratorGridItem<CentralServer.Action>
    {
        public ActionGridItem(CentralServer.Action item, int resourceId) : base(item, resourceId)
        {
        }
    }
}
