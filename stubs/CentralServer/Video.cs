// Stand-in for the central server's client API: the channel a client shows video of, the stream it shows,
// and the notifications a viewport showing it sends to its handler.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Clt
{
    /// <summary>The stream of a channel a client shows.</summary>
    public enum SubstreamMode
    {
        Mainstream = 0,
        Substream1 = 1
    }

    /// <summary>A channel of a server that a client shows video of.</summary>
    public class Channel
    {
        /// <summary>The channel's object id.</summary>
        public int Id { get; set; }
    }

    /// <summary>The compression of a video frame.</summary>
    public enum ImageCodec
    {
    }

    /// <summary>A stream a channel offers.</summary>
    public class SubstreamInfo
    {
    }

    /// <summary>The ways a viewport can draw its video.</summary>
    public class RenderModeInfoEventArgs : EventArgs
    {
    }

    /// <summary>The state of a viewport's digital zoom and pan.</summary>
    public class DigitalPtzStatusEventArgs : EventArgs
    {
    }

    /// <summary>The position a channel's video reports.</summary>
    public class GpsPositionInfo
    {
    }

    /// <summary>What a viewport showing a channel reports while it shows it.</summary>
    public interface IManagedViewPortNotificationHandler
    {
        void OnInfo(DateTime time, ImageCodec codec, Size imageSize, bool motionStatus);

        void OnStatus(bool recordingStatus, int recordingError, int bitrate, double fps, int substreamBitrate, double substreamFps);

        void OnSubstreamListUpdated(List<SubstreamInfo> list);

        void OnCurrentSubstreamUpdated(SubstreamInfo info);

        void OnRenderModeListUpdated(RenderModeInfoEventArgs args);

        void OnDigitalPtzStatusUpdated(DigitalPtzStatusEventArgs args);

        void OnGpsPositionInfo(GpsPositionInfo args);
    }
}
