/*
 * Describes a navigation target: the view type shown, its table context and the view type the
 * navigation tree should use for it. Types listed in NavigationViewTypes are redirected, so
 * Servers2 uses the Servers tree; every other type maps to itself. ToString formats the view type
 * and context through a resource string.
 */
using System.Collections.Generic;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Views.MainView
{
    public class MainViewNavigationInfo
    {
        private static readonly IDictionary<ViewType, ViewType> NavigationViewTypes = new Dictionary<ViewType, ViewType>
                                                                                          {
                                                                                              {ViewType.Servers2, ViewType.Servers} // client does not have navigation tree
                                                                                          };

        public MainViewNavigationInfo(ViewType viewType, TableViewContext viewContext)
        {
            ViewType = viewType;
            Context = viewContext;

            NavigationViewType = GetNavigationViewType(viewType);
        }

        public ViewType ViewType { get; private set; }
        public ViewType NavigationViewType { get; private set; }

        /// <summary>
        /// Unlike the two view types, the context can be replaced after construction.
        /// </summary>
        public TableViewContext Context { get; set; }

        public override string ToString()
        {
            return string.Format(Resources.MainViewNavigationInfo_ToString_Format, ViewType, Context);
        }

        private ViewType GetNavigationViewType(ViewType viewType)
        {
            ViewType result;
            // Types without an entry are their own navigation type, e.g. Servers stays Servers.
            if (!NavigationViewTypes.TryGetValue(viewType, out result))
                return viewType;

            return result;
        }
    }
}
