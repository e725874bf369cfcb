using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.LayoutTemplates
{
    /// <summary>
    /// Table row for one LayoutTemplate.
    /// </summary>
    public class LayoutTemplatesTableItem : ResourceTableItem
    {
        public LayoutTemplatesTableItem(LayoutTemplate layoutTemplate)
            : base(layoutTemplate)
        {
        }
    }
}
