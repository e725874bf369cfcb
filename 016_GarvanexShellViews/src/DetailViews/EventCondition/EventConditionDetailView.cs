using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.EventCondition
{
    /// <summary>The details page of an event condition: title, server and default state.</summary>
    public class EventConditionDetailView : FieldsDetailPageView
    {
        public EventConditionDetailView()
        {
            Name = "EventConditionDetailView";
            Fields.AddText(Resources.EventConditionsTableView_TitleColumn_Caption, "Title");
            Fields.AddPicker(Resources.EventConditionsTableView_ServerTitleColumn_Caption, "ServerName", "SelectServerCommand");
            Fields.AddCheck("Default state", "DefaultState");
        }
    }
}
