namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// The actions the configurator offers for the chosen rules.
    /// </summary>
    public class ActionsViewModel : ItemSourceViewModel<ActionGridItem>
    {
        public EventsActionRulesConfiguratorViewModel ParentViewModel { get; set; }
    }
}
