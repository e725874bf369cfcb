namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// The events the configurator offers for new rules.
    /// </summary>
    public class EventsViewModel : ItemSourceViewModel<EventGridItem>
    {
        public EventsActionRulesConfiguratorViewModel ParentViewModel { get; set; }
    }
}
