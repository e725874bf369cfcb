/*
 * Builds one monitoring row per session of a user from the session status, copying its remote
 * address, connection type and login time.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.UserSessions
{
    /// <summary>
    /// Monitoring row for one session of a user: where it comes from, when it started and what
    /// kind of client holds it.
    /// </summary>
    public class UserSessionsResourceTableItem : MonitoringResourceTableItem
    {
        /// <summary>
        /// status must not be null, since its members are read directly.
        /// </summary>
        public UserSessionsResourceTableItem(User user, UserSessionStatus status, IDictionary<int, Resource> resources)
            : base(user)
        {
            Session = status;
            RemoteAddress = status.RemoteAddress;
            // Login time becomes null when invalid or zero; otherwise it is shifted from server
            // time to UI time.
            StartTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.ConvertToNullIfInvalidOrZero(status.LoginTime));
            UserConnectionType = status.ConnectionType;
            PerformanceData = new PerformanceData();
            // The row's status reflects only whether the user is enabled, not anything about the
            // session.
            TableItemStatus = user.Enabled ? TableItemStatus.Success : TableItemStatus.Disabled;
        }

        public UserSessionStatus Session { get; private set; }

        public string RemoteAddress { get; private set; }

        public DateTime? StartTime { get; private set; }

        public UserConnectionTypes UserConnectionType { get; private set; }

        public string Version { get; private set; }

        public string ProductVersionInfo { get; private set; }

        public PerformanceData PerformanceData { get; private set; }
    }
}
