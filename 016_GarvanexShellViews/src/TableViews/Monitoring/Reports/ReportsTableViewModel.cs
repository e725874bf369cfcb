/*
 * Builds the rows of the reports monitoring table by joining report configurations with the report
 * statuses reported by servers. It creates one row for each status found on a server. It then adds
 * a row with no status for each configured report that no server reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Reports
{
    public class ReportsTableViewModel : MonitoringResourceTableViewModel<ReportsResourceTableItem>
    {
        #region Ctor

        /// <summary>
        /// Checks whether the Reports feature is licensed before UpdateFilters runs, so the enabled
        /// state is already known when the filters are refreshed.
        /// </summary>
        public ReportsTableViewModel()
        {
            IsEnabled = Globals.Features.Contains(Feature.Reports);
            UpdateFilters();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null when the session data reader has no data. Otherwise it returns a list
        /// sorted by ItemType and then Title.
        /// </summary>
        public override IList<ReportsResourceTableItem> GetResourceData()
        {
            // Only report configurations and resources are requested from the data reader.
            var reportsEntitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                                                                       {
                                                                               CSObjectTypes.ReportConfig,
                                                                               CSObjectTypes.Resource
                                                                           });

            if (reportsEntitySet == null)
            {
                return null;
            }

            var reports = reportsEntitySet.GetEntityMap<ReportConfig>();

            reportsEntitySet.GetEntityMap<Resource>();

            var reportsItems = new List<ReportsResourceTableItem>();

            // Create monitoring resources for reports in statuses
            var serverstatuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>()));

            // If the server statuses call returns null, neither loop runs and the method returns
            // an empty list, even when reports are configured.
            if (serverstatuses != null)
            {
                foreach (var serverStatus in serverstatuses)
                {
                    foreach (var status in serverStatus.ReportStatuses)
                    {
                        ReportConfig report;
                        // A status whose ReportId has no configuration still gets a row, using a
                        // placeholder config that keeps the id and uses the unknown-report title.
                        if (!reports.TryGetValue(status.ReportId, out report))
                        {
                            report = new ReportConfig
                                         {
                                             Id = status.ReportId, 
                                             Title = Resources.ReportsTableViewModel_Report_Unknown
                                         };
                        }

                        ReportsResourceTableItem reportsResourceTableItem = new ReportsResourceTableItem(report, serverStatus, status);
                        reportsItems.Add(reportsResourceTableItem);
                        // Removing matched ids leaves the map holding only the reports that had no
                        // status, which the AddRange below turns into status-less rows.
                        reports.Remove(status.ReportId);
                    }
                }

                // Create monitoring resources for remaining reports without statuses
                reportsItems.AddRange(from r in reports select new ReportsResourceTableItem(r.Value, null, null));
            }


            // Sorting by ItemType first keeps rows grouped by type, and within each type the rows
            // are ordered by title.
            return reportsItems.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
        }

        #endregion
    }
}
