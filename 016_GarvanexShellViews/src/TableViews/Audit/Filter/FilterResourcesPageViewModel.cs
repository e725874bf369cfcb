/*
 * Edits the resource part of an audit journal filter using the base resource selector. Load reads
 * every Resource from the current session, orders the resources and preselects those already in
 * the filter. Save replaces the filter's resource list with the ids selected on the page.
 */
namespace Garvanex.Shell.Views.TableViews.Audit.Filter
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;

    using CentralServer;
    using CentralServer.Audit;

    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Shell.Properties;
    using Garvanex.Shell.Views.Common;
    using System.Diagnostics.CodeAnalysis;
    using static Garvanex.Controls.UiGlobals;
    using Garvanex.Infrastructure.Utililities;
    using DevExpress.XtraTreeList;
    using Garvanex.Data;
    using Garvanex.Controls.Editors;
    using DevExpress.Data.Filtering;
    using Garvanex.Shell.Views.DetailViews;
    using System.Linq;

    public class FilterResourcesPageViewModel : ResourceSelectorViewModel, ILoadable, ISaveable
    {
        private AuditJournalFilter _filter;

        public void Load(object @object)
        {
            _filter = (AuditJournalFilter)@object;
            // Sorts by Type, then Title, then Id. The Id key gives resources that share a type and
            // title a stable order.
            List<Resource> resources = Globals.CurrentSession.DataReader.GetData<Resource>().Values.OrderBy(x => x.Type).ThenBy(x => x.Title).ThenBy(x => x.Id).ToList();
            // The filter's existing resources are passed as the initial selection.
            Load(resources, _filter.Resources);
        }

        public void Save(object @object)
        {
            var filter = (AuditJournalFilter)@object;
            // Clearing before AddRange means deselected resources are removed rather than kept.
            filter.Resources.Clear();
            filter.Resources.AddRange(this.SelectedIds);
        }
    }
}
