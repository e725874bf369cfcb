/*
 * Shows when the last backup ran, when the next one is due, and the last error code, all read from
 * the parent's fetched configuration. A time with zero ticks counts as unset and is shown as null.
 * The error is only shown when a last time exists.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
	[View(typeof(AutomatedBackupStatusPageView))]
	public class AutomatedBackupStatusPageViewModel : PageViewModel
	{
		public AutomatedBackupStatusPageViewModel(AutomatedBackupConfigurationViewModel parent)
		{
			Parent = parent;
			// These properties only have private setters; they are registered here to take part in
			// the base view-model's property handling.
			RegisterProperty<AutomatedBackupStatusPageViewModel, DateTime?>(x => x.LastTime);
			RegisterProperty<AutomatedBackupStatusPageViewModel, DateTime?>(x => x.NextTime);
			RegisterProperty<AutomatedBackupStatusPageViewModel, int?>(x => x.LastError);
		}

		public AutomatedBackupConfigurationViewModel Parent
		{
			get;
			private set;
		}

		public override void Load()
		{
			var x = Parent.AutoBackupConfigurationData;
			// Zero ticks means the server has no time recorded; otherwise the server time is
			// converted to UI time.
			LastTime = (x.LastTime.Ticks != 0)
			           	? (DateTime?)x.LastTime.FromServerToUiTime()
			           	: null;

			NextTime = (x.NextTime.Ticks != 0)
			           	? (DateTime?)x.NextTime.FromServerToUiTime()
			           	: null;

			// Without a last run, any stored error value is hidden as null.
			LastError = LastTime.HasValue
			            	? x.LastError
			            	: (int?)null;

			UpdateState();
			ResetChanges();
		}

		public DateTime? LastTime
		{
			get;
			private set;
		}

		public DateTime? NextTime
		{
			get;
			private set;
		}

		public int? LastError
		{
			get;
			private set;
		}
	}
}
