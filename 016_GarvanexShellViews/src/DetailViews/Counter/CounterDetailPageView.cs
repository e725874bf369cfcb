using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Counter
{
    /// <summary>The details page of a counter: its title and the server that keeps it.</summary>
    public class CounterDetailPageView : FieldsDetailPageView
    {
        public CounterDetailPageView()
        {
            Name = "CounterDetailPageView";
            Fields.AddText(Resources.CountersTableView_TitleColumn_Caption, "Title");
            Fields.AddPicker(Resources.EventConditionsTableView_ServerTitleColumn_Caption, "ServerId.Text", "SelectServerIdCommand");
        }
    }
}
