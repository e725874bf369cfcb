/*
 * Holds the editable start and end of one EventScheduleItem as two WeekDayTime values and exposes
 * their day and time parts as bindable properties. Load copies the item's TimeFrom and TimeTo into
 * them and marks that state as unchanged. The OK command validates, writes both values back to the
 * item through ConversionHelpers and closes with true. Cancel closes with false and leaves the
 * item as it was. OK can run only while IsChanged holds.
 */
using System;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    public class EventScheduleItemViewModel : DialogViewModel
    {
        [TrackChanges]
        private WeekDayTime _from;
        private EventScheduleItem _item;
        [TrackChanges]
        private WeekDayTime _to;

        public EventScheduleItemViewModel()
        {
            Caption = Resources.EventScheduleItemViewModel_Caption;
            Result = new CsObjectViewDialogResult();

            // The delegate reads _item, which stays null until Load, so IsChanged must not be
            // evaluated before Load has run.
            RegisterGetIsChangedDelegate(() => _item.IsNew());

            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            ICommand commandOk = okCommand;
            OkCommand = okCommand;
            RegisterCommand(commandOk);

            var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            ICommand commandCancel = cancelCommand;
            CancelCommand = cancelCommand;
            RegisterCommand(commandCancel);
        }

        public ICommand CancelCommand { get; private set; }

        public DayOfWeek DayFrom
        {
            get { return _from.Day; }
            [UsedImplicitly]
            set
            {
                // The name passed here must match the property name so that the bound lookup picks
                // up the change notification.
                SetProperty2(() => _from.Day, x => _from.Day = x, value, "DayFrom");
            }
        }

        public DayOfWeek DayTo
        {
            get { return _to.Day; }
            [UsedImplicitly]
            set
            {
                SetProperty2(() => _to.Day, x => _to.Day = x, value, "DayTo");
            }
        }

        public ICommand OkCommand { get; private set; }

        public DateTime TimeFrom
        {
            get { return _from.Time; }
            [UsedImplicitly]
            set
            {
                SetProperty2(() => _from.Time, x => _from.Time = x, value, "TimeFrom");
            }
        }

        public DateTime TimeTo
        {
            get { return _to.Time; }
            [UsedImplicitly]
            set
            {
                SetProperty2(() => _to.Time, x => _to.Time = x, value, "TimeTo");
            }
        }

        public void Load(EventScheduleItem recordingScheduleItem)
        {
            _item = recordingScheduleItem;
            _from.Seconds = ConversionHelpers.FromServerToUiSeconds(_item.TimeFrom, 604800);
            _to.Seconds = ConversionHelpers.FromServerToUiSeconds(_item.TimeTo, 604800);
            // Resetting after the seconds are assigned makes the loaded values the unchanged
            // baseline instead of counting them as edits.
            ResetChanges();
            UpdateState();
        }

        private bool CanExecuteCancelCommand()
        {
            return true;
        }

        private bool CanExecuteOkCommand()
        {
            return IsChanged;
        }

        /// <summary>
        /// Closes without writing anything to _item.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            Close(false);
        }

        private void ExecuteOkCommand()
        {
            // If validation fails, the item is left untouched and the dialog stays open.
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            _item.TimeFrom = ConversionHelpers.FromUiToServerSeconds(_from.Seconds, 604800);
            _item.TimeTo = ConversionHelpers.FromUiToServerSeconds(_to.Seconds, 604800);
            Close(true);
        }
    }
}
