/*
 * Builds one monitoring row for a door from its configuration and, when given, its reported
 * status. Without a status the row is Unknown and its time, lock, open and alert values stay null.
 * Otherwise the status time is converted for display, the three door states are copied, and the
 * open state alone picks Critical or Success.
 */
using System;
using CentralServer;
using Clt.DomainResources;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.AccessControl
{
    public class AccessControlResourceTableItem : MonitoringResourceTableItem
    {
        public DateTime? StatusTime { get; private set; }

        public DoorLockStates? LockState { get; private set; }

        public DoorOpenStates? OpenState { get; private set; }

        public DoorAlertFlags? AlertFlags { get; private set; }

        public AccessControlResourceTableItem(DoorConfig door, ServerStatus serverStatus, DoorStatus doorStatus)
            : base(door)
        {
            // The time is passed through the invalid-or-zero check before the server-to-UI
            // conversion, so StatusTime is set only from a reported status.
            if (doorStatus != null)
                StatusTime = doorStatus.Time.ConvertToNullIfInvalidOrZero().FromServerToUiTime();

            if (doorStatus == null)
            {
                // The early return leaves OpenState, LockState and AlertFlags null, so these rows
                // have empty values in the nullable columns.
                TableItemStatus = TableItemStatus.Unknown;
                return;
            }
            OpenState = doorStatus.OpenState;
            LockState = doorStatus.LockState;
            AlertFlags = doorStatus.AlertFlags;

            // Opened, Offline and OpenForced are critical. Every other open state counts as Good,
            // whatever the alert flags are.
            TableItemStatus = (doorStatus.OpenState == DoorOpenStates.Opened ||
                doorStatus.OpenState == DoorOpenStates.Offline ||
                doorStatus.OpenState == DoorOpenStates.OpenForced
                ? TableItemStatus.Critical
                : TableItemStatus.Success);
        }
    }
}
