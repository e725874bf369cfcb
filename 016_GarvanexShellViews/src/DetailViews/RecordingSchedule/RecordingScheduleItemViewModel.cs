/*
 * Edits one RecordingScheduleItem inside a dialog. The constructor copies the item's profile and
 * its server-side time into fields, then calls ResetChanges so the loaded values count as
 * unchanged. Day and Time both read and write parts of the single _weekDayTime value. Its Seconds
 * is converted from server form on load and back to server form on OK, using SecondsPerWeek. Only
 * ExecuteOkCommand writes the item, and only after validation passes; Cancel closes without
 * touching it.
 */
using System;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;


namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
	using Day = DayOfWeek;


	public class RecordingScheduleItemViewModel : DialogViewModel
	{
		#region Fields

		/// <summary>
		/// This is the edited item; it is written only on a valid OK, so cancelling leaves it as it
		/// was loaded.
		/// </summary>
		private readonly RecordingScheduleItem _recordingScheduleItem;

		[TrackChanges]
		private IResource _recordingProfile;

		[TrackChanges]
		private WeekDayTime _weekDayTime;

		#endregion Fields



		#region Constructors

		public RecordingScheduleItemViewModel([NotNull] RecordingScheduleItem recordingScheduleItem)
		{
			_recordingScheduleItem = recordingScheduleItem;

			// Each command is registered right after it is created; ChangeControllerCommand has no
			// can-execute check.
			ICommand command;
			OkCommand     = command = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);       RegisterCommand(command);
			CancelCommand = command = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand); RegisterCommand(command);
			                          ChangeControllerCommand = command = new HardCommand(ExecuteChangeControllerCommand); RegisterCommand(command);


			// The error is attached to RecordingProfileTitle, which is the property the view
			// binds, but the rule tests RecordingProfile, so a missing profile fails validation.
			AddValidationRule(() => RecordingProfileTitle, () => this,
							  rule => (rule.RecordingProfile != null),
							  rule => Resources.RecordingScheduleItemViewModel_RecordingProfileField_Error);


			// An id of 0 leaves RecordingProfile null, so validation fails until a profile is
			// chosen.
			RecordingProfile = _recordingScheduleItem.RecordingProfileResourceId != 0
								   ? Globals.CurrentSession.DataReader.GetCachedItem<Resource>(_recordingScheduleItem.RecordingProfileResourceId)
								   : null;

			_weekDayTime.Seconds = _recordingScheduleItem.Time.FromServerToUiSeconds(ConversionHelpers.SecondsPerWeek);

			Caption = Resources.RecordingScheduleItemViewModel_Caption;
			Result  = new CsObjectViewDialogResult();

			// Clears the changes made by the assignments above, so IsChanged starts false and OK
			// cannot run until the user edits something.
			ResetChanges();
			UpdateState();
		}

		#endregion Constructors



		#region Properties

		public ICommand CancelCommand { get; private set; }

		public ICommand ChangeControllerCommand { get; private set; }



		public Day Day
		{
			get { return _weekDayTime.Day; }
			[UsedImplicitly]
			set
			{
				SetProperty2(
					() => _weekDayTime.Day,
					x => _weekDayTime.Day = x,
					value
				);
			}
		}



		public ICommand OkCommand { get; private set; }



		public IResource RecordingProfile
		{
			get { return _recordingProfile; }
			set
			{
				// When the value is unchanged, this returns before raising notifications, so the
				// title and the image refresh only on a real change.
				if (!SetProperty2(ref _recordingProfile, value)) { return; }

				OnPropertyChanged(() => RecordingProfileTitle);
				OnPropertyChanged(() => RecordingProfileImage);
			}
		}



		public System.Drawing.Image RecordingProfileImage
		{
			get
			{
				return _recordingProfile != null
							? _recordingProfile.GetImage16()
							: null;
			}
		}



		public string RecordingProfileTitle
		{
			get
			{
				return _recordingProfile != null
								? _recordingProfile.GetDisplayTitle()
								: Resources.RecordingScheduleItemViewModel_RecordingProfileTitle_Empty;
			}
		}



		public DateTime Time
		{
			get { return _weekDayTime.Time; }
			[UsedImplicitly]
			set
			{
				SetProperty2(
					() => _weekDayTime.Time,
					x => _weekDayTime.Time = x,
					value
					);
			}
		}

		#endregion Properties



		#region Methods

		private Boolean CanExecuteCancelCommand()
		{
			return true;
		}



		private Boolean CanExecuteOkCommand()
		{
			// OK can run only after an edit made since ResetChanges.
			return IsChanged;
		}



		private void ExecuteCancelCommand()
		{
			Close(false);
		}



		private void ExecuteChangeControllerCommand()
		{
			// The picker works on a copy, and the property is set only when the selection returns
			// true, so a cancelled pick leaves the profile and the change state as they were.
			IResource recordingProfile = RecordingProfile;

			if (Common.Utils.SelectRecordingProfile(ref recordingProfile))
			{
				RecordingProfile = recordingProfile;
			}
		}



		private void ExecuteOkCommand()
		{
			// Validation must come first, because the write below dereferences _recordingProfile,
			// and the rule ensures it is not null.
			if (!Validate())
			{
				RaiseValidationError();
				return;
			}

			_recordingScheduleItem.RecordingProfileResourceId = _recordingProfile.Id;
			// Converts the UI seconds back to server form, the inverse of the conversion in the
			// constructor.
			_recordingScheduleItem.Time = _weekDayTime.Seconds.FromUiToServerSeconds(ConversionHelpers.SecondsPerWeek);
			Close(true);
		}

		#endregion Methods
	}
}
