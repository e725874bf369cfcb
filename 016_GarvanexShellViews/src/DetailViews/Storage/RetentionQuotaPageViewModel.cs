/*
 * Edits the server's eraser time window: whether the window applies, and its start and end times.
 * Load copies the server's OLE Automation values into change-tracked fields, converting them from
 * server time to UI time. Save converts the values back and writes them onto the server object.
 * The view binds to the three properties.
 */
using System;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    /// <summary>
    /// Page for Retention tab.
    /// </summary>
    [View(typeof(RetentionQuotaPageView))]
    public class RetentionQuotaPageViewModel : PageViewModel
    {
        private readonly CentralServer.Server _server;

        [UsedImplicitly, TrackChanges]
        private DateTime _eraserTimeIntervalFromTime;

        [UsedImplicitly, TrackChanges]
        private DateTime _eraserTimeIntervalToTime;

        [UsedImplicitly, TrackChanges]
        private bool _isEraserTimeIntervalAvailable;

        /// <summary>
        /// The same server object is read by Load and written by Save.
        /// </summary>
        public RetentionQuotaPageViewModel(CentralServer.Server server)
        {
            _server = server;
        }

        [UsedImplicitly]
        // binded to control
        public DateTime EraserTimeIntervalFromTime
        {
            get { return _eraserTimeIntervalFromTime; }
            set { SetProperty2(ref _eraserTimeIntervalFromTime, value, "EraserTimeIntervalFromTime"); }
        }

        [UsedImplicitly]
        // binded to control
        public DateTime EraserTimeIntervalToTime
        {
            get { return _eraserTimeIntervalToTime; }
            set { SetProperty2(ref _eraserTimeIntervalToTime, value, "EraserTimeIntervalToTime"); }
        }

        [UsedImplicitly]
        // binded to control
        public bool IsEraserTimeIntervalAvailable
        {
            get { return _isEraserTimeIntervalAvailable; }
            set { SetProperty2(ref _isEraserTimeIntervalAvailable, value, "IsEraserTimeIntervalAvailable"); }
        }

        public override void Load()
        {
            // The fields are set directly rather than through the properties, so no change
            // notifications fire. ResetChanges then records these values as the baseline.
            _isEraserTimeIntervalAvailable = _server.IsEraserTimeIntervalAvailable;
            _eraserTimeIntervalFromTime =
                ConversionHelpers.FromServerToUiTime(
                    ConversionHelpers.FromAODate(_server.EraserTimeIntervalFromTime));
            _eraserTimeIntervalToTime =
                ConversionHelpers.FromServerToUiTime(
                    ConversionHelpers.FromAODate(_server.EraserTimeIntervalToTime));

            ResetChanges();
        }

        public override void Save()
        {
            _server.IsEraserTimeIntervalAvailable = _isEraserTimeIntervalAvailable;
            // Only the fractional part of the OLE Automation date is kept; in that format it is
            // the time of day, so 18:00 is 0.75 and the date part is dropped.
            _server.EraserTimeIntervalFromTime =
                ConversionHelpers.GetFractionalPart(
                    ConversionHelpers.FromUiToServerTime(_eraserTimeIntervalFromTime).ToOADate());
            _server.EraserTimeIntervalToTime =
                ConversionHelpers.GetFractionalPart(
                    ConversionHelpers.FromUiToServerTime(_eraserTimeIntervalToTime).ToOADate());
        }
    }
}
