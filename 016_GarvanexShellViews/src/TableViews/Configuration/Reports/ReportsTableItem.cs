using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Reports
{
    /// <summary>
    /// Represents the item class for the reports table view
    /// </summary>
    public class ReportsTableItem : ResourceTableItem
    {
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableItem"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        public ReportsTableItem(ReportConfig report)
            : base(report)
        {
            // The three values are copied once here and only privately settable, so the row
            // reflects the report as it was when the table data was loaded; a changed report needs
            // a fresh item to show its new interval, automation or mail server.
            IsAutomated = report.Auto;
            ReportExecutionInterval = report.ExecutionInterval;
            MailServerId = report.MailServerId;
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Returns the report execution interval
        /// </summary>
        /// <value></value>
        public ReportDateRanges? ReportExecutionInterval { get; private set; }

        /// <summary>
        /// Returns the mail server id
        /// </summary>
        public int? MailServerId { get; private set; }

        /// <summary>
        /// Determines whether a report is automated
        /// </summary>
        /// <value></value>
        public bool? IsAutomated { get; private set; }

        #endregion Properties 
    }
}
