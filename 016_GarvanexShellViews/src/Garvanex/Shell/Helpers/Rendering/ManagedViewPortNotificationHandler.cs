/*
 * Implements the viewport notification interface with empty bodies, so info, status, substream,
 * render-mode, digital PTZ and GPS notifications are all accepted and ignored. It fits where a
 * handler object is required but none of its callbacks matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Clt;

namespace Garvanex.Shell.Helpers.Rendering
{
    /// <summary>
    /// The implementation is explicit, so these members are reachable only through an
    /// IManagedViewPortNotificationHandler reference, not through the class type.
    /// </summary>
    public class ManagedViewPortNotificationHandler : IManagedViewPortNotificationHandler
    {
        void IManagedViewPortNotificationHandler.OnInfo(DateTime time, ImageCodec codec, Size imageSize, bool motionStatus)
        {
        }

        void IManagedViewPortNotificationHandler.OnStatus(bool recordingStatus, int recordingError, int bitrate, double fps,
            int substreamBitrate, double substreamFps)
        {
        }

        void IManagedViewPortNotificationHandler.OnSubstreamListUpdated(List<SubstreamInfo> list)
        {
        }

        void IManagedViewPortNotificationHandler.OnCurrentSubstreamUpdated(SubstreamInfo info)
        {
        }

        void IManagedViewPortNotificationHandler.OnRenderModeListUpdated(RenderModeInfoEventArgs args)
        {
        }

        void IManagedViewPortNotificationHandler.OnDigitalPtzStatusUpdated(DigitalPtzStatusEventArgs args)
        {
        }

        void IManagedViewPortNotificationHandler.OnGpsPositionInfo(GpsPositionInfo args)
        {
        }
    }
}
