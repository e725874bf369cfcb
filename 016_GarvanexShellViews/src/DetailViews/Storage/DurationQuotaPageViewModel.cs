/*
 * Page model for a server's maximum storage duration, which is held as a TimeSpan on the
 * CentralServer.Server passed in. Load reads it into three change-tracked fields: enabled when the
 * span is nonzero, the length in days (possibly fractional), and the unit fixed to Days. Save
 * turns these back into a TimeSpan and writes zero when the limit is disabled. The unit list
 * offered to the view contains only the Days entry.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    [View(typeof(DurationQuotaPageView))]
    public class DurationQuotaPageViewModel : PageViewModel
    {
        private readonly CentralServer.Server _server;

        [TrackChanges]
        private DateInterval _dateInterval;

        [TrackChanges]
        private double _duration;

        [TrackChanges]
        private bool _isQuotaManagementEnabled;

        public DurationQuotaPageViewModel(CentralServer.Server server)
        {
            _server = server;
            // Filtering to Days leaves a single entry. The Hours and Minutes branches in Save are
            // reached only if DateInterval is set some other way.
            DateIntervals = new BindingList<LookupEntry<DateInterval>>(EnumHelpers.GetEnumValues<DateInterval>().Where(x => x == DateInterval.Days)
                .ToLookupEntries().ToList());
        }

        [UsedImplicitly]
        public DateInterval DateInterval
        {
            get { return _dateInterval; }
            set { SetProperty2(ref _dateInterval, value, "DateInterval"); }
        }

        public BindingList<LookupEntry<DateInterval>> DateIntervals { get; private set; }

        [UsedImplicitly]
        public double Duration
        {
            get { return _duration; }
            set { SetProperty2(ref _duration, value, "Duration"); }
        }

        [UsedImplicitly]
        public bool IsQuotaManagementEnabled
        {
            get { return _isQuotaManagementEnabled; }
            set { SetProperty2(ref _isQuotaManagementEnabled, value, "IsQuotaManagementEnabled"); }
        }

        public override void Load()
        {
            // A zero span means no limit. For example, 36 hours loads as enabled with Duration 1.5
            // and saves back as TimeSpan.FromDays(1.5), the same 36 hours.
            _isQuotaManagementEnabled = !(_server.MaximalDuration.Ticks == 0);
            _duration = _server.MaximalDuration.TotalDays;
            _dateInterval = DateInterval.Days;

            // The fields are written directly and then ResetChanges is called, so the loaded
            // values become the unchanged baseline.
            ResetChanges();
        }


        public override void Save()
        {
            if (!_isQuotaManagementEnabled)
            {
                // Load reads TimeSpan.Zero back as disabled. The Duration entered is not kept in
                // this case.
                _server.MaximalDuration = TimeSpan.Zero;
                return;
            }
            switch (_dateInterval)
            {
                case DateInterval.Days:
                    _server.MaximalDuration = TimeSpan.FromDays(_duration);
                    break;
                case DateInterval.Hours:
                    _server.MaximalDuration = TimeSpan.FromHours(_duration);
                    break;
                case DateInterval.Minutes:
                    _server.MaximalDuration = TimeSpan.FromMinutes(_duration);
                    break;
                default:
                    // Any other DateInterval value throws and leaves MaximalDuration as it was.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
