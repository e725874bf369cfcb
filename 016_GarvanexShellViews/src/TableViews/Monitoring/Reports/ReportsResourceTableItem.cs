/*
 * Turns a report configuration, together with the server status and report status when they are
 * present, into one monitoring table row. Times are converted for the UI, and the row gets an
 * error code and an overall status.
 */
using System;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Reports
{
    public class ReportsResourceTableItem : MonitoringResourceTableItem
    {
	    public ReportsResourceTableItem(ReportConfig report, ServerStatus serverStatus, ReportStatus reportStatus)
            : base(report)
        {
            if (serverStatus!=null)
            {
                // StatusTime depends only on the server status, so it is still set when the report
                // status is missing.
                StatusTime = serverStatus.StatusTime.FromAODate().ConvertToNullIfInvalidOrZero().FromServerToUiTime();
            }

            if (reportStatus!=null)
            {
                ExecutionTime = reportStatus.ExecutionTime.DoubleToDate().FromServerToUiTime();
                NextExecutionTime = reportStatus.NextExecutionTime.DoubleToDate().FromServerToUiTime();
                // ErrorCode stays null unless IsError reports the code as an error, so a non-error
                // code never shows in the row. The same test sets TableItemStatus to Critical or
                // Success.
                ErrorCode = reportStatus.ErrorCode.IsError()
                    ? (int?) reportStatus.ErrorCode
                    : null;
                ReportStatus = reportStatus.Status;
                TableItemStatus = reportStatus.ErrorCode.IsError() ? TableItemStatus.Critical : TableItemStatus.Success;
            }
            else
            {
                // Without a report status, the execution times, error code and ReportStatus all
                // stay null, and the row is marked Unknown.
                TableItemStatus = TableItemStatus.Unknown;
            }
        }

        /// <summary>
        /// The error code.
        /// </summary>
        public int? ErrorCode { get; private set; }

        /// <summary>
        /// The execution time property.
        /// </summary>
        public DateTime? ExecutionTime { get; private set; }

        /// <summary>
        /// The next execution time.
        /// </summary>
        public DateTime? NextExecutionTime { get; private set; }

        /// <summary>
        /// The report status.
        /// </summary>
        public ReportStatus.ReportStatuses? ReportStatus { get; private set; }

        /// <summary>
        /// The status time.
        /// </summary>
        public DateTime? StatusTime { get; private set; }
    }
}
