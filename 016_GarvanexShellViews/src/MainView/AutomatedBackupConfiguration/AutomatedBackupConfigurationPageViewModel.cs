/*
 * Edits the automated-backup schedule: on/off, an interval with its unit, history depth, which
 * file groups to back up, a preferred time of day, and a target folder. Load reads the
 * configuration that the parent fetched and splits the stored interval in seconds into a count and
 * a unit, then sets the change baseline. Save rebuilds the server record from the current values
 * and sends it through the session's DataManager. An interval of 0 seconds means backup is off, so
 * BackupState and the interval fields are kept in step both ways.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Storage;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
	[View(typeof(AutomatedBackupConfigurationPageView))]
	public class AutomatedBackupConfigurationPageViewModel : PageViewModel
	{
		private bool _backupState;
		private DateInterval _dateInterval;
		private int _histryDepth;
		private bool _includeAudit;
		private bool _includeConfiguration;
		private bool _includeEvents;
		private bool _includeVca;
		private int _interval;
		private DateTime _preferredDateTime;

		public AutomatedBackupConfigurationPageViewModel(AutomatedBackupConfigurationViewModel parent)
		{
			// The parent owns the AutoBackupConfigurationData that Load reads, so the parent must
			// fetch it before Load runs.
			Parent = parent;

			SelectFolderCommand = new HardCommand(ExecuteSelectFolderCommand, CanExecuteSelectFolderCommand);
			RegisterCommand(SelectFolderCommand);

			// Offers every DateInterval value; GetIntervalSeconds only handles Days, Hours and
			// Minutes.
			DateIntervals = new BindingList<LookupEntry<DateInterval>>(Garvanex.Data.Localization.Utils.ToLookupEntries<DateInterval>(EnumHelpers.GetEnumValues<DateInterval>()).ToList());
			BackupStates = new BindingList<LookupEntry<bool>>(new LookupEntry<bool>[]
			                                                  	{
			                                                  		new LookupEntry<bool>(true, Resources.Bool_Enabled),
			                                                  		new LookupEntry<bool>(false, Resources.Bool_Disabled),
			                                                  	});

			AddValidationRule(() => Interval,
			                  () => this,
			                  x => x.Interval >= 0,
			                  x => string.Format(Resources.AutomatedBackupConfigurationPageViewModel_IntervalValidationRule_NonNegative));

			// 600 seconds is the 10 minutes shown in the message; 0 is allowed because it means
			// disabled. For example, 5 Minutes gives 300 and fails, and 1 Hours gives 3600 and
			// passes.
			AddValidationRule(() => Interval,
			                  () => this,
			                  x => x.GetIntervalSeconds() == 0 || x.GetIntervalSeconds() >= 600,
			                  x => string.Format(Resources.AutomatedBackupConfigurationPageViewModel_IntervalValidationRule_GreaterThanMinutes_Format, 10));

			// Limits the history depth to 0 through 1024, using the check in
			// ValidationHelpers.IsInRange.
			AddValidationRule(() => HistryDepth,
			                  () => this,
			                  x => ValidationHelpers.IsInRange(x.HistryDepth, 0, 1024),
			                  x => string.Format(Resources.AutomatedBackupConfigurationPageViewModel_HistoryDepthValidationRule_Range_Format, 0, 1024));
		}

		[TrackChanges]
		public bool BackupState
		{
			get
			{
				return _backupState;
			}
			set
			{
				// If SetProperty2 reports no change, this returns early so the defaults below are
				// not applied again.
				if (!SetProperty2(ref _backupState, value, "BackupState"))
					return;

				// Turning backup on starts from every 2 Days (172800 seconds) and keeps 15
				// backups.
				if (_backupState)
				{
					Interval = 2;
					DateInterval = DateInterval.Days;
					HistryDepth = 15;
				}
				else
				{
					// An Interval of 0 makes GetIntervalSeconds return 0, so Save stores 0 and the
					// next Load reads that as disabled.
					Interval = 0;
					DateInterval = DateInterval.Days;
				}
			}
		}

		public BindingList<LookupEntry<bool>> BackupStates
		{
			get; private set;
		}

		[TrackChanges]
		public DateInterval DateInterval
		{
			get
			{
				return _dateInterval;
			}
			set
			{
				SetProperty2(ref _dateInterval, value, "DateInterval");
			}
		}

		public BindingList<LookupEntry<DateInterval>> DateIntervals
		{
			get; private set;
		}

		[TrackChanges]
		public string Directory { get; private set; }

		[TrackChanges]
		public int HistryDepth
		{
			get
			{
				return _histryDepth;
			}
			set
			{
				SetProperty2(ref _histryDepth, value, "HistryDepth");
			}
		}

		[TrackChanges]
		public bool IncludeAudit
		{
			get
			{
				return _includeAudit;
			}
			set
			{
				SetProperty2(ref _includeAudit, value, "IncludeAudit");
			}
		}

		[TrackChanges]
		public bool IncludeConfiguration
		{
			get
			{
				return _includeConfiguration;
			}
		}

		[TrackChanges]
		public bool IncludeEvents
		{
			get
			{
				return _includeEvents;
			}
			set
			{
				SetProperty2(ref _includeEvents, value, "IncludeEvents");
			}
		}

		[TrackChanges]
		public bool IncludeVca
		{
			get
			{
				return _includeVca;
			}
			set
			{
				SetProperty2(ref _includeVca, value, "IncludeVca");
			}
		}

		[TrackChanges]
		public int Interval
		{
			get
			{
				return _interval;
			}
			set
			{
				SetProperty2(ref _interval, value, "Interval");
			}
		}

		public AutomatedBackupConfigurationViewModel Parent { get; private set; }

		[TrackChanges]
		public DateTime PreferredDateTime
		{
			get
			{
				return _preferredDateTime;
			}
			set
			{
				SetProperty2(ref _preferredDateTime, value, "PreferredDateTime");
			}
		}

		public ICommand SelectFolderCommand
		{
			get; private set;
		}

		public override void Load()
		{
			var x = Parent.AutoBackupConfigurationData;

			// A stored interval of 0 seconds is the disabled state, and HistoryDepth is not loaded
			// in that case.
			if (x.Interval == 0)
			{
				BackupState = false;
			}
			else
			{
				// BackupState must be set before the interval fields, because its setter writes
				// defaults that the loaded values then replace.
				BackupState = true;

				DateInterval dateInterval;
				int intervals;
				GetDateInterval(x.Interval, out dateInterval, out intervals);
				Interval = intervals;
				DateInterval = dateInterval;

				HistryDepth = x.HistoryDepth;
			}

			// The field is written directly because IncludeConfiguration has no setter.
			_includeConfiguration = (x.FileGroups).HasFlag(CentralServer.BackupFileGroup.Configuration);
			IncludeAudit = (x.FileGroups).HasFlag(CentralServer.BackupFileGroup.Audit);
			IncludeEvents = (x.FileGroups).HasFlag(CentralServer.BackupFileGroup.Events);
			IncludeVca = (x.FileGroups).HasFlag(CentralServer.BackupFileGroup.VCA);
			// PreferredTime is converted from server seconds to UI seconds over a 24-hour (86400
			// s) period and then turned into a DateTime.
			PreferredDateTime = ConversionHelpers.ConvertSecondsToDateTime(ConversionHelpers.FromServerToUiSeconds(x.PreferredTime, 24 * 3600));
			Directory = x.Directory;

			// Marks the loaded values as unchanged. The assignment that follows comes after the
			// baseline, so Save sends the Configuration group whatever flag was loaded.
			ResetChanges();

			_includeConfiguration = true;

			UpdateState();
		}

		public override void Save()
		{
			// Interval is the double from GetIntervalSeconds cast to int. PreferredTime passes
			// Sunday as a fixed weekday. FileGroups ORs together the flag of each checked group
			// and 0 for each unchecked one.
			var config = new CentralServer.AutoBackupConfigurationData
			             	{
			             		HistoryDepth = HistryDepth,
			             		Interval = (int)GetIntervalSeconds(),
			             		PreferredTime = ConversionHelpers.FromUiToServerSeconds(
			                                     	ConversionHelpers.ConvertWeekDayTimeToSeconds(DayOfWeek.Sunday, PreferredDateTime), 24 * 3600),
			             		Directory = Directory,
			             		FileGroups = (IncludeConfiguration ? CentralServer.BackupFileGroup.Configuration : 0) |
			             					 (IncludeEvents ? CentralServer.BackupFileGroup.Events : 0) |
			             					 (IncludeAudit ? CentralServer.BackupFileGroup.Audit : 0) |
			             		             (IncludeVca ? CentralServer.BackupFileGroup.VCA : 0),
			             	};
			Globals.CurrentSession.DataManager.Do(x => x.SetAutoBackupConfiguration(config));
		}

		private bool CanExecuteSelectFolderCommand()
		{
			return true;
		}

		private void ExecuteSelectFolderCommand()
		{
			// The dialog opens at the current Directory, and the path is only replaced when the
			// user confirms with OK.
			var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = Directory };
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				Directory = dialog.SelectedPath;

			// Runs even when the dialog is cancelled.
			UpdateState();
		}

		private void GetDateInterval(int seconds, out DateInterval dateInterval, out int intervals)
		{
			// Picks the largest unit that divides the stored value exactly. For example, 172800
			// gives 2 Days, 7200 gives 2 Hours and 5400 gives 90 Minutes.
			if (seconds % (24 * 3600) == 0)
			{
				dateInterval = DateInterval.Days;
				intervals = seconds / (24 * 3600);
			}
			else if (seconds % 3600 == 0)
			{
				dateInterval = DateInterval.Hours;
				intervals = seconds / 3600;
			}
			else
			{
				dateInterval = DateInterval.Minutes;
				// Integer division drops leftover seconds, so 90 seconds becomes 1 Minute.
				intervals = seconds / 60;
			}
		}

		private double GetIntervalSeconds()
		{
			// Converts Interval in the chosen unit back to seconds, so 2 with Hours gives 7200.
			// Both the validation rule and Save depend on this value.
			switch (DateInterval)
			{
				case DateInterval.Days:
					return TimeSpan.FromDays(Interval).TotalSeconds;
				case DateInterval.Hours:
					return TimeSpan.FromHours(Interval).TotalSeconds;
				case DateInterval.Minutes:
					return TimeSpan.FromMinutes(Interval).TotalSeconds;
				default:
					// Any DateInterval value other than the three units throws.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
